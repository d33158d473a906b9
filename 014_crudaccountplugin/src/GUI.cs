namespace crud_account_plugin {
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;

	using a2im_ctrl;

	/// <summary>
	/// Element form of the Account meta: the grid account_EntryList, one row per booked order.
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
			return "Account";
		}

		public void AddNewEntry (string code, string priceWithoutTaxes, string priceWithTaxes, string orderUi) {
			AddRowInTable(account_EntryList, code, priceWithoutTaxes, priceWithTaxes, orderUi);
		}
	}
}
