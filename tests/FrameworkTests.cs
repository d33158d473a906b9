/*
 * Exercises HRElementFactory and HRElementImpl directly on a disk store made per fact. It covers
 * template instantiation, typed value checks, numbering of new elements, revisions and history
 * rollback, corp-scoped searches, merging of the corp customisation and errors for missing
 * elements. Elements are read with GetElementUI and wrapped in HRElementImpl. Changes reach the
 * store only through SaveElementUI with the serialised element.
 */
using System.Collections.Generic;
using a2i2m.element_manager;
using a2i2m.repository;
using a2i2m.system;
using Xunit;

namespace a2im.Tests
{
    /// <summary>
    /// The element framework as the element form and the window use it, on a disk store.
    /// </summary>
    public class FrameworkTests : System.IDisposable
    {
        private Store store = new Store();
        /// <summary>
        /// Field initialisers run in order, so the store exists before the factory is fetched.
        /// </summary>
        private HRElementFactory factory = HRTools.GetHRElemFactoryWS();

        public void Dispose()
        {
            store.Dispose();
        }

        /// <summary>
        /// A new, unsaved Stock for user admin in corp jalviren.
        /// </summary>
        private HRElementImpl NewStock()
        {
            return new HRElementImpl(factory.Instantiate("Stock", "admin", "jalviren"));
        }

        /// <summary>
        /// Setting the list count to "2" builds rows Item0 and Item1 from the template, with typed
        /// attributes on their cells. The bare template name "Item" has no index, and a count of
        /// "0" removes the rows again.
        /// </summary>
        [Fact]
        public void ListRowsAreMadeFromTheTemplateWithTypedCells()
        {
            HRElementImpl stock = NewStock();
            stock.SetEntryValueAt("HRE/Stock/ItemList", "2");
            stock.SetEntryValueAt("HRE/Stock/ItemList/Item1/ProductQuantity", "4.5");
            Assert.Equal("wr", stock.GetAttributeValueAt("HRE/Stock/ItemList/Item1/ProductCurQuantity", "t"));
            Assert.Equal("4.5", stock.GetEntryValueAt("HRE/Stock/ItemList/Item1/ProductQuantity"));
            Assert.True(stock.IsListEntryAt(stock.GetEntryIndex("HRE/Stock/ItemList")));
            Assert.Equal(-1, stock.GetEntryIndex("HRE/Stock/ItemList/Item"));
            stock.SetEntryValueAt("HRE/Stock/ItemList", "0");
            Assert.Equal(-1, stock.GetEntryIndex("HRE/Stock/ItemList/Item1"));
        }

        /// <summary>
        /// A fraction is refused for GrantAll, and "1,5" is refused as a quantity. A price without
        /// a unit is refused, while "12.5(EUR)" passes. A forced write stores anything, and
        /// ignoreUnitsCheck lets a unitless price through.
        /// </summary>
        [Fact]
        public void TypeChecksRejectBadValuesAndForceWritesPastThem()
        {
            HRElementImpl auth = new HRElementImpl(factory.Instantiate("Authorisation", "admin", "jalviren"));
            Assert.Throws<HRException>(() => auth.SetEntryValueAt("HRE/Authorisation/AuthorisationList/Authorisation0/GrantAll", "1.5"));
            HRElementImpl stock = NewStock();
            Assert.Throws<HRException>(() => stock.SetEntryValueAt("HRE/Stock/ItemList/Item0/ProductQuantity", "1,5"));
            HRElementImpl prices = new HRElementImpl(factory.Instantiate("PriceList", "admin", "jalviren"));
            HRException noUnit = Assert.Throws<HRException>(() => prices.SetEntryValueAt("HRE/PriceList/ItemList/Item0/Price", "12"));
            Assert.EndsWith("Use Units area to assign units.", noUnit.Message);
            prices.SetEntryValueAt("HRE/PriceList/ItemList/Item0/Price", "12.5(EUR)");
            prices.SetEntryValueAtForce("HRE/PriceList/ItemList/Item0/Price", "twelve");
            Assert.Equal("twelve", prices.GetEntryValueAt("HRE/PriceList/ItemList/Item0/Price"));
            prices.ignoreUnitsCheck = true;
            prices.SetEntryValueAt("HRE/PriceList/ItemList/Item0/Price", "12");
        }

        /// <summary>
        /// Ids follow on from the store's last one: Stock_32, then Stock_33. Creator, corp and
        /// creation date are filled in.
        /// </summary>
        [Fact]
        public void CreateElementNamesItAfterTheNextIdWithCommonFilled()
        {
            string ui = factory.CreateElement("Stock", "bob", "jalviren");
            Assert.Equal("Stock_32", ui);
            HRElementImpl stock = new HRElementImpl(factory.GetElementUI(ui));
            Assert.Equal("bob", stock.GetEntryValueAt("HRE/Common/CreatedBy"));
            Assert.Equal("jalviren", stock.GetEntryValueAt("HRE/Common/Corp"));
            Assert.NotEqual("", stock.GetEntryValueAt("HRE/Common/CreationDate"));
            Assert.Equal("Stock_33", factory.CreateElement("Stock", "bob", "jalviren"));
        }

