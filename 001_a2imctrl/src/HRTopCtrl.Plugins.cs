using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using a2i2m.system;

namespace a2im_ctrl
{
    /// <summary>
    /// The main window's dialogs, tabs and plug-in loading.
    /// </summary>
    public partial class HRTopCtrl
    {
        static HRTopCtrl()
        {
            AppDomain.CurrentDomain.AssemblyResolve += ResolvePlugin;
        }

        /// <summary>
        /// Shows dialog over the window, whose other controls are disabled until CloseDialog.
        /// </summary>
        public static Control DisplayDialog(Control dialog)
        {
            wereEnabled.Clear();
            foreach (Control c in hrTopCtrlForStatus.Controls)
            {
                wereEnabled.Add(c.Enabled);
                c.Enabled = false;
            }
            Form form = dialog as Form;
            if (form != null)
                form.TopLevel = false;
            hrTopCtrlForStatus.Controls.Add(dialog);
            dialog.Left = (hrTopCtrlForStatus.ClientSize.Width - dialog.Width) / 2;
            dialog.Top = (hrTopCtrlForStatus.ClientSize.Height - dialog.Height) / 2;
            dialog.Show();
            dialog.BringToFront();
            dialog.Refresh();
            return dialog;
        }

        /// <summary>
        /// Opens form in a new selected tab; its own tool strip is shown above the tabs while that tab
        /// is selected.
        /// </summary>
        public void DisplayInTab(Form form, string name)
        {
            TabPage page = new TabPage(name);
            form.TopLevel = false;
            form.FormBorderStyle = FormBorderStyle.None;
            form.Dock = DockStyle.Fill;
            foreach (Control c in form.Controls)
                if (c is ToolStrip)
                    tabToolBars[page] = (ToolStrip)c;
            if (tabToolBars.ContainsKey(page))
                form.Controls.Remove(tabToolBars[page]);
            page.Controls.Add(form);
            form.Show();
            tabPane.TabPages.Add(page);
            tabPane.SelectedTab = page;
        }

        /// <summary>
        /// Fetches the plug-in into the cache (or takes the cached one), creates its GUI and, unless
        /// cacheOnly, shows it in a tab.
        /// </summary>
        private void ActivatePlugin(string pluginName, bool cacheOnly)
        {
            HRLogger.DisplayStatus("Loading plugin " + pluginName, 0);
            Assembly plugin = LoadPlugin(pluginName);
            Type type = plugin.GetType(HRTools.GetNSName(pluginName) + ".GUI", true);
            ConstructorInfo withTop = type.GetConstructor(new Type[] { typeof(HRTopCtrl) });
            Form form = withTop != null ? (Form)withTop.Invoke(new object[] { this }) : (Form)Activator.CreateInstance(type);
            HRLogger.DisplayStatus("Finished operation", 100);
            if (cacheOnly)
                form.Dispose();
            else
                DisplayInTab(form, form.Text);
        }

        /// <summary>
        /// Loads the plug-in and, before any of its code runs, the plug-ins it uses: ResolvePlugin runs
        /// under the runtime's locks, where fetching one from the server deadlocks.
        /// </summary>
        private static Assembly LoadPlugin(string pluginName)
        {
            Assembly plugin = Assembly.LoadFrom(HRTools.GetPluginFile(pluginName + ".DLL"));
            foreach (AssemblyName used in plugin.GetReferencedAssemblies())
                if (Array.IndexOf(HRTools.GetAllPlugins(1), used.Name) >= 0 && Loaded(used.Name) == null)
                    LoadPlugin(used.Name);
            return plugin;
        }

        private static Assembly Loaded(string name)
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                if (a.GetName().Name == name)
                    return a;
            return null;
        }

        /// <summary>
        /// Plug-ins that use other plug-ins find them loaded, else in the same folder.
        /// </summary>
        private static Assembly ResolvePlugin(object sender, ResolveEventArgs args)
        {
            string name = new AssemblyName(args.Name).Name;
            try
            {
                if (HRConfig.pluginsFolder == null || Array.IndexOf(HRTools.GetAllPlugins(1), name) < 0)
                    return null;
                Assembly loaded = Loaded(name);
                if (loaded != null)
                    return loaded;
                string file = HRTools.GetPluginFile(name + ".DLL");
                return File.Exists(file) ? Assembly.LoadFrom(file) : null;
            }
            catch (IOException)
            {
                return null;
            }
        }

        /// <summary>
        /// Opens a corp's own meta in the generic element form.
        /// </summary>
        private void ActivateCustomElement(string metaName)
        {
            CrudGUICtrl form = new CrudGUICtrl();
            form.UseForGenericEdit(metaName);
            Conf.ConfigureGUIA2IM(form);
            DisplayInTab(form, metaName);
        }
    }
}
