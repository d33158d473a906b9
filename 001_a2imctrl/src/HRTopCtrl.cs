/*
 * Runs the application's main window. It checks the client build against the server, logs a user
 * into a corp and fills four plug-in menus from the server's list. It also opens tabs with per-tab
 * toolbars, builds new corps from base-data patterns, and copies the corp's data to a local store
 * and synchronises it back. A static reference to the single instance, set in the constructor,
 * lets the static DisplayStatus and CloseDialog reach the form's controls, and DisplayStatus is
 * installed as HRLogger's status callback before web service calls. Extraction writes a sync file
 * of element ids and revisions, which synchronisation reads before it extracts again.
 */
using a2i2m.element_manager;
using a2i2m.system;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Windows.Forms;
using Path = System.IO.Path;

namespace a2im_ctrl
{
    /// <summary>
    /// Class HRTopCtrl, is the main part of the a2im framework
    /// </summary>
    public partial class HRTopCtrl: HRTopCtrl_base
    {
        private delegate void DisplayStatusCallback(string status, int percent);

        /// <summary>
        /// Static handle on the instance, assigned at the end of the constructor; DisplayStatus and
        /// CloseDialog dereference it, so both need a constructed form first.
        /// </summary>
        private static HRTopCtrl hrTopCtrlForStatus = null;
        /// <summary>
        /// Nesting level of status operations: a percent of 0 raises it and a percent of 100 lowers
        /// it. Level 1 writes to status row one, level 2 to row two, and any other value to row
        /// three.
        /// </summary>
        private static int depthDisplayStatus = 0;
        /// <summary>
        /// Read by CloseDialog by position: entry i is the Enabled flag given back to control i of
        /// the form once the dialog is removed, so it needs at least as many entries as the
        /// remaining controls.
        /// </summary>
        private static List<bool> wereEnabled = new List<bool>();
        /// <summary>
        /// Guards the paint override so the background warm-up thread is started only on the first
        /// paint.
        /// </summary>
        private bool done_lastPainted_Paint = false;
        /// <summary>
        /// Server build string cached by OptimiseCallWS or InitHR; null means it has not been
        /// fetched yet, so InitHR asks the server.
        /// </summary>
        private string serverDllVersion = null;
        /// <summary>
        /// History of selected tabs, appended on every selection change, so a tab can appear many
        /// times; its last entry is the tab shown after a close.
        /// </summary>
        private List<TabPage> smartClose = new List<TabPage>();
        /// <summary>
        /// These four lists run parallel to their menus: entry i holds the plug-in id behind item i
        /// of the matching menu, and the click handlers rely on that order.
        /// </summary>
        private List<string> plugins = new List<string>();
        private List<string> crudPlugins = new List<string>();
        private List<string> ucPlugins = new List<string>();
        private List<string> wfPlugins = new List<string>();
        /// <summary>
        /// Toolbar owned by each plug-in tab; it sits in pluginToolBars only while its tab is
        /// selected.
        /// </summary>
        private Dictionary<TabPage, ToolStrip> tabToolBars = new Dictionary<TabPage, ToolStrip>();

        /// <summary>
        /// Constructor
        /// </summary>
        public HRTopCtrl()
        {
            Application.EnableVisualStyles();
            // Applies the GUI configuration to the toolbars and tab pane; the language buttons run
            // the same two calls again after a switch.
            Conf.ConfigureGUIA2IM(toolBars);
            Conf.ConfigureGUIA2IM(tabPane);
            isConnected.Checked = HRConfig.connected;
            // Runs the handler once so the plug-in folder matches the checkbox at start; the
            // handler also calls logOut_Click, which puts the login controls in their logged-out
            // state.
            isConnected_CheckedChanged (null, null);
            versionTag.Text = "VDLL: _a2im_dll_version162_jalviren";
            if (Conf.wsUrl.Contains("localhost"))
            {
                userCorp.Text = "jalviren";
                userName.Text = "admin";
                password.Text = "admin";
            }

            // Seeds the history with the first tab so a later close has a tab to fall back to.
            smartClose.Add(tabPane.SelectedTab);
            hrTopCtrlForStatus = this;
        }

        protected override void lastPainted_Paint(object sender, PaintEventArgs e)
        {
            base.lastPainted_Paint(sender, e);
            // Paint can fire many times; the flag lets the warm-up start only once.
            if (done_lastPainted_Paint)
                return;
            done_lastPainted_Paint = true;
            // The first web service call runs off the UI thread so it does not block the window.
            // The thread's name is checked by DisplayStatus, which drops status calls from it so
            // they never touch the controls.
            Thread thr = new Thread(new ThreadStart(OptimiseCallWS));
            thr.Name = "OptimiseCallWS";
            // Copies the UI culture so any message shown from this thread uses the window's
            // language.
            thr.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
            thr.Priority = ThreadPriority.Lowest;
            thr.Start();
        }

