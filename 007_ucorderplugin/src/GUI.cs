/*
 * Hosts an order editor inside a form whose client and product selectors feed it, and holds the
 * editor to one workflow stage. The constructor embeds crud_order_plugin.GUI, registers useClient
 * and useProduct with the selectors, and swaps the editor's create and update handlers for local
 * ones that run the original and then reapply the stage through KeepUCMode. SetUCMode picks the
 * stage. After an update that changes the order's status, stock is reduced for any status but
 * "Quote", and a "Confirmed" order also adds an entry to the single account.
 */
using System;
using System.Windows.Forms;

using a2i2m.system;

namespace uc_order_plugin
{
	public partial class GUI : System.Windows.Forms.Form
	{
		public static void UsedForJIT()
		{
		}

		public GUI()
		{
			InitializeComponent();

			// The editor is a Form, so it must stop being top-level before it can sit in the
			// theOrder panel as a filled child control.
			crudOrder = new crud_order_plugin.GUI();
			crudOrder.TopLevel = false;
			crudOrder.FormBorderStyle = FormBorderStyle.None;
			crudOrder.Dock = DockStyle.Fill;
			theOrder.Controls.Add(crudOrder);
			crudOrder.Show();

			clientSubElementSelector.SetUseCallBack(useClient);
			productSubElementSelector.SetUseCallBack(useProduct);
			crudOrder.ReplaceCreateCallBack(overloadOrderCreate_Click);
			crudOrder.ReplaceUpdateCallBack(overloadOrderUpdate_Click);

			a2im_ctrl.Conf.ConfigureGUIA2IM(this);
		}

		public void SetUCMode(String mode)
		{
			// ucMode is stored before the mode is checked, so KeepUCMode replays even an
			// unsupported value.
			ucMode = mode;
			if (mode == "QuoteOnly")
			{
				crudOrder.SetStatus("Quote", false);
			}

			else if (mode == "ConfirmOnly")
			{
				// These stages lock both selectors, so the client and products of a loaded order
				// can't be changed.
				productSubElementSelector.Enabled = false;
				clientSubElementSelector.Enabled = false;
				crudOrder.SetStatus("Quote", true);
				crudOrder.SetCRUDMode("UpdateOnly");
			}

			else if (mode=="ShipOnly")
			{
				productSubElementSelector.Enabled= false;
				clientSubElementSelector.Enabled = false;
				crudOrder.SetStatus("Confirmed", true);
				crudOrder.SetCRUDMode("UpdateOnly");
			}

			else
			{
				a2i2m.system.HRLogger.GUIFatalError("UCMode "+mode + " isn't supported here");
			}
		}

		private String ucMode = null;

		/// <summary>
		/// A save clears the order form, status and search filter included; they are set again so
		/// that the next order is made, or looked up, in this screen's mode.
		/// </summary>
		private void KeepUCMode()
		{
			// lastElemNameUpdated is null when no save went through, and then the form is left as
			// it is.
			if (ucMode != null && crudOrder.lastElemNameUpdated != null)
			{
				SetUCMode(ucMode);
			}
		}

		/// <summary>
		/// With getCrud true it hands the selector a fresh client editor; otherwise elemName is the
		/// chosen client, and null is returned.
		/// </summary>
		private a2im_ctrl.CrudGUICtrl useClient(bool getCrud, String elemName)
		{
			if (getCrud)
			{
				return new crud_client_plugin.GUI();
			}
			else
			{
				crudOrder.SetClient(elemName);
				// The cached price list belongs to the previous client, so it is dropped and
				// GetPriceList reloads it for the next product.
				GetPriceList_crudPriceList = null;
			}

			return null;
		}

		crud_price_list_plugin.GUI GetPriceList_crudPriceList = null;
		/// <summary>
		/// Caches the client's price list on first use; when the client names no list, that is
		/// reported and nothing is cached, so the next call tries again.
		/// </summary>
		private crud_price_list_plugin.GUI GetPriceList()
		{
			if (GetPriceList_crudPriceList != null)
			{
				return GetPriceList_crudPriceList;
			}

			String priceListName = "";
			crud_client_plugin.GUI crudClient = new crud_client_plugin.GUI();
			crudClient.BOLoad(crudOrder.GetClient());
			priceListName = crudClient.GetPriceList(true);
			if (priceListName == "")
			{
				HRLogger.GUIInfo("Can't find any price list","Invalid operation");
				return null;
			}

			GetPriceList_crudPriceList = new crud_price_list_plugin.GUI();
			GetPriceList_crudPriceList.BOLoad(priceListName);
			return GetPriceList_crudPriceList;
		}

