namespace crud_order_plugin {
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
		public TextBox order_ClientLN;
		public DataGridView order_ItemList;
		private DataGridViewTextBoxColumn ProductLN;
		private DataGridViewTextBoxColumn Price;
		private DataGridViewTextBoxColumn Quantity;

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
			this.order_ClientLN = new TextBox ();
			this.order_ItemList = new DataGridView ();
			this.ProductLN = new DataGridViewTextBoxColumn ();
			this.Price = new DataGridViewTextBoxColumn ();
			this.Quantity = new DataGridViewTextBoxColumn ();
			this.genericEntryPanel.SuspendLayout ();
			this.customOrGenericPanel.SuspendLayout ();
			this.rootPanel.SuspendLayout ();
			this.panel1.SuspendLayout ();
			((ISupportInitialize) (this.order_ItemList)).BeginInit ();
			this.SuspendLayout ();
			//
			// genericEntryPanel
			//
			this.genericEntryPanel.Controls.Add (this.order_ItemList);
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
			this.panel1.Controls.Add (this.order_ClientLN);
			this.panel1.Controls.Add (this.label1);
			this.panel1.Dock = DockStyle.Top;
			this.panel1.Location = new Point (11, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size (909, 40);
			this.panel1.TabIndex = 1;
			//
			// label1
			//
			this.label1.AutoSize = true;
			this.label1.Location = new Point (10, 13);
			this.label1.Name = "label1";
			this.label1.Size = new Size (50, 17);
			this.label1.TabIndex = 0;
			this.label1.Text = "Client";
			//
			// order_ClientLN
			//
			this.order_ClientLN.Location = new Point (130, 10);
			this.order_ClientLN.Name = "order_ClientLN";
			this.order_ClientLN.Size = new Size (300, 24);
			this.order_ClientLN.TabIndex = 1;
			//
			// order_ItemList
			//
			this.order_ItemList.AllowUserToAddRows = false;
			this.order_ItemList.AllowUserToDeleteRows = false;
			this.order_ItemList.AllowUserToResizeRows = false;
			this.order_ItemList.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.order_ItemList.Columns.AddRange (new DataGridViewColumn[] {
				this.ProductLN,
				this.Price,
				this.Quantity});
			this.order_ItemList.Dock = DockStyle.Fill;
			this.order_ItemList.Location = new Point (11, 40);
			this.order_ItemList.Name = "order_ItemList";
			this.order_ItemList.RowHeadersVisible = false;
			this.order_ItemList.RowTemplate.Height = 24;
			this.order_ItemList.Size = new Size (909, 194);
			this.order_ItemList.TabIndex = 10;
			//
			// ProductLN
			//
			this.ProductLN.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			this.ProductLN.HeaderText = "Product name";
			this.ProductLN.MinimumWidth = 160;
			this.ProductLN.Name = "ProductLN";
			this.ProductLN.SortMode = DataGridViewColumnSortMode.NotSortable;
			//
			// Price
			//
			this.Price.HeaderText = "Price";
			this.Price.Name = "Price";
			this.Price.Width = 150;
			//
			// Quantity
			//
			this.Quantity.HeaderText = "Quantity";
			this.Quantity.Name = "Quantity";
			this.Quantity.Width = 150;
			//
			// GUI
			//
			this.AutoScaleMode = AutoScaleMode.None;
			this.AutoScroll = true;
			this.BackColor = SystemColors.Control;
			this.ClientSize = new Size (931, 629);
			this.Name = "GUI";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Order";
			this.genericEntryPanel.ResumeLayout (false);
			this.customOrGenericPanel.ResumeLayout (false);
			this.rootPanel.ResumeLayout (false);
			this.panel1.ResumeLayout (false);
			this.panel1.PerformLayout ();
			((ISupportInitialize) (this.order_ItemList)).EndInit ();
			this.ResumeLayout (false);
			this.PerformLayout ();
		}

		#endregion
	}
}
