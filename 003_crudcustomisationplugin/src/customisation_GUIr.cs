/*
 * Edits "Customisation" elements in a Windows Forms CRUD form. The header holds the element to
 * customise (BaseMeta) and its status nodes, and a grid lists the custom entries with name, label,
 * type and value. ElemLoad fills the grid from the entries under HRE/Customisation after the first
 * two. ElemSave rejects a second customisation of the same BaseMeta, then replaces those entries
 * with the grid's rows. Update holds upgrade steps for stored elements, and the update button runs
 * a named macro over every element of a meta and saves each one.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Resources;
using System.Windows.Forms;
using a2im_ctrl;
using a2i2m.system;
using a2i2m.ws_wrapper;
using a2i2m.element_manager;

namespace crud_customisation_plugin
{
	/// <summary>
	/// Upgrade steps applied to stored customisation elements, one method per layout version step.
	/// </summary>
	public class Update
	{
        public static void From1To2(HRElementImpl oldElem)
        {
            // Upgrades an element to the layout with StatusNodes, with an empty string as its
            // starting value. It goes right after BaseMeta, as in the meta: the form takes the
            // entries after these two as the custom ones.
            oldElem.AddEntry(null, "HRE/Customisation/BaseMeta", "StatusNodes", "wns");
            oldElem.SetEntryValueAt("HRE/Customisation/StatusNodes", "");
        }
        
        /// <summary>
        /// Makes no change to the element.
        /// </summary>
        public static void From2To3(HRElementImpl oldElem)
        {
        }
    }

	public class GUI : CrudGUICtrl
	{
		public static void UsedForJIT() { }

		#region Windows code

		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.DataGridView customEntries;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button suppressEntry;
        private System.Windows.Forms.Button addEntry;
        public System.Windows.Forms.TextBox customisation_BaseMeta;
        private System.Windows.Forms.DataGridViewTextBoxColumn EntryName;
        private System.Windows.Forms.DataGridViewTextBoxColumn EntryLabel;
        private System.Windows.Forms.DataGridViewComboBoxColumn entryType;
        private System.Windows.Forms.DataGridViewTextBoxColumn entryValue;
        private System.Windows.Forms.Button update;
        private System.Windows.Forms.Label label4;
        public System.Windows.Forms.TextBox customisation_StatusNodes;
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        
        /// <summary>
        /// The grid does not let users add or delete rows, so rows change only through addNewEntry,
        /// suppressEntry_Click, Clear and ElemLoad. The type column offers a fixed list of type
        /// codes.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(crud_customisation_plugin.GUI));
            this.panel2 = new System.Windows.Forms.Panel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.customisation_BaseMeta = new System.Windows.Forms.TextBox();
            this.customEntries = new System.Windows.Forms.DataGridView();
            this.EntryName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.EntryLabel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.entryType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.entryValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel3 = new System.Windows.Forms.Panel();
            this.update = new System.Windows.Forms.Button();
            this.suppressEntry = new System.Windows.Forms.Button();
            this.addEntry = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.customisation_StatusNodes = new System.Windows.Forms.TextBox();
            this.customOrGenericPanel.SuspendLayout();
            this.rootPanel.SuspendLayout();
            this.genericEntryPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.customEntries)).BeginInit();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // categoriesSelector
            // 
            this.categoriesSelector.Size = new System.Drawing.Size(208, 24);
            // 
            // common_Categories
            // 
            this.common_Categories.Location = new System.Drawing.Point(10, 51);
            this.common_Categories.Size = new System.Drawing.Size(208, 57);
            // 
            // customOrGenericPanel
            // 
            this.customOrGenericPanel.Size = new System.Drawing.Size(931, 399);
            // 
            // roleList
            // 
            this.roleList.Location = new System.Drawing.Point(10, 51);
            this.roleList.Size = new System.Drawing.Size(208, 57);
            // 
            // rolesSelector
            // 
            this.rolesSelector.Size = new System.Drawing.Size(208, 24);
            // 
            // rootPanel
            // 
            this.rootPanel.AutoScrollMinSize = new System.Drawing.Size(0, 591);
            this.rootPanel.Size = new System.Drawing.Size(931, 591);
            // 
            // genericEntryPanel
            // 
            this.genericEntryPanel.Controls.Add(this.customEntries);
            this.genericEntryPanel.Controls.Add(this.panel3);
            this.genericEntryPanel.Size = new System.Drawing.Size(931, 245);
            // 
            // customEntryPanel
            // 
            this.customEntryPanel.Location = new System.Drawing.Point(0, 245);
            this.customEntryPanel.Size = new System.Drawing.Size(931, 154);
            // 
            // panel2
            // 
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(10, 0, 10, 10);
            this.panel2.Size = new System.Drawing.Size(707, 444);
            this.panel2.TabIndex = 4;
            // 
            // toolTip1
            // 
            this.toolTip1.IsBalloon = true;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "a2im_login.png");
            this.imageList1.Images.SetKeyName(1, "a2im_logout.png");
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(395, 17);
            this.label1.TabIndex = 12;
            this.label1.Text = "Add or remove a user (then select authorisations in the table)";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 110);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(266, 17);
            this.label2.TabIndex = 10;
            this.label2.Text = "Enter authorisation levels for each plugin";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(10, 10);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(152, 18);
            this.label3.TabIndex = 0;
            this.label3.Text = "Element to customise";
            // 
            // customisation_BaseMeta
            // 
            this.customisation_BaseMeta.Location = new System.Drawing.Point(180, 10);
            this.customisation_BaseMeta.Name = "customisation_BaseMeta";
            this.customisation_BaseMeta.ReadOnly = true;
            this.customisation_BaseMeta.Size = new System.Drawing.Size(130, 24);
            this.customisation_BaseMeta.TabIndex = 1;
            // 
            // customEntries
            // 
            this.customEntries.AllowUserToAddRows = false;
            this.customEntries.AllowUserToDeleteRows = false;
            this.customEntries.AllowUserToResizeRows = false;
            this.customEntries.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.customEntries.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.EntryName,
            this.EntryLabel,
            this.entryType,
            this.entryValue});
            this.customEntries.Dock = System.Windows.Forms.DockStyle.Fill;
            this.customEntries.Location = new System.Drawing.Point(11, 80);
            this.customEntries.Name = "customEntries";
            this.customEntries.RowHeadersVisible = false;
            this.customEntries.RowTemplate.Height = 24;
            this.customEntries.Size = new System.Drawing.Size(909, 154);
            this.customEntries.TabIndex = 12;
            // 
            // EntryName
            // 
            this.EntryName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.EntryName.HeaderText = "Entry name";
            this.EntryName.MinimumWidth = 160;
            this.EntryName.Name = "EntryName";
            this.EntryName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // EntryLabel
            // 
            this.EntryLabel.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.EntryLabel.HeaderText = "Entry label";
            this.EntryLabel.Name = "EntryLabel";
            // 
            // entryType
            // 
            this.entryType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.entryType.HeaderText = "Entry type";
            this.entryType.Items.AddRange(new object[] {
            "wln",
            "ws",
            "wns",
            "wi",
            "wi-i",
            "wr",
            "rln",
            "rs",
            "rns",
            "ri",
            "ri-i",
            "rr"});
            this.entryType.Name = "entryType";
            this.entryType.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.entryType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // entryValue
            // 
            this.entryValue.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.entryValue.HeaderText = "Entry value";
            this.entryValue.MinimumWidth = 160;
            this.entryValue.Name = "entryValue";
            this.entryValue.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.customisation_StatusNodes);
            this.panel3.Controls.Add(this.label4);
            this.panel3.Controls.Add(this.update);
            this.panel3.Controls.Add(this.suppressEntry);
            this.panel3.Controls.Add(this.addEntry);
            this.panel3.Controls.Add(this.label3);
            this.panel3.Controls.Add(this.customisation_BaseMeta);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(11, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(909, 80);
            this.panel3.TabIndex = 13;
            // 
            // update
            // 
            this.update.Location = new System.Drawing.Point(400, 50);
            this.update.Name = "update";
            this.update.Size = new System.Drawing.Size(170, 26);
            this.update.TabIndex = 4;
            this.update.Text = "Run update macro";
            this.update.UseVisualStyleBackColor = true;
            this.update.Click += new System.EventHandler(this.update_Click);
            // 
            // suppressEntry
            // 
            this.suppressEntry.Location = new System.Drawing.Point(160, 50);
            this.suppressEntry.Name = "suppressEntry";
            this.suppressEntry.Size = new System.Drawing.Size(150, 26);
            this.suppressEntry.TabIndex = 3;
            this.suppressEntry.Text = "Suppress entry";
            this.suppressEntry.UseVisualStyleBackColor = true;
            this.suppressEntry.Click += new System.EventHandler(this.suppressEntry_Click);
            // 
            // addEntry
            // 
            this.addEntry.Location = new System.Drawing.Point(10, 50);
            this.addEntry.Name = "addEntry";
            this.addEntry.Size = new System.Drawing.Size(140, 26);
            this.addEntry.TabIndex = 2;
            this.addEntry.Text = "Add entry";
            this.addEntry.UseVisualStyleBackColor = true;
            this.addEntry.Click += new System.EventHandler(this.addEntry_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(400, 10);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(95, 18);
            this.label4.TabIndex = 5;
            this.label4.Text = "Status nodes";
            // 
            // customisation_StatusNodes
            // 
            this.customisation_StatusNodes.Location = new System.Drawing.Point(520, 10);
            this.customisation_StatusNodes.Name = "customisation_StatusNodes";
            this.customisation_StatusNodes.Size = new System.Drawing.Size(330, 24);
            this.customisation_StatusNodes.TabIndex = 6;
            // 
            // GUI
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(931, 629);
            this.Name = "GUI";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Customisation";
            this.customOrGenericPanel.ResumeLayout(false);
            this.rootPanel.ResumeLayout(false);
            this.genericEntryPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.customEntries)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region plateform dependent code

		public static string GetMetaElementName()
		{
			return "Customisation";
		}

		/// <summary>
		/// After the base initialisation, rows auto-size and value cells wrap, so long values show
		/// on several lines.
		/// </summary>
		public GUI()
		{
			InitializeComponent();

			FinishedInitializeComponent();

			metaElementName = GetMetaElementName();
			FinishInit();

            this.customEntries.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            DataGridViewCellStyle wrapStyleForMessage = new DataGridViewCellStyle();
            wrapStyleForMessage.WrapMode = DataGridViewTriState.True;
            this.customEntries.Columns["entryValue"].DefaultCellStyle = wrapStyleForMessage;
		}

        #endregion

        #region Specific code

        /// <summary>
        /// BaseMeta is copied from the name field first, so the uniqueness query searches for
        /// customisations whose BaseMeta entry equals the element's name, within the corporation
        /// named in the registry.
        /// </summary>
        protected override void ElemSave(HRElementImpl elem)
        {
            this.customisation_BaseMeta.Text = this.common_Name.Text;

            string[][] matcher = new string[][] { new string[] { "HRE/Customisation/BaseMeta", this.customisation_BaseMeta.Text } };

            string[] usedBy = HRTools.GetHRElemFactoryWS().GetElementFilesContainingEntryUI2(new string[] { GetMetaElementName() }, matcher, (string)HRAppCtrl.registry["core/corpName"]);
            
            // Blocks a second customisation for the same BaseMeta: any match other than the
            // edited element itself refuses the save. Editing an existing customisation is
            // allowed even though its own file is a match.
            if (Array.Exists(usedBy, delegate (string used) { return used != GetEditedElemNameUI(); }))
            {
                throw new HRException("You musn't create two customisation for the same type of element", true);
            }

            base.ElemSave(elem);

            // Indexes 0 and 1 are BaseMeta and StatusNodes, so only the custom entries are
            // removed. For example, with 5 entries, indexes 2, 3 and 4 go. The grid then becomes
            // the complete set, and rows deleted in the form do not survive the save.
            List<string> lastEntries = elem.GetAllEntriesUnderEntry("HRE/Customisation");
            for (int i = 2; i < lastEntries.Count; i++)
            {
                elem.SuppressEntry(lastEntries[i]);
            }
            // Each row is re-added in grid order: the entry takes the type from column 2, its
            // value is set with the force variant, and column 1 is stored as its "label"
            // attribute.
            for (int i = 0; i < this.customEntries.Rows.Count; i++)
            {
                string entryName = (string)this.customEntries.Rows[i].Cells[0].Value;
                string entryLabel = (string)this.customEntries.Rows[i].Cells[1].Value;
                string entryType = (string)this.customEntries.Rows[i].Cells[2].Value;
                string entryValue = (string)this.customEntries.Rows[i].Cells[3].Value;
                elem.AddEntry("HRE/Customisation", null, entryName, entryType);
                elem.SetEntryValueAtForce("HRE/Customisation/" + entryName, entryValue);
                elem.SetAttributeValueAt("HRE/Customisation/" + entryName, "label", entryLabel, true);
            }
        }

        /// <summary>
        /// Skips the first two entries, as ElemSave does. A row's name is the last path segment,
        /// e.g. "HRE/Customisation/Colour" gives "Colour", and its type comes from the "t"
        /// attribute.
        /// </summary>
        protected override void ElemLoad(HRElementImpl elem)
        {
            base.ElemLoad(elem);

            this.customEntries.Rows.Clear();
            List<string> entriesUnderCustomisation = elem.GetAllEntriesUnderEntry("HRE/Customisation");
            for (int i = 2; i < entriesUnderCustomisation.Count; i++)
            {
                string entryName = entriesUnderCustomisation[i].Substring(entriesUnderCustomisation[i].LastIndexOf('/') + 1);
                string entryLabel = elem.GetAttributeValueAt(entriesUnderCustomisation[i], "label");
                string entryType = elem.GetAttributeValueAt(entriesUnderCustomisation[i], "t");
                string value = elem.GetEntryValueAt(entriesUnderCustomisation[i]);
                this.addNewEntry(entryName, entryLabel, entryType, value);
            }
        }

        /// <summary>
        /// Also empties the grid, so rows from the previously shown element do not remain.
        /// </summary>
        protected override void Clear()
        {
            base.Clear();
            
            this.customEntries.Rows.Clear();
        }

		/// <summary>
		/// Copies the name into BaseMeta before the base matcher is built, the same step ElemSave
		/// takes.
		/// </summary>
		protected override List<string[]> GetMatcher()
		{
            this.customisation_BaseMeta.Text = this.common_Name.Text;
			return base.GetMatcher();
		}

        /// <summary>
        /// Grows the grid by one row and fills the new last row's four cells in column order: name,
        /// label, type, value.
        /// </summary>
        private void addNewEntry(string name, string label, string type, string value)
        {
            this.customEntries.RowCount += 1;
            this.customEntries.Rows[customEntries.RowCount - 1].Cells[0].Value = name;
            this.customEntries.Rows[customEntries.RowCount - 1].Cells[1].Value = label;
            this.customEntries.Rows[customEntries.RowCount - 1].Cells[2].Value = type;
            this.customEntries.Rows[customEntries.RowCount - 1].Cells[3].Value = value;
        }
        private void addEntry_Click(object sender, EventArgs e)
        {
            // The type starts empty (null), as "" is not one of the type column's items.
            this.addNewEntry("", "", null, "");
        }

        /// <summary>
        /// Exactly one selected cell is required, and its row is removed. Zero cells or several
        /// cells only show a message.
        /// </summary>
        private void suppressEntry_Click(object sender, EventArgs e)
        {
            if (this.customEntries.SelectedCells.Count != 1)
            {
                HRLogger.GUIInfo("Please select a cell on the row to delete", "Input error");
            }
            else
            {
                this.customEntries.Rows.RemoveAt(this.customEntries.SelectedCells[0].RowIndex);
            }
        }

        /// <summary>
        /// The macro key is the element's name plus "_CustomisationUpdate", e.g. "Contact" gives
        /// "Contact_CustomisationUpdate". If there are no macro sources, it returns without a
        /// message.
        /// </summary>
        private void update_Click(object sender, EventArgs e)
        {
            string pluginName = this.common_Name.Text;
            Dictionary<string, string> MacroSources = Conf.GetMacroSources();
            if (MacroSources == null)
                return;
            string macroFullMetaName = pluginName + "_CustomisationUpdate";
            if (!MacroSources.ContainsKey(macroFullMetaName))
            {
                HRLogger.GUIInfo("Couldn't find macro " + macroFullMetaName, "Unexpected error");
                return;
            }
            string macroBody = MacroSources[macroFullMetaName];
            string[] elementsToUpdate = HRTools.GetHRElemFactoryWS().GetElementFilesFromMetaUI(pluginName, (string)HRAppCtrl.registry["core/corpName"]);

            // For each element file of that meta: the file is loaded, a fresh interpreter is
            // built, and the static currentElem is set before runScript so the macro works on this
            // element. The result is then saved under the registry's user name.
            for (int i = 0; i < elementsToUpdate.Length; i++)
            {
                HRElementImpl elem = new HRElementImpl(HRTools.GetHRElemFactoryWS().GetElementUI(elementsToUpdate[i]));
                csinterpretor.CsInterpretor interpretor = new csinterpretor.CsInterpretor(macroBody);
                Conf.MacroHRElement.currentElem = new Conf.MacroHRElement(elem);
                interpretor.runScript();
                HRTools.GetHRElemFactoryWS().SaveElementUI((string)HRAppCtrl.registry["core/userName"], elementsToUpdate[i], elem.SerialiseHRElementImpl(), null);
            }
        }
        #endregion
    }
}
