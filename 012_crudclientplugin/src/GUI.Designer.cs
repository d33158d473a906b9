namespace crud_client_plugin {
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	using a2im_ctrl;

	public partial class GUI : CrudGUICtrl {
		//--------------------------------------------
		private System.ComponentModel.IContainer components;
		private Panel panel1;
		private Label label1;
		private Label label2;
		private Label label3;
		public TextBox client_PriceListLN;
		public TextBox client_StockLN;
		public TextBox client_Address;

		//--------------------------------------------
		#region Windows Form Designer generated code

		protected override void Dispose( bool disposing ) {
			if ( disposing && (components != null) ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent () {
			this.components = new System.ComponentModel.Container ();
			this.panel1 = new Panel ();
			this.label1 = new Label ();
			this.label2 = new Label ();
			this.label3 = new Label ();
			this.client_PriceListLN = new TextBox ();
			this.client_StockLN = new TextBox ();
			this.client_Address = new TextBox ();
			this.genericEntryPanel.SuspendLayout ();
			this.customOrGenericPanel.SuspendLayout ();
			this.rootPanel.SuspendLayout ();
			this.panel1.SuspendLayout ();
			this.SuspendLayout ();
			//
			// genericEntryPanel
			//
			this.genericEntryPanel.Controls.Add (this.panel1);
			this.genericEntryPanel.Size = new Size (931, 245);
			//
			// customEntryPanel
			//
			this.customEntryPanel.Location = new Point (0, 245);
			this.customEntryPanel.Size = new Size (931, 154);
			//
			// customOrGenericPanel
			//
			this.customOrGenericPanel.Size = new Size (931, 399);
			//
			// rootPanel
			//
			this.rootPanel.AutoScrollMinSize = new Size (0, 591);
			this.rootPanel.Size = new Size (931, 591);
			//
			// panel1
			//
			this.panel1.Controls.Add (this.client_Address);
			this.panel1.Controls.Add (this.client_StockLN);
			this.panel1.Controls.Add (this.client_PriceListLN);
			this.panel1.Controls.Add (this.label3);
			this.panel1.Controls.Add (this.label2);
			this.panel1.Controls.Add (this.label1);
			this.panel1.Dock = DockStyle.Fill;
			this.panel1.Location = new Point (0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size (931, 245);
			this.panel1.TabIndex = 1;
			//
			// label1
			//
			this.label1.AutoSize = true;
			this.label1.Location = new Point (10, 13);
			this.label1.Name = "label1";
			this.label1.Size = new Size (70, 17);
			this.label1.TabIndex = 0;
			this.label1.Text = "Price list";
			//
			// client_PriceListLN
			//
			this.client_PriceListLN.Location = new Point (130, 10);
			this.client_PriceListLN.Name = "client_PriceListLN";
			this.client_PriceListLN.Size = new Size (300, 24);
			this.client_PriceListLN.TabIndex = 1;
			//
			// label2
			//
			this.label2.AutoSize = true;
			this.label2.Location = new Point (10, 48);
			this.label2.Name = "label2";
			this.label2.Size = new Size (70, 17);
			this.label2.TabIndex = 2;
			this.label2.Text = "Stock";
			//
			// client_StockLN
			//
			this.client_StockLN.Location = new Point (130, 45);
			this.client_StockLN.Name = "client_StockLN";
			this.client_StockLN.Size = new Size (300, 24);
			this.client_StockLN.TabIndex = 3;
			//
			// label3
			//
			this.label3.AutoSize = true;
			this.label3.Location = new Point (10, 83);
			this.label3.Name = "label3";
			this.label3.Size = new Size (70, 17);
			this.label3.TabIndex = 4;
			this.label3.Text = "Address";
			//
			// client_Address
			//
			this.client_Address.Location = new Point (130, 80);
			this.client_Address.Multiline = true;
			this.client_Address.Name = "client_Address";
			this.client_Address.ScrollBars = ScrollBars.Vertical;
			this.client_Address.Size = new Size (600, 100);
			this.client_Address.TabIndex = 5;
			//
			// GUI
			//
			this.AutoScaleMode = AutoScaleMode.None;
			this.AutoScroll = true;
			this.BackColor = SystemColors.Control;
			this.ClientSize = new Size (931, 629);
			this.Name = "GUI";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Client";
			this.genericEntryPanel.ResumeLayout (false);
			this.customOrGenericPanel.ResumeLayout (false);
			this.rootPanel.ResumeLayout (false);
			this.panel1.ResumeLayout (false);
			this.panel1.PerformLayout ();
			this.ResumeLayout (false);
			this.PerformLayout ();
		}

		#endregion
	}
}