        public void OptimiseCallWS()
        {
            // Waits half a second after the first paint before contacting the server.
            Thread.Sleep(500);
            // Offline mode has no server to call.
            if (!HRConfig.connected)
                return;
            // Only https URLs install the check, and ServicePointManager applies it to the whole
            // process.
            if (Conf.wsUrl.StartsWith("https"))
                ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(RemoteCertificateValidationCallback);
            try
            {
                HRLogger.DisplayStatus = DisplayStatus;
                Conf.WebClient();
                // Fetched ahead of time so that InitHR, which reuses a non-null value, does not
                // have to ask again at login.
                serverDllVersion = HRTools.GetHRSupportWS().GetServerDLLVersion();
            }
            catch (Exception ex)
            {
                // On any failure serverDllVersion stays null, so InitHR tries the call again
                // later.
                MessageBox.Show("Connection problem WS. Contact support.", "Fatal error");
            }
        }

        /// <summary>
        /// Accept the server certificate only when it validates without errors
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="certificate"></param>
        /// <param name="chain"></param>
        /// <param name="sslPolicyErrors"></param>
        /// <returns></returns>
        public bool RemoteCertificateValidationCallback(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // An untrusted chain or a name that does not match the certificate sets non-None
            // flags, and the connection is refused.
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        /// <summary>
        /// Display the status, thread save
        /// </summary>
        /// <param name="status"></param>
        /// <param name="percent"></param>
        private static void DisplayStatus(string status, int percent)
        {
            // Calls from the warm-up thread are ignored, so that thread never touches the status
            // controls.
            if (Thread.CurrentThread.Name == "OptimiseCallWS")
                return;
            // A percent of 0 opens a new level before the row is chosen. Example: an outer 0 gives
            // level 1 (row one), a nested 0 gives level 2 (row two), and the nested 100 writes to
            // row two and drops back to level 1.
            if (percent == 0)
                depthDisplayStatus++;
            TextBox statusLabel = null;
            ProgressBar progressBar = null;
            if (depthDisplayStatus == 1)
            {
                statusLabel = hrTopCtrlForStatus.statusLabel1;
                progressBar = hrTopCtrlForStatus.statusProgress1;
            }
            else if (depthDisplayStatus == 2)
            {
                statusLabel = hrTopCtrlForStatus.statusLabel2;
                progressBar = hrTopCtrlForStatus.statusProgress2;
            }
            else
            {
                statusLabel = hrTopCtrlForStatus.statusLabel3;
                progressBar = hrTopCtrlForStatus.statusProgress3;
            }

            // The level is lowered only after the row is chosen, so the closing message lands on
            // the row of the operation it ends.
            if (percent == 100)
                depthDisplayStatus--;
            // The bar is reset to 0 and the label keeps the last text in brackets, e.g. "Creating
            // corp" becomes "Finished operation (Creating corp)".
            if (percent == 100) //Reset for next time
            {
                percent = 0;
                status = "Finished operation (" + statusLabel.Text + ")";
            }
            statusLabel.Text = status;
            // Refresh repaints the label at once, because the long operations that report here run
            // inside UI event handlers.
            statusLabel.Refresh();
            // Value must lie within the bar's range, 0 to 100 by default, or the setter throws.
            progressBar.Value = percent;
        }

        /// <summary>
        /// Gate for logging in and creating a corp: it returns false, after telling the user, when
        /// the server cannot be reached or runs a different build.
        /// </summary>
        private bool InitHR()
        {
            HRLogger.DisplayStatus = DisplayStatus;
            versionTag.Text = "VDLL: _a2im_dll_version162_jalviren";
            Conf.WebClient();
            try
            {
                if (HRConfig.wsUrl.StartsWith("https"))
                    ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(RemoteCertificateValidationCallback);
                // Reuses the value cached by the warm-up thread when it arrived in time.
                if (serverDllVersion == null)
                    serverDllVersion = HRTools.GetHRSupportWS().GetServerDLLVersion();
                // Exact string comparison with the client's built-in build string; any difference
                // stops the caller with a hint to reload.
                if (serverDllVersion != "_a2im_dll_version162_jalviren")
                {
                    HRLogger.GUIInfo("It seems the ZIIA version in local cache is different from the version on the server.\n"+
                                     "Please refresh the page ('F5' key') and empty the local cache if necessary", "Please hit 'F5'");
                    return false;
                }
            }
            catch (Exception ex)
            {
                // A connection failure is reported and stops the caller.
                MessageBox.Show("Connection problem WS. Contact support.", "Fatal error");
                return false;
            }
            return true;
        }

        protected override void languageEnTSButton_Click(object sender, EventArgs e)
        {
            // Sets the language and then reconfigures the toolbars and tabs so the visible texts
            // switch.
            Translator.Language = "EN";
            Conf.ConfigureGUIA2IM(toolBars);
            Conf.ConfigureGUIA2IM(tabPane);
        }

        protected override void languageFrTSButton_Click(object sender, EventArgs e)
        {
            Translator.Language = "FR";
            Conf.ConfigureGUIA2IM(toolBars);
            Conf.ConfigureGUIA2IM(tabPane);
        }

        protected override void closeTabTSButton1_Click(object sender, System.EventArgs e)
        {
            // Tab 0 is the welcome page and is never closed.
            if (tabPane.SelectedIndex == 0)
                return;

            //Remove the tab
            while (smartClose.Contains(tabPane.SelectedTab))
                smartClose.Remove(tabPane.SelectedTab); //Remove all occurences!

            //Identify its tool bar
            if (tabToolBars.ContainsKey(tabPane.SelectedTab))
            {
                ToolStrip tools = tabToolBars[tabPane.SelectedTab];
                this.pluginToolBars.Controls.Remove(tools);
            }

            //Remove the previous tab and show the latest
            TabPage oldSelectedTab = tabPane.SelectedTab;
            // The new tab is selected before the old one is removed. Selecting it fires
            // tabPane_SelectedIndexChanged, which appends it to the history and shows its toolbar.
            // If the history were empty, the index would be -1 and throw; the entry seeded in the
            // constructor stays unless that tab itself is closed.
            tabPane.SelectedTab = smartClose[smartClose.Count - 1];
            tabPane.TabPages.Remove(oldSelectedTab);
        }

        protected override void tabPane_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            //Remove all toolbars
            for (int i = 1; i < tabPane.TabPages.Count; i++)
            {
                if (tabToolBars.ContainsKey(tabPane.TabPages[i]))
                {
                    ToolStrip ts = tabToolBars[tabPane.TabPages[i]];
                    pluginToolBars.Controls.Remove(ts);
                }
            }

            //Track active tab (for tab close - NOTE: Duplicated remover deal with Aba/A_B_C/D ect...!
            smartClose.Add(tabPane.SelectedTab);

            //Special case of welcome screen
            if (tabPane.SelectedTab.Text == "Welcome")
                return;

            //Show toolbar to the proper plugin
            if (tabToolBars.ContainsKey(tabPane.SelectedTab))
            {
                ToolStrip ts = tabToolBars[tabPane.SelectedTab];
                // The toolbar is added again on each selection, docked to fill the panel, and
                // reconfigured for the current language.
                pluginToolBars.Controls.Add(ts);
                ts.Dock = DockStyle.Fill;
                Conf.ConfigureGUIA2IM(ts);
            }
        }

