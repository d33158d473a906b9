namespace crud_product_plugin {
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;

	using a2im_ctrl;

	/// <summary>
	/// Element form of the Product meta: HRE/Product/Description maps to product_Description.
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
			return "Product";
		}
	}
}
