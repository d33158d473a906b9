/*
 * Drives the Stock and Order element forms through a logged-in Client by calling their event
 * handlers by name and answering the dialogs they open. It then checks results both on the form
 * and in the element store, read back through the factory. Open sets the shared form field that
 * Handle, Choose and the field checks act on, so each fact opens a plug-in before anything else.
 * Choose and AnswerFileDialog register a callback before the handler runs, so the selector or file
 * dialog is answered when it appears. Customise edits the stored customisation directly and is
 * always called before Open.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using a2i2m.element_manager;
using a2i2m.repository;
using a2i2m.system;
using a2im_ctrl;
using Xunit;

namespace a2im.Tests
{
    /// <summary>
    /// The generic element form's jobs, through the plug-ins' own forms against a running server.
    /// </summary>
    public class ElementFormTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each fact, so every fact gets its own login here and its
        /// own Dispose afterwards.
        /// </summary>
        private Client client = new Client();
        /// <summary>
        /// Used to read and write elements directly, bypassing the form, so assertions see what was
        /// actually saved.
        /// </summary>
        private HRElementFactory factory;
        /// <summary>
        /// Null until Open runs; Handle, Choose and every form assertion depend on it.
        /// </summary>
        private CrudGUICtrl form;

        public ElementFormTests()
        {
            client.LogIn();
            factory = HRTools.GetHRElemFactoryWS();
        }

        public void Dispose()
        {
            client.Dispose();
        }

        /// <summary>
        /// Clicks the plug-in's entry in the crud plug-ins menu, then casts whatever form the
        /// client now reports as current; the cast throws if that form is not a CrudGUICtrl.
        /// </summary>
        private void Open(string plugin)
        {
            client.Menu("menuCrudPlugins", "menuElementsPlugins_DropDownItemClicked", plugin);
            form = (CrudGUICtrl)client.Current;
        }

        /// <summary>
        /// Invokes the named private handler with a null sender and EventArgs.Empty, as a click
        /// with no real control behind it.
        /// </summary>
        private void Handle(string handler)
        {
            Client.Call(form, handler, null, EventArgs.Empty);
        }

        /// <summary>
        /// Reloads the element from the store on every call, so the result reflects the last save;
        /// a missing ui makes GetElementUI throw HRException, as AMissingElementThrows shows.
        /// </summary>
        private HRElementImpl Stored(string ui)
        {
            return new HRElementImpl(factory.GetElementUI(ui));
        }

        /// <summary>
        /// Runs an Edit-like handler, choosing ui in the element list it shows; returns the names of
        /// the elements offered.
        /// </summary>
        private List<string> Choose(string handler, string ui)
        {
            List<string> offered = new List<string>();
            // The callback is registered before the handler runs, because the selector appears
            // while the handler is running.
            Client.WhenShown(f => f is ElementSelector, f =>
            {
                ElementSelector selector = (ElementSelector)f;
                // Items are element uis; each is looked up in the store and its name recorded, so
                // the result holds names rather than uis.
                foreach (string item in selector.elementList.Items)
                    offered.Add(Stored(item).GetEntryValueAt("HRE/Common/Name"));
                selector.elementList.SelectedItem = ui;
                selector.selectedElem = (string)selector.elementList.SelectedItem;
            });
            Handle(handler);
            // Sorting keeps comparisons independent of the order the selector lists elements in.
            offered.Sort();
            return offered;
        }

        /// <summary>
        /// Answers the next Mono file dialog with path.
        /// </summary>
        private static void AnswerFileDialog(string path)
        {
            // Matches the next shown form that has an accept button, skipping HRDialogForm even
            // when it has one.
            Client.WhenShown(f => !(f is HRDialogForm) && f.AcceptButton != null, f =>
            {
                // Writes the path into every editable (DropDown style) combo box before clicking
                // Accept.
                foreach (Control c in f.Controls)
                    if (c is ComboBox && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown)
                        c.Text = path;
                ((Button)f.AcceptButton).PerformClick();
            });
        }

        /// <summary>
        /// Gives the corp's Stock customisation the custom entries Colour (Red) and Size (M).
        /// </summary>
        private void Customise()
        {
            HRElementImpl customisation = Stored("Customisation_25");
            // Each triple is entry name, label and value; for example Colour gets value Red and
            // label Box colour.
            foreach (string[] entry in new[] { new[] { "Colour", "Box colour", "Red" }, new[] { "Size", "Box size", "M" } })
            {
                // The entry has to be added before its value and label attribute can be set on its
                // path.
                customisation.AddEntry("HRE/Customisation", null, entry[0], "ws");
                customisation.SetEntryValueAt("HRE/Customisation/" + entry[0], entry[2]);
                customisation.SetAttributeValueAt("HRE/Customisation/" + entry[0], "label", entry[1], true);
            }
            // Nothing reaches the store until this save, so forms must be opened after Customise
            // to pick the entries up.
            factory.SaveElementUI("admin", "Customisation_25", customisation.SerialiseHRElementImpl());
        }

        private static List<string> Rows(DataGridView grid)
        {
            // Column 0 shows the label, not the entry name, so a row reads as "Box colour=Red".
            return grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value + "=" + r.Cells[1].Value).ToList();
        }

        /// <summary>
        /// Runs one element through its whole life on the form. The Edit list offers Main stock and
        /// Spare parts, so Stock_15 is the only Stock the corp held before.
        /// </summary>
        [Fact]
        public void CreateEditUpdateConsultDeleteAndClear()
        {
            Open("Stock");
            form.common_Name.Text = "Spare parts";
            Handle("bCreate_Click");
            // lastElemNameUpdated carries the ui the create just assigned.
            string ui = form.lastElemNameUpdated;
            Assert.Equal("Spare parts", Stored(ui).GetEntryValueAt("HRE/Common/Name"));
            // A successful create clears the name field.
            Assert.Equal("", form.common_Name.Text);
            Assert.Equal(new List<string> { "Main stock", "Spare parts" }, Choose("bEdit_Click", ui));
            Assert.Equal("Spare parts", form.common_Name.Text);
            form.common_Name.Text = "Spares";
            Handle("bUpdate_Click");
            Assert.Equal("Spares", Stored(ui).GetEntryValueAt("HRE/Common/Name"));
            // Still two Stock files for the corp, so the update overwrote the element rather than
            // adding one.
            Assert.Equal(2, factory.GetElementFilesFromMetaUI("Stock", "jalviren").Length);
            Choose("bConsult_Click", "Stock_15");
            Assert.Equal("Main stock", form.common_Name.Text);
            // Consult loads the element with Update disabled.
            Assert.False(Client.Get<Button>(form, "bUpdate").Enabled);
            // Delete acts on the element last chosen by Edit, so ui is loaded again first; only
            // Stock_15 remains afterwards.
            Choose("bEdit_Click", ui);
            Handle("bDelete_Click");
            Assert.Equal(new[] { "Stock_15" }, factory.GetElementFilesFromMetaUI("Stock", "jalviren"));
            Assert.Equal("", form.common_Name.Text);
            Choose("bEdit_Click", "Stock_15");
            Handle("bClear_Click");
            Assert.Equal("", form.common_Name.Text);
            // After Clear the form reports no element being edited.
            Assert.Null(form.GetEditedElemNameUI());
        }

        /// <summary>
        /// Creates two stocks whose Colour entry is row 0 of the grid, since Customise adds Colour
        /// first. Mode 1 matches substrings without regard to case ("BLU" finds Blue). Mode 2 needs
        /// whole values ("North" finds nothing). Mode 3 takes regular expressions. An empty field
        /// does not narrow the search.
        /// </summary>
        [Fact]
        public void FilterWithFormValuesPicksTheElementsEditOffers()
        {
            Customise();
            Open("Stock");
            DataGridView custom = Client.Get<DataGridView>(form, "customEntries");
            foreach (string[] stock in new[] { new[] { "North depot", "Red" }, new[] { "South depot", "Blue" } })
            {
                form.common_Name.Text = stock[0];
                custom.Rows[0].Cells[1].Value = stock[1];
                Handle("bCreate_Click");
            }
            // filter, name, colour, names offered
            foreach (string[] filter in new[] {
                new[] { "1", "depot", "", "North depot;South depot" },
                new[] { "1", "", "BLU", "South depot" },
                new[] { "2", "North", "Red", "" },
                new[] { "2", "North depot", "Red", "North depot" },
                new[] { "3", "^S", "", "South depot" } })
            {
                // Index 0 is never used in this table.
                Client.Get<ComboBox>(form, "cSimilar").SelectedIndex = int.Parse(filter[0]);
                form.common_Name.Text = filter[1];
                custom.Rows[0].Cells[1].Value = filter[2];
                // Choosing null only reads the offered names; no element is picked.
                Assert.Equal(filter[3], string.Join(";", Choose("bEdit_Click", null)));
            }
        }

        /// <summary>
        /// Two plain updates to Stock_15 become histories, and the third, made inside a
        /// transaction, is listed as a transaction. Rolling back to an entry restores the state it
        /// holds and drops that entry. For example, undoing the transaction gives "Renamed again",
        /// and histories index 0 gives back "Main stock".
        /// </summary>
        [Fact]
        public void HistoryPanelListsHistoriesAndTransactionsAndRollsBackToTheChosenOne()
        {
            Open("Stock");
            foreach (string name in new[] { "Renamed", "Renamed again", "In a transaction" })
            {
                if (name == "In a transaction")
                    form.SetTransactionContext(new HRTransactionWS());
                Choose("bEdit_Click", "Stock_15");
                form.common_Name.Text = name;
                Handle("bUpdate_Click");
            }
            form.SetTransactionContext(null);
            Handle("activateHistory_Click");
            ComboBox histories = Client.Get<ComboBox>(form, "historyList");
            ComboBox transactions = Client.Get<ComboBox>(form, "transactionList");
            // Edit is chosen after the history panel is active so both lists fill for Stock_15; it
            // is chosen again after each rollback to reload them.
            Choose("bEdit_Click", "Stock_15");
            Assert.Equal(2, histories.Items.Count);
            Assert.Single(transactions.Items);
            transactions.SelectedIndex = 0;
            Handle("deleteHistories_Click");
            Assert.Equal("Renamed again", Stored("Stock_15").GetEntryValueAt("HRE/Common/Name"));
            Choose("bEdit_Click", "Stock_15");
            Assert.Empty(transactions.Items);
            histories.SelectedIndex = 0;
            Handle("deleteHistories_Click");
            Assert.Equal("Main stock", Stored("Stock_15").GetEntryValueAt("HRE/Common/Name"));
            Choose("bEdit_Click", "Stock_15");
            Assert.Empty(histories.Items);
        }

        /// <summary>
        /// Attachments are stored compressed under names numbered per element. Deleting the first
        /// renumbers the element's attachment rows, so Attachment0 now holds photo.bin, while the
        /// stored name _1 is kept. The next add takes _2 rather than reusing a freed number.
        /// </summary>
        [Fact]
        public void AttachmentsAreAddedCompressedGotBackAndRemovedWithTheRestRenumbered()
        {
            Open("Stock");
            Choose("bEdit_Click", "Stock_15");
            string[] files = { client.home + "plan.txt", client.home + "photo.bin" };
            File.WriteAllText(files[0], "plan plan plan plan plan plan");
            // Bytes 0 and 255 check that binary content survives the compress and decompress round
            // trip.
            File.WriteAllBytes(files[1], new byte[] { 0, 1, 2, 255 });
            foreach (string file in files)
            {
                // One callback is registered per dialog, right before the handler that opens it.
                AnswerFileDialog(file);
                Handle("attachmentAdd_Click");
            }
            ListBox list = Client.Get<ListBox>(form, "attachmentList");
            // Each list item reads original name, then "-->", then stored name.
            Assert.Equal(new[] { "plan.txt-->Stock_15_Attachment_0.att", "photo.bin-->Stock_15_Attachment_1.att" }, list.Items.Cast<string>());
            Assert.Equal(File.ReadAllBytes(files[0]), HRTools.DecompressData(factory.GetAttachment("Stock_15_Attachment_0.att")));
            list.SelectedIndex = 1;
            AnswerFileDialog(client.home + "copy.bin");
            Handle("attachmentGet_Click");
            Assert.Equal(File.ReadAllBytes(files[1]), File.ReadAllBytes(client.home + "copy.bin"));
            list.SelectedIndex = 0;
            Handle("attachmentDelete_Click");
            Assert.Equal(new[] { "photo.bin-->Stock_15_Attachment_1.att" }, list.Items.Cast<string>());
            Assert.Equal("photo.bin", Stored("Stock_15").GetEntryValueAt("HRE/Common/AttachmentList/Attachment0/OriginalName"));
            // The removed attachment is gone from the store, so fetching it throws.
            Assert.Throws<HRException>(() => factory.GetAttachment("Stock_15_Attachment_0.att"));
            AnswerFileDialog(files[0]);
            Handle("attachmentAdd_Click");
            Assert.Equal(new[] { "photo.bin-->Stock_15_Attachment_1.att", "plan.txt-->Stock_15_Attachment_2.att" }, list.Items.Cast<string>());
            Assert.Equal(File.ReadAllBytes(files[1]), HRTools.DecompressData(factory.GetAttachment("Stock_15_Attachment_1.att")));
        }

        /// <summary>
        /// Two templates are written into attachment rows 2 and 3 of ReportTemplates_19 with the
        /// list count set to 4. Each template body lists one field per line, and the report writes
        /// each as name=value. Without a choice nothing is written. Index 0 yields the common
        /// fields and item count; index 1 yields the fields of the template written here.
        /// </summary>
        [Fact]
        public void ReportsFillTheCorpsWordAndExcelTemplatesWithAChoiceWhenSeveral()
        {
            Customise();
            HRElementImpl templates = Stored("ReportTemplates_19");
            templates.SetEntryValueAt("HRE/Common/AttachmentList", "4");
            foreach (string template in new[] { "twStockCustom.doc", "teStockCustom.xls" })
            {
                // Word templates, starting "tw", go to row 2; the Excel one goes to row 3.
                string row = "HRE/Common/AttachmentList/Attachment" + (template.StartsWith("tw") ? 2 : 3);
                templates.SetEntryValueAt(row + "/OriginalName", template);
                templates.SetEntryValueAt(row + "/AttachmentName", template + ".att");
                // The template is stored compressed, like attachments added through the form.
                factory.AddAttachment(template + ".att", HRTools.CompressData(Encoding.UTF8.GetBytes("Common_Name\nCustomisation_Colour\nCustomisation_Size\n")));
            }
            factory.SaveElementUI("admin", "ReportTemplates_19", templates.SerialiseHRElementImpl());
            Open("Stock");
            form.common_Name.Text = "Main stock";
            // Grid row 1 is Size, so Size becomes XL while Colour keeps its default Red.
            Client.Get<DataGridView>(form, "customEntries").Rows[1].Cells[1].Value = "XL";
            foreach (string[] report in new[] { new[] { "reportWord_Click", "wordReports", "report.doc" }, new[] { "reportExcel_Click", "excelReports", "report.xls" } })
            {
                ComboBox choice = Client.Get<ComboBox>(form, report[1]);
                // With nothing picked in the choice box, neither run writes the report file.
                Handle(report[0]);
                Handle(report[0]);
                Assert.False(File.Exists(Conf.appData + report[2]));
                choice.SelectedIndex = 0;
                Handle(report[0]);
                Assert.Equal(new[] { "Common_Name=Main stock", "Common_Notes=", "Common_Status=", "Stock_ItemList=0" }, File.ReadAllLines(Conf.appData + report[2]));
                choice.SelectedIndex = 1;
                Handle(report[0]);
                Assert.Equal(new[] { "Common_Name=Main stock", "Customisation_Colour=Red", "Customisation_Size=XL" }, File.ReadAllLines(Conf.appData + report[2]));
            }
            Open("Order");
            Handle("reportWord_Click");
            // Order has no templates, and the message names the file the corp would need.
            Assert.Equal("Please first create a template named twOrder.doc", client.lastInfo);
            Handle("reportExcel_Click");
            Assert.Equal("Please first create a template named teOrder.xls", client.lastInfo);
        }

        /// <summary>
        /// Choosing an item already in the list removes it, so category picks 0, 1, -1, 0 leave
        /// "Export;" and role picks Product, PriceList, null, Product leave "Stock;PriceList;". The
        /// form's own meta stays first. Adding the PriceList role creates its part with an empty
        /// item list, while Product leaves no entry.
        /// </summary>
        [Fact]
        public void NotesCategoriesAndRolesAreSavedWithTheElement()
        {
            Open("Stock");
            form.common_Notes.Text = "Fragile";
            ComboBox categories = Client.Get<ComboBox>(form, "categoriesSelector");
            categories.Items.AddRange(new object[] { "Urgent", "Export" });
            foreach (int i in new[] { 0, 1, -1, 0 })
                categories.SelectedIndex = i;
            Assert.Equal("Export;", form.common_Categories.Text);
            ComboBox roles = Client.Get<ComboBox>(form, "rolesSelector");
            foreach (string role in new[] { "Product", "PriceList", null, "Product" })
                roles.SelectedItem = role;
            Assert.Equal("Stock;PriceList;", form.roleList.Text);
            Handle("bCreate_Click");
            HRElementImpl stored = Stored(form.lastElemNameUpdated);
            Assert.Equal("Fragile", stored.GetEntryValueAt("HRE/Common/Notes"));
            Assert.Equal("Export;", stored.GetEntryValueAt("HRE/Common/Categories"));
            Assert.Equal("Stock;PriceList;", stored.GetAllUsedMetas(true));
            Assert.Equal("0", stored.GetEntryValueAt("HRE/PriceList/ItemList"));
            Assert.Equal(-1, stored.GetEntryIndex("HRE/Product"));
        }

        /// <summary>
        /// A price without a unit blocks the create, keeps the form open and shows the units panel,
        /// so no Order is saved. Formatting in m/EUR shows 10 as "10(EUR)", converting to m/USD
        /// turns it into "11(USD)", and the second create saves that converted value.
        /// </summary>
        [Fact]
        public void AQuantityNeedsAUnitWhichTheUnitsPanelFormatsAndConverts()
        {
            Open("Order");
            form.SetCRUDMode("CreateOne");
            Client.Call(form, "AddNewProduct", "Product_1", "10", "2");
            Handle("bCreate_Click");
            Assert.EndsWith("Use Units area to assign units.\nClose this dialog and the units area will be activated (top right)", client.lastInfo);
            Assert.False(form.IsDisposed);
            Assert.False(form.IsIdenticalTo(form));
            Assert.True(Client.Get<Panel>(form, "switchPanel").Controls.Contains(Client.Get<Panel>(form, "unitsPanel")));
            Assert.Empty(factory.GetElementFilesFromMetaUI("Order", "jalviren"));
            DataGridView items = Client.Get<DataGridView>(form, "order_ItemList");
            Client.Get<ComboBox>(form, "formatUnitsList").SelectedItem = "m/EUR";
            Assert.Equal("10(EUR)", items.Rows[0].Cells["Price"].Value);
            Client.Get<ComboBox>(form, "convertUnitsList").SelectedItem = "m/USD";
            Assert.Equal("11(USD)", items.Rows[0].Cells["Price"].Value);
            Handle("bCreate_Click");
            Assert.Equal("11(USD)", Stored(form.lastElemNameUpdated).GetEntryValueAt("HRE/Order/ItemList/Item0/Price"));
        }

        /// <summary>
        /// The next statuses come from the corp customisation: Quote leads only to Confirmed, and
        /// Confirmed only to Shipped. A typed status outside that list is refused and the stored
        /// one stays Quote.
        /// </summary>
        [Fact]
        public void TheStatusMovesOnlyToTheNextStatusesOfTheCustomisation()
        {
            Open("Order");
            form.common_Status.Text = "Quote";
            Handle("bCreate_Click");
            string ui = form.lastElemNameUpdated;
            Choose("bEdit_Click", ui);
            Assert.Equal(new[] { "Confirmed" }, form.possibleStatus.Items.Cast<string>());
            form.common_Status.Text = "Shipped";
            Handle("bUpdate_Click");
            Assert.StartsWith("Status Shipped isn't in the possible status list.", client.lastInfo);
            Assert.Equal("Quote", Stored(ui).GetEntryValueAt("HRE/Common/Status"));
            form.possibleStatus.SelectedIndex = 0;
            Handle("bUpdate_Click");
            Assert.Equal("Confirmed", Stored(ui).GetEntryValueAt("HRE/Common/Status"));
            Choose("bEdit_Click", ui);
            Assert.Equal(new[] { "Shipped" }, form.possibleStatus.Items.Cast<string>());
        }

        /// <summary>
        /// The grid shows the customisation's labels and defaults. A created element stores the
        /// edited value while the grid returns to the defaults, and Edit reloads the stored value.
        /// Each activate handler removes the other panel.
        /// </summary>
        [Fact]
        public void CustomEntriesShowInTheCustomPanelAndAreSavedAndReloaded()
        {
            Customise();
            Open("Stock");
            Handle("activateCustom_Click");
            Assert.False(form.customOrGenericPanel.Controls.Contains(form.genericEntryPanel));
            DataGridView grid = Client.Get<DataGridView>(form, "customEntries");
            Assert.Equal(new List<string> { "Box colour=Red", "Box size=M" }, Rows(grid));
            grid.Rows[1].Cells[1].Value = "XL";
            Handle("bCreate_Click");
            string ui = form.lastElemNameUpdated;
            Assert.Equal("XL", Stored(ui).GetEntryValueAt("HRE/Customisation/Size"));
            Assert.Equal(new List<string> { "Box colour=Red", "Box size=M" }, Rows(grid));
            Choose("bEdit_Click", ui);
            Assert.Equal(new List<string> { "Box colour=Red", "Box size=XL" }, Rows(grid));
            Handle("activateGeneric_Click");
            Assert.False(form.customOrGenericPanel.Controls.Contains(form.customEntryPanel));
        }

        [Fact]
        public void UntickingManagedModeWarnsAndRefreshRunsTheCorpMacro()
        {
            Open("Stock");
            CheckBox managed = Client.Get<CheckBox>(form, "managedModeCB");
            Button addProduct = Client.Get<Button>(form, "addProduct");
            managed.Checked = true;
            Assert.False(addProduct.Enabled);
            // No message is shown when managed mode is ticked; only unticking warns and re-enables
            // adding products.
            Assert.Null(client.lastInfo);
            managed.Checked = false;
            Assert.StartsWith("CAUTION: By disabling managed mode", client.lastInfo);
            Assert.True(addProduct.Enabled);
            // For Stock the corp macro sets the notes to "Refreshed"; Order has no such macro and
            // reports it by name.
            Handle("refreshAll_Click");
            Assert.Equal("Refreshed", form.common_Notes.Text);
            Open("Order");
            Handle("refreshAll_Click");
            Assert.Equal("Couldn't find macro Order_Refresh", client.lastInfo);
        }
    }
}