        protected override void menuHelpAbout_Click(object sender,EventArgs e)
        {
            HRLogger.GUIInfo("Developed by JALVIREN.\nwww.geocities.com/torvodex.\nVersion 1.0.", "About");
        }

        /// <summary>
        /// This builds a new company on the server in a fixed order: the admin authorisation, then
        /// the empty Stock, Account and PriceList, then a configuration and report templates copied
        /// from the "jalviren_basedata" patterns, then one customisation per pattern. Progress runs
        /// 0, 25, 50, 75, 100, which stays on a single status row.
        /// </summary>
        public static void CreateCorp(string corpName)
        {
            //--Create User
            Control dialog = DisplayDialog(new HRMessageBox("Please wait while setting Database for your account", false));
            HRLogger.DisplayStatus("Creating corp", 0);
            string userCreation = "admin";
            // The administrator gets a random password, told once in the message at the end.
            string passwordCreation = Guid.NewGuid().ToString("N").Substring(0, 12);
            // CreateElement returns the identifier string that GetElementUI and SaveElementUI use
            // for the same element.
            string userDetailsStr = HRTools.GetHRElemFactoryWS().CreateElement("Authorisation", userCreation,corpName);
            HRElementImpl userDetails = new HRElementImpl(HRTools.GetHRElemFactoryWS().GetElementUI(userDetailsStr));
            // The list node holds the entry count, here 1, so exactly one entry, Authorisation0,
            // is filled below.
            userDetails.SetEntryValueAt("HRE/Authorisation/AuthorisationList", "1");
            userDetails.SetEntryValueAt("HRE/Authorisation/AuthorisationList/Authorisation0/User", userCreation);
            userDetails.SetEntryValueAt("HRE/Authorisation/AuthorisationList/Authorisation0/Password", passwordCreation);
            userDetails.SetEntryValueAt("HRE/Authorisation/AuthorisationList/Authorisation0/GrantAll", "-1");
            // The element is saved under the admin user being created.
            HRTools.GetHRElemFactoryWS().SaveElementUI(userCreation, userDetails.GetUI(), userDetails.SerialiseHRElementImpl());

            // These three elements are created and left as the server creates them, with nothing
            // saved over them.
            HRTools.GetHRElemFactoryWS().CreateElement("Stock", userCreation, corpName);
            HRTools.GetHRElemFactoryWS().CreateElement("Account", userCreation, corpName);
            HRTools.GetHRElemFactoryWS().CreateElement("PriceList", userCreation, corpName);
            //--Create Configuration
            HRLogger.DisplayStatus("Creating corp", 25);
            string configStr = HRTools.GetHRElemFactoryWS().CreateElement("Configuration", userCreation, corpName);
            HRElementImpl config = new HRElementImpl(HRTools.GetHRElemFactoryWS().GetElementUI(configStr));
            // Only the first pattern found is used; an empty result makes the [0] index throw,
            // which stops the method after the elements above were already created.
            string[] configPatternStrs = HRTools.GetHRElemFactoryWS().GetElementFilesFromMetaUI("Configuration", "jalviren_basedata");
            HRElementImpl configPattern = new HRElementImpl(HRTools.GetHRElemFactoryWS().GetElementUI(configPatternStrs[0]));
            // Copies the pattern's fields under HRE/Configuration into the new configuration.
            config.CopyFieldToFieldUnder(configPattern, "HRE/Configuration", false);
            HRTools.GetHRElemFactoryWS().SaveElementUI(userCreation, configStr, config.SerialiseHRElementImpl());
            //--Create ReportTemplates
            HRLogger.DisplayStatus("Creating corp", 50);
            string reportTemplatesStr = HRTools.GetHRElemFactoryWS().CreateElement("ReportTemplates", userCreation, corpName);
            HRElementImpl reportTemplates = new HRElementImpl(HRTools.GetHRElemFactoryWS().GetElementUI(reportTemplatesStr));
            string[] lisReportTemplatesPatternStrs = HRTools.GetHRElemFactoryWS().GetElementFilesFromMetaUI("ReportTemplates", "jalviren_basedata");
            HRElementImpl reportTemplatesPattern = new HRElementImpl(HRTools.GetHRElemFactoryWS().GetElementUI(lisReportTemplatesPatternStrs[0]));
            // The attachment count is stored as text at the list node; text that is not a number
            // makes int.Parse throw.
            int attachmentsCount = int.Parse(reportTemplatesPattern.GetEntryValueAt("HRE/Common/AttachmentList"));
            reportTemplates.SetEntryValueAt("HRE/Common/AttachmentList", "" + attachmentsCount);
            for (int i=0;i<attachmentsCount;i++)
            {
                string attachmentName = reportTemplatesPattern.GetEntryValueAt("HRE/Common/AttachmentList/Attachment"+i+"/AttachmentName");
                string attachmentOriginalName = reportTemplatesPattern.GetEntryValueAt("HRE/Common/AttachmentList/Attachment"+i+"/OriginalName");
                // Each binary is stored again under a name built from the new element's
                // identifier, e.g. attachment 0 becomes "<IN>_Attachment_0.att", so the new corp
                // gets its own copies.
                byte[] attachmentBin = HRTools.GetHRElemFactoryWS().GetAttachment(attachmentName);
                string newAttachmentName = HRTools.GetINFromUI(reportTemplatesStr) + "_Attachment_" + i + ".att";
                HRTools.GetHRElemFactoryWS().AddAttachment(newAttachmentName, attachmentBin);
                reportTemplates.SetEntryValueAt("HRE/Common/AttachmentList/Attachment" + i + "/AttachmentName", newAttachmentName);
                reportTemplates.SetEntryValueAt("HRE/Common/AttachmentList/Attachment" + i + "/OriginalName", attachmentOriginalName);
            }
            HRTools.GetHRElemFactoryWS().SaveElementUI(userCreation, reportTemplatesStr, reportTemplates.SerialiseHRElementImpl());
            //--Create Corp MetaElement
            HRLogger.DisplayStatus("Creating corp", 75);
            string[] customisationsPatternStrs = HRTools.GetHRElemFactoryWS().GetElementFilesFromMetaUI("Customisation", "jalviren_basedata");
            for (int i = 0; i < customisationsPatternStrs.Length; i++)
            {
                HRElementImpl customisationPattern = new HRElementImpl(HRTools.GetHRElemFactoryWS().GetElementUI(customisationsPatternStrs[i]));
                // A new Customisation is created only to reserve an identifier and file name; it
                // is deleted at once and the pattern is saved under that identifier.
                string customisationStr = HRTools.GetHRElemFactoryWS().CreateElement("Customisation", userCreation, corpName);
                HRTools.GetHRElemFactoryWS().DeleteElementUI(customisationStr);  //We just need the file name
                customisationPattern.SetEntryValueAtForce("HRE/Common/Corp", corpName);
                // The copied customisation takes its name from the pattern's BaseMeta entry.
                customisationPattern.SetEntryValueAtForce("HRE/Common/Name", customisationPattern.GetEntryValueAt("HRE/Customisation/BaseMeta"));
                customisationPattern.SetXMLFileName(HRTools.GetINFromUI(customisationStr));
                HRTools.GetHRElemFactoryWS().SaveElementUI(userCreation, customisationStr, customisationPattern.SerialiseHRElementImpl());
            }
            // The single row opened by the 0 above is closed here and shows "Finished operation
            // (Creating corp)", since "Creating corp" was the row's last text.
            HRLogger.DisplayStatus("Finished operation", 100);
            // The dialog is closed before the final message so the form's controls get their
            // Enabled flags back.
            CloseDialog(dialog);

            //--Inform
            HRMessageBox hrMessageBox = new HRMessageBox("New account created.\r\nPlease log in with user=admin, pass=" + passwordCreation + ".\r\nSee tutorial or manual to continue.", true);
            hrMessageBox.HRShowDialog();
        }

