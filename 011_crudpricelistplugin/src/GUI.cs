namespace crud_price_list_plugin {
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;

	using a2im_ctrl;

	/// <summary>
	/// Element form of the PriceList meta: HRE/PriceList/ItemList maps to the grid
	/// priceList_ItemList, one row per product with its price written "number(unit)".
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
			return "PriceList";
		}

		//--------------------------------------------
		// 
		//--------------------------------------------
		public override void SetManagedMode (bool b) {
			base.SetManagedMode(b);
			// Rows are added or removed only through these buttons, since the grid itself forbids
			// user add and delete.
			addProduct.Enabled = !b;
			suppressProduct.Enabled = !b;
			// Column 0 is the product used as the row key, so it cannot be renamed in managed mode.
			priceList_ItemList.Columns[0].ReadOnly = b;
		}

		/// <summary>
		/// The Price cell of the first row whose ProductLN equals productUi exactly; "" when no row
		/// matches or its price is empty.
		/// </summary>
		public string GetPrice (string productUi) {
			string price = GetCellInTable(priceList_ItemList, "ProductLN", productUi, "Price");
			return price ?? "";
		}

		private void addProduct_Click(object sender, EventArgs e) {
			AddRowInTable(priceList_ItemList);
		}

		private void suppressProduct_Click(object sender, EventArgs e) {
			DelRowInTable(priceList_ItemList);
		}
	}
}
