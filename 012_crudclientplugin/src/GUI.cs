namespace crud_client_plugin {
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;

	using a2im_ctrl;

	/// <summary>
	/// Element form of the Client meta: the links to the client's price list and stock, and its
	/// address.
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
			return "Client";
		}

		public void SetPriceList (string ui) {
			client_PriceListLN.Text = ui;
		}

		public void SetStock (string ui) {
			client_StockLN.Text = ui;
		}

		/// <summary>
		/// The client's price list, or "" when none. With useDefault an empty link falls back to
		/// the corp's first price list ("" when the corp has none either).
		/// </summary>
		public string GetPriceList (bool useDefault) {
			return GetLink(client_PriceListLN.Text, useDefault ? "PriceList" : null);
		}

		/// <summary>
		/// Same contract as GetPriceList, for the stock.
		/// </summary>
		public string GetStock (bool useDefault) {
			return GetLink(client_StockLN.Text, useDefault ? "Stock" : null);
		}

		private static string GetLink (string link, string defaultMeta) {
			if (!String.IsNullOrEmpty(link))
				return link;
			if (defaultMeta == null)
				return "";
			// GetDefaultElemem tells the user and returns null when the corp has no such element.
			return GetDefaultElemem(defaultMeta) ?? "";
		}
	}
}