        protected override void createCorp_Click(object sender, EventArgs e)
        {
            if (!InitHR())
                return;
            // "ab" is refused (2 characters), and so is "a/b", whatever its length.
            if (userCorp.Text.Contains("/") || (userCorp.Text.Length<3))
            {
                HRLogger.GUIInfo("Corp name must not contain '/' and must have at least 3 characters", "Enter valid corp name");
                return;
            }
            // Any Authorisation element under this corp name means the name is taken.
            string[] corpStrs = HRTools.GetHRElemFactoryWS().GetElementFilesFromMetaUI("Authorisation", userCorp.Text);
            if (corpStrs.Length != 0)
            {
                HRLogger.GUIInfo("This Corp already exists... Choose another", "Choose other Corp");
                return;
            }
            CreateCorp(userCorp.Text);
        }

        protected override void logIn_Click(object sender, EventArgs e)
        {
            if (!InitHR())
                return;
            // The server returns a flat array of triples: display name, plug-in id, category. For
            // example, 6 entries give 2 plug-ins. An empty array means the credentials were
            // refused, and an incomplete last triple is dropped by the integer division below.
            string[] lisEnabledPlugins = HRTools.GetHRSupportWS().GetEnabledPlugins(userName.Text,userCorp.Text,password.Text);
            if (lisEnabledPlugins.Length==0)
            {
                HRLogger.GUIInfo("Invalid corp/login/password, please check.", "Invalid login");
                return;
            }
            for (int i=0;i<lisEnabledPlugins.Length/3;i++)
            {
                // Entries whose category matches none of the four below are skipped.
                string pluginCategory = lisEnabledPlugins[3*i + 2];
                if (pluginCategory == "plugin")
                {
                    plugins.Add(lisEnabledPlugins[3*i + 1]);
                    menuPlugins.DropDownItems.Add(lisEnabledPlugins[3*i]);
                }
                if (pluginCategory == "crudPlugin")
                {
                    crudPlugins.Add(lisEnabledPlugins[3*i + 1]);
                    menuCrudPlugins.DropDownItems.Add(lisEnabledPlugins[3*i]);
                }
                if (pluginCategory == "ucPlugin")
                {
                    ucPlugins.Add(lisEnabledPlugins[3*i + 1]);
                    menuUcPlugins.DropDownItems.Add(lisEnabledPlugins[3*i]);
                }
                if (pluginCategory == "wfPlugin")
                {
                    wfPlugins.Add(lisEnabledPlugins[3*i + 1]);
                    menuWfPlugins.DropDownItems.Add(lisEnabledPlugins[3*i]);
                }
            }
            // The credentials stay locked until logout unlocks them.
            userCorp.ReadOnly = true;
            userName.ReadOnly = true;
            password.ReadOnly = true;
            logIn.Enabled = false;
            logOut.Enabled = true;
            // Extraction, synchronisation and GetCustomMetaElements read these two registry keys.
            HRAppCtrl.registry["core/userName"] = userName.Text;
            HRAppCtrl.registry["core/corpName"] = userCorp.Text;
            // Extraction and synchronisation are only offered in connected mode.
            if (HRConfig.connected)
            {
                extractDB.Enabled = true;
                synchroniseDB.Enabled = true;
            }
            // The corp configuration is loaded first; only "EN" or "FR" switches the language, and
            // any other value leaves it as it is.
            Conf.GetConfigurationElement();
            if (Conf.language == "EN")
                languageEnTSButton_Click(null, null);
            if (Conf.language == "FR")
                languageFrTSButton_Click(null, null);
            // Custom meta-elements are appended after the server's plug-ins, so crudPlugins and
            // its menu keep the same order.
            GetCustomMetaElements();
        }

