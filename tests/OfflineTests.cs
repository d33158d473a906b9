/*
 * Exercises offline work end to end with real handlers and two element factories. Extracted logs a
 * Client in and runs Extract DB. GoOffline logs out, unticks isConnected and logs in again. After
 * that the tests treat the factory HRTools returns as the local one and build a web-service proxy
 * for the server side. Saved writes one Notes value through whichever factory it is given, so a
 * test can stage changes on either side before synchronising.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using a2i2m.element_manager;
using a2i2m.repository;
using a2i2m.system;
using a2i2m.ws_wrapper;
using a2im_ctrl;
using Xunit;

namespace a2im.Tests
{
    /// <summary>
    /// Offline work: Extract DB into the local database, work from it, Synchronise DB back; and the
    /// server in database mode.
    /// </summary>
    public class OfflineTests
    {
        /// <summary>
        /// Returns a logged-in client whose extract handler has already run; callers own it and
        /// release it through using.
        /// </summary>
        private static Client Extracted()
        {
            Client client = new Client();
            client.LogIn();
            client.Click("extractDB_Click");
            return client;
        }

        private static void GoOffline(Client client)
        {
            // The box is unticked between log-out and log-in, so the second login runs with
            // isConnected false.
            client.Click("logOut_Click");
            client.Get<CheckBox>("isConnected").Checked = false;
            client.LogIn();
        }

        /// <summary>
        /// Loads element ui from the given factory, changes only its Notes entry and saves it as
        /// admin; the returned copy is the one that was serialised.
        /// </summary>
        private static HRElementImpl Saved(HRElementFactory factory, string ui, string notes)
        {
            HRElementImpl elem = new HRElementImpl(factory.GetElementUI(ui));
            elem.SetEntryValueAt("HRE/Common/Notes", notes);
            factory.SaveElementUI("admin", ui, elem.SerialiseHRElementImpl());
            return elem;
        }

        [Fact]
        public void ExtractDBCopiesTheCorpIntoTheLocalDatabase()
        {
            using (Client client = Extracted())
            {
                FileDB local = new FileDB();
                // The sync file must split into exactly 18 newline-separated lines, one of which
                // records Stock_15.
                string[] sync = local.ReadFileStr("elements/SYNCDATA.sync").Split('\n');
                Assert.Equal(18, sync.Length);
                Assert.Contains("Stock_15=1", sync);
                Assert.True(local.ExistsFile("elements/Stock_15.xml"));
                Assert.NotNull(local.ReadFile("attachments/ReportTemplates_19_Attachment_0.att"));
                Assert.True(local.ExistsFile("meta_elements/Common.xml"));
                // Plug-in DLLs land under the client's home folder, not in the local database.
                Assert.True(File.Exists(client.home + "plugins/crud_stock_plugin.DLL"));
            }
        }

        [Fact]
        public void OfflineLogInCreatesAndEditsFromTheLocalDatabase()
        {
            using (Client client = Extracted())
            {
                // Stopping the server first proves that the create and edit below never reach it.
                client.server.Stop();
                GoOffline(client);
                client.Menu("menuCrudPlugins", "menuElementsPlugins_DropDownItemClicked", "Stock");
                Form stock = client.Current;
                Client.Get<TextBox>(stock, "common_Name").Text = "Offline stock";
                Client.Call(stock, "bCreate_Click", null, EventArgs.Empty);
                HRElementFactory local = HRTools.GetHRElemFactoryWS();
                // A null meta list searches every element type for the name typed above; exactly
                // one match shows the create was stored locally.
                string[] created = local.GetElementFilesContainingEntryUI2(null, new[] { new[] { "HRE/Common/Name", "Offline stock" } }, "jalviren");
                Assert.Single(created);
                // The selector answer is armed before bEdit_Click, so the chooser it shows picks
                // the element just created.
                Client.WhenShown(f => f is ElementSelector, f => ((ElementSelector)f).selectedElem = created[0]);
                Client.Call(stock, "bEdit_Click", null, EventArgs.Empty);
                Client.Get<TextBox>(stock, "common_Notes").Text = "edited offline";
                Client.Call(stock, "bUpdate_Click", null, EventArgs.Empty);
                Assert.Equal("edited offline", new HRElementImpl(local.GetElementUI(created[0])).GetEntryValueAt("HRE/Common/Notes"));
            }
        }

        [Fact]
        public void SynchroniseSendsLocalWorkToTheServerAndAsksAboutConflicts()
        {
            using (Client client = Extracted())
            {
                GoOffline(client);
                HRElementFactory local = HRTools.GetHRElemFactoryWS();
                // Local changes cover each synchronise case: two edits, one new element and one
                // deletion.
                Saved(local, "Stock_15", "changed offline");
                Saved(local, "PriceList_17", "changed offline");
                string added = local.CreateElement("Product", "admin", "jalviren");
                Saved(local, added, "new offline");
                local.DeleteElementUI("Account_16");
                // A proxy to the server's element factory edits the server copy directly, so
                // PriceList_17 ends up changed on both sides.
                HRElementFactory server = (HRElementFactory)new WSProxy(typeof(HRElementFactory), client.server.url + "HRElemFactoryWS").GetTransparentProxy();
                Saved(server, "PriceList_17", "changed on the server");
                List<string> questions = new List<string>();
                // Every question is recorded and answered true, so the count and text can be
                // checked after synchronising.
                HRLogger.GUIQuestion = delegate (string message, string title) { questions.Add(message); return true; };
                client.Get<CheckBox>("isConnected").Checked = true;
                client.LogIn();
                client.Click("synchroniseDB_Click");
                // Stock_15 changed only offline, so the server takes the local value; PriceList_17
                // changed on both sides and keeps the server value.
                Assert.Equal("changed offline", new HRElementImpl(server.GetElementUI("Stock_15")).GetEntryValueAt("HRE/Common/Notes"));
                Assert.Equal("changed on the server", new HRElementImpl(server.GetElementUI("PriceList_17")).GetEntryValueAt("HRE/Common/Notes"));
                Assert.Single(server.GetElementFilesContainingEntryUI2(new[] { "Product" }, new[] { new[] { "HRE/Common/Notes", "new offline" } }, "jalviren"));
                // The element deleted offline is gone from the server, so reading it throws
                // HRException.
                Assert.Throws<HRException>(() => server.GetElementUI("Account_16"));
                Assert.Equal(2, questions.Count);
                Assert.Contains("PriceList_17 has changed on both", questions[0] + questions[1]);
                // A second synchronise with nothing new must neither duplicate the new product nor
                // ask another question.
                client.Click("synchroniseDB_Click");
                Assert.Single(server.GetElementFilesContainingEntryUI2(new[] { "Product" }, new[] { new[] { "HRE/Common/Notes", "new offline" } }, "jalviren"));
                Assert.Equal(2, questions.Count);
            }
        }

        [Fact]
        public void TheServerInDatabaseModeStoresInFileDB()
        {
            // Passing true starts the server in database mode instead of on plain files.
            using (Client client = new Client(true))
            {
                client.LogIn();
                Assert.False(client.Get<Button>("logIn").Enabled);
                string ui = HRTools.GetHRElemFactoryWS().CreateElement("Stock", "admin", "jalviren");
                client.server.Stop();
                // dbFile is set on the class rather than on an instance, so after the server
                // stops, new FileDB instances read the server's database.
                FileDB.dbFile = client.server.database;
                Assert.True(new FileDB().ExistsFile("elements/" + ui + ".xml"));
            }
        }
    }
}
