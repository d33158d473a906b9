/*
 * Sets up the shared runtime configuration for a client or a server, styles and translates forms,
 * and loads macro and unit settings from elements. WebClient and WebServer each fill HRConfig with
 * the service URL, folder paths and database flag. WebClient always installs a new FileDB as
 * FileIO.fio, and WebServer does so only when the database is on. ConfigureGUIA2IM walks a control
 * tree, recolours chosen control types and passes their texts through Translator. GetMacroSources
 * and GetConfigurationElement read elements through the element factory and keep the results in
 * static fields that act as caches. MacroHRElement is the wrapper registered for macro code, and
 * it limits removals and additions to the customisation entries.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using a2i2m.system;
using System.Collections.Generic;
using a2i2m.element_manager;
using a2i2m.repository;
using System.IO;

namespace a2im_ctrl
{
    public class Conf
    {
        /// <summary>
        /// Both setup methods copy this into HRConfig.wsUrl. In WebServer, a value that starts with
        /// the local-host prefix turns the database off.
        /// </summary>
        public static String wsUrl = "http://www.vendor-site.example/";

        /// <summary>
        /// WebClient replaces this with the per-user data folder plus a trailing separator. That
        /// folder holds the default database file.
        /// </summary>
        public static String appData = "".ToString() + Path.DirectorySeparatorChar;

        /// <summary>
        /// ConfigureGUIA2IM applies these colours to panels, tab pages and tab controls, to tool
        /// and menu strips, and to buttons.
        /// </summary>
        public static Color defaultPanelBGColour = Color.Lavender;
        public static Color defaultMenuBGColour = Color.Lavender;
        public static Color defaultButtonBGColour = SystemColors.Control;

        /// <summary>
        /// This is the cache for GetMacroSources. Null means the map was never built or the last
        /// build hit a duplicate name, so the next call builds it again.
        /// </summary>
        public static Dictionary<String, String> macroSources = null;

        public static void WebClient()
        {
            Compressing.SetDelegates();

            HRConfig.wsUrl = wsUrl;
            // The client uses the service URL itself as its plugins location.
            HRConfig.pluginsFolder = HRConfig.wsUrl;

            HRConfig.usingDB = true;

            try
            {
                // When LOCALAPPDATA is set, its last "Local" becomes "LocalLow", so a "Local" in
                // the user name stays. Otherwise APPDATA is used as it stands.
                appData = Environment.GetEnvironmentVariable("LOCALAPPDATA");
                if (appData == null || appData.Length == 0) appData = Environment.GetEnvironmentVariable("APPDATA");
                else if (appData.Contains("Local")) appData = appData.Insert(appData.LastIndexOf("Local") + "Local".Length, "Low");
                // When neither variable is set, appData is null here, and the concatenation yields
                // just the separator.
                appData = appData + Path.DirectorySeparatorChar;
            }
            catch (System.Security.SecurityException)
            {
            }
            // If reading the environment was denied, appData still holds its earlier value. A
            // dbFile set before this call is kept, and only a null one gets the default file in
            // appData.
            if (FileDB.dbFile == null)
            {
                FileDB.dbFile = appData + "jalviren_ziia_sync.jalviren_db";
            }
            // FileDB reads dbFile each time it opens a connection, so a later change to dbFile
            // takes effect on the next file operation.
            FileIO.fio = new FileDB();
            // These are relative names. FileDB sends names that begin with "meta_elements" to the
            // separate meta database and all other names to dbFile.
            HRConfig.elementsFolder = "elements" + Path.DirectorySeparatorChar;
            HRConfig.attachmentsFolder = "attachments" + Path.DirectorySeparatorChar;
            HRConfig.metaElementsFolder = "meta_elements" + Path.DirectorySeparatorChar;
        }

        public static void WebServer(String bdPath)
        {
            string pluginsPath = HRTools.GetFilePath(bdPath);

            Compressing.SetDelegates();

            HRConfig.wsUrl = wsUrl;

            // We only can use DB for web component stuff if it is installed in a DB provider site
            HRConfig.usingDB = true;
            // Only a local-host service URL turns the database off; any other URL leaves it on.
            if (wsUrl.StartsWith("http://localhost")) HRConfig.usingDB = false;

            if (HRConfig.usingDB)
            {
                // Unlike WebClient, the server always overwrites dbFile with the given path.
                FileDB.dbFile = bdPath;
                FileIO.fio = new FileDB();

                HRConfig.elementsFolder = "elements" + Path.DirectorySeparatorChar;
                HRConfig.attachmentsFolder = "attachments" + Path.DirectorySeparatorChar;
                HRConfig.metaElementsFolder = "meta_elements" + Path.DirectorySeparatorChar;

                HRConfig.pluginsFolder = pluginsPath + Path.DirectorySeparatorChar;

                // In the database branch the EXP folders are absolute local paths. The other
                // branch swaps the roles: its main folders are absolute and its EXP folders are
                // relative.
                HRConfig.attachmentsFolderEXP = "C:" + Path.DirectorySeparatorChar + "utilisateurs" + Path.DirectorySeparatorChar + "devuser" + Path.DirectorySeparatorChar + "projets_perso" + Path.DirectorySeparatorChar + "a2i2m_wm5_cf" + Path.DirectorySeparatorChar + "distrib" + Path.DirectorySeparatorChar + "attachments_dcp3_exp" + Path.DirectorySeparatorChar;
                HRConfig.elementsFolderEXP = "C:" + Path.DirectorySeparatorChar + "utilisateurs" + Path.DirectorySeparatorChar + "devuser" + Path.DirectorySeparatorChar + "projets_perso" + Path.DirectorySeparatorChar + "a2i2m_wm5_cf" + Path.DirectorySeparatorChar + "distrib" + Path.DirectorySeparatorChar + "elements_dcp3_exp" + Path.DirectorySeparatorChar;
                HRConfig.metaElementsFolderEXP = "C:" + Path.DirectorySeparatorChar + "utilisateurs" + Path.DirectorySeparatorChar + "devuser" + Path.DirectorySeparatorChar + "projets_perso" + Path.DirectorySeparatorChar + "a2i2m_wm5_cf" + Path.DirectorySeparatorChar + "distrib" + Path.DirectorySeparatorChar + "meta_elements_exp" + Path.DirectorySeparatorChar;
            }
            else
            {
                // Without the database, FileIO.fio is left as it was, and the main folders and
                // plugins folder point to absolute local paths.
                HRConfig.attachmentsFolder = "C:" + Path.DirectorySeparatorChar + "utilisateurs" + Path.DirectorySeparatorChar + "devuser" + Path.DirectorySeparatorChar + "projets_perso" + Path.DirectorySeparatorChar + "a2i2m_wm5_cf" + Path.DirectorySeparatorChar + "distrib" + Path.DirectorySeparatorChar + "attachments_dcp3" + Path.DirectorySeparatorChar;
                HRConfig.elementsFolder = "C:" + Path.DirectorySeparatorChar + "utilisateurs" + Path.DirectorySeparatorChar + "devuser" + Path.DirectorySeparatorChar + "projets_perso" + Path.DirectorySeparatorChar + "a2i2m_wm5_cf" + Path.DirectorySeparatorChar + "distrib" + Path.DirectorySeparatorChar + "elements_dcp3" + Path.DirectorySeparatorChar;
                HRConfig.metaElementsFolder = "C:" + Path.DirectorySeparatorChar + "utilisateurs" + Path.DirectorySeparatorChar + "devuser" + Path.DirectorySeparatorChar + "projets_perso" + Path.DirectorySeparatorChar + "a2i2m_wm5_cf" + Path.DirectorySeparatorChar + "distrib" + Path.DirectorySeparatorChar + "meta_elements" + Path.DirectorySeparatorChar;

                HRConfig.pluginsFolder = "C:" + Path.DirectorySeparatorChar + "utilisateurs" + Path.DirectorySeparatorChar + "devuser" + Path.DirectorySeparatorChar + "projets_perso" + Path.DirectorySeparatorChar + "a2i2m_wm5_cf" + Path.DirectorySeparatorChar + "proj" + Path.DirectorySeparatorChar + "a2im_web" + Path.DirectorySeparatorChar;

                HRConfig.attachmentsFolderEXP = "attachments" + Path.DirectorySeparatorChar;
                HRConfig.elementsFolderEXP = "elements" + Path.DirectorySeparatorChar;
                HRConfig.metaElementsFolderEXP = "meta_elements" + Path.DirectorySeparatorChar;
            }
        }

        /// <summary>
        /// Adds f first and then each child's subtree in order, depth-first. The list therefore
        /// gains one entry for every control in the tree, and each parent comes before its
        /// children.
        /// </summary>
        public static void GetControlsRecursive(Control f, List<Control> controls)
        {
            controls.Add(f);
            for (int i = 0; i < f.Controls.Count; i++)
            {
                GetControlsRecursive(f.Controls[i], controls);
            }
        }

        public static void ConfigureGUIA2IM(Control f)
        {
            List<Control> controls = new List<Control>();
            GetControlsRecursive(f, controls);
            for (int i = 0; i < controls.Count; i++)
            {
                Control c = controls[i];
                // The type checks compare exact types, so subclasses keep their colours. A Panel
                // is recoloured only while it still has the default system colour, so a panel
                // given another colour keeps it.
                if (c.GetType() == typeof(Panel) && c.BackColor == SystemColors.Control) c.BackColor = defaultPanelBGColour;
                if (c.GetType() == typeof(TabPage)) c.BackColor = defaultPanelBGColour;
                if (c.GetType() == typeof(ToolStrip)) c.BackColor = defaultMenuBGColour;
                if (c.GetType() == typeof(ToolStripButton)) c.BackColor = defaultMenuBGColour;
                if (c.GetType() == typeof(MenuStrip)) c.BackColor = defaultMenuBGColour;
                if (c.GetType() == typeof(TabControl)) c.BackColor = defaultPanelBGColour;
                if (c.GetType() == typeof(Button)) c.BackColor = defaultButtonBGColour;

                // Every control's Text is translated, containers included.
                c.Text = Translator.Translate(c.Text);

                // Only the direct items of a strip are translated; items inside drop-downs are not
                // visited. Because the type test is exact, a MenuStrip is handled only by its own
                // check below.
                if (c.GetType() == typeof(ToolStrip))
                {
                    for (int j = 0; j < ((ToolStrip)c).Items.Count; j++) { ((ToolStrip)c).Items[j].Text = Translator.Translate(((ToolStrip)c).Items[j].Text); }
                }
                if (c.GetType() == typeof(MenuStrip))
                {
                    for (int j = 0; j < ((MenuStrip)c).Items.Count; j++) { ((MenuStrip)c).Items[j].Text = Translator.Translate(((MenuStrip)c).Items[j].Text); }
                }
            }
        }
        
        /// <summary>
        /// Macro code sees this wrapper under the name "HRElement". Reads and writes go straight to
        /// the wrapped element, while removal and addition are limited to the customisation
        /// subtree.
        /// </summary>
        public class MacroHRElement
        {
            /// <summary>
            /// This field is shared by all macros. This class never assigns it, so GetCurrentElem
            /// returns null until it is set from outside.
            /// </summary>
            public static MacroHRElement currentElem;

            public static MacroHRElement GetCurrentElem()
            {
                return currentElem;
            }

            HRElementImpl elem;

            public MacroHRElement(HRElementImpl e)
            {
                elem = e;
            }

            /// <summary>
            /// Any entry path is accepted for setting and getting values.
            /// </summary>
            public void SetEntryValue(String entry, String val)
            {
                elem.SetEntryValueAt(entry, val);
            }
            public String GetEntryValue(String entry)
            {
                return elem.GetEntryValueAt(entry);
            }

            public void SuppressEntry(String entry)
            {
                // The trailing slash refuses the customisation node itself, so only entries below
                // it can be removed. A refused call shows a message and changes nothing.
                if (!entry.StartsWith("HRE/Customisation/"))
                {
                    HRLogger.GUIInfo("Can't remove " + entry, "Unexpected error");
                    return;
                }
                elem.SuppressEntry(entry);
            }

            public void AddEntry(String parent, String name, String label, String type, String value)
            {
                // Only direct children of the customisation node can be added. For example, parent
                // "HRE/Customisation" with name "Note" creates "HRE/Customisation/Note", sets its
                // value and then its label attribute.
                if (parent != "HRE/Customisation")
                {
                    HRLogger.GUIInfo("Can't add under " + parent, "Unexpected error");
                    return;
                }

                // The entry has to exist before its value and label attribute can be set at its
                // path, so it is added first.
                elem.AddEntry(parent, null, name, type);
                elem.SetEntryValueAt(parent + "/" + name, value);
                elem.SetAttributeValueAt(parent + "/" + name, "label", label, true);
            }
        }

        /// <summary>
        /// Builds the map from macro name to source once and then returns the cached map. A
        /// duplicate name leaves no cache, and this call returns null.
        /// </summary>
        public static Dictionary<String, String> GetMacroSources()
        {
            // A cache hit returns at once, so the type registrations below run only when the map
            // is built.
            if (macroSources != null) return macroSources;
            // Macro element files are listed through the "Macro" meta UI for the corp name held in
            // the registry.
            String[] fileNames =
                                HRTools.GetHRElemFactoryWS().GetElementFilesFromMetaUI("Macro", (String)HRAppCtrl.registry["core/corpName"]);
            macroSources = new Dictionary<string, string>();
            for (int i = 0; i < fileNames.Length; i++)
            {
                HRElementImpl elem = new HRElementImpl(HRTools.GetHRElemFactoryWS().GetElementUI(fileNames[i]));
                String src = elem.GetEntryValueAt("HRE/Macro/Source");
                // The source is split on the begin marker. Each piece is "name;body", with the
                // name ending at the first ';'. A piece with no ';', such as text before the first
                // marker, is no macro.
                String[] forMacros = src.Split(new String[] { "//#JALVIREN_BEGIN_MACRO=" }, StringSplitOptions.RemoveEmptyEntries);
                for (int j = 0; j < forMacros.Length; j++)
                {
                    if (forMacros[j].IndexOf(';') < 0)
                        continue;
                    // Only the first ';' splits a piece. For example, "Foo;x=1;" gives the name
                    // "Foo" and the body "x=1;".
                    String macroName = forMacros[j].Substring(0, forMacros[j].IndexOf(';'));
                    String macro = forMacros[j].Substring(forMacros[j].IndexOf(';') + 1);
                    // Names must be unique across all macro files. On a duplicate, the partial map
                    // is dropped and the types below are not registered.
                    if (macroSources.ContainsKey(macroName))
                    {
                        HRLogger.GUIInfo("Macro " + macroName + " exists twice", "Unexpected error");
                        macroSources = null;
                        return null;
                    }

                    macroSources.Add(macroName, macro);
                }
            }
            // These names are registered only after every macro was read with no duplicate.
            // "HRElement" maps to the wrapper, so macros reach elements only through its methods.
            HRTools.AddCsiType("int", typeof(int));
            HRTools.AddCsiType("float", typeof(float));
            HRTools.AddCsiType("string", typeof(String));
            HRTools.AddCsiType("MessageBox", typeof(System.Windows.Forms.MessageBox));
            HRTools.AddCsiType("HRElement", typeof(MacroHRElement));
            return macroSources;
        }
        /// <summary>
        /// GetConfigurationElement fills these fields. Symbols and values are parallel arrays,
        /// where value j belongs to symbol j.
        /// </summary>
        public static String language = null;
        public static String[] moneySymbols = null;
        public static float[] moneyValues = null;
        public static String[] distanceSymbols = null;
        public static float[]distanceValues = null;

        /// <summary>
        /// The first configured money symbol serves as the default.
        /// </summary>
        public static String GetDefaultMoneySymbol()
        {
            // Before the configuration is loaded, or without one, the default is "$".
            if (moneySymbols != null && moneySymbols.Length > 0) return moneySymbols[0];

            return "$";
        }

        public static void GetConfigurationElement()
        {
            // moneySymbols acts as the loaded flag, so the configuration is read at most once
            // after it succeeds.
            if (moneySymbols != null) return;
            String[] fileNames =
                                HRTools.GetHRElemFactoryWS().GetElementFilesFromMetaUI("Configuration", (String)HRAppCtrl.registry["core/corpName"]);
            // With several Configuration elements, each one overwrites the fields and the last
            // file read wins. With none, every field stays null.
            for (int i = 0; i < fileNames.Length; i++)
            {
                HRElementImpl elem = new HRElementImpl(HRTools.GetHRElemFactoryWS().GetElementUI(fileNames[i]));
                language = elem.GetEntryValueAt("HRE/Configuration/Language");
                String symbols = elem.GetEntryValueAt("HRE/Configuration/UnitsMoney/Symbols");
                String[] symbolsArray = symbols.Split(';');
                String values = elem.GetEntryValueAt("HRE/Configuration/UnitsMoney/Values");
                String[] valuesArray = values.Split(';');


                // The last piece of each split is dropped, which fits lists that end with ';'. For
                // example, "$;EUR;" splits into "$", "EUR" and "", giving 2 symbols.
                moneySymbols = new String[symbolsArray.Length - 1];
                moneyValues = new Single[valuesArray.Length - 1];
                // The loop runs over the symbol count, so the values list needs at least as many
                // entries. Values are parsed with the invariant culture, so "1.5" uses a dot in
                // every locale.
                for (int j = 0; j < moneySymbols.Length; j++)
                {
                    moneySymbols[j] = symbolsArray[j];
                    moneyValues[j] = Single.Parse(valuesArray[j], System.Globalization.NumberFormatInfo.InvariantInfo);
                }

                String dSymbols = elem.GetEntryValueAt("HRE/Configuration/UnitsDistance/Symbols");
                String[] dSymbolsArray = dSymbols.Split(';');
                String dValues = elem.GetEntryValueAt("HRE/Configuration/UnitsDistance/Values");
                String[] dValuesArray = dValues.Split(';');


                distanceSymbols = new String[dSymbolsArray.Length - 1];
                distanceValues = new Single[dValuesArray.Length - 1];
                // Distance units follow the same rules as money units.
                for (int j = 0; j < distanceSymbols.Length; j++)
                {
                    distanceSymbols[j] = dSymbolsArray[j];
                    distanceValues[j] = Single.Parse(dValuesArray[j], System.Globalization.NumberFormatInfo.InvariantInfo);
                }
            }
        }
    }
}