		private a2im_ctrl.CrudGUICtrl useProduct(bool getCrud, String productName)
		{
			if (getCrud)
			{
				return new crud_product_plugin.GUI();
			}
			else
			{
 				// Prices come only from the client's price list, so a client must be chosen first.
 				if (crudOrder.GetClient() == "")
				{
					HRLogger.GUIInfo("You must first select the client", "Invalid operation");
					return null;
				}

				String productPriceXml = null;
				crud_price_list_plugin.GUI crudPriceList = GetPriceList();
				if (crudPriceList == null)
				{
					return null;
				}
				productPriceXml = crudPriceList.GetPrice(productName);

				if (productPriceXml == "")
				{
					crud_client_plugin.GUI crudClient = new crud_client_plugin.GUI();
					crudClient.BOLoad(crudOrder.GetClient());
					string BUGBUGname = crudClient.GetPriceList(true);

					HRLogger.GUIInfo("Price list " + BUGBUGname + " doesn't contain " + productName, "Invalid operation");


					return null;
				}

				crudOrder.AddNewProduct(productName, productPriceXml, "1");
			}
			return null;
		}

		private void overloadOrderCreate_Click(object sender, EventArgs e)
		{
			crudOrder.bCreate_Click(sender, e);
			KeepUCMode();
		}

		private void overloadOrderUpdate_Click(object sender, EventArgs e)
		{
			// The stored status before this save; a new order has none.
			String editedName = crudOrder.GetEditedElemNameUI();
			// The element is read from the store before bUpdate_Click runs, because afterwards it
			// would already hold the new status.
			String previousStatus = editedName == null ? null : new a2i2m.element_manager.HRElementImpl(
				HRTools.GetHRElemFactoryWS().GetElementUI(editedName)).GetEntryValueAt("HRE/Common/Status");
			crudOrder.bUpdate_Click(sender,e);
			KeepUCMode();

			String orderName = crudOrder.lastElemNameUpdated;
			if (orderName == null)
			{
				return;
			}
			// The saved order is loaded from the store instead of being read from the editor,
			// whose fields the save has cleared.
			crud_order_plugin.GUI order = new crud_order_plugin.GUI();
			String orderElementName = crudOrder.lastElemNameUpdated;

			order.BOLoad(orderElementName);
			String status=order.GetStatus();
			// Stock and account move only on the save that gives the order its status, so saving
			// it again with the same status deducts nothing more.
			if (status == previousStatus)
			{
				return;
			}
			if (status != "Quote")
			{
				String stockName = null;
				crud_client_plugin.GUI crudClient = new crud_client_plugin.GUI();
				crudClient.BOLoad(order.GetClient());
				stockName = crudClient.GetStock(true);
				if (stockName == "")
				{
					HRLogger.GUIInfo("Can't find any stock", "Invalid operation");
					return;
				}
				crud_stock_plugin.GUI crudStock = new crud_stock_plugin.GUI();
				crudStock.BOLoad(stockName);

				String[][] productsAndQuantities = order.GetAllProductsAndQuantities();
				for (int i = 0; i < productsAndQuantities[0].Length; i++)
				{
					String product = productsAndQuantities[0][i];
					// Row 0 holds product names and row 1 their quantities; the invariant culture
					// reads "2.5" as 2.5 on any locale, and -2.5 goes to the stock.
					float quantity = float.Parse(productsAndQuantities[1][i], System.Globalization.NumberFormatInfo.InvariantInfo);
					crudStock.UpdateProductData(product, -quantity,status);
				}

				crudStock.BOSave();
			}

			if (status == "Confirmed")
			{
				String[] accountPathList = HRTools.GetHRElemFactoryWS().GetElementFilesFromMetaUI
												("Account",
												(String)HRAppCtrl.registry["core/corpName"]);

				// only one account file/element
				if (accountPathList.Length != 1)
				{
					HRLogger.GUIInfo("There should be only one account.", "Input error");
					return;
				}

				// The length check above leaves exactly one path, so this loop runs once.
				for (int i = 0; i < accountPathList.Length; i++)
				{
					crud_account_plugin.GUI account = new crud_account_plugin.GUI();
					account.BOLoad(accountPathList[0]);
					String priceWithTaxes = order.GetTotalPrice();
					// The amount without taxes is "0" followed by the total's text from its first
					// "(" onward.
					String priceWithoutTaxes = "0" + priceWithTaxes.Substring(priceWithTaxes.IndexOf("("));
					account.AddNewEntry("no code", priceWithoutTaxes, priceWithTaxes, orderElementName);
					account.BOSave();
				}
			}
		}
	}
}