        protected override void logOut_Click(object sender, EventArgs e)
        {
            // Tabs are removed from the end so the remaining indexes stay valid; stopping at 1
            // keeps the welcome tab.
            for (int i=tabPane.TabPages.Count-1;i>0;i--)
                tabPane.TabPages.RemoveAt(i);
            pluginToolBars.Controls.Clear();
            menuCrudPlugins.DropDownItems.Clear();
            menuPlugins.DropDownItems.Clear();
            menuUcPlugins.DropDownItems.Clear();
            menuWfPlugins.DropDownItems.Clear();
            plugins.Clear();
            crudPlugins.Clear();
            ucPlugins.Clear();
            wfPlugins.Clear();
            // The corp name stays filled for the next login.
            userName.Text = "";
            password.Text = "";
            userCorp.ReadOnly = false;
            userName.ReadOnly = false;
            password.ReadOnly = false;
            logIn.Enabled = true;
            logOut.Enabled = false;
            extractDB.Enabled = false;
            synchroniseDB.Enabled = false;
            // Drops the money symbols held in Conf for this session.
            Conf.moneySymbols = null;
        }

        protected override void menuPlugins_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // The position of the clicked item is the position of its id in the parallel list
            // filled at login.
            int index = menuPlugins.DropDownItems.IndexOf(e.ClickedItem);
            ActivatePlugin(plugins[index]);
        }

