namespace crud_account_plugin {
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	using a2im_ctrl;

	public partial class GUI : CrudGUICtrl {
		//--------------------------------------------
		private System.ComponentModel.IContainer components;
		public DataGridView account_EntryList;
		private DataGridViewTextBoxColumn Code;
		private DataGridViewTextBoxColumn PriceWithoutTaxes;
		private DataGridViewTextBoxColumn PriceWithTaxes;
		private DataGridViewTextBoxColumn OrderLN;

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
			this.account_EntryList = new DataGridView ();
			this.Code = new DataGridViewTextBoxColumn ();
			this.PriceWithoutTaxes = new DataGridViewTextBoxColumn ();
			this.PriceWithTaxes = new DataGridViewTextBoxColumn ();
			this.OrderLN = new DataGridViewTextBoxColumn ();
			this.genericEntryPanel.SuspendLayout ();
			this.customOrGenericPanel.SuspendLayout ();
			this.rootPanel.SuspendLayout ();
			((ISupportInitialize) (this.account_EntryList)).BeginInit ();
			this.SuspendLayout ();
			//
			// genericEntryPanel
			//
			this.genericEntryPanel.Controls.Add (this.account_EntryList);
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
			// account_EntryList
			//
			this.account_EntryList.AllowUserToAddRows = false;
			this.account_EntryList.AllowUserToDeleteRows = false;
			this.account_EntryList.AllowUserToResizeRows = false;
			this.account_EntryList.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.account_EntryList.Columns.AddRange (new DataGridViewColumn[] {
				this.Code,
				this.PriceWithoutTaxes,
				this.PriceWithTaxes,
				this.OrderLN});
			this.account_EntryList.Dock = DockStyle.Fill;
			this.account_EntryList.Location = new Point (11, 0);
			this.account_EntryList.Name = "account_EntryList";
			this.account_EntryList.RowHeadersVisible = false;
			this.account_EntryList.RowTemplate.Height = 24;
			this.account_EntryList.Size = new Size (909, 234);
			this.account_EntryList.TabIndex = 10;
			//
			// Code
			//
			this.Code.HeaderText = "Code";
			this.Code.Name = "Code";
			this.Code.Width = 150;
			//
			// PriceWithoutTaxes
			//
			this.PriceWithoutTaxes.HeaderText = "Price without taxes";
			this.PriceWithoutTaxes.Name = "PriceWithoutTaxes";
			this.PriceWithoutTaxes.Width = 150;
			//
			// PriceWithTaxes
			//
			this.PriceWithTaxes.HeaderText = "Price with taxes";
			this.PriceWithTaxes.Name = "PriceWithTaxes";
			this.PriceWithTaxes.Width = 150;
			//
			// OrderLN
			//
			this.OrderLN.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			this.OrderLN.HeaderText = "Order";
			this.OrderLN.MinimumWidth = 160;
			this.OrderLN.Name = "OrderLN";
			this.OrderLN.SortMode = DataGridViewColumnSortMode.NotSortable;
			//
			// GUI
			//
			this.AutoScaleMode = AutoScaleMode.None;
			this.AutoScroll = true;
			this.BackColor = SystemColors.Control;
			this.ClientSize = new Size (931, 629);
			this.Name = "GUI";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Account";
			this.genericEntryPanel.ResumeLayout (false);
			this.customOrGenericPanel.ResumeLayout (false);
			this.rootPanel.ResumeLayout (false);
			((ISupportInitialize) (this.account_EntryList)).EndInit ();
			this.ResumeLayout (false);
			this.PerformLayout ();
		}

		#endregion
	}
}
