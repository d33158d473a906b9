/*
 * Drives the CRUD plug-in forms through their own handlers by name. Each test logs in, opens a
 * plug-in from the CRUD menu with Open and fires handlers through Call. It then checks the result
 * both on the form and through the element factory. Dialogs are answered before they appear: Edit
 * arms an ElementSelector answer and ChooseFile arms a file-dialog answer, so each must run before
 * the handler that shows the dialog. xUnit builds a new instance per test, so every test gets its
 * own Client, which Dispose releases.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using a2i2m.element_manager;
using a2i2m.repository;
using a2i2m.system;
using Xunit;

namespace a2im.Tests
{
    /// <summary>
    /// The jobs of the CRUD plug-ins 002-005, through each plug-in's own form, against a running server.
    /// </summary>
    public class PluginFormTests : IDisposable
    {
        private Client client = new Client();

        public void Dispose()
        {
            client.Dispose();
        }

        /// <summary>
        /// Fires the CRUD menu handler for the named plug-in and returns whatever form Client then
        /// reports as current.
        /// </summary>
        private Form Open(string plugin)
        {
            client.Menu("menuCrudPlugins", "menuElementsPlugins_DropDownItemClicked", plugin);
            return client.Current;
        }

        /// <summary>
        /// Collects the drop-down item texts of a main-window menu in menu order, so whole menus
        /// can be compared with one assertion.
        /// </summary>
        private List<string> MenuTexts(string menu)
        {
            List<string> texts = new List<string>();
            foreach (ToolStripItem item in client.Get<ToolStripMenuItem>(menu).DropDownItems)
                texts.Add(item.Text);
            return texts;
        }

        /// <summary>
        /// Handlers are invoked with a null sender and empty event args, as they would be for a
        /// plain click.
        /// </summary>
        private static void Call(Form form, string handler)
        {
            Client.Call(form, handler, null, EventArgs.Empty);
        }

        /// <summary>
        /// Edit, choosing ui among the elements offered.
        /// </summary>
        private static void Edit(Form form, string ui)
        {
            // selectedElem is read back from the list instead of being assigned ui directly, so
            // the choice only succeeds when ui is among the items the selector offers.
            Client.WhenShown(f => f is ElementSelector, f =>
            {
                ElementSelector selector = (ElementSelector)f;
                selector.elementList.SelectedItem = ui;
                selector.selectedElem = (string)selector.elementList.SelectedItem;
            });
            Call(form, "bEdit_Click");
        }

        /// <summary>
        /// Answers the next file dialog (Mono's own form) as a user would: the full path typed in the
        /// file name box, then Open or Save.
        /// </summary>
        private static void ChooseFile(string path)
        {
            // The dialog is matched by type name. Only a combo box whose text equals the file's
            // bare name receives the full path, so the path must end in the name the dialog
            // already shows. The accept button then confirms.
            Client.WhenShown(f => f.GetType().Name == "DialogForm", f =>
            {
                foreach (Control c in f.Controls)
                    if (c is ComboBox && c.Text == Path.GetFileName(path))
                        c.Text = path;
                ((Button)f.AcceptButton).PerformClick();
            });
        }

        [Fact]
        public void AuthorisationAddsAndSuppressesUsersKeepsTheirLevelsAndCreatesSubCorps()
        {
            client.LogIn();
            Form form = Open("Authorisation");
            Edit(form, "Authorisation_14");
            TextBox name = Client.Get<TextBox>(form, "userName");
            DataGridView table = Client.Get<DataGridView>(form, "authTable");
            // An empty name and an upper-case spelling of the existing admin user are both refused
            // with the same prompt.
            foreach (string bad in new[] { "", "ADMIN" })
            {
                // lastInfo is cleared on each pass so the assertion sees only the message from
                // this attempt.
                client.lastInfo = null;
                name.Text = bad;
                Call(form, "addUser_Click");
                Assert.StartsWith("Please enter a new", client.lastInfo);
            }
            foreach (string user in new[] { "Bob", "Carl" })
            {
                name.Text = user;
                Call(form, "addUser_Click");
            }
            // Users added with capitals are held in lower case. Suppressing the second one by its
            // lower-case name therefore leaves three columns, with the first added user's column
            // at index 2.
            name.Text = "carl";
            Call(form, "suppressUser_Click");
            // Rows from index 2 hold one level per element type; only the Stock row of the new
            // user's column is set to 1, the others stay 0.
            for (int row = 2; row < table.RowCount; row++)
                if ((string)table.Rows[row].Cells[0].Value == "Stock")
                    table.Rows[row].Cells[2].Value = "1";
            Call(form, "bUpdate_Click");
            // Reopening reloads the element from the server, so the checks below prove that the
            // update was saved.
            Edit(form, "Authorisation_14");
            Assert.Equal(3, table.ColumnCount);
            Assert.Equal("bob", table.Columns[2].HeaderText);
            Assert.Equal("bob", table.Rows[0].Cells[2].Value);
            for (int row = 2; row < table.RowCount; row++)
                Assert.Equal((string)table.Rows[row].Cells[0].Value == "Stock" ? "1" : "0", table.Rows[row].Cells[2].Value);

            // A sub-corp name that is too short and one containing a slash both get the same
            // message.
            foreach (string bad in new[] { "ab", "a/bc" })
            {
                client.lastInfo = null;
                Client.Get<TextBox>(form, "userSubCorp").Text = bad;
                Call(form, "createSubCorp_Click");
                Assert.StartsWith("Sub corp name must not contain '/'", client.lastInfo);
            }
            string told = null;
            // The message box text carries the sub-corp admin password, which the regex takes as
            // the word between pass= and the following full stop.
            Client.WhenShown(f => f is HRMessageBox, f => told = ((HRMessageBox)f).hrMessage.Text);
            Client.Get<TextBox>(form, "userSubCorp").Text = "shop";
            Call(form, "createSubCorp_Click");
            client.Click("logOut_Click");
            // Logging in to the sub-corp with that password must offer at least one CRUD plug-in.
            client.LogIn("jalviren/shop", "admin", Regex.Match(told, "pass=(\\w+)\\.").Groups[1].Value);
            Assert.NotEmpty(client.Get<ToolStripMenuItem>("menuCrudPlugins").DropDownItems);
            client.Click("logOut_Click");
            // The added user sees only the Stock plug-in granted above plus the corp's own meta,
            // and no workflow plug-ins.
            client.LogIn(user: "bob", password: "bob");
            // The corp's own metas are offered to every user.
            Assert.Equal(new[] { "Stock", "jalviren_Contact" }, MenuTexts("menuCrudPlugins"));
            Assert.Empty(MenuTexts("menuWfPlugins"));
        }

        [Fact]
        public void CustomisationKeepsEntriesAndStatusNodesOncePerElementTypeAndRunsTheUpdateMacro()
        {
            client.LogIn();
            HRElementFactory factory = HRTools.GetHRElemFactoryWS();
            Form form = Open("Customisation");
            DataGridView entries = Client.Get<DataGridView>(form, "customEntries");
            Client.Get<TextBox>(form, "common_Name").Text = "jalviren_Contact";
            // Three entries are added, then the one holding a selected cell in row 0 is
            // suppressed, leaving two rows to fill.
            Client.Get<TextBox>(form, "customisation_StatusNodes").Text = "New,Called;";
            for (int i = 0; i < 3; i++)
                Call(form, "addEntry_Click");
            entries.ClearSelection();
            entries.Rows[0].Cells[1].Selected = true;
            Call(form, "suppressEntry_Click");
            // Each row gives name, label, type and default value in that column order, as the
            // assertions read them back from a fresh instance.
            string[][] rows = { new[] { "Phone2", "Mobile", "ws", "06" }, new[] { "Visits", "Visits", "wi", "0" } };
            for (int r = 0; r < 2; r++)
                for (int c = 0; c < 4; c++)
                    entries.Rows[r].Cells[c].Value = rows[r][c];
            Call(form, "bCreate_Click");
            string[][] forContact = { new[] { "HRE/Customisation/BaseMeta", "jalviren_Contact" } };
            // The customisation is found by its BaseMeta entry. Instantiate then builds a new
            // element of the customised type, which must carry the added entries and status nodes.
            string ui = factory.GetElementFilesContainingEntryUI2(new[] { "Customisation" }, forContact, "jalviren")[0];
            HRElementImpl contact = new HRElementImpl(factory.Instantiate("jalviren_Contact", "admin", "jalviren"));
            Assert.Equal("New,Called;", contact.GetEntryValueAt("HRE/Customisation/StatusNodes"));
            Assert.Equal("Mobile", contact.GetAttributeValueAt("HRE/Customisation/Phone2", "label"));
            Assert.Equal("wi", contact.GetAttributeValueAt("HRE/Customisation/Visits", "t"));
            Assert.Equal("06", contact.GetEntryValueAt("HRE/Customisation/Phone2"));
            // Reopening through Edit must show the two entries and the status nodes as saved.
            Edit(form, ui);
            Assert.Equal(2, entries.RowCount);
            Assert.Equal("Visits", entries.Rows[1].Cells[0].Value);
            Assert.Equal("New,Called;", Client.Get<TextBox>(form, "customisation_StatusNodes").Text);

            // A second customisation for the same element type is refused, and only one remains
            // afterwards.
            Call(form, "bClear_Click");
            Client.Get<TextBox>(form, "common_Name").Text = "jalviren_Contact";
            Call(form, "bCreate_Click");
            Assert.Contains("You musn't create two customisation", client.lastInfo);
            Assert.Single(factory.GetElementFilesContainingEntryUI2(new[] { "Customisation" }, forContact, "jalviren"));

            // Running update_Click on the seeded Customisation_25 writes Stock_15's notes, which
            // is how the macro run is observed.
            Edit(form, "Customisation_25");
            Call(form, "update_Click");
            Assert.Equal("Updated by macro", new HRElementImpl(factory.GetElementUI("Stock_15")).GetEntryValueAt("HRE/Common/Notes"));

            Call(form, "bClear_Click");
            // With index 1 of cSimilar and the name Product, Edit must offer exactly
            // Customisation_26.
            Client.Get<ComboBox>(form, "cSimilar").SelectedIndex = 1;
            Client.Get<TextBox>(form, "common_Name").Text = "Product";
            List<string> offered = new List<string>();
            Client.WhenShown(f => f is ElementSelector, f => offered.AddRange(((ElementSelector)f).elementList.Items.Cast<string>()));
            Call(form, "bEdit_Click");
            Assert.Equal(new List<string> { "Customisation_26" }, offered);
        }

        [Fact]
        public void DataUpdateUpdatesExportsImportsAndDeletesTheCorpElements()
        {
            client.LogIn();
            HRElementFactory factory = HRTools.GetHRElemFactoryWS();
            // An old-format customisation is written straight into a file under the server folder,
            // bypassing the factory, so Data Update meets a file that was never upgraded.
            File.WriteAllText(client.server.folder + "C:/utilisateurs/devuser/projets_perso/a2i2m_wm5_cf/distrib/elements_dcp3/Customisation_40.xml",
                "<HRE meta='Customisation' file='Customisation_40' rev='1' ver='1'><Common><Name t='ws'>jalviren_Contact</Name>"
                + "<CreatedBy t='rs'>admin</CreatedBy><Corp t='rs'>jalviren</Corp><AttachmentList t='rns'>0</AttachmentList></Common>"
                + "<Customisation><BaseMeta t='rs'>jalviren_Contact</BaseMeta><Fax t='ws' label='Fax'></Fax></Customisation></HRE>");
            Form form = Open("Data Update");
            // The upgrade sets the current version, puts Status right after AttachmentList and
            // inserts StatusNodes between BaseMeta and the custom Fax entry.
            Call(form, "updateDB_Click");
            HRElementImpl updated = new HRElementImpl(factory.GetElementUI("Customisation_40"));
            Assert.Equal(HRElementImpl.currentVersion, updated.GetVersion());
            Assert.Equal(updated.GetEntryIndex("HRE/Common/AttachmentList") + 1, updated.GetEntryIndex("HRE/Common/Status"));
            Assert.Equal(new List<string> { "HRE/Customisation/BaseMeta", "HRE/Customisation/StatusNodes", "HRE/Customisation/Fax" },
                updated.GetAllEntriesUnderEntry("HRE/Customisation"));

            // Creating the Data Update element adds one element the export skips, which is why
            // count is one less than the corp's elements.
            Call(form, "bCreate_Click");
            string dataUpdate = factory.GetElementFilesFromMetaUI("DataUpdate", "jalviren")[0];
            string product = factory.CreateElement("Product", "admin", "jalviren");
            HRElementImpl stock = new HRElementImpl(factory.GetElementUI("Stock_15"));
            // Stock_15 is made to reference a new product, so the import can later be checked for
            // rewriting that link.
            stock.SetEntryValueAt("HRE/Stock/ItemList", "1");
            stock.SetEntryValueAt("HRE/Stock/ItemList/Item0/ProductLN", product);
            factory.SaveElementUI("admin", "Stock_15", stock.SerialiseHRElementImpl());
            string folder = client.home + "export/";
            Directory.CreateDirectory(folder);
            ChooseFile(folder + "export.db");
            Call(form, "exportDB_Click");
            // A null meta list with no conditions lists every element of the corp.
            int count = factory.GetElementFilesContainingEntryUI2(null, new string[0][], "jalviren").Length - 1;
            Assert.Equal(count, Directory.GetFiles(folder, "*.xml").Length);
            // The export leaves out the Data Update element and strips histories from each element
            // it writes.
            Assert.False(File.Exists(folder + dataUpdate + ".xml"));
            List<string> histories, transactions;
            new HRElementImpl(File.ReadAllText(folder + "Stock_15.xml")).GetHistories(out histories, out transactions);
            Assert.Empty(histories);
            // Attachments are exported decompressed, with the owner's UI prefixed to the
            // attachment name.
            byte[] template = HRTools.DecompressData(factory.GetAttachment("ReportTemplates_19_Attachment_1.att"));
            Assert.Equal(template, File.ReadAllBytes(folder + "ReportTemplates_19_ReportTemplates_19_Attachment_1.att"));

            // Importing under a new corp name gives new UIs. The stock's product link and the
            // attachment name are rewritten to match them, and the attachment bytes survive
            // unchanged.
            Client.Get<TextBox>(form, "importCorpName").Text = "acme";
            ChooseFile(folder + "export.db");
            Call(form, "importDB_Click");
            Assert.Equal(count, factory.GetElementFilesContainingEntryUI2(null, new string[0][], "acme").Length);
            HRElementImpl acmeStock = new HRElementImpl(factory.GetElementUI(factory.GetElementFilesFromMetaUI("Stock", "acme")[0]));
            Assert.NotEqual("Stock_15", acmeStock.GetUI());
            Assert.Equal(factory.GetElementFilesFromMetaUI("Product", "acme")[0], acmeStock.GetEntryValueAt("HRE/Stock/ItemList/Item0/ProductLN"));
            HRElementImpl acmeTemplates = new HRElementImpl(factory.GetElementUI(factory.GetElementFilesFromMetaUI("ReportTemplates", "acme")[0]));
            string attachment = acmeTemplates.GetEntryValueAt("HRE/Common/AttachmentList/Attachment1/AttachmentName");
            Assert.StartsWith(acmeTemplates.GetUI() + "_", attachment);
            Assert.Equal(template, HRTools.DecompressData(factory.GetAttachment(attachment)));
            client.lastInfo = null;
            // A second import into the same corp name is refused with the corp-exists message.
            Call(form, "importDB_Click");
            Assert.Equal("This Corp already exists... Choose another", client.lastInfo);

            // Deleting keeps only the Data Update element of the logged-in corp and leaves the
            // imported corp untouched.
            Call(form, "deleteDB_Click");
            Assert.Equal(new[] { dataUpdate }, factory.GetElementFilesContainingEntryUI2(null, new string[0][], "jalviren"));
            Assert.Equal(count, factory.GetElementFilesContainingEntryUI2(null, new string[0][], "acme").Length);
        }

        [Fact]
        public void StockAddsAndSuppressesProductRowsWhichManagedModeLocks()
        {
            client.LogIn();
            Form form = Open("Stock");
            Edit(form, "Stock_15");
            DataGridView items = Client.Get<DataGridView>(form, "stock_ItemList");
            Call(form, "addProduct_Click");
            Call(form, "addProduct_Click");
            // Two rows are filled and the first is suppressed. The saved list therefore has one
            // item at Item0, holding the second row's product and the max quantity from column 4.
            items.Rows[0].Cells[0].Value = "Product_1";
            items.Rows[1].Cells[0].Value = "Product_2";
            items.Rows[1].Cells[4].Value = "2.5";
            items.ClearSelection();
            items.Rows[0].Cells[1].Selected = true;
            Call(form, "suppressProduct_Click");
            Call(form, "bUpdate_Click");
            HRElementImpl stock = new HRElementImpl(HRTools.GetHRElemFactoryWS().GetElementUI("Stock_15"));
            Assert.Equal("1", stock.GetEntryValueAt("HRE/Stock/ItemList"));
            Assert.Equal("Product_2", stock.GetEntryValueAt("HRE/Stock/ItemList/Item0/ProductLN"));
            Assert.Equal("2.5", stock.GetEntryValueAt("HRE/Stock/ItemList/Item0/ProductMaxQuantity"));

            CheckBox managed = Client.Get<CheckBox>(form, "managedModeCB");
            // Managed mode disables both row buttons and makes the product column read-only;
            // unticking it restores them.
            foreach (bool locked in new[] { true, false })
            {
                managed.Checked = locked;
                Assert.Equal(!locked, Client.Get<Button>(form, "addProduct").Enabled);
                Assert.Equal(!locked, Client.Get<Button>(form, "suppressProduct").Enabled);
                Assert.Equal(locked, items.Columns[0].ReadOnly);
            }
        }
    }
}
