namespace crud_price_list_plugin {
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	using a2im_ctrl;

	public partial class GUI : CrudGUICtrl {
		//--------------------------------------------
		private System.ComponentModel.IContainer components;
		private Panel panel1;
		private Button suppressProduct;
		public Button addProduct;
		public DataGridView priceList_ItemList;
		private DataGridViewTextBoxColumn ProductLN;
		private DataGridViewTextBoxColumn Price;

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
			this.suppressProduct = new Button ();
			this.addProduct = new Button ();
			this.priceList_ItemList = new DataGridView ();
			this.ProductLN = new DataGridViewTextBoxColumn ();
			this.Price = new DataGridViewTextBoxColumn ();
			this.genericEntryPanel.SuspendLayout ();
			this.customOrGenericPanel.SuspendLayout ();
			this.rootPanel.SuspendLayout ();
			this.panel1.SuspendLayout ();
			((ISupportInitialize) (this.priceList_ItemList)).BeginInit ();
			this.SuspendLayout ();
			//
			// genericEntryPanel
			//
			this.genericEntryPanel.Controls.Add (this.priceList_ItemList);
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
			this.panel1.Controls.Add (this.suppressProduct);
			this.panel1.Controls.Add (this.addProduct);
			this.panel1.Dock = DockStyle.Top;
			this.panel1.Location = new Point (11, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size (909, 40);
			this.panel1.TabIndex = 1;
			//
			// suppressProduct
			//
			this.suppressProduct.Font = new Font ("Microsoft Sans Serif", 9F);
			this.suppressProduct.Location = new Point (200, 10);
			this.suppressProduct.Name = "suppressProduct";
			this.suppressProduct.Padding = new Padding (10, 0, 0, 0);
			this.suppressProduct.Size = new Size (210, 26);
			this.suppressProduct.TabIndex = 16;
			this.suppressProduct.Text = "Suppress product";
			this.suppressProduct.UseVisualStyleBackColor = true;
			this.suppressProduct.Click += new EventHandler (this.suppressProduct_Click);
			//
			// addProduct
			//
			this.addProduct.Font = new Font ("Microsoft Sans Serif", 9F);
			this.addProduct.Location = new Point (10, 10);
			this.addProduct.Name = "addProduct";
			this.addProduct.Padding = new Padding (10, 0, 0, 0);
			this.addProduct.Size = new Size (180, 26);
			this.addProduct.TabIndex = 15;
			this.addProduct.Text = "Add product";
			this.addProduct.UseVisualStyleBackColor = true;
			this.addProduct.Click += new EventHandler (this.addProduct_Click);
			//
			// priceList_ItemList
			//
			this.priceList_ItemList.AllowUserToAddRows = false;
			this.priceList_ItemList.AllowUserToDeleteRows = false;
			this.priceList_ItemList.AllowUserToResizeRows = false;
			this.priceList_ItemList.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.priceList_ItemList.Columns.AddRange (new DataGridViewColumn[] {
				this.ProductLN,
				this.Price});
			this.priceList_ItemList.Dock = DockStyle.Fill;
			this.priceList_ItemList.Location = new Point (11, 40);
			this.priceList_ItemList.Name = "priceList_ItemList";
			this.priceList_ItemList.RowHeadersVisible = false;
			this.priceList_ItemList.RowTemplate.Height = 24;
			this.priceList_ItemList.Size = new Size (909, 194);
			this.priceList_ItemList.TabIndex = 10;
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
			// GUI
			//
			this.AutoScaleMode = AutoScaleMode.None;
			this.AutoScroll = true;
			this.BackColor = SystemColors.Control;
			this.ClientSize = new Size (931, 629);
			this.Name = "GUI";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Price list";
			this.genericEntryPanel.ResumeLayout (false);
			this.customOrGenericPanel.ResumeLayout (false);
			this.rootPanel.ResumeLayout (false);
			this.panel1.ResumeLayout (false);
			((ISupportInitialize) (this.priceList_ItemList)).EndInit ();
			this.ResumeLayout (false);
			this.PerformLayout ();
		}

		#endregion
	}
}
