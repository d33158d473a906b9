namespace crud_order_plugin {
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;

	using a2im_ctrl;

	/// <summary>
	/// Element form of the Order meta: the client link and the grid order_ItemList, one row per
	/// product with its unit price ("number(unit)") and quantity.
	/// </summary>
	public partial class GUI : CrudGUICtrl {
		//--------------------------------------------
		//--------------------------------------------
		public static void UsedForJIT () {
		}

		//--------------------------------------------
		//--------------------------------------------
		public GUI () {
			// This call is required by the Windows Form Designer.
			InitializeComponent ();

			Conf.ConfigureGUIA2IM (this);

			//--------------------------------------
			//--------------------------------------
			metaElementName = GetMetaElementName ();

			//--------------------------------------
			//--------------------------------------
			FinishInit();
		}

		//--------------------------------------------
		//--------------------------------------------
		public static string GetMetaElementName () {
			return "Order";
		}

		public void SetClient (string ui) {
			order_ClientLN.Text = ui;
		}

		/// <summary>
		/// The client link, "" when none.
		/// </summary>
		public string GetClient () {
			return order_ClientLN.Text ?? "";
		}

		public void AddNewProduct (string ui, string price, string quantity) {
			AddRowInTable(order_ItemList, ui, price, quantity);
		}

		public string GetStatus () {
			return common_Status.Text;
		}

		/// <summary>
		/// Sets the status; when locked, the status box becomes read-only so that the status moves
		/// only through the possible-status list.
		/// </summary>
		public void SetStatus (string status, bool locked) {
			common_Status.Text = status;
			common_Status.ReadOnly = locked;
		}

		/// <summary>
		/// { product names, quantities }, matched by row.
		/// </summary>
		public string[][] GetAllProductsAndQuantities () {
			return new string[][] {
				GetAllColInTable(order_ItemList, order_ItemList.Columns["ProductLN"].Index),
				GetAllColInTable(order_ItemList, order_ItemList.Columns["Quantity"].Index) };
		}

		/// <summary>
		/// Sum of price times quantity over the rows, as money "number(unit)" in the first row's
		/// unit; "0(default money symbol)" when there are no rows.
		/// </summary>
		public string GetTotalPrice () {
			if (order_ItemList.RowCount == 0)
				return "0(" + Conf.GetDefaultMoneySymbol() + ")";
			string total = "0";
			for (int i = 0; i < order_ItemList.RowCount; i++) {
				DataGridViewRow row = order_ItemList.Rows[i];
				total = AddQuantityValueUnits(total, (string)row.Cells["Quantity"].Value,
					(string)row.Cells["Price"].Value, "m");
			}
			return total;
		}
	}
}
