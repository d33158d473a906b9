/*
 * Runs the CRM and SCM workflow screens end to end. Each test logs a Client in, may seed elements
 * on the server through the HRElementFactory, and drives buttons and selectors as a user would. It
 * then reads the stored elements back through the same factory to check what the screens saved.
 * Seed must run before Order, because orders point at the acme client and chair product that Seed
 * stores. Dialogs opened by a click are handled by registering a Client.WhenShown callback before
 * that click. Several tests rely on PriceList_17, Stock_15 and Account_16 already existing on the
 * server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using a2i2m.element_manager;
using a2i2m.repository;
using a2i2m.system;
using a2im_ctrl;
using Xunit;

namespace a2im.Tests
{
    /// <summary>
    /// The CRM and SCM workflows' jobs, through their buttons and the use-case screens they open,
    /// against a running server.
    /// </summary>
    public class WorkflowTests : IDisposable
    {
        /// <summary>
        /// One logged-in client per test instance; xUnit builds a new instance for each test, so
        /// each test starts from its own login.
        /// </summary>
        private Client client = new Client();
        /// <summary>
        /// Gives direct access to stored elements without going through the UI, both for seeding
        /// and for checking what the screens saved.
        /// </summary>
        private HRElementFactory factory;

        public WorkflowTests()
        {
            client.LogIn();
            factory = HRTools.GetHRElemFactoryWS();
        }

        /// <summary>
        /// xUnit calls this after each test, closing the client opened in the constructor.
        /// </summary>
        public void Dispose()
        {
            client.Dispose();
        }

        /// <summary>
        /// Stores the entry values (path, value, path, value…) in the element ui, or in a new
        /// element when ui is a meta name; returns the element's ui.
        /// </summary>
        private string Save(string ui, params string[] entries)
        {
            // A ui with no underscore, such as "Product", is taken as a meta name, and a new
            // element is created for it. A ui like "PriceList_17" names an existing element, which
            // Stored then loads, so that element must already be on the server.
            if (!ui.Contains("_"))
                ui = factory.CreateElement(ui, "admin", "jalviren");
            HRElementImpl elem = Stored(ui);
            // entries alternate path and value, so the loop steps by two, and an odd count throws
            // at the last path. Values are set in the order given, for example an item count
            // before the item paths.
            for (int i = 0; i < entries.Length; i += 2)
                elem.SetEntryValueAt(entries[i], entries[i + 1]);
            // Serialises the edited element and writes it back under the same ui.
            factory.SaveElementUI("admin", ui, elem.SerialiseHRElementImpl());
            return ui;
        }

        private HRElementImpl Stored(string ui)
        {
            // Builds a fresh HRElementImpl from what the factory returns for ui; tests call it
            // after a click to read what the screen saved.
            return new HRElementImpl(factory.GetElementUI(ui));
        }

        /// <summary>
        /// Seed sets these to the uis of the created elements. They stay null in tests that skip
        /// Seed, and Order needs acme and chair.
        /// </summary>
        private string chair, table, acme;

        /// <summary>
        /// Chair (10 EUR in the price list, 20 in stock) and Table (not priced, 5 in stock), and
        /// the client Acme on that price list and stock.
        /// </summary>
        private void Seed()
        {
            chair = Save("Product", "HRE/Common/Name", "Chair", "HRE/Product/Description", "Wooden chair");
            table = Save("Product", "HRE/Common/Name", "Table");
            // Only the chair gets a price, so when the table is later picked for Acme's quote, the
            // price-list lookup refuses it.
            Save("PriceList_17", "HRE/PriceList/ItemList", "1", "HRE/PriceList/ItemList/Item0/ProductLN", chair,
                "HRE/PriceList/ItemList/Item0/Price", "10(EUR)");
            // Both quantities start equal: confirming lowers ProductQuantity and shipping lowers
            // ProductCurQuantity, as the tests below check.
            Save("Stock_15", "HRE/Stock/ItemList", "2",
                "HRE/Stock/ItemList/Item0/ProductLN", chair, "HRE/Stock/ItemList/Item0/ProductQuantity", "20",
                "HRE/Stock/ItemList/Item0/ProductCurQuantity", "20",
                "HRE/Stock/ItemList/Item1/ProductLN", table, "HRE/Stock/ItemList/Item1/ProductQuantity", "5",
                "HRE/Stock/ItemList/Item1/ProductCurQuantity", "5");
            acme = Save("Client", "HRE/Common/Name", "Acme", "HRE/Client/PriceListLN", "PriceList_17", "HRE/Client/StockLN", "Stock_15");
        }

        /// <summary>
        /// An order of Acme for 3 chairs at 10 EUR.
        /// </summary>
        private string Order(string status)
        {
            // The status is a parameter so tests can hold a quote and a confirmed order side by
            // side and check which one each workflow offers.
            return Save("Order", "HRE/Common/Status", status, "HRE/Order/ClientLN", acme, "HRE/Order/ItemList", "1",
                "HRE/Order/ItemList/Item0/ProductLN", chair, "HRE/Order/ItemList/Item0/Price", "10(EUR)",
                "HRE/Order/ItemList/Item0/Quantity", "3");
        }

        private static void Click(Control form, string button)
        {
            Client.Get<Button>(form, button).PerformClick();
        }

        /// <summary>
        /// Opens the workflow from its menu, clicks its button and returns the screen it opens.
        /// </summary>
        private Form Open(string workflow, string button)
        {
            // Chooses the workflow by its menu item text; the clicked button then makes the
            // use-case screen client.Current, which is returned.
            client.Menu("menuWfPlugins", "menuWfPlugins_DropDownItemClicked", workflow);
            Click(client.Current, button);
            return client.Current;
        }

        /// <summary>
        /// Searches with the selector (Filter on the element form it opens, with the form empty)
        /// and uses the element found.
        /// </summary>
        private void Use(Form screen, string selector, string element)
        {
            SubElementSelector s = Client.Get<SubElementSelector>(screen, selector);
            // Registered before search_Click so it is in place when the search opens the element
            // form; clicking bCreate there with nothing typed runs the filter without criteria.
            Client.WhenShown(f => f is CrudGUICtrl, f => Click(f, "bCreate"));
            // The handlers are called directly with a null sender and empty args, standing in for
            // the selector's own clicks.
            Client.Call(s, "search_Click", null, EventArgs.Empty);
            ListBox found = Client.Get<ListBox>(s, "found");
            // Fails here if the filter did not list element, before any selection is made.
            Assert.Contains(element, found.Items.Cast<string>());
            found.SelectedItem = element;
            Client.Call(s, "useSelected_Click", null, EventArgs.Empty);
        }

        /// <summary>
        /// Clicks the form's button (Edit or Consult), picks element in the element list and
        /// returns the elements that list offered.
        /// </summary>
        private List<string> Pick(CrudGUICtrl form, string button, string element)
        {
            List<string> offered = null;
            // The callback copies the list before setting selectedElem, so offered holds what was
            // listed whether or not element is among it; offered stays null if no ElementSelector
            // shows.
            Client.WhenShown(f => f is ElementSelector, f =>
            {
                offered = ((ElementSelector)f).elementList.Items.Cast<string>().ToList();
                ((ElementSelector)f).selectedElem = element;
            });
            Click(form, button);
            return offered;
        }

        [Fact]
        public void CreateClientsLinksTheChosenPriceListAndStock()
        {
            Form screen = Open("CRM WF", "createNewClient");
            Use(screen, "priceListSubElementSelector", "PriceList_17");
            Use(screen, "stockSubElementSelector", "Stock_15");
            CrudGUICtrl form = Client.Get<CrudGUICtrl>(screen, "crudClient");
            form.common_Name.Text = "Acme";
            Click(form, "bCreate");
            // Single() also requires exactly one Client element for jalviren, so this test assumes
            // no other client is stored.
            HRElementImpl stored = Stored(factory.GetElementFilesFromMetaUI("Client", "jalviren").Single());
            Assert.Equal("Acme", stored.GetEntryValueAt("HRE/Common/Name"));
            Assert.Equal("PriceList_17", stored.GetEntryValueAt("HRE/Client/PriceListLN"));
            Assert.Equal("Stock_15", stored.GetEntryValueAt("HRE/Client/StockLN"));
        }

        [Fact]
        public void CreateQuotesPricesProductsFromTheClientsPriceList()
        {
            Seed();
            Form screen = Open("CRM WF", "createQuote");
            // A product picked before a client is refused with an info message, since prices come
            // from the client's price list.
            Use(screen, "productSubElementSelector", chair);
            Assert.Equal("You must first select the client", client.lastInfo);
            Use(screen, "clientSubElementSelector", acme);
            // The table is in Stock_15 but not in PriceList_17, so it is refused with the message
            // checked next.
            Use(screen, "productSubElementSelector", table);
            Assert.Equal("Price list PriceList_17 doesn't contain " + table, client.lastInfo);
            Use(screen, "productSubElementSelector", chair);
            CrudGUICtrl form = Client.Get<CrudGUICtrl>(screen, "crudOrder");
            Click(form, "bCreate");
            HRElementImpl quote = Stored(factory.GetElementFilesFromMetaUI("Order", "jalviren").Single());
            Assert.Equal("Quote", quote.GetEntryValueAt("HRE/Common/Status"));
            Assert.Equal(acme, quote.GetEntryValueAt("HRE/Order/ClientLN"));
            Assert.Equal("1", quote.GetEntryValueAt("HRE/Order/ItemList"));
            Assert.Equal(chair, quote.GetEntryValueAt("HRE/Order/ItemList/Item0/ProductLN"));
            Assert.Equal("10(EUR)", quote.GetEntryValueAt("HRE/Order/ItemList/Item0/Price"));
            // Using a product adds one line of quantity 1, priced from the list: 10(EUR) for the
            // chair.
            Assert.Equal("1", quote.GetEntryValueAt("HRE/Order/ItemList/Item0/Quantity"));
            Assert.Equal("Quote", form.common_Status.Text);
        }

        [Fact]
        public void ConfirmQuotesOffersQuotesOnlyAndBooksStockAndAccount()
        {
            Seed();
            string quote = Order("Quote");
            Order("Confirmed");
            CrudGUICtrl form = Client.Get<CrudGUICtrl>(Open("CRM WF", "confirmQuote"), "crudOrder");
            // Edit offers only the Quote-status order; the Confirmed one seeded alongside it is
            // filtered out.
            Assert.Equal(new List<string> { quote }, Pick(form, "bEdit", quote));
            form.possibleStatus.SelectedItem = "Confirmed";
            Click(form, "bUpdate");
            Assert.Equal("Confirmed", Stored(quote).GetEntryValueAt("HRE/Common/Status"));
            HRElementImpl stock = Stored("Stock_15");
            // Confirming books stock: ProductQuantity 20 minus 3 chairs gives 17, while
            // ProductCurQuantity stays at 20 until shipping.
            Assert.Equal("17", stock.GetEntryValueAt("HRE/Stock/ItemList/Item0/ProductQuantity"));
            Assert.Equal("20", stock.GetEntryValueAt("HRE/Stock/ItemList/Item0/ProductCurQuantity"));
            HRElementImpl account = Stored("Account_16");
            Assert.Equal("1", account.GetEntryValueAt("HRE/Account/EntryList"));
            Assert.Equal(quote, account.GetEntryValueAt("HRE/Account/EntryList/Entry0/OrderLN"));
            // The account entry is the order total: 3 × 10 EUR = 30(EUR).
            Assert.Equal("30(EUR)", account.GetEntryValueAt("HRE/Account/EntryList/Entry0/PriceWithTaxes"));
            // After the update no quote is left, so the list offered is empty; null is passed
            // because nothing is to be picked.
            Assert.Empty(Pick(form, "bEdit", null));
        }

        [Fact]
        public void ProvideProductInformationOnlyConsults()
        {
            Seed();
            // This workflow's screen is itself the CrudGUICtrl, unlike the others, which hold one
            // by name.
            CrudGUICtrl form = (CrudGUICtrl)Open("CRM WF", "productInfo");
            // Consult loads the chair into the form, without enabling any of the editing buttons
            // checked below.
            Pick(form, "bConsult", chair);
            Assert.Equal("Chair", form.common_Name.Text);
            Assert.Equal("Wooden chair", Client.Get<TextBox>(form, "product_Description").Text);
            foreach (string button in new[] { "bCreate", "bUpdate", "bDelete", "bEdit" })
                Assert.False(Client.Get<Button>(form, button).Enabled, button);
        }

        [Fact]
        public void ShipConfirmedOrdersOffersConfirmedOnesAndTakesTheCurrentQuantity()
        {
            Seed();
            Order("Quote");
            string confirmed = Order("Confirmed");
            CrudGUICtrl form = Client.Get<CrudGUICtrl>(Open("SCM WF", "shipConfirmeOrders"), "crudOrder");
            Assert.Equal(new List<string> { confirmed }, Pick(form, "bEdit", confirmed));
            form.possibleStatus.SelectedItem = "Shipped";
            Click(form, "bUpdate");
            Assert.Equal("Shipped", Stored(confirmed).GetEntryValueAt("HRE/Common/Status"));
            HRElementImpl stock = Stored("Stock_15");
            // Shipping leaves ProductQuantity at 20 and takes 3 from ProductCurQuantity, 20 − 3 =
            // 17; the account gets no entry.
            Assert.Equal("20", stock.GetEntryValueAt("HRE/Stock/ItemList/Item0/ProductQuantity"));
            Assert.Equal("17", stock.GetEntryValueAt("HRE/Stock/ItemList/Item0/ProductCurQuantity"));
            Assert.Equal("0", Stored("Account_16").GetEntryValueAt("HRE/Account/EntryList"));
            // Re-saving the shipped order through another workflow must not take stock again, so
            // CurQuantity is still 17 afterwards.
            CrudGUICtrl quotes = Client.Get<CrudGUICtrl>(Open("CRM WF", "createQuote"), "crudOrder");
            Assert.Contains(confirmed, Pick(quotes, "bEdit", confirmed));
            Click(quotes, "bUpdate");
            Assert.Equal("17", Stored("Stock_15").GetEntryValueAt("HRE/Stock/ItemList/Item0/ProductCurQuantity"));
        }

        [Fact]
        public void UpgradeStocksUpdatesTheChosenStock()
        {
            CrudGUICtrl form = Client.Get<CrudGUICtrl>(Open("SCM WF", "upGradeStocks"), "crudStock");
            // The stock workflow only edits; creating a stock is disabled.
            Assert.False(Client.Get<Button>(form, "bCreate").Enabled);
            Assert.Equal(new List<string> { "Stock_15" }, Pick(form, "bEdit", "Stock_15"));
            Click(form, "addProduct");
            DataGridView rows = Client.Get<DataGridView>(form, "stock_ItemList");
            // Cells 0 and 1 of the new row take the product ui and its quantity.
            rows.Rows[0].Cells[0].Value = "Product_40";
            rows.Rows[0].Cells[1].Value = "4";
            Click(form, "bUpdate");
            HRElementImpl stock = Stored("Stock_15");
            Assert.Equal("1", stock.GetEntryValueAt("HRE/Stock/ItemList"));
            Assert.Equal("Product_40", stock.GetEntryValueAt("HRE/Stock/ItemList/Item0/ProductLN"));
            Assert.Equal("4", stock.GetEntryValueAt("HRE/Stock/ItemList/Item0/ProductQuantity"));
            // The update must change Stock_15 in place rather than add a second stock.
            Assert.Single(factory.GetElementFilesFromMetaUI("Stock", "jalviren"));
        }

        [Fact]
        public void CreateProductsCreatesOneAfterAnother()
        {
            CrudGUICtrl form = (CrudGUICtrl)Open("SCM WF", "createProducts");
            Assert.False(Client.Get<Button>(form, "bUpdate").Enabled);
            // The same form is reused for the second product without reopening it; bUpdate is
            // disabled, so each bCreate stores a new element.
            foreach (string name in new[] { "Chair", "Table" })
            {
                form.common_Name.Text = name;
                Client.Get<TextBox>(form, "product_Description").Text = name + " in oak";
                Click(form, "bCreate");
            }
            string[] products = factory.GetElementFilesFromMetaUI("Product", "jalviren");
            Assert.Equal(new[] { "Chair", "Table" }, products.Select(p => Stored(p).GetEntryValueAt("HRE/Common/Name")).OrderBy(n => n));
            // products.Max() takes the greater ui string to be the second product created, the
            // table.
            Assert.Equal("Table in oak", Stored(products.Max()).GetEntryValueAt("HRE/Product/Description"));
        }

        [Fact]
        public void UpgradePriceListWantsMoneyPricesAndUpdatesTheList()
        {
            CrudGUICtrl form = Client.Get<CrudGUICtrl>(Open("SCM WF", "updatePriceList"), "crudPriceList");
            Assert.False(Client.Get<Button>(form, "bCreate").Enabled);
            Assert.Equal(new List<string> { "PriceList_17" }, Pick(form, "bEdit", "PriceList_17"));
            Click(form, "addProduct");
            DataGridView rows = Client.Get<DataGridView>(form, "priceList_ItemList");
            rows.Rows[0].Cells[0].Value = "Product_40";
            rows.Rows[0].Cells[1].Value = "12";
            // A bare number has no unit, so this update is refused with the message checked next,
            // and the corrected 12(EUR) is then accepted.
            Click(form, "bUpdate");
            Assert.Contains("Use Units area to assign units.", client.lastInfo);
            rows.Rows[0].Cells[1].Value = "12(EUR)";
            Click(form, "bUpdate");
            HRElementImpl prices = Stored("PriceList_17");
            Assert.Equal("Product_40", prices.GetEntryValueAt("HRE/PriceList/ItemList/Item0/ProductLN"));
            Assert.Equal("12(EUR)", prices.GetEntryValueAt("HRE/PriceList/ItemList/Item0/Price"));
        }

        [Fact]
        public void UseCasesOpenFromTheirMenu()
        {
            foreach (string name in new[] { "Client UC", "Order UC", "Stock UC", "Price list UC" })
            {
                // Use cases have their own menu; each opens in a tab named like its menu item, and
                // the current form's type must come from a namespace starting with uc_.
                client.Menu("menuUcPlugins", "menuUcPlugins_DropDownItemClicked", name);
                Assert.Equal(name, client.Get<TabControl>("tabPane").SelectedTab.Text);
                Assert.StartsWith("uc_", client.Current.GetType().Namespace);
            }
        }
    }
}
