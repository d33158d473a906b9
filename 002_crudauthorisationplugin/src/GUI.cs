/*
 * Edits an authorisation element as a grid: column 0 holds plugin names and each further column is
 * one user, with row 0 holding the password, row 1 the grant-all value and each row from 2 on one
 * level per plugin. Clear rebuilds the two fixed rows and one row per plugin name from the support
 * service. ElemLoad adds one column per stored user and fills cells by matching stored module
 * names against the plugin rows already in the grid. ElemSave flattens the grid back into indexed
 * entry paths. The buttons add or remove user columns, or create a sub corp under the current
 * corp.
 */
namespace crud_authorisation_plugin
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using a2im_ctrl;

    /// <summary>
    /// This class relies on the generator extension "CRUD" to build the automatic user interface
    /// of the plug'in.
    /// </summary>
    public partial class GUI : CrudGUICtrl
    {
        public static void UsedForJIT()
        {
        }

        /// <summary>
        /// Constructor to obtain the element's name without any instance
        /// </summary>
        public GUI(bool fromGetPluginUIName)
        {
            // Unlike the parameterless constructor, this one calls FinishedInitializeComponent
            // instead of Conf.ConfigureGUIA2IM; the bool argument is not read.
            InitializeComponent();
            FinishedInitializeComponent();
            metaElementName = GetMetaElementName();
            FinishInit();
        }

        /// <summary>
        /// Provide real element name (to be managed dynamically)
        /// </summary>
        public static string GetMetaElementName()
        {
            // The same fixed name is used as the element type when createSubCorp_Click searches
            // for authorisation files.
            return "Authorisation";
        }

        public GUI()
        {
            InitializeComponent();
            Conf.ConfigureGUIA2IM(this);
            metaElementName = GetMetaElementName();

            FinishInit();
        }

        protected override void ElemSave(a2i2m.element_manager.HRElementImpl elem)
        {
            /* To be customized if needed */
            base.ElemSave(elem);

            // Stores the user count as text: the column count minus the plugin-name column, so a
            // grid with columns "Plugin name", "bob" and "ann" stores "2".
            elem.SetEntryValueAt("HRE/Authorisation/AuthorisationList", "" + (authTable.ColumnCount - 1));
            for (int i = 1; i < authTable.ColumnCount; i++)
            {
                elem.SetEntryValueAt("HRE/Authorisation/AuthorisationList/Authorisation" + (i - 1) + "/User", authTable.Columns[i].HeaderText);
                elem.SetEntryValueAt("HRE/Authorisation/AuthorisationList/Authorisation" + (i - 1) + "/Password", (string)authTable.Rows[0].Cells[i].Value);
                elem.SetEntryValueAt("HRE/Authorisation/AuthorisationList/Authorisation" + (i - 1) + "/GrantAll", (string)authTable.Rows[1].Cells[i].Value);
                // Every user gets the same module count, RowCount minus the password and grant-all
                // rows, because each user column has a cell in every plugin row.
                elem.SetEntryValueAt("HRE/Authorisation/AuthorisationList/Authorisation" + (i - 1) + "/ModuleList", "" + (authTable.RowCount - 2));

                for (int j = 2; j < authTable.RowCount; j++)
                {
                    elem.SetEntryValueAt("HRE/Authorisation/AuthorisationList/Authorisation" + (i - 1) + "/ModuleList/Module" + (j - 2) + "/PluginName", (string)authTable.Rows[j].Cells[0].Value);
                    elem.SetEntryValueAt("HRE/Authorisation/AuthorisationList/Authorisation" + (i - 1) + "/ModuleList/Module" + (j - 2) + "/Level", (string)authTable.Rows[j].Cells[i].Value);
                }
            }
        }

        protected override void ElemLoad(a2i2m.element_manager.HRElementImpl elem)
        {
            /* To be customized if needed */
            base.ElemLoad(elem);
            
            // The loop below fills only rows that already exist; plugin rows are not created here,
            // so the stored modules show only for plugins already listed in the grid.
            authTable.ColumnCount = int.Parse(elem.GetEntryValueAt("HRE/Authorisation/AuthorisationList")) + 1;
            for (int i = 1; i < authTable.ColumnCount; i++)
            {
                authTable.Columns[i].HeaderText = elem.GetEntryValueAt("HRE/Authorisation/AuthorisationList/Authorisation" + (i - 1) + "/User");
                authTable.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
                authTable.Rows[0].Cells[i].Value = elem.GetEntryValueAt("HRE/Authorisation/AuthorisationList/Authorisation" + (i - 1) + "/Password");
                authTable.Rows[1].Cells[i].Value = elem.GetEntryValueAt("HRE/Authorisation/AuthorisationList/Authorisation" + (i - 1) + "/GrantAll");
                // For each plugin row, search this user's stored modules by name. Example: stored
                // modules "A" and "B" with a row for "C" end with k == iM, so the cell gets level
                // "0". A row for "B" stops at k = 1 and takes Module1's level.
                for (int j = 2; j < authTable.RowCount; j++)
                {
                    int iM = int.Parse(elem.GetEntryValueAt("HRE/Authorisation/AuthorisationList/Authorisation" + (i - 1) + "/ModuleList"));
                    int k = 0;
                    string s = (string)authTable.Rows[j].Cells[0].Value;
                    for (; k < iM; k++)
                    {
                        string sM = elem.GetEntryValueAt("HRE/Authorisation/AuthorisationList/Authorisation" + (i - 1) + "/ModuleList/Module" + k + "/PluginName");
                        if (s == sM)
                            break;
                    }
                    if (k == iM)
                        authTable.Rows[j].Cells[i].Value = "0";
                    else
                    {
                        // Writes back the plugin name that was just matched, so column 0 keeps the
                        // same text.
                        authTable.Rows[j].Cells[0].Value = elem.GetEntryValueAt("HRE/Authorisation/AuthorisationList/Authorisation" + (i - 1) + "/ModuleList/Module" + k + "/PluginName");
                        authTable.Rows[j].Cells[i].Value = elem.GetEntryValueAt("HRE/Authorisation/AuthorisationList/Authorisation" + (i - 1) + "/ModuleList/Module" + k + "/Level");
                    }
                }
            }
        }

        protected override void Clear()
        {
            base.Clear();
            /* To be customized if needed */
            authTable.ColumnCount = 1;
            // Dropping every row before adding the two fixed rows keeps the password row at index
            // 0 and the grant-all row at index 1, which the load, save and add-user code index
            // directly.
            authTable.RowCount = 0;
            authTable.Rows.Add(new string[] { "User password" });
            authTable.Rows.Add(new string[] { "Grant all" });
            userName.Text = "";
            // Each returned name becomes one plugin row from index 2 on, in the order the service
            // returns them.
            string[] lPluginsName = a2i2m.system.HRTools.GetHRSupportWS().LoadPlugins(0);
            for (int i = 0; i < lPluginsName.Length; i++)
            {
                authTable.Rows.Add(new string[] { lPluginsName[i] });
            }
        }

        protected override List<string[]> GetMatcher()
        {
            List<string[]> lRetour = base.GetMatcher();
            return lRetour;
        }

        private void addUser_Click(object sender, EventArgs e)
        {
            // Names are lowercased before the duplicate check, so "Bob" and "bob" count as the
            // same user.
            userName.Text = userName.Text.ToLower();
            if (userName.Text == "" || userName.Text == null)
            {
                a2i2m.system.HRLogger.GUIInfo("Please enter a new user name", "Input error");
                return;
            }
            // The check starts at column 0, so the plugin-name column's header is compared too.
            for (int i = 0; i < authTable.Columns.Count; i++)
            {
                if (authTable.Columns[i].HeaderText == userName.Text)
                {
                    a2i2m.system.HRLogger.GUIInfo("Please enter a new (unused) user name", "Input error");
                    return;

                }
            }
            authTable.ColumnCount++;
            authTable.Columns[authTable.ColumnCount - 1].HeaderText = userName.Text;
            authTable.Columns[authTable.ColumnCount - 1].SortMode = DataGridViewColumnSortMode.NotSortable;
            for (int i = 0; i < authTable.RowCount; i++)
            {
                // The password cell of a new user starts as the user name, and the grant-all and
                // every plugin level start at "0".
                if (i == 0)
                    authTable.Rows[i].Cells[authTable.ColumnCount - 1].Value = userName.Text;
                else
                    authTable.Rows[i].Cells[authTable.ColumnCount - 1].Value = "0";
            }
            userName.Text = "";
        }

        private void suppressUser_Click(object sender, EventArgs e)
        {
            userName.Text = userName.Text.ToLower();
            if (userName.Text == "" || userName.Text == null)
            {
                a2i2m.system.HRLogger.GUIInfo("Please enter an existing user name", "Input error");
                return;
            }
            int i;
            // If no header matches, i ends equal to the column count, which the next check treats
            // as an unknown user.
            for (i = 0; i < authTable.Columns.Count; i++)
            {
                if (authTable.Columns[i].HeaderText == userName.Text)
                    break;

            }
            if (i == authTable.Columns.Count)
            {
                a2i2m.system.HRLogger.GUIInfo("Please enter an existing user name", "Input error");
                return;
            }
            // Removing the column drops that user's password, grant-all value and levels together,
            // so the next ElemSave no longer writes them.
            authTable.Columns.RemoveAt(i);
            userName.Text = "";
        }

        private void createSubCorp_Click(object sender, EventArgs e)
        {

            // A '/' is rejected because the sub corp name is joined to the parent corp with '/'
            // below.
            if (userSubCorp.Text.Contains("/") || userSubCorp.Text.Length <3)
            {
                a2i2m.system.HRLogger.GUIInfo("Sub corp name must not contain '/' and must have at least 3 characters", "Enter valid sub corp name");
                return;
            }

            /* Identifying if the authorization file has been loaded */
            string[][] lDescription = new string[2][];
            lDescription[0] = new string[] { "HRE/Authorisation", null };
            lDescription[1] = new string[] { "HRE/Common/Corp", (string)a2i2m.system.HRAppCtrl.registry["core/corpName"] };
            // Looks for authorisation element files whose corp entry equals the current corp; the
            // create step continues only when exactly one is found.
            string[] lPaths = a2i2m.system.HRTools.GetHRElemFactoryWS().GetElementFilesContainingEntryUI2(new string[] { "Authorisation" }, lDescription, (string)a2i2m.system.HRAppCtrl.registry["core/corpName"]);
                        
            if (lPaths.Length != 1)
            {
                a2i2m.system.HRLogger.GUIInfo("Unexpected error","Unexpected error");
                return;
            }

            // Example: with current corp "main" and input "east", the new corp path is
            // "main/east".
            string lSubCorpName = (string)a2i2m.system.HRAppCtrl.registry["core/corpName"] + "/" + userSubCorp.Text;
            HRTopCtrl.CreateCorp(lSubCorpName);
            userSubCorp.Text = "";
        }
    }
}