        protected override void menuElementsPlugins_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            int index = menuCrudPlugins.DropDownItems.IndexOf(e.ClickedItem);
            // Entries without the "crud_" prefix come from GetCustomMetaElements and are opened as
            // custom elements, not as plug-ins.
            if (!crudPlugins[index].StartsWith("crud_"))
                ActivateCustomElement(crudPlugins[index]);
            else
                ActivatePlugin(crudPlugins[index]);
        }

        protected override void menuUcPlugins_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            int index = menuUcPlugins.DropDownItems.IndexOf(e.ClickedItem);
            ActivatePlugin(ucPlugins[index]);
        }

        protected override void menuWfPlugins_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            int index = menuWfPlugins.DropDownItems.IndexOf(e.ClickedItem);
            ActivatePlugin(wfPlugins[index]);
        }

        /// <summary>
        /// Load all plugins
        /// </summary>
        protected override void cachePlugins_Click(object sender, System.EventArgs e)
        {
            // Every enabled plug-in is cached, whatever its menu; custom metas are not plug-ins.
            List<string> plugins = new List<string>(this.plugins);
            plugins.AddRange(crudPlugins.FindAll(delegate (string p) { return p.StartsWith("crud_"); }));
            plugins.AddRange(ucPlugins);
            plugins.AddRange(wfPlugins);
            for (int i=0;i<plugins.Count;i++)
            {
                // With 4 plug-ins the percents are 0, 25, 50 and 75: the 0 opens a status row and
                // the later values reuse it until the 100 below closes it.
                HRLogger.DisplayStatus("Loading plugin "+plugins[i], (i*100)/plugins.Count);
                // Caching passes true as the second argument, while menu clicks go through the
                // overload below, which passes false.
                ActivatePlugin(plugins[i],true);
            }
            // With no plugin no row was opened, so there is none to close.
            if (plugins.Count > 0)
                HRLogger.DisplayStatus("Finished operation", 100);
        }

        private void ActivatePlugin(string pluginName)
        {
            ActivatePlugin(pluginName, false);
        }

        public static void CloseDialog(Control dialog)
        {
            // The dialog is removed first, so the restored flags line up with the remaining
            // controls by index.
            hrTopCtrlForStatus.Controls.Remove(dialog);
            for (int i = 0; i < hrTopCtrlForStatus.Controls.Count; i++)
                hrTopCtrlForStatus.Controls[i].Enabled = wereEnabled[i];
        }

        protected override void extractDB_Click(object sender, EventArgs e)
        {
            try
            {
                //CLEAN then REBUILD DB
                DisplayStatus("Getting clean database", 0);
                byte[] cleanDB = HRTools.GetHRSupportWS().GetEmptySycnDb();
                // The local database and its "_meta" copy are reset from the server's empty image
                // before all files are deleted and rewritten.
                HRTools.SaveFile(FileDB.dbFile, cleanDB);
                HRTools.SaveFile(FileDB.dbFile+"_meta", cleanDB);
                // Both stores are used through the same FileIO methods; FileDB is chosen when
                // HRConfig.usingDB is set.
                FileIO fileDB = new FileIO();
                if (HRConfig.usingDB)
                    fileDB = new FileDB();
                // Every local file is deleted before the corp's data is written again.
                fileDB.DeleteAllFiles();

                //Load new stuff in
                string syncData = "";
                DisplayStatus("Retrieving all element names", 10);
                // Lists every element of the logged-in corp, with no entry criteria.
                string[] elementsStr = HRTools.GetHRElemFactoryWS().GetElementFilesContainingEntryUI2(null, new string[0][], (string)HRAppCtrl.registry["core/corpName"]);
                long largestId = 0;
                DisplayStatus("Retrieving all elements", 20);
                for (int i=0;i<elementsStr.Length;i++)
                {
                    // The guard avoids dividing by zero when there is one element. With 5 elements
                    // the nested row shows 0, 25, 50, 75 and 100: the 0 opens row two and the 100
                    // closes it back to row one.
                    if (elementsStr.Length>1)
                        DisplayStatus("Retrieving element", 100*i/(elementsStr.Length-1));
                    if (largestId<HRTools.GetIDFromUI(elementsStr[i]))
                        largestId = HRTools.GetIDFromUI(elementsStr[i]);
                    HRElementImpl element = new HRElementImpl(HRTools.GetHRElemFactoryWS().GetElementUI(elementsStr[i]));
                    // Builds lines of the form "id=revision" joined by newlines, with no trailing
                    // newline; synchronisation parses this format.
                    syncData += (elementsStr[i] + "=" + element.GetRevision());
                    if (i < elementsStr.Length-1)
                        syncData += "\n";
                    // Each element's document is written as "<IN>.xml" in the elements folder;
                    // PathInFolder throws if the name would lead outside that folder.
                    fileDB.WriteFile(PathInFolder(HRConfig.elementsFolder, HRTools.GetINFromUI(elementsStr[i]) + ".xml"), element.commonDoc);
                    // Attachments are written under the names stored in the element, so the local
                    // copies keep their server names.
                    int attachmentsCount = int.Parse(element.GetEntryValueAt("HRE/Common/AttachmentList"));
                    for (int j=0;j<attachmentsCount;j++)
                    {
                        string attachmentOriginalName = element.GetEntryValueAt("HRE/Common/AttachmentList/Attachment" + j + "/OriginalName");
                        string attachmentName = element.GetEntryValueAt("HRE/Common/AttachmentList/Attachment" + j + "/AttachmentName");
                        byte[] attachmentBin = HRTools.GetHRElemFactoryWS().GetAttachment(attachmentName);
                        fileDB.WriteFile(PathInFolder(HRConfig.attachmentsFolder, attachmentName),attachmentBin);
                    }
                }
                // The sync file has a fixed name; synchronisation finds it by its "sync"
                // extension.
                fileDB.WriteFile(HRConfig.elementsFolder + "SYNCDATA.sync", syncData);
                DisplayStatus("Retrieving all meta element names", 60);
                string[] metaElementsStr = HRTools.GetHRElemFactoryWS().GetAllMetaElementNames();
                DisplayStatus("Retrieving all meta elements", 60);
                for (int i = 0; i < metaElementsStr.Length; i++)
                {
                    if (metaElementsStr.Length>1)
                        DisplayStatus("Retrieving meta element", 100 * i / (metaElementsStr.Length-1));
                    byte[] metaElement = HRTools.GetHRElemFactoryWS().GetMetaElementContent(metaElementsStr[i]);
                    fileDB.WriteFile(PathInFolder(HRConfig.metaElementsFolder, metaElementsStr[i]), metaElement);
                }
                DisplayStatus("Caching plugins", 70);
                // Plug-in caching opens and closes its own status rows inside this operation.
                cachePlugins_Click(null, null);
                DisplayStatus("Finished operation", 100);
                // Sets HRConfig.connected back to the checkbox state.
                HRConfig.connected = isConnected.Checked;
            }
            catch (System.Security.SecurityException ex)
            {
                // Security failures are shown in a dialog with the exception text appended to its
                // message.
                UsingCAS usingCAS = new UsingCAS();
                usingCAS.hrMessage.Text += ex.ToString();
                usingCAS.HRShowDialog();
            }
        }

        /// <summary>
        /// Build the path of a file inside the given folder, rejecting names that lead outside of it
        /// </summary>
        private static string PathInFolder(string folder, string name)
        {
            // A null or empty folder is treated as the current directory.
            string baseFolder = folder ?? "";
            string basePath = Path.GetFullPath(baseFolder.Length == 0 ? "." : baseFolder);
            // The trailing separator stops a sibling such as "data2" from passing the prefix test
            // for "data".
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                basePath += Path.DirectorySeparatorChar;
            // GetFullPath resolves ".." first, so a name like "../x.xml" lands outside the folder
            // and is refused. The folder must end with a separator: "elements" plus "a.xml" gives
            // "elementsa.xml", which is also refused.
            string fullPath = Path.GetFullPath(baseFolder + name);
            // The comparison ignores case.
            if (!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                throw new IOException("Invalid file name: " + name);
            // Returns the unresolved concatenation, not the full path, so callers keep the same
            // relative form they passed in.
            return baseFolder + name;
        }

        protected override void synchroniseDB_Click(object sender, EventArgs e)
        {
            try
            {
                FileIO fileDB = new FileIO();
                if (HRConfig.usingDB)
                    fileDB = new FileDB();
                DisplayStatus("Loading sync data", 0);
                // No sync file means nothing was extracted, so there is nothing to compare; more
                // than one is treated as a broken store.
                string[] syncFileStrs = fileDB.GetFiles(HRConfig.elementsFolder, "sync");
                if (syncFileStrs.Length == 0)
                    return;
                if (syncFileStrs.Length != 1)
                {
                    HRLogger.GUIFatalError("Can't import broken database");
                    return;
                }
                string syncFile = fileDB.ReadFileStr(syncFileStrs[0]);
                // Each line is "id=revision", as written by extractDB_Click.
                string[] localSyncStrs = syncFile.Split('\n');
                DisplayStatus("Retrieving local elements", 20);
                List<String> elementsStrs = new List<string>(HRTools.GetHRElementFactory().GetElementFilesContainingEntryUI2(null, new string[0][], (string)HRAppCtrl.registry["core/corpName"]));
                DisplayStatus("Synchronising elements", 40);
                for (int i = 0; i < localSyncStrs.Length; i++)
                {
                    // This divides by the full count, so it never reaches 100; the call after the
                    // loop sends the 100 that closes this row. Split always returns at least one
                    // item, so the count is never zero.
                    DisplayStatus("Synchronising element", 100*i/localSyncStrs.Length);
                    // An extraction that found no elements leaves an empty sync file.
                    if (localSyncStrs[i].Length == 0)
                        continue;
                    //Load sync data
                    int revisionSync = int.Parse(localSyncStrs[i].Substring(localSyncStrs[i].LastIndexOf('=') + 1));
                    string elemId = localSyncStrs[i].Substring(0, localSyncStrs[i].LastIndexOf('='));
                    // Every id listed in the sync file is struck off, so the elements left
                    // afterwards exist only locally and are new.
                    elementsStrs.Remove(elemId);
                    //Get element locally
                    HRElementImpl elementLocal;
                    try
                    {
                        // The local factory throws HRException when the element is missing
                        // locally.
                        elementLocal = new HRElementImpl(HRTools.GetHRElementFactory().GetElementUI(elemId));
                    }
                    catch (HRException hrException)
                    {
                        try {
                            // Probes the server; missing on both sides means nothing to do.
                            HRTools.GetHRElemFactoryWS().GetElementUI(elemId);
                        }
                        catch (HRException)
                        {
                            continue; //If doesnt exist on both client and server, dont care
                        }
                        bool remove = HRLogger.GUIQuestion("Element " + elemId + " has been deleted locally but not on server, do you whish to delete it on server?", "Synchronisation conflict");
                        if (remove)
                            HRTools.GetHRElemFactoryWS().DeleteElementUI(elemId);
                        continue;
                    }
                    // A revision different from the one recorded at extraction means the element
                    // was edited locally; unchanged elements send nothing.
                    if (elementLocal.GetRevision() != revisionSync) //Local got modified
                    {
                        HRElementImpl elementSync = new HRElementImpl(HRTools.GetHRElemFactoryWS().GetElementUI(elemId));
                        // The server's revision has also moved away from the recorded one, so both
                        // sides changed; the user either keeps the server copy or overwrites it
                        // with the local one.
                        if (elementSync.GetRevision() != revisionSync) //If the version from WS doesnt match, it means we have conflict...
                        {
                            bool removeLocal = HRLogger.GUIQuestion("Element " + elemId + " has changed on both client and server, do you want to dismiss local element ?", "Synchronisation conflict");
                            if (removeLocal)
                                continue;
                        }
                        //The local element is saved on the server
                        HRTools.GetHRElemFactoryWS().SaveElementUI((string)HRAppCtrl.registry["core/userName"], elemId, elementLocal.SerialiseHRElementImpl());
                    }
                }
                DisplayStatus("Synchronising element", 100);
                DisplayStatus("Adding new elements", 60);
                // Local-only elements are created on the server with fresh ids and their content
                // saved there; the extraction at the end then replaces the local copies.
                for (int i=0;i<elementsStrs.Count;i++)
                {
                    if (elementsStrs.Count>1)
                        DisplayStatus("Adding new element", 100 * i / (elementsStrs.Count-1));
                    HRElementImpl element = new HRElementImpl(HRTools.GetHRElementFactory().GetElementUI(elementsStrs[i]));
                    string idCreate = HRTools.GetHRElemFactoryWS().CreateElement(element.GetMetaElementName(),(string)HRAppCtrl.registry["core/userName"], (string)HRAppCtrl.registry["core/corpName"]);
                    HRTools.GetHRElemFactoryWS().SaveElementUI((string)HRAppCtrl.registry["core/userName"], idCreate, element.SerialiseHRElementImpl());
                }
                DisplayStatus("Finished operation", 100);
                // The local database and its sync file are extracted again, so they hold the
                // server's ids and revisions and the next synchronisation starts from them.
                extractDB_Click(null, null);
            }
            catch (System.Security.SecurityException ex)
            {
                UsingCAS usingCAS = new UsingCAS();
                usingCAS.hrMessage.Text += ex.ToString();
                usingCAS.HRShowDialog();
            }
        }

        protected override void isConnected_CheckedChanged(object sender, EventArgs e)
        {
            HRConfig.connected = isConnected.Checked;
            // In web-client mode the plug-in folder is left alone. Otherwise connected mode loads
            // plug-ins from the service URL and offline mode from the "plugins" folder under the
            // install root.
            if (!HRConfig.amWebClient)
            {
                if (HRConfig.connected)
                    HRConfig.pluginsFolder = Conf.wsUrl;
                else
                    HRConfig.pluginsFolder = HRConfig.installRoot + "plugins" + Path.DirectorySeparatorChar;
            }
            // Switching mode logs the user out so the session is rebuilt for the new mode.
            logOut_Click(null, null);
        }

        private void GetCustomMetaElements()
        {
            string[] logoutMeta = HRTools.GetHRElemFactoryWS().GetAllMetaElementNames();
            for (int i = 0; i < logoutMeta.Length; i++)
            {
                // Metas named after the corp with an underscore belong to it, e.g. for corp
                // "shop", "shop_Invoice.xml" adds "shop_Invoice" to the crud menu. Such names lack
                // the "crud_" prefix, so a click opens them as custom elements.
                if (logoutMeta[i].StartsWith((string)HRAppCtrl.registry["core/corpName"] + "_"))
                {
                    crudPlugins.Add(logoutMeta[i].Replace(".xml", ""));
                    menuCrudPlugins.DropDownItems.Add(logoutMeta[i].Replace(".xml", ""));
                }
            }
        }
    }
}