        /// <summary>
        /// Each save raises the revision by one, so two saves add 2 and leave two histories.
        /// Rolling back to histories[1] restores "first" and leaves one history, and deleting index
        /// 0 leaves none.
        /// </summary>
        [Fact]
        public void SavesRaiseTheRevisionAndRollbackRestoresAHistory()
        {
            HRElementImpl stock = new HRElementImpl(factory.GetElementUI("Stock_15"));
            int revision = stock.GetRevision();
            stock.SetEntryValueAt("HRE/Common/Notes", "first");
            factory.SaveElementUI("admin", "Stock_15", stock.SerialiseHRElementImpl());
            stock.SetEntryValueAt("HRE/Common/Notes", "second");
            factory.SaveElementUI("admin", "Stock_15", stock.SerialiseHRElementImpl());
            stock = new HRElementImpl(factory.GetElementUI("Stock_15"));
            Assert.Equal(revision + 2, stock.GetRevision());
            List<string> histories, transactions;
            stock.GetHistories(out histories, out transactions);
            Assert.Equal(2, histories.Count);
            factory.RollbackElementUI("admin", "Stock_15", histories[1], null);
            stock = new HRElementImpl(factory.GetElementUI("Stock_15"));
            Assert.Equal("first", stock.GetEntryValueAt("HRE/Common/Notes"));
            stock.GetHistories(out histories, out transactions);
            Assert.Single(histories);
            stock.DeleteHistory("test", 0);
            stock.GetHistories(out histories, out transactions);
            Assert.Empty(histories);
        }

        /// <summary>
        /// The intuitive search ignores case, so "main STOCK" finds Stock_15 while the exact search
        /// does not. A null meta list searches every meta, and a null value matches any element
        /// that has the entry. The corp argument decides which Configuration is found.
        /// </summary>
        [Fact]
        public void SearchesKeepToOneCorp()
        {
            string[][] stockName = { new[] { "HRE/Common/Name", "main STOCK" } };
            Assert.Equal(new[] { "Stock_15" }, factory.GetElementFilesContainingEntryUI2Intuitive(new[] { "Stock" }, stockName, "jalviren"));
            Assert.Empty(factory.GetElementFilesContainingEntryUI2(new[] { "Stock" }, stockName, "jalviren"));
            Assert.Equal(new[] { "Stock_15" }, factory.GetElementFilesContainingEntryUI2(null, new[] { new[] { "HRE/Common/Name", "Main stock" } }, "jalviren"));
            Assert.Equal(new[] { "Stock_15" }, factory.GetElementFilesContainingEntryUI2RegEx(null, new[] { new[] { "HRE/Common/Name", "^M.*k$" } }, "jalviren"));
            string[][] configurations = { new[] { "HRE/Configuration", null } };
            Assert.Equal(new[] { "Configuration_18" }, factory.GetElementFilesContainingEntryUI2(null, configurations, "jalviren"));
            Assert.Equal(new[] { "Configuration_1" }, factory.GetElementFilesContainingEntryUI2(null, configurations, "jalviren_basedata"));
        }

        /// <summary>
        /// After Colour is saved into Customisation_29, a new jalviren Order gets StatusNodes and
        /// Colour with its label, in that order. An Order for another corp gets empty StatusNodes.
        /// </summary>
        [Fact]
        public void InstantiateBringsTheCorpCustomisation()
        {
            HRElementImpl customisation = new HRElementImpl(factory.GetElementUI("Customisation_29"));
            customisation.AddEntry("HRE/Customisation", null, "Colour", "ws");
            customisation.SetEntryValueAt("HRE/Customisation/Colour", "red");
            customisation.SetAttributeValueAt("HRE/Customisation/Colour", "label", "Colour of the order", true);
            factory.SaveElementUI("admin", "Customisation_29", customisation.SerialiseHRElementImpl());
            HRElementImpl order = new HRElementImpl(factory.Instantiate("Order", "admin", "jalviren"));
            Assert.Equal(new List<string> { "HRE/Customisation/StatusNodes", "HRE/Customisation/Colour" }, order.GetAllEntriesUnderEntry("HRE/Customisation"));
            Assert.Equal("Quote,Confirmed;Confirmed,Shipped;", order.GetEntryValueAt("HRE/Customisation/StatusNodes"));
            Assert.Equal("Colour of the order", order.GetAttributeValueAt("HRE/Customisation/Colour", "label"));
            HRElementImpl other = new HRElementImpl(factory.Instantiate("Order", "admin", "other"));
            Assert.Equal("", other.GetEntryValueAt("HRE/Customisation/StatusNodes"));
        }

        [Fact]
        public void AMissingElementThrows()
        {
            Assert.Throws<HRException>(() => factory.GetElementUI("Stock_999"));
        }
    }
}
