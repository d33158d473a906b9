/*
 * Answers clients' requests beside the element operations: the server library version, which
 * plug-ins a user may use, the plug-in lists, the upgrade of elements to the current layout
 * version, and the empty local database file. GetEnabledPlugins and PerformUpdate both work
 * through HRTools.GetHRElementFactory, the first reading the corp's Authorisation elements, the
 * second every element of the corp; PerformUpdate writes back through SaveElementUI, so each
 * upgrade becomes a new revision. The lists from HRTools.GetAllPlugins are used as parallel
 * arrays, one position per plug-in.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using a2i2m.element_manager;
using a2i2m.system;

namespace a2i2m.repository
{
    /// <summary>
    /// The services beside the elements: version, log-in rights, plug-in list, layout updates and the
    /// empty local database.
    /// </summary>
    public class HRSupport : MarshalByRefObject
    {
        public const string emptyDbName = "empty_sync.jalviren_db";

        public string GetServerDLLVersion()
        {
            return "_a2im_dll_version162_jalviren";
        }

        /// <summary>
        /// Triples (display name, plug-in file, category) of the plug-ins the user may use, from the
        /// corp's Authorisation element: all of them with GrantAll -1, else those whose level is above
        /// 0. Empty when the user or the password is wrong.
        /// </summary>
        public string[] GetEnabledPlugins(string user, string corp, string password)
        {
            HRElementFactory factory = HRTools.GetHRElementFactory();
            // Display names and plug-in files are paired by index: names[p] belongs to files[p].
            string[] names = HRTools.GetAllPlugins(0);
            string[] files = HRTools.GetAllPlugins(1);
            List<string> enabled = new List<string>();
            foreach (string ui in factory.GetElementFilesFromMetaUI("Authorisation", corp))
            {
                HRElementImpl auth = new HRElementImpl(factory.GetElementUI(ui));
                string list = "HRE/Authorisation/AuthorisationList";
                // AuthorisationList holds the row count and the rows are Authorisation0,
                // Authorisation1 and so on; a non-numeric count makes int.Parse throw.
                for (int i = 0; i < int.Parse(auth.GetEntryValueAt(list)); i++)
                {
                    string row = list + "/Authorisation" + i;
                    if (auth.GetEntryValueAt(row + "/User") != user || auth.GetEntryValueAt(row + "/Password") != password)
                        continue;
                    // GrantAll "-1" grants every plug-in and skips the module scan entirely.
                    bool all = auth.GetEntryValueAt(row + "/GrantAll") == "-1";
                    for (int p = 0; p < names.Length; p++)
                    {
                        bool granted = all;
                        // Every module row is scanned and the last one naming this plug-in with a
                        // numeric Level decides: Levels 2 then 0 for the same plug-in deny it, a
                        // non-numeric Level is ignored, and no matching row denies it.
                        for (int m = 0; !all && m < int.Parse(auth.GetEntryValueAt(row + "/ModuleList")); m++)
                        {
                            string module = row + "/ModuleList/Module" + m;
                            int level;
                            if (auth.GetEntryValueAt(module + "/PluginName") == names[p] && int.TryParse(auth.GetEntryValueAt(module + "/Level"), out level))
                                granted = level > 0;
                        }
                        if (!granted)
                            continue;
                        // The category comes from the file prefix: "crud_x" gives "crudPlugin",
                        // "wf_x" gives "wfPlugin", and any other prefix "plugin".
                        string category = files[p].StartsWith("crud_") ? "crudPlugin" : files[p].StartsWith("uc_") ? "ucPlugin"
                            : files[p].StartsWith("wf_") ? "wfPlugin" : "plugin";
                        enabled.AddRange(new string[] { names[p], files[p], category });
                    }
                    // The first row matching both user and password decides; later rows and other
                    // Authorisation elements are not looked at, and no matching row ends with the
                    // empty array.
                    return enabled.ToArray();
                }
            }
            return enabled.ToArray();
        }

        public string[] LoadPlugins(int k)
        {
            // k selects the list, as this class uses it: 0 display names, 1 files, 2 metas.
            return HRTools.GetAllPlugins(k);
        }

        /// <summary>
        /// Brings every element of the corp to the current layout version, step by step, through
        /// a2im_ctrl.Update.FromNToN+1 and the Update class of the plug-in of the element's meta.
        /// </summary>
        public void PerformUpdate(string user, string corp)
        {
            HRElementFactory factory = HRTools.GetHRElementFactory();
            string[] metas = HRTools.GetAllPlugins(2);
            string[] files = HRTools.GetAllPlugins(1);
            // Null metas with an empty matcher selects every element of corp, whatever its meta.
            foreach (string ui in factory.GetElementFilesContainingEntryUI2(null, new string[0][], corp))
            {
                HRElementImpl elem = new HRElementImpl(factory.GetElementUI(ui));
                // Elements already at the current version are not rewritten, so they gain no
                // revision.
                if (elem.GetVersion() >= HRElementImpl.currentVersion)
                    continue;
                List<Type> updates = new List<Type>();
                // The core Update type is loaded for every element; with throwOnError true a
                // missing type throws and stops the whole run.
                updates.Add(Type.GetType("a2im_ctrl.Update, a2im_ctrl", true));
                // The plug-in is found by its meta being exactly equal to the element's meta name;
                // with several equal entries the first wins.
                int p = Array.IndexOf(metas, elem.GetMetaElementName());
                if (p >= 0)
                {
                    Assembly plugin = Assembly.LoadFrom(HRTools.GetPluginFile(files[p] + ".DLL"));
                    Type update = plugin.GetType(HRTools.GetNSName(files[p]) + ".Update");
                    // A plug-in without an Update class just contributes no steps.
                    if (update != null)
                        updates.Add(update);
                }
                // From version 3 with current 5: From3To4 is called on the core Update then the
                // plug-in's, the version becomes 4, then From4To5 follows. Each step is called as
                // a static method with the element as its only argument; a missing step is skipped
                // but the version still rises.
                for (int v = elem.GetVersion(); v < HRElementImpl.currentVersion; v++)
                {
                    foreach (Type update in updates)
                    {
                        MethodInfo step = update.GetMethod("From" + v + "To" + (v + 1));
                        if (step != null)
                            step.Invoke(null, new object[] { elem });
                    }
                    elem.SetVersion(v + 1);
                }
                // The element is saved once, after all steps, as a new revision by user.
                factory.SaveElementUI(user, ui, elem.SerialiseHRElementImpl());
            }
        }

        public byte[] GetEmptySycnDb()
        {
            // The empty database file is read from where HRTools.GetPluginFile places emptyDbName.
            return HRTools.LoadFile(HRTools.GetPluginFile(emptyDbName));
        }
    }
}
