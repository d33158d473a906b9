namespace crud_product_plugin {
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
		public TextBox product_Description;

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
			this.product_Description = new TextBox ();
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
			this.panel1.Controls.Add (this.product_Description);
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
			this.label1.Size = new Size (80, 17);
			this.label1.TabIndex = 0;
			this.label1.Text = "Description";
			//
			// product_Description
			//
			this.product_Description.Location = new Point (130, 10);
			this.product_Description.Multiline = true;
			this.product_Description.Name = "product_Description";
			this.product_Description.ScrollBars = ScrollBars.Vertical;
			this.product_Description.Size = new Size (600, 120);
			this.product_Description.TabIndex = 1;
			//
			// GUI
			//
			this.AutoScaleMode = AutoScaleMode.None;
			this.AutoScroll = true;
			this.BackColor = SystemColors.Control;
			this.ClientSize = new Size (931, 629);
			this.Name = "GUI";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Product";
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
