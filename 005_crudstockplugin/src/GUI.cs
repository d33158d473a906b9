/*
 * Stock-management panel built on CrudGUICtrl: the constructor lays out the controls, applies the
 * Conf settings, records the meta element name and only then calls FinishInit. Each product is a
 * row of stock_ItemList whose first column holds its name. Adding, deleting and listing go through
 * the base class table helpers. UpdateProductData adds an amount to one quantity column of the
 * first row whose name matches.
 */
namespace crud_stock_plugin {
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Globalization;

	using a2im_ctrl;

	public partial class GUI : CrudGUICtrl{
		//--------------------------------------------
		//--------------------------------------------
		public static void UsedForJIT () {
		}

		//--------------------------------------------
		//--------------------------------------------
		public GUI () {
			// This call is required by the Windows Form Designer.
			InitializeComponent ();

			// Runs after InitializeComponent, so the controls it receives already exist.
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
			return "Stock";
		}

		//--------------------------------------------
		// 
		//--------------------------------------------
		public override void SetManagedMode (bool b) {
            base.SetManagedMode(b);
			// Passing true disables both buttons and locks the name column; passing false unlocks
			// all three.
			addProduct.Enabled = !b;
            suppressProduct.Enabled = !b;
            stock_ItemList.Columns[0].ReadOnly = b;
		}

		//--------------------------------------------
		// 
		//--------------------------------------------
		public void AddNewProduct (string name, string quantity, string curQuantity,
                                   string minQuantity, string maxQuantity) {

			AddRowInTable (stock_ItemList, name, quantity, curQuantity, minQuantity, maxQuantity);
		}
		public void DeleteProduct (int row) {
			DelRowInTable(stock_ItemList, row);
		}

        public string[] GetSelectedProducts()
        {
            return GetSelectedColInTable(stock_ItemList, 0);
        }

        public string[] GetCurrentProducts()
        {
            return GetAllColInTable(stock_ItemList, 0);
        }

        public void UpdateProductData(string product, float quantity, string status)
        {
            // "Shipped" picks column 2 (current quantity); "Confirmed" and any other status pick
            // column 1 (quantity).
            int idx = 1;
            if (status == "Confirmed")
                idx = 1;
            else if (status == "Shipped")
                idx = 2;
            for (int i = 0; i < stock_ItemList.RowCount; i++ )
            {
                string curProduct = (string)stock_ItemList.Rows[i].Cells[0].Value;
                if (curProduct == product)
                {
                    // The cell must hold an invariant-format number string, e.g. "4.5" with
                    // quantity 2 becomes "6.5".
                    float curQuantity = Single.Parse((string)stock_ItemList.Rows[i].Cells[idx].Value, NumberFormatInfo.InvariantInfo);
                    stock_ItemList.Rows[i].Cells[idx].Value = (curQuantity + quantity).ToString(NumberFormatInfo.InvariantInfo);
                    // Only the first matching row changes; if no row matches, the table is left as
                    // it was.
                    break;
                }
            }
        }

		/// <summary>
		/// Calls the table helper with no cell values, unlike AddNewProduct, which passes all five.
		/// </summary>
		private void addProduct_Click(object sender, EventArgs e) {
            AddRowInTable(stock_ItemList);
		}

		private void suppressProduct_Click(object sender, EventArgs e) {
            DelRowInTable(stock_ItemList);
		}
    }
}
