/*
 * Exercises the main window through its own handlers, called by name on a Client. It covers the
 * prefilled login and language switching, menus filled at login, plug-in tabs and tool strips,
 * corp creation, help, unticking connected, a stopped server, and launching the built executable
 * as a separate process. xUnit builds an instance per test, so each test gets a fresh Client that
 * Dispose releases. MenuTexts reads a menu's item texts to check what a login offers.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.IO;
using System.Windows.Forms;
using a2i2m.element_manager;
using a2i2m.repository;
using a2i2m.system;
using a2im_ctrl;
using Xunit;

namespace a2im.Tests
{
    /// <summary>
    /// The main window's jobs, through its own handlers, against a running server.
    /// </summary>
    public class WindowTests : System.IDisposable
    {
        private Client client = new Client();

        public void Dispose()
        {
            client.Dispose();
        }

        private List<string> MenuTexts(string menu)
        {
            List<string> texts = new List<string>();
            foreach (ToolStripItem item in client.Get<ToolStripMenuItem>(menu).DropDownItems)
                texts.Add(item.Text);
            return texts;
        }

        [Fact]
        public void OpensOnWelcomeWithTheLoginPrefilledAndSwitchesLanguage()
        {
            Assert.Equal("Welcome", client.Get<TabControl>("tabPane").SelectedTab.Text);
            Assert.Equal("jalviren", client.Get<TextBox>("userCorp").Text);
            Assert.Equal("admin", client.Get<TextBox>("password").Text);
            // Switching to French renames the login button and the first tab; switching back
            // restores the English text.
            client.Click("languageFrTSButton_Click");
            Assert.Equal("Se connecter", client.Get<Button>("logIn").Text);
            Assert.Equal("Bienvenue", client.Get<TabControl>("tabPane").TabPages[0].Text);
            client.Click("languageEnTSButton_Click");
            Assert.Equal("Log in", client.Get<Button>("logIn").Text);
        }

        [Fact]
        public void TheLanguageReachesThePluginToolStripAndTheCorpMetaForm()
        {
            client.LogIn();
            Panel toolBars = client.Get<Panel>("pluginToolBars");
            client.Menu("menuCrudPlugins", "menuElementsPlugins_DropDownItemClicked", "Stock");
            // The switch must reach the tool strip of an already open plug-in and a corp meta form
            // opened afterwards. After switching back, changing tab must keep the English text.
            client.Click("languageFrTSButton_Click");
            Assert.Equal("Pièce jointe", ((ToolStrip)toolBars.Controls[0]).Items[0].Text);
            client.Menu("menuCrudPlugins", "menuElementsPlugins_DropDownItemClicked", "jalviren_Contact");
            Assert.Equal("Créer", Client.Get<Button>(client.Current, "bCreate").Text);
            client.Click("languageEnTSButton_Click");
            Assert.Equal("Attachment", ((ToolStrip)toolBars.Controls[0]).Items[0].Text);
            client.Get<TabControl>("tabPane").SelectedIndex = 1;
            Assert.Equal("Attachment", ((ToolStrip)toolBars.Controls[0]).Items[0].Text);
        }

        [Fact]
        public void TheClientStartRunsTheWindowUntilItIsClosed()
        {
            // Runs the built executable under mono with the server URL as its argument and APPDATA
            // set to the client's home folder.
            ProcessStartInfo start = new ProcessStartInfo("mono", "a2im.exe " + client.server.url);
            // The working directory is the application's build output, found relative to the test
            // binaries.
            start.WorkingDirectory = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "../../../../a2im/bin/Debug/net48");
            start.UseShellExecute = false;
            start.EnvironmentVariables["APPDATA"] = client.home;
            using (Process process = Process.Start(start))
            {
                // The test passes if the process is still running after five seconds; the process
                // is then killed.
                Assert.False(process.WaitForExit(5000));
                process.Kill();
            }
        }

        [Fact]
        public void CreateCorpChecksTheNameThenCreatesTheCorp()
        {
            // A corp name that is too short and one containing a slash both get the same message.
            foreach (string bad in new[] { "ab", "a/bc" })
            {
                client.Get<TextBox>("userCorp").Text = bad;
                client.Click("createCorp_Click");
                Assert.StartsWith("Corp name must not contain '/'", client.lastInfo);
            }
            client.Get<TextBox>("userCorp").Text = "jalviren";
            client.Click("createCorp_Click");
            Assert.Equal("This Corp already exists... Choose another", client.lastInfo);
            string told = null;
            Client.WhenShown(f => f is HRMessageBox, f => told = ((HRMessageBox)f).hrMessage.Text);
            client.Get<TextBox>("userCorp").Text = "acme";
            client.Click("createCorp_Click");
            Assert.StartsWith("New account created.", told);
            HRElementFactory factory = HRTools.GetHRElemFactoryWS();
            // A new corp gets exactly one element of each listed type, 11 customisations, and a
            // report template whose first attachment is stored.
            foreach (string meta in new[] { "Authorisation", "Stock", "Account", "PriceList", "Configuration", "ReportTemplates" })
                Assert.Single(factory.GetElementFilesFromMetaUI(meta, "acme"));
            Assert.Equal(11, factory.GetElementFilesFromMetaUI("Customisation", "acme").Length);
            HRElementImpl templates = new HRElementImpl(factory.GetElementUI(factory.GetElementFilesFromMetaUI("ReportTemplates", "acme")[0]));
            Assert.NotNull(factory.GetAttachment(templates.GetEntryValueAt("HRE/Common/AttachmentList/Attachment1/AttachmentName")));
            // Logging in without the generated password fails; the password taken from the message
            // then opens the menus.
            client.LogIn("acme");
            Assert.Equal("Invalid corp/login/password, please check.", client.lastInfo);
            client.LogIn("acme", "admin", Regex.Match(told, "pass=(\\w+)\\.").Groups[1].Value);
            Assert.Contains("Stock", MenuTexts("menuCrudPlugins"));
        }

        [Fact]
        public void LogInFillsTheMenusInTheCorpLanguageAndLogOutEmptiesThem()
        {
            client.LogIn(password: "wrong");
            Assert.Equal("Invalid corp/login/password, please check.", client.lastInfo);
            Assert.Empty(MenuTexts("menuCrudPlugins"));
            HRElementFactory factory = HRTools.GetHRElemFactoryWS();
            // The corp's Configuration language is set to FR before login, so the logged-in window
            // shows French button text.
            HRElementImpl configuration = new HRElementImpl(factory.GetElementUI("Configuration_18"));
            configuration.SetEntryValueAt("HRE/Configuration/Language", "FR");
            factory.SaveElementUI("admin", "Configuration_18", configuration.SerialiseHRElementImpl());
            client.LogIn();
            Assert.Equal(new List<string> { "Authorisation", "Customisation", "Data Update", "Stock", "Product", "Price list", "Client", "Order", "Account", "jalviren_Contact" }, MenuTexts("menuCrudPlugins"));
            Assert.Equal(new List<string> { "CRM WF", "SCM WF" }, MenuTexts("menuWfPlugins"));
            Assert.False(client.Get<Button>("logIn").Enabled);
            Assert.Equal("Se déconnecter", client.Get<Button>("logOut").Text);
            // Login leaves the corp name in the registry; logging out empties the menus and
            // re-enables the login button.
            Assert.Equal("jalviren", HRAppCtrl.registry["core/corpName"]);
            client.Click("logOut_Click");
            Assert.Empty(MenuTexts("menuCrudPlugins"));
            Assert.True(client.Get<Button>("logIn").Enabled);
        }

        [Fact]
        public void PluginsOpenInTabsWithTheirToolStripAndCloseBackToThePreviousTab()
        {
            client.LogIn();
            TabControl tabs = client.Get<TabControl>("tabPane");
            Panel toolBars = client.Get<Panel>("pluginToolBars");
            client.Menu("menuCrudPlugins", "menuElementsPlugins_DropDownItemClicked", "Stock");
            // Opening Stock puts its GUI in the selected tab and one tool strip in the panel,
            // while the Welcome tab shows none.
            Assert.Equal("crud_stock_plugin.GUI", tabs.SelectedTab.Controls[0].GetType().FullName);
            Assert.Single(toolBars.Controls);
            client.Menu("menuCrudPlugins", "menuElementsPlugins_DropDownItemClicked", "jalviren_Contact");
            Assert.Equal("jalviren_Contact", CrudGUICtrl.GetMetaElementName((CrudGUICtrl)tabs.SelectedTab.Controls[0]));
            tabs.SelectedIndex = 0;
            Assert.Empty(toolBars.Controls);
            tabs.SelectedIndex = 1;
            tabs.SelectedIndex = 2;
            // Closing the third tab returns to index 1; the close handler run from the Welcome tab
            // leaves two tabs.
            client.Click("closeTabTSButton1_Click");
            Assert.Equal(2, tabs.TabPages.Count);
            Assert.Equal(1, tabs.SelectedIndex);
            tabs.SelectedIndex = 0;
            client.Click("closeTabTSButton1_Click");
            Assert.Equal(2, tabs.TabPages.Count);
            client.Click("logOut_Click");
            Assert.Empty(toolBars.Controls);
            client.LogIn();
            // Caching must leave a DLL under the home plugins folder for each name
            // GetAllPlugins(1) returns.
            client.Click("cachePlugins_Click");
            foreach (string plugin in HRTools.GetAllPlugins(1))
                Assert.True(File.Exists(client.home + "plugins/" + plugin + ".DLL"), plugin);
        }

        [Fact]
        public void HelpAboutAndUntickingConnectedLogsOut()
        {
            // The about handler reports through the info message, which the client captures.
            client.Click("menuHelpAbout_Click");
            Assert.StartsWith("Developed by JALVIREN.", client.lastInfo);
            client.LogIn();
            // Unticking connected alone logs out: login is enabled again and the CRUD menu is
            // empty.
            client.Get<CheckBox>("isConnected").Checked = false;
            Assert.True(client.Get<Button>("logIn").Enabled);
            Assert.Empty(MenuTexts("menuCrudPlugins"));
        }

        [Fact]
        public void WithTheServerDownLogInReportsAndStops()
        {
            // With the server stopped, login must show a message box and leave the login button
            // enabled.
            client.server.Stop();
            bool reported = false;
            Client.WhenShown(f => f.GetType().Name.Contains("MessageBox"), f => reported = true);
            client.LogIn();
            Assert.True(reported);
            Assert.True(client.Get<Button>("logIn").Enabled);
        }
    }
}
