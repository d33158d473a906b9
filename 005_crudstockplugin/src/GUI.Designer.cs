namespace crud_stock_plugin {
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	using a2im_ctrl;

	public partial class GUI : CrudGUICtrl {
		//--------------------------------------------
		private System.ComponentModel.IContainer components;
		private Panel panel2;
		private ToolTip toolTip1;
		private Panel panel1;
		private Label label2;
		private Label label1;
		private ImageList imageList1;
		private Button suppressProduct;
		public Button addProduct;
		public DataGridView stock_ItemList;
		private DataGridViewTextBoxColumn ProductLN;
		private DataGridViewTextBoxColumn ProductQuantity;
		private DataGridViewTextBoxColumn ProductCurQuantity;
		private DataGridViewTextBoxColumn ProductMinQuantity;
		private DataGridViewTextBoxColumn ProductMaxQuantity;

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
			ComponentResourceManager resources = new ComponentResourceManager (typeof (GUI));
			this.panel2 = new Panel ();
			this.toolTip1 = new ToolTip (this.components);
			this.panel1 = new Panel ();
			this.suppressProduct = new Button ();
			this.imageList1 = new ImageList (this.components);
			this.addProduct = new Button ();
			this.label1 = new Label ();
			this.label2 = new Label ();
			this.stock_ItemList = new DataGridView ();
			this.ProductLN = new DataGridViewTextBoxColumn ();
			this.ProductQuantity = new DataGridViewTextBoxColumn ();
			this.ProductCurQuantity = new DataGridViewTextBoxColumn ();
			this.ProductMinQuantity = new DataGridViewTextBoxColumn ();
			this.ProductMaxQuantity = new DataGridViewTextBoxColumn ();
			this.genericEntryPanel.SuspendLayout ();
			this.customOrGenericPanel.SuspendLayout ();
			this.rootPanel.SuspendLayout ();
			this.panel1.SuspendLayout ();
			((ISupportInitialize) (this.stock_ItemList)).BeginInit ();
			this.SuspendLayout ();
			//
			// genericEntryPanel
			//
			this.genericEntryPanel.Controls.Add (this.stock_ItemList);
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
			// panel2
			//
			this.panel2.Dock = DockStyle.Fill;
			this.panel2.Location = new Point (0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Padding = new Padding (10, 0, 10, 10);
			this.panel2.Size = new Size (707, 444);
			this.panel2.TabIndex = 4;
			//
			// toolTip1
			//
			this.toolTip1.IsBalloon = true;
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
			this.suppressProduct.ImageAlign = ContentAlignment.MiddleRight;
			this.suppressProduct.ImageKey = "a2im_logout.png";
			this.suppressProduct.ImageList = this.imageList1;
			this.suppressProduct.Location = new Point (200, 10);
			this.suppressProduct.Name = "suppressProduct";
			this.suppressProduct.Padding = new Padding (10, 0, 0, 0);
			this.suppressProduct.Size = new Size (210, 26);
			this.suppressProduct.TabIndex = 16;
			this.suppressProduct.Text = "Suppress product";
			this.suppressProduct.TextImageRelation = TextImageRelation.ImageBeforeText;
			this.suppressProduct.UseVisualStyleBackColor = true;
			this.suppressProduct.Click += new EventHandler (this.suppressProduct_Click);
			//
			// imageList1
			//
			this.imageList1.ImageStream = ((ImageListStreamer) (resources.GetObject ("imageList1.ImageStream")));
			this.imageList1.TransparentColor = Color.Transparent;
			this.imageList1.Images.SetKeyName (0, "a2im_login.png");
			this.imageList1.Images.SetKeyName (1, "a2im_logout.png");
			this.imageList1.Images.SetKeyName (2, "a2im_blue_plus.png");
			//
			// addProduct
			//
			this.addProduct.Font = new Font ("Microsoft Sans Serif", 9F);
			this.addProduct.ImageAlign = ContentAlignment.MiddleRight;
			this.addProduct.ImageKey = "a2im_login.png";
			this.addProduct.ImageList = this.imageList1;
			this.addProduct.Location = new Point (10, 10);
			this.addProduct.Name = "addProduct";
			this.addProduct.Padding = new Padding (10, 0, 0, 0);
			this.addProduct.Size = new Size (180, 26);
			this.addProduct.TabIndex = 15;
			this.addProduct.Text = "Add product";
			this.addProduct.TextImageRelation = TextImageRelation.ImageBeforeText;
			this.addProduct.UseVisualStyleBackColor = true;
			this.addProduct.Click += new EventHandler (this.addProduct_Click);
			//
			// label1
			//
			this.label1.AutoSize = true;
			this.label1.Location = new Point (10, 40);
			this.label1.Name = "label1";
			this.label1.Size = new Size (395, 17);
			this.label1.TabIndex = 12;
			this.label1.Text = "Add or remove a user (then select authorisations in the table)";
			//
			// label2
			//
			this.label2.AutoSize = true;
			this.label2.Location = new Point (10, 110);
			this.label2.Name = "label2";
			this.label2.Size = new Size (266, 17);
			this.label2.TabIndex = 10;
			this.label2.Text = "Enter authorisation levels for each plugin";
			//
			// stock_ItemList
			//
			this.stock_ItemList.AllowUserToAddRows = false;
			this.stock_ItemList.AllowUserToDeleteRows = false;
			this.stock_ItemList.AllowUserToResizeRows = false;
			this.stock_ItemList.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.stock_ItemList.Columns.AddRange (new DataGridViewColumn[] {
				this.ProductLN,
				this.ProductQuantity,
				this.ProductCurQuantity,
				this.ProductMinQuantity,
				this.ProductMaxQuantity});
			this.stock_ItemList.Dock = DockStyle.Fill;
			this.stock_ItemList.Location = new Point (11, 40);
			this.stock_ItemList.Name = "stock_ItemList";
			this.stock_ItemList.RowHeadersVisible = false;
			this.stock_ItemList.RowTemplate.Height = 24;
			this.stock_ItemList.Size = new Size (909, 194);
			this.stock_ItemList.TabIndex = 10;
			//
			// ProductLN
			//
			this.ProductLN.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			this.ProductLN.HeaderText = "Product name";
			this.ProductLN.MinimumWidth = 160;
			this.ProductLN.Name = "ProductLN";
			this.ProductLN.SortMode = DataGridViewColumnSortMode.NotSortable;
			//
			// ProductQuantity
			//
			this.ProductQuantity.HeaderText = "Product quantity";
			this.ProductQuantity.Name = "ProductQuantity";
			this.ProductQuantity.Width = 150;
			//
			// ProductCurQuantity
			//
			this.ProductCurQuantity.HeaderText = "Product current quantity";
			this.ProductCurQuantity.Name = "ProductCurQuantity";
			this.ProductCurQuantity.Width = 150;
			//
			// ProductMinQuantity
			//
			this.ProductMinQuantity.HeaderText = "Product min quantity";
			this.ProductMinQuantity.Name = "ProductMinQuantity";
			this.ProductMinQuantity.Width = 150;
			//
			// ProductMaxQuantity
			//
			this.ProductMaxQuantity.HeaderText = "Product max quantity";
			this.ProductMaxQuantity.Name = "ProductMaxQuantity";
			this.ProductMaxQuantity.Width = 150;
			//
			// GUI
			//
			this.AutoScaleMode = AutoScaleMode.None;
			this.AutoScroll = true;
			this.BackColor = SystemColors.Control;
			this.ClientSize = new Size (931, 629);
			this.Name = "GUI";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Stock";
			this.genericEntryPanel.ResumeLayout (false);
			this.customOrGenericPanel.ResumeLayout (false);
			this.rootPanel.ResumeLayout (false);
			this.panel1.ResumeLayout (false);
			((ISupportInitialize) (this.stock_ItemList)).EndInit ();
			this.ResumeLayout (false);
			this.PerformLayout ();
		}

		#endregion
	}
}
