/*
 * Runs a WinForms dialog that creates, edits, consults, filters and deletes stored elements of one
 * meta type. It maps each element entry path, such as HRE/Common/Name, to a form control of
 * matching name through reflection. ElemLoad copies entry values from an HRElementImpl fetched
 * from the element factory web service into the controls, and ElemSave copies them back before the
 * serialised element is saved, either directly or through a transaction. The fields
 * editedElemNameUI, metaElementName, mode and customEntriesFilled are shared by all handlers, and
 * metaElementName must be set before any button is used. One switch area shows a single tool panel
 * at a time, and a second area swaps the generic panels for the custom entry table.
 */
#pragma warning disable 162 //remove warning about unreachable code
#pragma warning disable 219 //remove noise warning
#pragma warning disable 108 //disable "hide inherited member" warning
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using a2i2m.system;
using a2i2m.element_manager;

namespace a2im_ctrl {
/// <summary>
/// Entry controls must be public fields, or named controls inside powerControls, because
/// GetFieldInfoHR resolves an entry like HRE/Common/Name to the name common_Name. It builds that
/// name by lowering the first letter and replacing '/' with '_'.
/// </summary>
public class CrudGUICtrl : HRDialogForm {
	private System.ComponentModel.IContainer components;
	private Button bUpdate;
	private Panel CrudPanel;
	private Button bDelete;
	private Button bEdit;
	private Button bClear;
	private Label label5;
	private Button bCreate;
	private ToolTip toolTip1;
	private Button bConsult;
	private ImageList imageList1;
	private ComboBox historyList;
	private Label label1;
	private Button deleteHistories;
	private ComboBox transactionList;
	private Label label2;
	private Panel historyPanel;
	private Label label6_common;
	private Label label4_common;
	private Label label3_common;
	/// <summary>
	/// Public so that GetFieldInfoHR, which only sees public fields, maps HRE/Common/CreationDate
	/// here. The field is read-only, and ElemSave never writes it back.
	/// </summary>
	public TextBox common_CreationDate;
	public TextBox common_Name;
	public TextBox common_CreatedBy;
	private Panel switchPanel;
	private ToolStrip toolStrip1;
	private ToolStripButton toolStripButton1;
	private Panel attachmentPanel;
	private Button attachmentDelete;
	private Button attachmentAdd;
	private ListBox attachmentList;
	private ToolStripButton toolStripButton2;
	private Button attachmentGet;
	private Panel panel1;
	private Label label3;
	private Panel panel2;
	private ToolStripButton toolStripButton3;
	private ToolStripSeparator toolStripSeparator1;
	private ToolStripButton toolStripButton4;
	private DataGridView customEntries;
	private Label commonlabel4;
	private ComboBox cSimilar;
	public TextBox common_Corp;
	private ToolStripButton toolStripButton5;
	private Panel reportPanel;
	private Button reportWord;
	private ComboBox excelReports;
	private ComboBox wordReports;
	private Button button1;
	private CheckBox managedModeCB;
	private ToolStripButton toolStripButton6;
	private Panel notesPanel;
	public TextBox common_Notes;
	private Label label4;
	private Panel panel3;
	private ToolStripButton toolStripButton7;
	private Panel categoriesPanel;
	private Panel panel5;
	private Label label6;
	protected ComboBox categoriesSelector;
	/// <summary>
	/// Holds categories as a ';'-terminated list, for example "A;B;". SetCategories and
	/// categoriesSelector_SelectedIndexChanged both keep this format.
	/// </summary>
	public TextBox common_Categories;
	private ToolStripButton toolStripButton8;
	private Panel unitsPanel;
	private Label label7;
	private ComboBox convertUnitsList;
	private ComboBox formatUnitsList;
	private Label label8;
	/// <summary>
	/// Holds either genericEntryPanel or customEntryPanel at a time, swapped by
	/// activateGeneric_Click and activateCustom_Click.
	/// </summary>
	public Panel customOrGenericPanel;
	private ToolStripButton toolStripButton9;
	private Panel rolesPanel;
	private Panel panel6;
	/// <summary>
	/// Holds the metas of the element, each followed by ';'. PowerRolesChanged derives
	/// metaElementName from this text by dropping the trailing ';'.
	/// </summary>
	public TextBox roleList;
	protected ComboBox rolesSelector;
	private Label label9;
	private Button refreshAll;
	protected Panel rootPanel;
	private DataGridViewTextBoxColumn EntryName;
	private DataGridViewTextBoxColumn entryValue;
	public Panel genericEntryPanel;
	public Panel customEntryPanel;
	private Panel statusPanel;
	/// <summary>
	/// Bound to HRE/Common/Status. bUpdate_Click rejects a value that is not offered in
	/// possibleStatus whenever that list has items.
	/// </summary>
	public TextBox common_Status;
	private Label label10;
	/// <summary>
	/// Lists the statuses reachable from the stored status, filled by UpdatePossibleStatus.
	/// Choosing one writes it into common_Status.
	/// </summary>
	public ComboBox possibleStatus;
	private Label label11;
	private ToolStripButton toolStripButton10;

	/// <summary>
	/// Set by bCreate_Click in Filter mode just before the dialog closes, so the caller reads the
	/// matches afterwards.
	/// </summary>
	public string[] filteredElements;
	/// <summary>
	/// UI of the stored element now open in the form. Null means no stored element is open, and the
	/// next update then creates a new one.
	/// </summary>
	private string editedElemNameUI;
	/// <summary>
	/// Can hold several metas joined by ';' after PowerRolesChanged, for example "Person;Skill".
	/// CheckStartWith splits the list on ';'.
	/// </summary>
	protected string metaElementName;

	/// <summary>
	/// Containers whose descendants GetFieldInfoHR searches by control name when no public field
	/// matches the entry name.
	/// </summary>
	protected System.Collections.Generic.List<Control> powerControls = new System.Collections.Generic.List<Control>();

	/// <summary>
	/// Disposes the designer container that owns imageList1 and toolTip1, then lets the base form
	/// dispose its controls.
	/// </summary>
	protected override void Dispose(bool disposing) {
		if (disposing && components != null)
			components.Dispose();
		base.Dispose(disposing);
	}

	/// <summary>
	/// Builds every control and places all tool panels inside genericEntryPanel. The constructor
	/// then detaches them so that they can be moved into switchPanel one at a time. Layout is
	/// suspended while properties are set and resumed at the end.
	/// </summary>
	private void InitializeComponent() {
		components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CrudGUICtrl));
		imageList1 = new ImageList(components);
		bUpdate = new Button();
		CrudPanel = new Panel();
		refreshAll = new Button();
		managedModeCB = new CheckBox();
		common_Corp = new TextBox();
		commonlabel4 = new Label();
		cSimilar = new ComboBox();
		common_CreatedBy = new TextBox();
		common_CreationDate = new TextBox();
		common_Name = new TextBox();
		label6_common = new Label();
		label4_common = new Label();
		label3_common = new Label();
		bConsult = new Button();
		bCreate = new Button();
		bDelete = new Button();
		bEdit = new Button();
		bClear = new Button();
		label5 = new Label();
		switchPanel = new Panel();
		panel1 = new Panel();
		toolStrip1 = new ToolStrip();
		toolStripButton2 = new ToolStripButton();
		toolStripButton6 = new ToolStripButton();
		toolStripButton9 = new ToolStripButton();
		toolStripButton8 = new ToolStripButton();
		toolStripButton7 = new ToolStripButton();
		toolStripButton10 = new ToolStripButton();
		toolStripButton1 = new ToolStripButton();
		toolStripButton5 = new ToolStripButton();
		toolStripSeparator1 = new ToolStripSeparator();
		toolStripButton3 = new ToolStripButton();
		toolStripButton4 = new ToolStripButton();
		historyPanel = new Panel();
		deleteHistories = new Button();
		label1 = new Label();
		transactionList = new ComboBox();
		historyList = new ComboBox();
		label2 = new Label();
		toolTip1 = new ToolTip(components);
		genericEntryPanel = new Panel();
		statusPanel = new Panel();
		common_Status = new TextBox();
		label10 = new Label();
		possibleStatus = new ComboBox();
		label11 = new Label();
		rolesPanel = new Panel();
		panel6 = new Panel();
		roleList = new TextBox();
		rolesSelector = new ComboBox();
		label9 = new Label();
		unitsPanel = new Panel();
		label7 = new Label();
		convertUnitsList = new ComboBox();
		formatUnitsList = new ComboBox();
		label8 = new Label();
		categoriesPanel = new Panel();
		panel5 = new Panel();
		common_Categories = new TextBox();
		categoriesSelector = new ComboBox();
		label6 = new Label();
		notesPanel = new Panel();
		panel3 = new Panel();
		common_Notes = new TextBox();
		label4 = new Label();
		reportPanel = new Panel();
		excelReports = new ComboBox();
		wordReports = new ComboBox();
		button1 = new Button();
		reportWord = new Button();
		attachmentPanel = new Panel();
		attachmentGet = new Button();
		attachmentDelete = new Button();
		attachmentAdd = new Button();
		attachmentList = new ListBox();
		customEntryPanel = new Panel();
		customEntries = new DataGridView();
		EntryName = new DataGridViewTextBoxColumn();
		entryValue = new DataGridViewTextBoxColumn();
		panel2 = new Panel();
		label3 = new Label();
		customOrGenericPanel = new Panel();
		rootPanel = new Panel();
		CrudPanel.SuspendLayout();
		toolStrip1.SuspendLayout();
		historyPanel.SuspendLayout();
		genericEntryPanel.SuspendLayout();
		statusPanel.SuspendLayout();
		rolesPanel.SuspendLayout();
		panel6.SuspendLayout();
		unitsPanel.SuspendLayout();
		categoriesPanel.SuspendLayout();
		panel5.SuspendLayout();
		notesPanel.SuspendLayout();
		panel3.SuspendLayout();
		reportPanel.SuspendLayout();
		attachmentPanel.SuspendLayout();
		customEntryPanel.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(customEntries)).BeginInit();
		panel2.SuspendLayout();
		customOrGenericPanel.SuspendLayout();
		rootPanel.SuspendLayout();
		this.SuspendLayout();
		// 
		// imageList1
		// 
		imageList1.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
		imageList1.TransparentColor = Color.Transparent;
		imageList1.Images.SetKeyName(0, "a2im_core_create.png");
		imageList1.Images.SetKeyName(1, "a2im_core_update.png");
		imageList1.Images.SetKeyName(2, "a2im_core_edit.png");
		imageList1.Images.SetKeyName(3, "a2im_core_consult.png");
		imageList1.Images.SetKeyName(4, "a2im_core_delete.png");
		imageList1.Images.SetKeyName(5, "a2im_core_clear.png");
		imageList1.Images.SetKeyName(6, "a2im_core_word.png");
		imageList1.Images.SetKeyName(7, "a2im_core_excel.png");
		// 
		// bUpdate
		// 
		bUpdate.Font = new Font("Microsoft Sans Serif", 9F);
		bUpdate.ImageKey = "a2im_core_update.png";
		bUpdate.ImageList = imageList1;
		bUpdate.Location = new Point(120, 40);
		bUpdate.Name = "bUpdate";
		bUpdate.Size = new Size(108, 26);
		bUpdate.TabIndex = 2;
		bUpdate.Text = "Update";
		bUpdate.TextAlign = ContentAlignment.MiddleRight;
		bUpdate.TextImageRelation = TextImageRelation.ImageBeforeText;
		toolTip1.SetToolTip(bUpdate, "Update the currently edited Element from the form");
		bUpdate.UseVisualStyleBackColor = true;
		bUpdate.Click += new EventHandler(bUpdate_Click);
		// 
		// CrudPanel
		// 
		CrudPanel.Controls.Add(refreshAll);
		CrudPanel.Controls.Add(managedModeCB);
		CrudPanel.Controls.Add(common_Corp);
		CrudPanel.Controls.Add(commonlabel4);
		CrudPanel.Controls.Add(cSimilar);
		CrudPanel.Controls.Add(common_CreatedBy);
		CrudPanel.Controls.Add(common_CreationDate);
		CrudPanel.Controls.Add(common_Name);
		CrudPanel.Controls.Add(label6_common);
		CrudPanel.Controls.Add(label4_common);
		CrudPanel.Controls.Add(label3_common);
		CrudPanel.Controls.Add(bConsult);
		CrudPanel.Controls.Add(bCreate);
		CrudPanel.Controls.Add(bDelete);
		CrudPanel.Controls.Add(bEdit);
		CrudPanel.Controls.Add(bClear);
		CrudPanel.Controls.Add(bUpdate);
		CrudPanel.Controls.Add(label5);
		CrudPanel.Controls.Add(switchPanel);
		CrudPanel.Controls.Add(panel1);
		CrudPanel.Dock = DockStyle.Top;
		CrudPanel.Location = new Point(0, 0);
		CrudPanel.Name = "CrudPanel";
		CrudPanel.Padding = new Padding(6);
		CrudPanel.Size = new Size(836, 192);
		CrudPanel.TabIndex = 6;
		// 
		// refreshAll
		// 
		refreshAll.Location = new Point(420, 150);
		refreshAll.Name = "refreshAll";
		refreshAll.Size = new Size(75, 26);
		refreshAll.TabIndex = 31;
		refreshAll.Text = "Refresh";
		refreshAll.UseVisualStyleBackColor = true;
		refreshAll.Click += new EventHandler(refreshAll_Click);
		// 
		// managedModeCB
		// 
		managedModeCB.AutoSize = true;
		managedModeCB.Location = new Point(10, 150);
		managedModeCB.Name = "managedModeCB";
		managedModeCB.Size = new Size(133, 22);
		managedModeCB.TabIndex = 30;
		managedModeCB.Text = "Managed mode";
		managedModeCB.UseVisualStyleBackColor = true;
		managedModeCB.CheckedChanged += new EventHandler(checkBox1_CheckedChanged);
		// 
		// common_Corp
		// 
		common_Corp.Font = new Font("Microsoft Sans Serif", 9F);
		common_Corp.Location = new Point(380, 90);
		common_Corp.Name = "common_Corp";
		common_Corp.ReadOnly = true;
		common_Corp.Size = new Size(120, 24);
		common_Corp.TabIndex = 29;
		// 
		// commonlabel4
		// 
		commonlabel4.AutoSize = true;
		commonlabel4.Location = new Point(10, 70);
		commonlabel4.Name = "commonlabel4";
		commonlabel4.Size = new Size(151, 18);
		commonlabel4.TabIndex = 27;
		commonlabel4.Text = "Filter with form values";
		// 
		// cSimilar
		// 
		cSimilar.FormattingEnabled = true;
		cSimilar.Items.AddRange(new object[] {
			"None",
			"Filter Intuitive",
			"Filter Strict",
			"Filter RegEx"});
		cSimilar.Location = new Point(170, 70);
		cSimilar.Name = "cSimilar";
		cSimilar.Size = new Size(160, 26);
		cSimilar.TabIndex = 26;
		// 
		// common_CreatedBy
		// 
		common_CreatedBy.Font = new Font("Microsoft Sans Serif", 9F);
		common_CreatedBy.Location = new Point(380, 120);
		common_CreatedBy.Name = "common_CreatedBy";
		common_CreatedBy.ReadOnly = true;
		common_CreatedBy.Size = new Size(120, 24);
		common_CreatedBy.TabIndex = 23;
		// 
		// common_CreationDate
		// 
		common_CreationDate.Font = new Font("Microsoft Sans Serif", 9F);
		common_CreationDate.Location = new Point(190, 120);
		common_CreationDate.Name = "common_CreationDate";
		common_CreationDate.ReadOnly = true;
		common_CreationDate.Size = new Size(170, 24);
		common_CreationDate.TabIndex = 22;
		// 
		// common_Name
		// 
		common_Name.Font = new Font("Microsoft Sans Serif", 9F);
		common_Name.Location = new Point(10, 120);
		common_Name.Name = "common_Name";
		common_Name.Size = new Size(159, 24);
		common_Name.TabIndex = 21;
		// 
		// label6_common
		// 
		label6_common.AutoSize = true;
		label6_common.Font = new Font("Microsoft Sans Serif", 9F);
		label6_common.Location = new Point(380, 70);
		label6_common.Name = "label6_common";
		label6_common.Size = new Size(79, 18);
		label6_common.TabIndex = 20;
		label6_common.Text = "Created by";
		// 
		// label4_common
		// 
		label4_common.AutoSize = true;
		label4_common.Font = new Font("Microsoft Sans Serif", 9F);
		label4_common.Location = new Point(190, 100);
		label4_common.Name = "label4_common";
		label4_common.Size = new Size(96, 18);
		label4_common.TabIndex = 19;
		label4_common.Text = "Creation date";
		// 
		// label3_common
		// 
		label3_common.AutoSize = true;
		label3_common.Font = new Font("Microsoft Sans Serif", 9F);
		label3_common.Location = new Point(11, 100);
		label3_common.Name = "label3_common";
		label3_common.Size = new Size(48, 18);
		label3_common.TabIndex = 18;
		label3_common.Text = "Name";
		// 
		// bConsult
		// 
		bConsult.Font = new Font("Microsoft Sans Serif", 9F);
		bConsult.ImageKey = "a2im_core_consult.png";
		bConsult.ImageList = imageList1;
		bConsult.Location = new Point(340, 10);
		bConsult.Name = "bConsult";
		bConsult.Size = new Size(160, 26);
		bConsult.TabIndex = 4;
		bConsult.Text = "Consult";
		bConsult.TextAlign = ContentAlignment.MiddleRight;
		bConsult.TextImageRelation = TextImageRelation.ImageBeforeText;
		toolTip1.SetToolTip(bConsult, "Consult an existing Element (without modifying it)");
		bConsult.UseVisualStyleBackColor = true;
		bConsult.Click += new EventHandler(bConsult_Click);
		// 
		// bCreate
		// 
		bCreate.Font = new Font("Microsoft Sans Serif", 9F);
		bCreate.ImageKey = "a2im_core_create.png";
		bCreate.ImageList = imageList1;
		bCreate.Location = new Point(10, 40);
		bCreate.Name = "bCreate";
		bCreate.Size = new Size(101, 26);
		bCreate.TabIndex = 1;
		bCreate.Text = "Create";
		bCreate.TextAlign = ContentAlignment.MiddleRight;
		bCreate.TextImageRelation = TextImageRelation.ImageBeforeText;
		toolTip1.SetToolTip(bCreate, "Create a new Element from the form");
		bCreate.UseVisualStyleBackColor = true;
		bCreate.Click += new EventHandler(bCreate_Click);
		// 
		// bDelete
		// 
		bDelete.Enabled = false;
		bDelete.Font = new Font("Microsoft Sans Serif", 9F);
		bDelete.ImageKey = "a2im_core_delete.png";
		bDelete.ImageList = imageList1;
		bDelete.Location = new Point(240, 40);
		bDelete.Name = "bDelete";
		bDelete.Size = new Size(90, 26);
		bDelete.TabIndex = 5;
		bDelete.Text = "Delete";
		bDelete.TextAlign = ContentAlignment.MiddleRight;
		bDelete.TextImageRelation = TextImageRelation.ImageBeforeText;
		toolTip1.SetToolTip(bDelete, "Delete the currently edited Element (will no longer be available)");
		bDelete.UseVisualStyleBackColor = true;
		bDelete.Click += new EventHandler(bDelete_Click);
		// 
		// bEdit
		// 
		bEdit.Font = new Font("Microsoft Sans Serif", 9F);
		bEdit.ImageKey = "a2im_core_edit.png";
		bEdit.ImageList = imageList1;
		bEdit.Location = new Point(240, 10);
		bEdit.Name = "bEdit";
		bEdit.Size = new Size(90, 26);
		bEdit.TabIndex = 3;
		bEdit.Text = "Edit";
		bEdit.TextAlign = ContentAlignment.MiddleRight;
		bEdit.TextImageRelation = TextImageRelation.ImageBeforeText;
		toolTip1.SetToolTip(bEdit, "Edit an existing Element");
		bEdit.UseVisualStyleBackColor = true;
		bEdit.Click += new EventHandler(bEdit_Click);
		// 
		// bClear
		// 
		bClear.Font = new Font("Microsoft Sans Serif", 9F);
		bClear.ImageKey = "a2im_core_clear.png";
		bClear.ImageList = imageList1;
		bClear.Location = new Point(340, 40);
		bClear.Name = "bClear";
		bClear.Size = new Size(159, 26);
		bClear.TabIndex = 7;
		bClear.Text = "Clear form";
		bClear.TextAlign = ContentAlignment.MiddleRight;
		bClear.TextImageRelation = TextImageRelation.ImageBeforeText;
		toolTip1.SetToolTip(bClear, "Clear the form (and close current Element)");
		bClear.UseVisualStyleBackColor = true;
		bClear.Click += new EventHandler(bClear_Click);
		// 
		// label5
		// 
		label5.AutoSize = true;
		label5.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold);
		label5.Location = new Point(11, 11);
		label5.Name = "label5";
		label5.Size = new Size(131, 18);
		label5.TabIndex = 11;
		label5.Text = "Select operation";
		// 
		// switchPanel
		// 
		switchPanel.Dock = DockStyle.Right;
		switchPanel.Location = new Point(513, 6);
		switchPanel.Name = "switchPanel";
		switchPanel.Size = new Size(317, 172);
		switchPanel.TabIndex = 24;
		// 
		// panel1
		// 
		panel1.BackColor = Color.Black;
		panel1.Dock = DockStyle.Bottom;
		panel1.Location = new Point(6, 178);
		panel1.Name = "panel1";
		panel1.Size = new Size(824, 8);
		panel1.TabIndex = 25;
		// 
		// toolStrip1
		// 
		toolStrip1.Font = new Font("Microsoft Sans Serif", 4.2F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
		toolStrip1.ImageScalingSize = new Size(24, 24);
		toolStrip1.Items.AddRange(new ToolStripItem[] {
			toolStripButton2,
			toolStripButton6,
			toolStripButton9,
			toolStripButton8,
			toolStripButton7,
			toolStripButton10,
			toolStripButton1,
			toolStripButton5,
			toolStripSeparator1,
			toolStripButton3,
			toolStripButton4});
		toolStrip1.Location = new Point(0, 0);
		toolStrip1.Name = "toolStrip1";
		toolStrip1.RightToLeft = RightToLeft.Yes;
		toolStrip1.Size = new Size(836, 38);
		toolStrip1.TabIndex = 7;
		toolStrip1.Text = "toolStrip1";
		// 
		// toolStripButton2
		// 
		toolStripButton2.Image = ((Image)(resources.GetObject("toolStripButton2.Image")));
		toolStripButton2.ImageTransparentColor = Color.Magenta;
		toolStripButton2.Name = "toolStripButton2";
		toolStripButton2.Size = new Size(45, 35);
		toolStripButton2.Text = "Attachment";
		toolStripButton2.TextImageRelation = TextImageRelation.ImageAboveText;
		toolStripButton2.Click += new EventHandler(activateAttachment_Click);
		// 
		// toolStripButton6
		// 
		toolStripButton6.Image = ((Image)(resources.GetObject("toolStripButton6.Image")));
		toolStripButton6.ImageTransparentColor = Color.Magenta;
		toolStripButton6.Name = "toolStripButton6";
		toolStripButton6.Size = new Size(28, 35);
		toolStripButton6.Text = "Notes";
		toolStripButton6.TextImageRelation = TextImageRelation.ImageAboveText;
		toolStripButton6.Click += new EventHandler(activateNotes_Click);
		// 
		// toolStripButton9
		// 
		toolStripButton9.Image = ((Image)(resources.GetObject("toolStripButton9.Image")));
		toolStripButton9.ImageTransparentColor = Color.Magenta;
		toolStripButton9.Name = "toolStripButton9";
		toolStripButton9.Size = new Size(28, 35);
		toolStripButton9.Text = "Roles";
		toolStripButton9.TextImageRelation = TextImageRelation.ImageAboveText;
		toolStripButton9.Click += new EventHandler(activateRoles_Click);
		// 
		// toolStripButton8
		// 
		toolStripButton8.Image = ((Image)(resources.GetObject("toolStripButton8.Image")));
		toolStripButton8.ImageTransparentColor = Color.Magenta;
		toolStripButton8.Name = "toolStripButton8";
		toolStripButton8.Size = new Size(28, 35);
		toolStripButton8.Text = "Units";
		toolStripButton8.TextImageRelation = TextImageRelation.ImageAboveText;
		toolStripButton8.Click += new EventHandler(activateUnits_Click);
		// 
		// toolStripButton7
		// 
		toolStripButton7.Image = ((Image)(resources.GetObject("toolStripButton7.Image")));
		toolStripButton7.ImageTransparentColor = Color.Magenta;
		toolStripButton7.Name = "toolStripButton7";
		toolStripButton7.Size = new Size(43, 35);
		toolStripButton7.Text = "Categories";
		toolStripButton7.TextImageRelation = TextImageRelation.ImageAboveText;
		toolStripButton7.Click += new EventHandler(activateCategories_Click);
		// 
		// toolStripButton10
		// 
		toolStripButton10.Image = ((Image)(resources.GetObject("toolStripButton10.Image")));
		toolStripButton10.ImageTransparentColor = Color.Magenta;
		toolStripButton10.Name = "toolStripButton10";
		toolStripButton10.Size = new Size(29, 35);
		toolStripButton10.Text = "Status";
		toolStripButton10.TextImageRelation = TextImageRelation.ImageAboveText;
		toolStripButton10.Click += new EventHandler(activateStatus_Click);
		// 
		// toolStripButton1
		// 
		toolStripButton1.Image = ((Image)(resources.GetObject("toolStripButton1.Image")));
		toolStripButton1.ImageTransparentColor = Color.Magenta;
		toolStripButton1.Name = "toolStripButton1";
		toolStripButton1.Size = new Size(31, 35);
		toolStripButton1.Text = "History";
		toolStripButton1.TextImageRelation = TextImageRelation.ImageAboveText;
		toolStripButton1.Click += new EventHandler(activateHistory_Click);
		// 
		// toolStripButton5
		// 
		toolStripButton5.Image = ((Image)(resources.GetObject("toolStripButton5.Image")));
		toolStripButton5.ImageTransparentColor = Color.Magenta;
		toolStripButton5.Name = "toolStripButton5";
		toolStripButton5.Size = new Size(29, 35);
		toolStripButton5.Text = "Report";
		toolStripButton5.TextImageRelation = TextImageRelation.ImageAboveText;
		toolStripButton5.Click += new EventHandler(activateReport_Click);
		// 
		// toolStripSeparator1
		// 
		toolStripSeparator1.Name = "toolStripSeparator1";
		toolStripSeparator1.Size = new Size(6, 38);
		// 
		// toolStripButton3
		// 
		toolStripButton3.Image = ((Image)(resources.GetObject("toolStripButton3.Image")));
		toolStripButton3.ImageTransparentColor = Color.Magenta;
		toolStripButton3.Name = "toolStripButton3";
		toolStripButton3.Size = new Size(33, 35);
		toolStripButton3.Text = "Custom";
		toolStripButton3.TextImageRelation = TextImageRelation.ImageAboveText;
		toolStripButton3.Click += new EventHandler(activateCustom_Click);
		// 
		// toolStripButton4
		// 
		toolStripButton4.Image = ((Image)(resources.GetObject("toolStripButton4.Image")));
		toolStripButton4.ImageTransparentColor = Color.Magenta;
		toolStripButton4.Name = "toolStripButton4";
		toolStripButton4.Size = new Size(33, 35);
		toolStripButton4.Text = "Generic";
		toolStripButton4.TextImageRelation = TextImageRelation.ImageAboveText;
		toolStripButton4.Click += new EventHandler(activateGeneric_Click);
		// 
		// historyPanel
		// 
		historyPanel.BorderStyle = BorderStyle.FixedSingle;
		historyPanel.Controls.Add(deleteHistories);
		historyPanel.Controls.Add(label1);
		historyPanel.Controls.Add(transactionList);
		historyPanel.Controls.Add(historyList);
		historyPanel.Controls.Add(label2);
		historyPanel.Location = new Point(10, 10);
		historyPanel.Name = "historyPanel";
		historyPanel.Size = new Size(320, 110);
		historyPanel.TabIndex = 17;
		// 
		// deleteHistories
		// 
		deleteHistories.Font = new Font("Microsoft Sans Serif", 9F);
		deleteHistories.ImageKey = "a2im_core_delete.png";
		deleteHistories.ImageList = imageList1;
		deleteHistories.Location = new Point(10, 80);
		deleteHistories.Name = "deleteHistories";
		deleteHistories.Size = new Size(300, 26);
		deleteHistories.TabIndex = 16;
		deleteHistories.Text = "Delete histories...";
		deleteHistories.TextAlign = ContentAlignment.MiddleRight;
		deleteHistories.TextImageRelation = TextImageRelation.ImageBeforeText;
		deleteHistories.UseVisualStyleBackColor = true;
		deleteHistories.Click += new EventHandler(deleteHistories_Click);
		// 
		// label1
		// 
		label1.Font = new Font("Microsoft Sans Serif", 9F);
		label1.Location = new Point(0, 11);
		label1.Name = "label1";
		label1.RightToLeft = RightToLeft.No;
		label1.Size = new Size(96, 20);
		label1.TabIndex = 12;
		label1.Text = "History";
		label1.TextAlign = ContentAlignment.TopRight;
		// 
		// transactionList
		// 
		transactionList.Font = new Font("Microsoft Sans Serif", 9F);
		transactionList.FormattingEnabled = true;
		transactionList.Location = new Point(135, 45);
		transactionList.Name = "transactionList";
		transactionList.Size = new Size(175, 26);
		transactionList.TabIndex = 15;
		// 
		// historyList
		// 
		historyList.Font = new Font("Microsoft Sans Serif", 9F);
		historyList.FormattingEnabled = true;
		historyList.Location = new Point(101, 11);
		historyList.Name = "historyList";
		historyList.Size = new Size(209, 26);
		historyList.TabIndex = 13;
		// 
		// label2
		// 
		label2.Font = new Font("Microsoft Sans Serif", 9F);
		label2.Location = new Point(0, 45);
		label2.Name = "label2";
		label2.Size = new Size(130, 20);
		label2.TabIndex = 14;
		label2.Text = "Transaction";
		label2.TextAlign = ContentAlignment.TopRight;
		// 
		// toolTip1
		// 
		toolTip1.IsBalloon = true;
		// 
		// genericEntryPanel
		// 
		genericEntryPanel.Controls.Add(statusPanel);
		genericEntryPanel.Controls.Add(rolesPanel);
		genericEntryPanel.Controls.Add(unitsPanel);
		genericEntryPanel.Controls.Add(categoriesPanel);
		genericEntryPanel.Controls.Add(notesPanel);
		genericEntryPanel.Controls.Add(reportPanel);
		genericEntryPanel.Controls.Add(attachmentPanel);
		genericEntryPanel.Controls.Add(historyPanel);
		genericEntryPanel.Dock = DockStyle.Top;
		genericEntryPanel.Location = new Point(0, 0);
		genericEntryPanel.Name = "genericEntryPanel";
		genericEntryPanel.Padding = new Padding(11, 0, 11, 11);
		genericEntryPanel.Size = new Size(836, 449);
		genericEntryPanel.TabIndex = 4;
		// 
		// statusPanel
		// 
		statusPanel.BorderStyle = BorderStyle.FixedSingle;
		statusPanel.Controls.Add(common_Status);
		statusPanel.Controls.Add(label10);
		statusPanel.Controls.Add(possibleStatus);
		statusPanel.Controls.Add(label11);
		statusPanel.Location = new Point(21, 151);
		statusPanel.Name = "statusPanel";
		statusPanel.Size = new Size(320, 100);
		statusPanel.TabIndex = 25;
		// 
		// common_Status
		// 
		common_Status.Location = new Point(130, 10);
		common_Status.Name = "common_Status";
		common_Status.Size = new Size(180, 24);
		common_Status.TabIndex = 15;
		common_Status.TextChanged += new EventHandler(common_Status_TextChanged);
		// 
		// label10
		// 
		label10.AutoSize = true;
		label10.Font = new Font("Microsoft Sans Serif", 9F);
		label10.Location = new Point(10, 44);
		label10.Name = "label10";
		label10.RightToLeft = RightToLeft.No;
		label10.Size = new Size(76, 18);
		label10.TabIndex = 12;
		label10.Text = "Change to";
		// 
		// possibleStatus
		// 
		possibleStatus.Font = new Font("Microsoft Sans Serif", 9F);
		possibleStatus.FormattingEnabled = true;
		possibleStatus.Location = new Point(100, 45);
		possibleStatus.Name = "possibleStatus";
		possibleStatus.Size = new Size(210, 26);
		possibleStatus.TabIndex = 13;
		possibleStatus.SelectedIndexChanged += new EventHandler(possibleStatus_SelectedIndexChanged);
		// 
		// label11
		// 
		label11.AutoSize = true;
		label11.Font = new Font("Microsoft Sans Serif", 9F);
		label11.Location = new Point(10, 9);
		label11.Name = "label11";
		label11.Size = new Size(101, 18);
		label11.TabIndex = 14;
		label11.Text = "Current status";
		// 
		// rolesPanel
		// 
		rolesPanel.Controls.Add(panel6);
		rolesPanel.Location = new Point(40, 270);
		rolesPanel.Name = "rolesPanel";
		rolesPanel.Padding = new Padding(0, 0, 0, 10);
		rolesPanel.Size = new Size(230, 130);
		rolesPanel.TabIndex = 24;
		// 
		// panel6
		// 
		panel6.BorderStyle = BorderStyle.FixedSingle;
		panel6.Controls.Add(roleList);
		panel6.Controls.Add(rolesSelector);
		panel6.Controls.Add(label9);
		panel6.Dock = DockStyle.Fill;
		panel6.Location = new Point(0, 0);
		panel6.Name = "panel6";
		panel6.Padding = new Padding(10);
		panel6.Size = new Size(230, 120);
		panel6.TabIndex = 2;
		// 
		// roleList
		// 
		roleList.Dock = DockStyle.Fill;
		roleList.Location = new Point(10, 54);
		roleList.Multiline = true;
		roleList.Name = "roleList";
		roleList.ReadOnly = true;
		roleList.Size = new Size(208, 54);
		roleList.TabIndex = 3;
		// 
		// rolesSelector
		// 
		rolesSelector.Dock = DockStyle.Top;
		rolesSelector.DropDownStyle = ComboBoxStyle.DropDownList;
		rolesSelector.FormattingEnabled = true;
		rolesSelector.Location = new Point(10, 28);
		rolesSelector.Name = "rolesSelector";
		rolesSelector.Size = new Size(208, 26);
		rolesSelector.TabIndex = 2;
		rolesSelector.SelectedIndexChanged += new EventHandler(rolesSelector_SelectedIndexChanged);
		// 
		// label9
		// 
		label9.AutoSize = true;
		label9.Dock = DockStyle.Top;
		label9.Location = new Point(10, 10);
		label9.Name = "label9";
		label9.Size = new Size(177, 18);
		label9.TabIndex = 1;
		label9.Text = "Select role to add/remove";
		// 
		// unitsPanel
		// 
		unitsPanel.BorderStyle = BorderStyle.FixedSingle;
		unitsPanel.Controls.Add(label7);
		unitsPanel.Controls.Add(convertUnitsList);
		unitsPanel.Controls.Add(formatUnitsList);
		unitsPanel.Controls.Add(label8);
		unitsPanel.Location = new Point(390, 320);
		unitsPanel.Name = "unitsPanel";
		unitsPanel.Size = new Size(320, 100);
		unitsPanel.TabIndex = 23;
		// 
		// label7
		// 
		label7.AutoSize = true;
		label7.Font = new Font("Microsoft Sans Serif", 9F);
		label7.Location = new Point(10, 44);
		label7.Name = "label7";
		label7.RightToLeft = RightToLeft.No;
		label7.Size = new Size(73, 18);
		label7.TabIndex = 12;
		label7.Text = "Format to";
		// 
		// convertUnitsList
		// 
		convertUnitsList.Font = new Font("Microsoft Sans Serif", 9F);
		convertUnitsList.FormattingEnabled = true;
		convertUnitsList.Location = new Point(100, 10);
		convertUnitsList.Name = "convertUnitsList";
		convertUnitsList.Size = new Size(180, 26);
		convertUnitsList.TabIndex = 15;
		convertUnitsList.SelectedIndexChanged += new EventHandler(convertUnitsList_SelectedIndexChanged);
		// 
		// formatUnitsList
		// 
		formatUnitsList.Font = new Font("Microsoft Sans Serif", 9F);
		formatUnitsList.FormattingEnabled = true;
		formatUnitsList.Location = new Point(100, 45);
		formatUnitsList.Name = "formatUnitsList";
		formatUnitsList.Size = new Size(180, 26);
		formatUnitsList.TabIndex = 13;
		formatUnitsList.SelectedIndexChanged += new EventHandler(formatUnitsList_SelectedIndexChanged);
		// 
		// label8
		// 
		label8.AutoSize = true;
		label8.Font = new Font("Microsoft Sans Serif", 9F);
		label8.Location = new Point(10, 9);
		label8.Name = "label8";
		label8.Size = new Size(77, 18);
		label8.TabIndex = 14;
		label8.Text = "Convert to";
		// 
		// categoriesPanel
		// 
		categoriesPanel.Controls.Add(panel5);
		categoriesPanel.Location = new Point(370, 180);
		categoriesPanel.Name = "categoriesPanel";
		categoriesPanel.Padding = new Padding(0, 0, 0, 10);
		categoriesPanel.Size = new Size(230, 130);
		categoriesPanel.TabIndex = 22;
		// 
		// panel5
		// 
		panel5.BorderStyle = BorderStyle.FixedSingle;
		panel5.Controls.Add(common_Categories);
		panel5.Controls.Add(categoriesSelector);
		panel5.Controls.Add(label6);
		panel5.Dock = DockStyle.Fill;
		panel5.Location = new Point(0, 0);
		panel5.Name = "panel5";
		panel5.Padding = new Padding(10);
		panel5.Size = new Size(230, 120);
		panel5.TabIndex = 2;
		// 
		// common_Categories
		// 
		common_Categories.Dock = DockStyle.Fill;
		common_Categories.Location = new Point(10, 54);
		common_Categories.Multiline = true;
		common_Categories.Name = "common_Categories";
		common_Categories.ReadOnly = true;
		common_Categories.Size = new Size(208, 54);
		common_Categories.TabIndex = 3;
		// 
		// categoriesSelector
		// 
		categoriesSelector.Dock = DockStyle.Top;
		categoriesSelector.DropDownStyle = ComboBoxStyle.DropDownList;
		categoriesSelector.FormattingEnabled = true;
		categoriesSelector.Location = new Point(10, 28);
		categoriesSelector.Name = "categoriesSelector";
		categoriesSelector.Size = new Size(208, 26);
		categoriesSelector.TabIndex = 2;
		categoriesSelector.SelectedIndexChanged += new EventHandler(categoriesSelector_SelectedIndexChanged);
		// 
		// label6
		// 
		label6.AutoSize = true;
		label6.Dock = DockStyle.Top;
		label6.Location = new Point(10, 10);
		label6.Name = "label6";
		label6.Size = new Size(209, 18);
		label6.TabIndex = 1;
		label6.Text = "Select category to add/remove";
		// 
		// notesPanel
		// 
		notesPanel.Controls.Add(panel3);
		notesPanel.Location = new Point(670, 180);
		notesPanel.Name = "notesPanel";
		notesPanel.Padding = new Padding(0, 0, 0, 10);
		notesPanel.Size = new Size(140, 100);
		notesPanel.TabIndex = 21;
		// 
		// panel3
		// 
		panel3.BorderStyle = BorderStyle.FixedSingle;
		panel3.Controls.Add(common_Notes);
		panel3.Controls.Add(label4);
		panel3.Dock = DockStyle.Fill;
		panel3.Location = new Point(0, 0);
		panel3.Name = "panel3";
		panel3.Padding = new Padding(10);
		panel3.Size = new Size(140, 90);
		panel3.TabIndex = 2;
		// 
		// common_Notes
		// 
		common_Notes.Dock = DockStyle.Fill;
		common_Notes.Location = new Point(10, 28);
		common_Notes.Multiline = true;
		common_Notes.Name = "common_Notes";
		common_Notes.Size = new Size(118, 50);
		common_Notes.TabIndex = 0;
		// 
		// label4
		// 
		label4.AutoSize = true;
		label4.Dock = DockStyle.Top;
		label4.Location = new Point(10, 10);
		label4.Name = "label4";
		label4.Size = new Size(84, 18);
		label4.TabIndex = 1;
		label4.Text = "Enter notes";
		// 
		// reportPanel
		// 
		reportPanel.BorderStyle = BorderStyle.FixedSingle;
		reportPanel.Controls.Add(excelReports);
		reportPanel.Controls.Add(wordReports);
		reportPanel.Controls.Add(button1);
		reportPanel.Controls.Add(reportWord);
		reportPanel.Location = new Point(700, 20);
		reportPanel.Name = "reportPanel";
		reportPanel.Size = new Size(321, 140);
		reportPanel.TabIndex = 20;
		// 
		// excelReports
		// 
		excelReports.DropDownStyle = ComboBoxStyle.DropDownList;
		excelReports.FormattingEnabled = true;
		excelReports.Location = new Point(140, 40);
		excelReports.Name = "excelReports";
		excelReports.Size = new Size(170, 26);
		excelReports.TabIndex = 3;
		// 
		// wordReports
		// 
		wordReports.DropDownStyle = ComboBoxStyle.DropDownList;
		wordReports.FormattingEnabled = true;
		wordReports.Location = new Point(140, 10);
		wordReports.Name = "wordReports";
		wordReports.Size = new Size(170, 26);
		wordReports.TabIndex = 2;
		// 
		// button1
		// 
		button1.ImageKey = "a2im_core_excel.png";
		button1.ImageList = imageList1;
		button1.Location = new Point(10, 40);
		button1.Name = "button1";
		button1.Size = new Size(120, 26);
		button1.TabIndex = 1;
		button1.Text = "MS Excel";
		button1.TextAlign = ContentAlignment.MiddleRight;
		button1.TextImageRelation = TextImageRelation.ImageBeforeText;
		button1.UseVisualStyleBackColor = true;
		button1.Click += new EventHandler(reportExcel_Click);
		// 
		// reportWord
		// 
		reportWord.ImageKey = "a2im_core_word.png";
		reportWord.ImageList = imageList1;
		reportWord.Location = new Point(10, 10);
		reportWord.Name = "reportWord";
		reportWord.Size = new Size(120, 26);
		reportWord.TabIndex = 0;
		reportWord.Text = "MS Word";
		reportWord.TextAlign = ContentAlignment.MiddleRight;
		reportWord.TextImageRelation = TextImageRelation.ImageBeforeText;
		reportWord.UseVisualStyleBackColor = true;
		reportWord.Click += new EventHandler(reportWord_Click);
		// 
		// attachmentPanel
		// 
		attachmentPanel.BorderStyle = BorderStyle.FixedSingle;
		attachmentPanel.Controls.Add(attachmentGet);
		attachmentPanel.Controls.Add(attachmentDelete);
		attachmentPanel.Controls.Add(attachmentAdd);
		attachmentPanel.Controls.Add(attachmentList);
		attachmentPanel.Location = new Point(350, 9);
		attachmentPanel.Name = "attachmentPanel";
		attachmentPanel.Size = new Size(320, 141);
		attachmentPanel.TabIndex = 18;
		// 
		// attachmentGet
		// 
		attachmentGet.Location = new Point(110, 110);
		attachmentGet.Name = "attachmentGet";
		attachmentGet.Size = new Size(90, 26);
		attachmentGet.TabIndex = 3;
		attachmentGet.Text = "Get";
		attachmentGet.UseVisualStyleBackColor = true;
		attachmentGet.Click += new EventHandler(attachmentGet_Click);
		// 
		// attachmentDelete
		// 
		attachmentDelete.Location = new Point(210, 110);
		attachmentDelete.Name = "attachmentDelete";
		attachmentDelete.Size = new Size(100, 26);
		attachmentDelete.TabIndex = 2;
		attachmentDelete.Text = "Remove";
		attachmentDelete.UseVisualStyleBackColor = true;
		attachmentDelete.Click += new EventHandler(attachmentDelete_Click);
		// 
		// attachmentAdd
		// 
		attachmentAdd.Location = new Point(10, 110);
		attachmentAdd.Name = "attachmentAdd";
		attachmentAdd.Size = new Size(90, 26);
		attachmentAdd.TabIndex = 1;
		attachmentAdd.Text = "Add";
		attachmentAdd.UseVisualStyleBackColor = true;
		attachmentAdd.Click += new EventHandler(attachmentAdd_Click);
		// 
		// attachmentList
		// 
		attachmentList.FormattingEnabled = true;
		attachmentList.ItemHeight = 18;
		attachmentList.Location = new Point(10, 10);
		attachmentList.Name = "attachmentList";
		attachmentList.Size = new Size(300, 94);
		attachmentList.TabIndex = 0;
		// 
		// customEntryPanel
		// 
		customEntryPanel.Controls.Add(customEntries);
		customEntryPanel.Controls.Add(panel2);
		customEntryPanel.Dock = DockStyle.Fill;
		customEntryPanel.Location = new Point(0, 449);
		customEntryPanel.MinimumSize = new Size(0, 154);
		customEntryPanel.Name = "customEntryPanel";
		customEntryPanel.Padding = new Padding(11, 0, 11, 11);
		customEntryPanel.Size = new Size(836, 154);
		customEntryPanel.TabIndex = 19;
		// 
		// customEntries
		// 
		customEntries.AllowUserToAddRows = false;
		customEntries.AllowUserToDeleteRows = false;
		customEntries.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
		customEntries.Columns.AddRange(new DataGridViewColumn[] {
			EntryName,
			entryValue});
		customEntries.Dock = DockStyle.Fill;
		customEntries.Location = new Point(11, 40);
		customEntries.Name = "customEntries";
		customEntries.RowHeadersVisible = false;
		customEntries.RowTemplate.Height = 24;
		customEntries.Size = new Size(814, 103);
		customEntries.TabIndex = 11;
		// 
		// EntryName
		// 
		EntryName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
		EntryName.FillWeight = 50F;
		EntryName.HeaderText = "Entry name";
		EntryName.MinimumWidth = 160;
		EntryName.Name = "EntryName";
		EntryName.ReadOnly = true;
		EntryName.SortMode = DataGridViewColumnSortMode.NotSortable;
		// 
		// entryValue
		// 
		entryValue.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
		entryValue.HeaderText = "Entry value";
		entryValue.MinimumWidth = 160;
		entryValue.Name = "entryValue";
		// 
		// panel2
		// 
		panel2.Controls.Add(label3);
		panel2.Dock = DockStyle.Top;
		panel2.Location = new Point(11, 0);
		panel2.Name = "panel2";
		panel2.Size = new Size(814, 40);
		panel2.TabIndex = 12;
		// 
		// label3
		// 
		label3.AutoSize = true;
		label3.Location = new Point(0, 10);
		label3.Name = "label3";
		label3.Size = new Size(286, 18);
		label3.TabIndex = 0;
		label3.Text = "Table of all custom entries for this element";
		// 
		// customOrGenericPanel
		// 
		customOrGenericPanel.Controls.Add(customEntryPanel);
		customOrGenericPanel.Controls.Add(genericEntryPanel);
		customOrGenericPanel.Dock = DockStyle.Fill;
		customOrGenericPanel.Location = new Point(0, 192);
		customOrGenericPanel.Name = "customOrGenericPanel";
		customOrGenericPanel.Size = new Size(836, 603);
		customOrGenericPanel.TabIndex = 8;
		// 
		// rootPanel
		// 
		rootPanel.AutoScroll = true;
		rootPanel.Controls.Add(customOrGenericPanel);
		rootPanel.Controls.Add(CrudPanel);
		rootPanel.Dock = DockStyle.Fill;
		rootPanel.Location = new Point(0, 38);
		rootPanel.Margin = new Padding(0);
		rootPanel.Name = "rootPanel";
		rootPanel.Size = new Size(836, 795);
		rootPanel.TabIndex = 9;
		// 
		// CrudGUICtrl
		// 
		this.AutoScaleMode = AutoScaleMode.None;
		this.BackColor = Color.White;
		this.ClientSize = new Size(836, 833);
		this.Controls.Add(rootPanel);
		this.Controls.Add(toolStrip1);
		this.Font = new Font("Microsoft Sans Serif", 9F);
		this.Name = "CrudGUICtrl";
		this.Text = "CRUD GUI";
		CrudPanel.ResumeLayout(false);
		CrudPanel.PerformLayout();
		toolStrip1.ResumeLayout(false);
		toolStrip1.PerformLayout();
		historyPanel.ResumeLayout(false);
		genericEntryPanel.ResumeLayout(false);
		statusPanel.ResumeLayout(false);
		statusPanel.PerformLayout();
		rolesPanel.ResumeLayout(false);
		panel6.ResumeLayout(false);
		panel6.PerformLayout();
		unitsPanel.ResumeLayout(false);
		unitsPanel.PerformLayout();
		categoriesPanel.ResumeLayout(false);
		panel5.ResumeLayout(false);
		panel5.PerformLayout();
		notesPanel.ResumeLayout(false);
		panel3.ResumeLayout(false);
		panel3.PerformLayout();
		reportPanel.ResumeLayout(false);
		attachmentPanel.ResumeLayout(false);
		customEntryPanel.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(customEntries)).EndInit();
		panel2.ResumeLayout(false);
		panel2.PerformLayout();
		customOrGenericPanel.ResumeLayout(false);
		rootPanel.ResumeLayout(false);
		this.ResumeLayout(false);
		this.PerformLayout();
	}

	/// <summary>
	/// The steps run in order: designer build, detaching the tool panels, configuring them, showing
	/// the attachment panel, applying defaults, filling the unit lists, adding plugin roles and
	/// setting the table style.
	/// </summary>
	public CrudGUICtrl() {
		//
		// Required for Windows Form Designer support
		//
		InitializeComponent();
		// After these removals the tool panels have no parent, so each activate*_Click handler can
		// put exactly one of them into switchPanel.
		genericEntryPanel.Controls.Remove(historyPanel);
		genericEntryPanel.Controls.Remove(attachmentPanel);
		genericEntryPanel.Controls.Remove(notesPanel);
		genericEntryPanel.Controls.Remove(unitsPanel);
		genericEntryPanel.Controls.Remove(categoriesPanel);
		genericEntryPanel.Controls.Remove(rolesPanel);
		genericEntryPanel.Controls.Remove(reportPanel);
		genericEntryPanel.Controls.Remove(statusPanel);
		genericEntryPanel.Controls.Remove(customEntryPanel);

		// Each detached panel is passed on its own, because after the removals above it is no
		// longer under this form's control tree.
		Conf.ConfigureGUIA2IM(historyPanel);
		Conf.ConfigureGUIA2IM(attachmentPanel);
		Conf.ConfigureGUIA2IM(notesPanel);
		Conf.ConfigureGUIA2IM(unitsPanel);
		Conf.ConfigureGUIA2IM(categoriesPanel);
		Conf.ConfigureGUIA2IM(rolesPanel);
		Conf.ConfigureGUIA2IM(reportPanel);
		Conf.ConfigureGUIA2IM(statusPanel);
		Conf.ConfigureGUIA2IM(customEntryPanel);
		// Shows the attachment panel first in the switch area.
		activateAttachment_Click(null, null);
		// SetDefaults is virtual, so a subclass override runs here, before that subclass's own
		// constructor body has run.
		SetDefaults();
		// Unit items read "m/<symbol>" for money and "d/<symbol>" for distance. The unit-list
		// handlers split the item at '/' to recover the type and the unit. The distance symbols
		// are added only when moneySymbols is not null.
		if (Conf.moneySymbols != null) {
			for (int i = 0; i < Conf.moneySymbols.Length; i++) {
				formatUnitsList.Items.Add("m/" + Conf.moneySymbols[i]);
				convertUnitsList.Items.Add("m/" + Conf.moneySymbols[i]);
			}
			for (int i = 0; i < Conf.distanceSymbols.Length; i++) {
				formatUnitsList.Items.Add("d/" + Conf.distanceSymbols[i]);
				convertUnitsList.Items.Add("d/" + Conf.distanceSymbols[i]);
			}
		}
		//fill plugin combobox
		string[] plugins = HRTools.GetAllPlugins(1);
		// GetAllPlugins(1) and GetAllPlugins(2) are read as parallel arrays by index. LoadCtrl
		// uses the first to build the DLL file name and matches meta names against the second.
		// Only plugins whose first value starts with "crud_" and whose second value is not null
		// become roles.
		for (int i = 0; i < plugins.Length; i++) {
			if (!plugins[i].StartsWith("crud_"))
				continue;
			if (HRTools.GetAllPlugins(2)[i] == null)
				continue;
			rolesSelector.Items.Add(HRTools.GetAllPlugins(2)[i]);
		}
		// Rows auto-size and entryValue wraps its text, so multi-line custom values are shown in
		// full.
		customEntries.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
		DataGridViewCellStyle stylemultiline = new DataGridViewCellStyle();
		stylemultiline.WrapMode = DataGridViewTriState.True;
		customEntries.Columns["entryValue"].DefaultCellStyle = stylemultiline;  //multiline value field
	}

	/// <summary>
	/// For subclasses to call after their own control setup, so that configuration covers the whole
	/// form, including the controls they added.
	/// </summary>
	protected void FinishedInitializeComponent() {
		Conf.ConfigureGUIA2IM(this);
	}

	/// <summary>
	/// Set by SetCRUDMode. bCreate_Click reads it to decide whether Create closes the dialog,
	/// filters, or creates an element.
	/// </summary>
	private string mode = "";


	/// <summary>
	/// The flag stops checkBox1_CheckedChanged from reacting while the checkbox is set in code, so
	/// no warning is shown and no recursion happens. Subclass overrides can apply the mode.
	/// </summary>
	public virtual void SetManagedMode(bool b) {
		disableSetManagedModeCallback = true;
		managedModeCB.Checked = b;
		disableSetManagedModeCallback = false;
	}

	/// <summary>
	/// The caution message is shown only when the user unchecks the box, and the new state is then
	/// passed through SetManagedMode.
	/// </summary>
	private void checkBox1_CheckedChanged(object sender, EventArgs e) {
		if (disableSetManagedModeCallback)
			return;
		if (!managedModeCB.Checked) {
			HRLogger.GUIInfo("CAUTION: By disabling managed mode you will be able to modify otherwise locked data.\nThis is to be used with care.", "Caution");
		}
		SetManagedMode(managedModeCB.Checked);
	}

	/// <summary>
	/// Sets the meta to edit and shows the custom entry table. The table is filled from a fresh
	/// instance of the meta if it was never filled before.
	/// </summary>
	public void UseForGenericEdit(string metaName) {
		metaElementName = metaName;
		activateCustom_Click(null, null);
	}

	public static string GetMetaElementName(CrudGUICtrl cr) {
		return cr.metaElementName;
	}

	/// <summary>
	/// Writes each category followed by ';', so {"A","B"} gives "A;B;" and an empty array gives "".
	/// </summary>
	public void SetCategories(string[] categories) {
		common_Categories.Text = "";
		for (int cat = 0; cat < categories.Length; cat++) {
			common_Categories.Text += categories[cat] + ";";
		}
	}


	/// <summary>
	/// Loads only the entry values into the form, without histories or attachments. The UI is
	/// recorded after loading, so a later BOSave overwrites this element.
	/// </summary>
	public void BOLoad(string elemUI) {
		HRElementImpl elem = new HRElementImpl(HRTools.GetHRElemFactoryWS().GetElementUI(elemUI));
		ElemLoad(elem);
		editedElemNameUI= elemUI;
	}

	/// <summary>
	/// Runs the normal update path, which also clears the form after a successful save.
	/// </summary>
	public void BOSave() {
		bUpdate_Click(null, null);
	}


	/// <summary>
	/// Resets every mapped control to the defaults of a fresh metaElementName instance.
	/// </summary>
	protected void FinishInit() {
		bClear_Click(null, null);
	}


	/// <summary>
	/// The branches are independent string matches, and a value matching none only stores the mode.
	/// The branches only set the button states they name; other buttons keep their earlier state.
	/// For example, "Filter" relabels Create as "Filter" and preselects intuitive filtering (index
	/// 1).
	/// </summary>
	public void  SetCRUDMode(string m) {
		mode = m;
		if (mode == "CreateOne") {
			bEdit.Enabled = false;
			bCreate.Text = "Create";
			bConsult.Text = "Import";
		}
		if (mode == "CreateMulty") {
			bEdit.Enabled = false;
			bUpdate.Enabled = false;
			bCreate.Text = "Create";
			bConsult.Text = "Import";
		}
		if (mode == "Filter") {
			bCreate.Text = "Filter";
			bConsult.Enabled = false;
			bUpdate.Enabled = false;
			bDelete.Enabled = false;
			bClear.Enabled = false;
			bEdit.Enabled = false;
			deleteHistories.Enabled = false;
			attachmentAdd.Enabled = false;
			attachmentGet.Enabled = true;
			attachmentDelete.Enabled = false;
			historyList.Items.Clear();
			historyList.Text = "";
			transactionList.Items.Clear();
			transactionList.Text="";
			cSimilar.SelectedIndex = 1;
			editedElemNameUI = null;
		}
		if (mode == "PureConsult") {
			bCreate.Text = "Exit";
			bConsult.Enabled = false;
			bUpdate.Enabled = false;
			bDelete.Enabled = false;
			bClear.Enabled = false;
			bEdit.Enabled = false;
			deleteHistories.Enabled = false;
			attachmentAdd.Enabled = false;
			attachmentGet.Enabled = true;
			attachmentDelete.Enabled = false;
			historyList.Items.Clear();
			historyList.Text = "";
			transactionList.Items.Clear();
			transactionList.Text="";
			cSimilar.SelectedIndex = 0;
			editedElemNameUI = null;
		}
		if (mode == "ConsultMulty") {
			bCreate.Enabled = false;
			bConsult.Enabled = true;
			bUpdate.Enabled = false;
			bDelete.Enabled = false;
			bClear.Enabled = true;
			bEdit.Enabled = false;
			deleteHistories.Enabled = false;
			attachmentAdd.Enabled = false;
			attachmentGet.Enabled = true;
			attachmentDelete.Enabled = false;
			historyList.Items.Clear();
			historyList.Text = "";
			transactionList.Items.Clear();
			transactionList.Text="";
			cSimilar.SelectedIndex = 0;
			editedElemNameUI = null;
		}
		if (mode == "UpdateOnly") {
			bCreate.Enabled = false;
			bConsult.Enabled = false;
			bUpdate.Enabled = true;
			bDelete.Enabled = false;
			bClear.Enabled = false;
			bEdit.Enabled = true;
			deleteHistories.Enabled = false;
			attachmentAdd.Enabled = true;
			attachmentGet.Enabled = true;
			attachmentDelete.Enabled = true;
			historyList.Items.Clear();
			historyList.Text = "";
			transactionList.Items.Clear();
			transactionList.Text="";
			cSimilar.SelectedIndex = 1;
			editedElemNameUI = null;
		}
	}

	/// <summary>
	/// editedElemNameUI is set before loading starts. Only the load, history and attachment steps
	/// sit inside the try, so an HRException thrown while fetching the element is not caught here.
	/// </summary>
	public bool DisplayElement(string s) {
		editedElemNameUI= s;
		HRElementImpl elem = new HRElementImpl(HRTools.GetHRElemFactoryWS().GetElementUI(editedElemNameUI));
		try {
			ElemLoad(elem);
			FillHistories(elem);
			FillAttachments(elem);
		} catch (HRException ex) {
			HRLogger.GUIInfo("Error while getting value." + ex.Message, "Unexpected error");
			return false;
		}
		return true;
	}

	/// <summary>
	/// Builds a fresh instance of metaElementName for the current user and corp from the registry
	/// and fills it from the form, without storing it. On rejected input it shows the error and
	/// returns null. An error about missing units also switches to the units panel.
	/// </summary>
	private HRElementImpl GetCurrent() {
		HRElementImpl elem = new HRElementImpl(HRTools.GetHRElemFactoryWS().Instantiate(metaElementName,
			(string)HRAppCtrl.registry["core/userName"], (string)HRAppCtrl.registry["core/corpName"]));
		try {
			ElemSave(elem);
		} catch (HRException ex) {
			if (ex.Message.EndsWith("Use Units area to assign units.")) {
				HRLogger.GUIInfo(ex.Message + "\nClose this dialog and the units area will be activated (top right)", "Input error");
				activateUnits_Click(null, null);
				return null;
			}
			HRLogger.GUIInfo("Error while setting value for GetCurrent: " + ex.Message, "Input error");
			return null;
		}
		return elem;
	}

	/// <summary>
	/// Compares the other form's current values against this form's current values.
	/// </summary>
	public bool IsIdenticalTo(CrudGUICtrl elem) {
		return IsIdenticalTo(elem.GetCurrent());
	}

	/// <summary>
	/// Compares only name, status and entries under the current meta(s), so creation data and other
	/// roles do not count. A form with a rejected value is identical to nothing.
	/// </summary>
	public bool IsIdenticalTo(HRElementImpl elem) {
		HRElementImpl curElem = GetCurrent();
		if (curElem == null || elem == null)
			return false;
		// The loop runs over the entries of the given element and looks each path up in this
		// form's snapshot, so entries that exist only in this form are not compared.
		for (int i = 0; i < elem.GetNbEntries(); i++) {
			string entry = elem.GetEntryAt(i);
			if (entry.StartsWith("HRE/Common/Name") || entry.StartsWith("HRE/Common/Status")
				 || entry.StartsWith("HRE/" + metaElementName)) {
				string val = elem.GetEntryValueAt(i);
				string curVal = curElem.GetEntryValueAt(entry);
				if (curVal != val) {
					return false;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// When set, new elements are created and saved through this transaction instead of directly
	/// through the element factory.
	/// </summary>
	HRTransactionWS transaction;

	public void SetTransactionContext(HRTransactionWS t) {
		this.transaction = t;
	}

	/// <summary>
	/// Removing a newly built delegate works because delegate equality compares target and method,
	/// so the built-in handler is detached before the replacement is attached.
	/// </summary>
	public void ReplaceCreateCallBack(EventHandler ev) {
		bCreate.Click -= new EventHandler(bCreate_Click);
		bCreate.Click += ev;
	}

	public void ReplaceUpdateCallBack(EventHandler ev) {
		bUpdate.Click -= new EventHandler(bUpdate_Click);
		bUpdate.Click += ev;
	}

	/// <summary>
	/// PureConsult closes, and Filter stores the matches and closes. Any other mode drops the open
	/// element so that bUpdate_Click creates a new one.
	/// </summary>
	public void bCreate_Click(object sender, EventArgs e) {
		if (mode == "PureConsult") {
			HRClose();
			return;
		}
		if (mode == "Filter") {
			filteredElements = GetFilteredElements();
			HRClose();
			return;
		}
		editedElemNameUI = null;
		bUpdate_Click(null, null);
		// A rejected creation keeps the dialog open with the user's input.
		if (mode == "CreateOne" && lastElemNameUpdated != null)
			HRClose();
	}

	/// <summary>
	/// Reset to null at the start of every update and set only after a successful save. A caller,
	/// such as CreateOne mode, can read it to see whether the last update went through.
	/// </summary>
	public String lastElemNameUpdated = null;

	/// <summary>
	/// Checks the status, gets or creates the target element, copies the form into it with
	/// ElemSave, then saves it and clears the form. Any failure returns early and leaves the user's
	/// input in place.
	/// </summary>
	public void bUpdate_Click(object sender, EventArgs e) {
		lastElemNameUpdated = null;
		// For example, with possible statuses {"Closed"} a status of "Open" is rejected. When the
		// list is empty, any status passes.
		if ((possibleStatus.Items.Count > 0) && (!possibleStatus.Items.Contains(common_Status.Text))) {
			HRLogger.GUIInfo("Status "+ common_Status.Text +" isn't in the possible status list.\n" +
				"Please select a valid status ("+ possibleStatus.Items[0].ToString() + " for example)", "Input error");
			return;
		}
		// A null editedElemNameUI means a new element is needed, created through the transaction
		// if one is set, otherwise through the factory.
		String newElemNameUI = editedElemNameUI;
		if (newElemNameUI == null && transaction == null)
			newElemNameUI = HRTools.GetHRElemFactoryWS().CreateElement(metaElementName,
				(string)HRAppCtrl.registry["core/userName"], (string)HRAppCtrl.registry["core/corpName"], null);
		if (newElemNameUI == null && transaction != null)
			newElemNameUI = transaction.CreateElement(metaElementName, 
				(string)HRAppCtrl.registry["core/userName"], (string)HRAppCtrl.registry["core/corpName"]);
		HRElementImpl elem = new HRElementImpl(HRTools.GetHRElemFactoryWS().GetElementUI(newElemNameUI));
		// Replaces an edited element with a fresh instance of the current metaElementName that
		// carries the stored HRE values. The part of the file name from the first '_' onward is
		// kept, so "Person_7" with meta "Person" stays "Person_7". The stored element is deleted
		// and saved again under the same UI.
		if (editedElemNameUI != null) {
			HRElementImpl newElem = new HRElementImpl(HRTools.GetHRElemFactoryWS().Instantiate(metaElementName,
				(string)HRAppCtrl.registry["core/userName"], (string)HRAppCtrl.registry["core/corpName"]));
			newElem.CopyFieldToFieldUnder(elem, "HRE", true);
			//rename and save
			string ui = elem.GetXMLFileName().Substring(elem.GetXMLFileName().IndexOf('_'));
			newElem.SetXMLFileName(metaElementName + ui);
			HRTools.GetHRElemFactoryWS().DeleteElementUI(elem.GetUI());
			elem = newElem;
			HRTools.GetHRElemFactoryWS().SaveElementUI((string) HRAppCtrl.registry["core/userName"],
				newElemNameUI, elem.SerialiseHRElementImpl(), null);
		}
		// If ElemSave fails, an element created by this call is deleted. An edited element keeps
		// the replaced version that was already saved above.
		try {
			ElemSave(elem);
		} catch (HRException ex) {
			if (editedElemNameUI == null)
				HRTools.GetHRElemFactoryWS().DeleteElementUI(newElemNameUI);
			if (ex.Message.EndsWith("Use Units area to assign units.")) {
				HRLogger.GUIInfo(ex.Message +"\nClose this dialog and the units area will be activated (top right)", "Input error");
				activateUnits_Click(null, null);
				return;
			}
			HRLogger.GUIInfo("Error while setting value : " + ex.Message, "Input error");
			return;
		}
		if (transaction == null)
			HRTools.GetHRElemFactoryWS().SaveElementUI((string)HRAppCtrl.registry["core/userName"],
				newElemNameUI, elem.SerialiseHRElementImpl(), null);
		else
			transaction.SaveElem(elem, (string)HRAppCtrl.registry["core/userName"]);

		// Clearing the form also resets editedElemNameUI, so the next Update creates a new element
		// unless one is opened.
		lastElemNameUpdated = newElemNameUI;
		bClear_Click(null, null);
	}

	/// <summary>
	/// Adds the pair (HRE/&lt;meta&gt;, null) to the form matcher. Index 1 of cSimilar uses
	/// intuitive matching and index 2 strict matching. Every other index, including 0 "None" and 3
	/// "Filter RegEx", uses the RegEx search.
	/// </summary>
	private string[] GetFilteredElements() {
		System.Collections.Generic.List<string[]> matcher = GetMatcher();
		matcher.Add(new string[] { "HRE/" + metaElementName, null });
		String[][] matcherArr = matcher.ToArray();
		if (cSimilar.SelectedIndex == 1)
			return HRTools.GetHRElemFactoryWS().GetElementFilesContainingEntryUI2Intuitive(
				new String[1] { metaElementName }, matcherArr, (string)HRAppCtrl.registry["core/corpName"]);
		else if (cSimilar.SelectedIndex == 2)
			return HRTools.GetHRElemFactoryWS().GetElementFilesContainingEntryUI2(
				new String[] { metaElementName }, matcherArr, (string)HRAppCtrl.registry["core/corpName"]);
		else
			return HRTools.GetHRElemFactoryWS().GetElementFilesContainingEntryUI2RegEx(
				new String[] { metaElementName }, matcherArr, (string)HRAppCtrl.registry["core/corpName"]);

	}

	/// <summary>
	/// Offers every element of the meta in the corp when cSimilar is on "None", otherwise only the
	/// filtered matches. The editing buttons are enabled only after DisplayElement has loaded the
	/// chosen element.
	/// </summary>
	private void bEdit_Click(object sender, EventArgs e) {
		String[] elems;
		if (cSimilar.SelectedIndex > 0)
			elems = GetFilteredElements();
		else
			elems = HRTools.GetHRElemFactoryWS().GetElementFilesFromMetaUI(metaElementName,
				(string)HRAppCtrl.registry["core/corpName"]);
		ElementSelector es = new ElementSelector();
		for (int i=0; i<elems.Length; i++) {
			es.elementList.Items.Add(elems[i]);
		}
		es.HRShowDialog();
		if (es.selectedElem == null)
			return;
		if (!DisplayElement(es.selectedElem))
			return;
		bUpdate.Enabled = true;
		bDelete.Enabled = true;
		deleteHistories.Enabled = true;
		attachmentAdd.Enabled = true;
		attachmentGet.Enabled = true;
		attachmentDelete.Enabled = true;
	}

	/// <summary>
	/// Replaces both combo lists with the element's history and transaction entries.
	/// </summary>
	private void FillHistories(HRElementImpl elem) {
		System.Collections.Generic.List<string> histories;
		System.Collections.Generic.List<string> transactions;
		elem.GetHistories(out histories, out transactions);
		
		historyList.Items.Clear();
		transactionList.Items.Clear();
		for (int i = 0; i < histories.Count; i++) {
			historyList.Items.Add(histories[i]);
		}
		for (int i = 0; i < transactions.Count; i++) {
			transactionList.Items.Add(transactions[i]);
		}
	}

	/// <summary>
	/// Reuses the edit selection, then switches off every button that changes data, leaving only
	/// attachment download on.
	/// </summary>
	private void bConsult_Click(object sender, EventArgs e) {
		bEdit_Click(null, null);
		if (editedElemNameUI == null)
			return;
		bUpdate.Enabled = false;
		bDelete.Enabled = false;
		deleteHistories.Enabled = false;
		attachmentAdd.Enabled = false;
		attachmentGet.Enabled = true;
		attachmentDelete.Enabled = false;
	}

	/// <summary>
	/// Deletes the stored element and then resets the form.
	/// </summary>
	private void  bDelete_Click(object sender, EventArgs e) {
		if (editedElemNameUI == null) {
			HRLogger.GUIFatalError("elemNameIU is null for delete");
			return;
		}
		HRTools.GetHRElemFactoryWS().DeleteElementUI(editedElemNameUI);
		bClear_Click(null, null);
	}

	/// <summary>
	/// Resets the fields to defaults, switches off every button that needs an open element, empties
	/// the histories and attachments, sets the filter to "None" and closes the element.
	/// </summary>
	private void  bClear_Click(object sender, EventArgs e) {
		Clear();
		bUpdate.Enabled = false;
		bDelete.Enabled = false;
		deleteHistories.Enabled = false;
		attachmentAdd.Enabled = false;
		attachmentGet.Enabled = false;
		attachmentDelete.Enabled = false;
		historyList.Items.Clear();
		historyList.Text = "";
		transactionList.Items.Clear();
		transactionList.Text="";
		attachmentList.Items.Clear();
		cSimilar.SelectedIndex = 0;
		editedElemNameUI = null;
	}

	/// <summary>
	/// True only while SetManagedMode sets the checkbox in code.
	/// </summary>
	private bool disableSetManagedModeCallback = false;


	public string GetEditedElemNameUI() {
		return editedElemNameUI;
	}

	/// <summary>
	/// Converts each entry path to a control name: "HRE/Common/Name" becomes "Common/Name", then
	/// "common/Name", then common_Name. Creation date, creator and corp are skipped, so their
	/// stored values are never overwritten from the form. Only Common entries and entries of the
	/// current metas are written. Entries with no matching control keep their value.
	/// </summary>
	protected virtual void ElemSave(HRElementImpl elem) {
		for (int i = 0; i < elem.GetNbEntries(); i++) {
			string entry = elem.GetEntryAt(i);
			if (entry == "HRE/Common/CreationDate" || entry == "HRE/Common/CreatedBy" || entry == "HRE/Common/Corp" )
				continue;
			if (!entry.StartsWith("HRE/Common") && !(CheckStartWith(metaElementName, entry)))
				continue;
			string field = entry.Substring(4);
			string field2 = field.Substring(0, 1).ToLower() + field.Substring(1);
			field2 = field2.Replace('/', '_');
			Control fi = GetFieldInfoHR(field2);
			if (fi == null)
				continue;
			Type fiType = fi.GetType();
			if (!elem.IsListEntryAt(i)) {
				System.Reflection.PropertyInfo pi = fiType.GetProperty("Text");
				elem.SetEntryValueAt(i, (string)pi.GetValue(fi, null));
				continue;
			}
			//can only be a table...(non for now)
			DataGridView dg = (DataGridView) fi;
			elem.SetEntryValueAt(entry, ""+dg.RowCount);
			string subCategory = entry.Substring(entry.LastIndexOf('/') + 1);
			subCategory = subCategory.Substring(0, subCategory.Length - 4);
			for (int r = 0; r < dg.RowCount; r++) {
				for (int c = 0; c < dg.ColumnCount; c++) {
					string colName = dg.Columns[c].Name;
					elem.SetEntryValueAt(entry + "/" + subCategory + r + "/" + colName,
					(string)dg.Rows[r].Cells[c].Value);
				}
			}
		}
		// Custom entries are written after the mapped fields and only for metas other than
		// Customisation.
		SaveCustomEntries(elem);
	}

	/// <summary>
	/// Mirrors ElemSave for reading: the same name mapping and the same table layout. A stored row
	/// count that is not numeric makes int.Parse throw.
	/// </summary>
	protected virtual void ElemLoad(HRElementImpl elem) {
		for (int i = 0; i < elem.GetNbEntries(); i++) {
			string entry = elem.GetEntryAt(i);
			if (!entry.StartsWith("HRE/Common") && !(CheckStartWith(metaElementName, entry)))
				continue;
			string field = entry.Substring(4);
			string field2 = field.Substring(0, 1).ToLower() + field.Substring(1);
			field2 = field2.Replace('/', '_');
			Control fi = GetFieldInfoHR(field2);
			if (fi == null)
				continue;
			Type fiType = fi.GetType();
			if (!elem.IsListEntryAt(i)) {
				System.Reflection.PropertyInfo pi = fiType.GetProperty("Text");
				pi.SetValue(fi, elem.GetEntryValueAt(i), null);
				continue;
			}
			//can only be a table...(non for now)
			DataGridView dg = (DataGridView) fi;
			dg.RowCount = int.Parse(elem.GetEntryValueAt(entry));
			string subCategory = entry.Substring(entry.LastIndexOf('/') + 1);
			subCategory = subCategory.Substring(0, subCategory.Length - 4);
			for (int r = 0; r < dg.RowCount; r++) {
				for (int c = 0; c < dg.ColumnCount; c++) {
					string colName = dg.Columns[c].Name;
					dg.Rows[r].Cells[c].Value = elem.GetEntryValueAt(entry + "/" + subCategory + r + "/" + colName);
				}
			}
		}
		// After the custom table, roleList is set from the metas the element uses.
		// PowerRolesChanged then widens metaElementName to all of them.
		LoadCustomEntries(elem);
		roleList.Text = elem.GetAllUsedMetas(true);
		PowerRolesChanged();
	}

	/// <summary>
	/// Hook for subclasses to put default values into the form. It runs from the constructor and at
	/// the end of Clear.
	/// </summary>
	protected virtual void SetDefaults() {
	}

	/// <summary>
	/// Splits the meta list on ';' and tests the entry path against "HRE/" plus each meta. For
	/// example, "Person;Skill" accepts "HRE/Skill/Level".
	/// </summary>
	private bool CheckStartWith(string metaElementName, string entry) {
		string[] metas = metaElementName.Split(';');
		for (int i = 0; i < metas.Length; i++) {
			if (entry.StartsWith("HRE/" + metas[i]))
				return true;
		}
		return false;
	}

	/// <summary>
	/// Looks for a public field of the runtime type first, because GetField without binding flags
	/// finds only public members. It then searches all descendants of powerControls, and the first
	/// control with that name wins. It returns null when nothing matches.
	/// </summary>
	private Control GetFieldInfoHR(string field) {
		Type t = this.GetType();
		System.Reflection.FieldInfo fi = t.GetField(field);
		if (fi != null)
			return (Control)fi.GetValue(this);
		System.Collections.Generic.List<Control> listcontrol = new System.Collections.Generic.List<Control>();
		foreach (Control c in powerControls)
			Conf.GetControlsRecursive(c, listcontrol);
		for (int i = 0; i < listcontrol.Count; i++) {
			if (listcontrol[i].Name == field)
				return listcontrol[i];
		}
		return null;
	}

	/// <summary>
	/// Takes its defaults from a fresh instance and shows "Undefined" as empty. Controls of exact
	/// type ComboBox lose their selection, other controls get the default text, and tables become
	/// empty. Afterwards it refills the custom table, resets roleList to the single meta and blanks
	/// the name.
	/// </summary>
	protected virtual void Clear() {
		HRElementImpl elem = new HRElementImpl(HRTools.GetHRElemFactoryWS().Instantiate(metaElementName,
			(string)HRAppCtrl.registry["core/userName"], (string)HRAppCtrl.registry["core/corpName"]));
		for (int i = 0; i < elem.GetNbEntries(); i++) {
			string entry = elem.GetEntryAt(i);
			string val = elem.GetEntryValueAt(i);
			if (val == "Undefined")
				val = "";
			if (!entry.StartsWith("HRE/Common") && !(CheckStartWith(metaElementName, entry)))
				continue;
			string field = entry.Substring(4);
			string field2 = field.Substring(0, 1).ToLower() + field.Substring(1);
			field2 = field2.Replace('/', '_');
			Control fi = GetFieldInfoHR(field2);
			if (fi == null)
				continue;
			Type fiType = fi.GetType();
			if (!elem.IsListEntryAt(i)) {
				if (fiType == typeof (ComboBox)) {
					System.Reflection.PropertyInfo pi = fiType.GetProperty("SelectedIndex");
					pi.SetValue(fi, -1, null);
				}
				else {
					System.Reflection.PropertyInfo pi = fiType.GetProperty("Text");
					pi.SetValue(fi, val, null);
				}
				continue;
			}
			//can only be a table...(non for now)
			DataGridView dg = (DataGridView) fi;
			dg.RowCount = 0;
		}
		ClearCustomEntries(elem);
		roleList.Text = metaElementName + ";"; 
		common_Name.Text = "";
		SetDefaults();
		
	}

	/// <summary>
	/// Builds (entry path, form text) pairs for filtering. Creation date, creator and tables are left
	/// out; corp is not.
	/// </summary>
	protected virtual System.Collections.Generic.List<string[]> GetMatcher() {
		// Unlike ElemSave, this also accepts HRE/Customisation entries and keeps corp. List
		// entries are skipped. Each pair holds the full path and the control text.
		System.Collections.Generic.List<string[]> list = new System.Collections.Generic.List<string[]>();
		HRElementImpl elem = new HRElementImpl(HRTools.GetHRElemFactoryWS().Instantiate(metaElementName,
			(string)HRAppCtrl.registry["core/userName"], (string)HRAppCtrl.registry["core/corpName"]));
		for (int i = 0; i < elem.GetNbEntries(); i++) {
			string entry = elem.GetEntryAt(i);
			if (!entry.StartsWith("HRE/Common") && !(CheckStartWith(metaElementName, entry))
				 && !entry.StartsWith("HRE/Customisation"))
				continue;
			if (entry == "HRE/Common/CreationDate" || entry == "HRE/Common/CreatedBy")
				continue;
			string field = entry.Substring(4);
			string field2 = field.Substring(0, 1).ToLower() + field.Substring(1);
			field2 = field2.Replace('/', '_');
			Control fi = GetFieldInfoHR(field2);
			if (fi == null || elem.IsListEntryAt(i))
				continue;
			Type fiType = fi.GetType();
			System.Reflection.PropertyInfo pi = fiType.GetProperty("Text");
			list.Add(new string[] { "HRE/" + field, (string) pi.GetValue(fi, null) });
		}
		// Custom table values are appended after the mapped fields.
		list.AddRange(GetMatcherCustomEntries(elem));
		return list;
	}


	/// <summary>
	/// Rolls the open element back to the selected history, the selected transaction, or both in
	/// that order. On success the form is cleared, so the element must be reopened to see the
	/// result.
	/// </summary>
	private void deleteHistories_Click(object sender, EventArgs e) {
		if (editedElemNameUI == null) {
			HRLogger.GUIFatalError("elemNameIU is null for history delete");
			return;
		}
		String hist = (string)historyList.SelectedItem;
		String trans = (string)transactionList.SelectedItem;
		if (hist == null && trans == null) {
			HRLogger.GUIInfo("Please select a history or transaction .", "Input error");
			return;
		}
		try {
			if (hist != null)
				HRTools.GetHRElemFactoryWS().RollbackElementUI((string)HRAppCtrl.registry["core/userName"],
					editedElemNameUI, hist, null);
			if (trans != null)
				HRTools.GetHRElemFactoryWS().RollbackElementUI((string)HRAppCtrl.registry["core/userName"],
					editedElemNameUI, null, trans);
		} catch (HRException ex) {
			HRLogger.GUIInfo("Error while rolling back: " + ex.Message, "Unexpected error");
			return;
		}
		bClear_Click(null, null);
	}

	/// <summary>
	/// Adds one empty row at the end of the table.
	/// </summary>
	protected void AddRowInTable(DataGridView dgv) {
		dgv.RowCount++;
	}

	/// <summary>
	/// vals needs at least as many items as the table has columns, or indexing it throws.
	/// </summary>
	protected void AddRowInTable(DataGridView dgv, params string[] vals) {
		dgv.RowCount++;
		for (int i = 0; i < dgv.ColumnCount; i++)
			dgv.Rows[dgv.RowCount - 1].Cells[i].Value = vals[i];
	}

	/// <summary>
	/// Needs exactly one selected cell and deletes that cell's row.
	/// </summary>
	protected void DelRowInTable(DataGridView dgv) {
		if (dgv.SelectedCells.Count != 1) {
			HRLogger.GUIInfo("Please select a cell on the row to delete", "Input error");
			return;
		}
		dgv.Rows.RemoveAt(dgv.SelectedCells[0].RowIndex);
	}

	/// <summary>
	/// Rejects indexes outside 0 to RowCount-1 with a message instead of throwing.
	/// </summary>
	protected void DelRowInTable(DataGridView dgv, int row) {
		if (row < 0 || row >= dgv.RowCount) {
			HRLogger.GUIInfo("Please provide a valid row number", "Error");
			return;
		}
		dgv.Rows.RemoveAt(row);
	}

	/// <summary>
	/// Returns one value per selected cell, so two cells selected on the same row yield that row's
	/// value twice.
	/// </summary>
	protected string[] GetSelectedColInTable(DataGridView dgv, int col) {
		string[] toRet = new string[dgv.SelectedCells.Count];
		for (int i = 0; i < toRet.Length; i++)
			toRet[i] = (string)dgv.Rows[dgv.SelectedCells[i].RowIndex].Cells[col].Value;
		return toRet;
	}

	/// <summary>
	/// Returns the column's values for every row, top to bottom.
	/// </summary>
	protected string[] GetAllColInTable(DataGridView dgv, int col) {
		string[] toRet = new string[dgv.RowCount];
		for (int i = 0; i < toRet.Length; i++)
			toRet[i] = (string)dgv.Rows[i].Cells[col].Value;
		return toRet;
	}

	/// <summary>
	/// Returns colName from the first row whose searchCol equals searchVal, or "" when no row
	/// matches.
	/// </summary>
	protected string GetCellInTable(DataGridView dgv, string searchCol, string searchVal, string colName) {
		for (int i = 0; i < dgv.RowCount; i++)
			if ((string) dgv.Rows[i].Cells[searchCol].Value == searchVal)
				return (string) dgv.Rows[i].Cells[colName].Value;
		return "";
	}



	/// <summary>
	/// Controls.Clear detaches the previous panel without disposing it, so each tool panel keeps
	/// its contents while hidden.
	/// </summary>
	private void activateHistory_Click(object sender, EventArgs e) {
		switchPanel.Controls.Clear();
		switchPanel.Controls.Add(historyPanel);
		historyPanel.Dock = DockStyle.Top;
	}

	private void activateAttachment_Click(object sender, EventArgs e) {
		switchPanel.Controls.Clear();
		switchPanel.Controls.Add(attachmentPanel);
		attachmentPanel.Dock = DockStyle.Top;
	}

	private void activateNotes_Click(object sender, EventArgs e) {
		switchPanel.Controls.Clear();
		switchPanel.Controls.Add(notesPanel);
		notesPanel.Dock = DockStyle.Fill;
	}

	private void activateUnits_Click(object sender, EventArgs e) {
		switchPanel.Controls.Clear();
		switchPanel.Controls.Add(unitsPanel);
		unitsPanel.Dock = DockStyle.Top;
	}

	private void activateCategories_Click(object sender, EventArgs e) {
		switchPanel.Controls.Clear();
		switchPanel.Controls.Add(categoriesPanel);
		categoriesPanel.Dock = DockStyle.Fill;
	}

	private void activateRoles_Click(object sender, EventArgs e) {
		switchPanel.Controls.Clear();
		switchPanel.Controls.Add(rolesPanel);
		rolesPanel.Dock = DockStyle.Fill;
	}

	private void activateReport_Click(object sender, EventArgs e) {
		switchPanel.Controls.Clear();
		switchPanel.Controls.Add(reportPanel);
		reportPanel.Dock = DockStyle.Top;
	}

	private void activateStatus_Click(object sender, EventArgs e) {
		switchPanel.Controls.Clear();
		switchPanel.Controls.Add(statusPanel);
		statusPanel.Dock = DockStyle.Top;
	}

	private void possibleStatus_SelectedIndexChanged(object sender, EventArgs e) {
		common_Status.Text = (string)possibleStatus.SelectedItem;
	}

	/// <summary>
	/// Fills the table from a fresh instance only if no fill has happened yet, so values already
	/// loaded stay in place.
	/// </summary>
	private void activateCustom_Click(object sender, EventArgs e) {
		if (!customEntriesFilled) {
			HRElementImpl elem = new HRElementImpl(HRTools.GetHRElemFactoryWS().Instantiate(metaElementName,
				(string)HRAppCtrl.registry["core/userName"], (string)HRAppCtrl.registry["core/corpName"]));
			ClearCustomEntries(elem);
		}
		customOrGenericPanel.Controls.Remove(genericEntryPanel);
		customOrGenericPanel.Controls.Add(customEntryPanel);
		customEntryPanel.Dock = DockStyle.Fill;
	}

	/// <summary>
	/// Swaps the custom table back out for the generic tool panels.
	/// </summary>
	private void activateGeneric_Click(object sender, EventArgs e) {
		customOrGenericPanel.Controls.Remove(customEntryPanel);
		customOrGenericPanel.Controls.Add(genericEntryPanel);
		genericEntryPanel.Dock = DockStyle.Fill;
	}

	/// <summary>
	/// Stored in the first cell of each custom row. The grid shows the label through ToString,
	/// while MacroHRCrudElement matches the name.
	/// </summary>
	private class LabelAndName{
		public string name;
		private string label;

		public LabelAndName(string n, string l){
			name = n;
			label = l;
		}

		public override string ToString() {
			return label;
		}
	}

	/// <summary>
	/// Each item reads "&lt;original name&gt;--&gt;&lt;stored name&gt;", in entry order.
	/// attachmentDelete_Click and attachmentGet_Click split on "--&gt;", and the delete handler
	/// relies on that order.
	/// </summary>
	private void FillAttachments(HRElementImpl elem) {
		attachmentList.Items.Clear();
		int nbAtt = int.Parse(elem.GetEntryValueAt("HRE/Common/AttachmentList"));
		for (int i = 0; i < nbAtt; i++) {
			string file = elem.GetEntryValueAt("HRE/Common/AttachmentList/Attachment" + i + "/AttachmentName");
			string title = elem.GetEntryValueAt("HRE/Common/AttachmentList/Attachment" + i + "/OriginalName");
			attachmentList.Items.Add(title + "-->" + file);
		}
	}

	/// <summary>
	/// The first cell gets a LabelAndName and the second the editable value.
	/// </summary>
	private void AddNewCustomEntry(string name, string label, string value) {
		customEntries.RowCount++;
		customEntries.Rows[customEntries.RowCount - 1].Cells[0].Value = new LabelAndName(name, label);
		customEntries.Rows[customEntries.RowCount - 1].Cells[1].Value = value;
	}

	/// <summary>
	/// Rows follow the order of the entries under HRE/Customisation, without StatusNodes.
	/// SaveCustomEntries and GetMatcherCustomEntries depend on this order. The possible statuses
	/// are refreshed afterwards.
	/// </summary>
	private void LoadCustomEntries(HRElementImpl elem) {
		if (metaElementName == "Customisation")
			return;
		//remove all if any
		customEntriesFilled = true;
		customEntries.Rows.Clear();
		System.Collections.Generic.List<string> stuff = elem.GetAllEntriesUnderEntry("HRE/Customisation");
		for (int i = 0; i < stuff.Count; i++) {
			string name = stuff[i].Substring(stuff[i].LastIndexOf('/') + 1);
			if (name == "StatusNodes")
				continue;	//not managed here
			AddNewCustomEntry(name, elem.GetAttributeValueAt(stuff[i], "label"), elem.GetEntryValueAt(stuff[i]));
		}
		UpdatePossibleStatus(elem);
	}

	/// <summary>
	/// Row j is written to the j-th entry under HRE/Customisation that is not StatusNodes. The
	/// table must therefore have been filled from the same layout of entries. If it was never
	/// filled, it is filled from this element first.
	/// </summary>
	private void SaveCustomEntries(HRElementImpl elem) {
		if (metaElementName == "Customisation")
			return;
		if (!customEntriesFilled)
			ClearCustomEntries(elem);
		int j = 0;
		System.Collections.Generic.List<string> stuff = elem.GetAllEntriesUnderEntry("HRE/Customisation");
		for (int i = 0; i < stuff.Count; i++) {
			string name = stuff[i].Substring(stuff[i].LastIndexOf('/') + 1);
			if (name == "StatusNodes")
				continue;	//not managed here
			elem.SetEntryValueAt(stuff[i], (string)customEntries.Rows[j].Cells[1].Value);
			j++;
		}
	}

	/// <summary>
	/// Pairs each custom path with the value in the row at the same position, after StatusNodes is
	/// taken out of the path list.
	/// </summary>
	private System.Collections.Generic.List<string[]> GetMatcherCustomEntries(HRElementImpl elem) {
		if (metaElementName == "Customisation")
			return new System.Collections.Generic.List<string[]>();
		if (!customEntriesFilled)
			ClearCustomEntries(elem);
		System.Collections.Generic.List<string[]> list = new System.Collections.Generic.List<string[]>();
		System.Collections.Generic.List<string> stuff = elem.GetAllEntriesUnderEntry("HRE/Customisation");
		stuff.Remove("HRE/Customisation/StatusNodes");
		for (int i = 0; i < stuff.Count; i++) {
			list.Add(new string[] { stuff[i], (string)customEntries.Rows[i].Cells[1].Value });
		}
		return list;
	}

	/// <summary>
	/// Turned on by the first fill of the custom table and never turned off again.
	/// </summary>
	private bool customEntriesFilled = false;

	/// <summary>
	/// Rebuilds the rows with the element's own custom values and labels, then refreshes the
	/// possible statuses from the same element.
	/// </summary>
	private void ClearCustomEntries(HRElementImpl elem) {
		//remove all if any
		if (metaElementName == "Customisation")
			return;
		customEntriesFilled = true;
		customEntries.Rows.Clear();
		System.Collections.Generic.List<string> stuff = elem.GetAllEntriesUnderEntry("HRE/Customisation");
		if (stuff.Count > 0) {
			for (int i = 0; i < stuff.Count; i++) {
				string val = elem.GetEntryValueAt(stuff[i]);
				string name = stuff[i].Substring(stuff[i].LastIndexOf('/') + 1);
				if (name == "StatusNodes")
					continue;	//not managed here
				AddNewCustomEntry(name, elem.GetAttributeValueAt(stuff[i], "label"), val);
			}
		}
		UpdatePossibleStatus(elem);
	}


	/// <summary>
	/// StatusNodes reads "from,to;from,to;". The last piece after the final ';' is ignored. For
	/// example, "Open,Closed;Open,Held;Held,Open;" with status "Open" offers Closed and Held. A
	/// piece without a comma stops the scan after an error. The starting status comes from the
	/// element, and the combo then shows the form's status text.
	/// </summary>
	private void UpdatePossibleStatus(HRElementImpl elem) {
		possibleStatus.Items.Clear();
		possibleStatus.Text = "";
		string status = elem.GetEntryValueAt("HRE/Common/Status");
		if (elem.GetEntryIndex("HRE/Customisation/StatusNodes") == -1)
			return;
		string statuses = elem.GetEntryValueAt("HRE/Customisation/StatusNodes");
		string[] nodes = statuses.Split(';');
		for (int i = 0; i < nodes.Length - 1; i++) {
			string s = nodes[i];
			if (!s.Contains(",")) {
				HRLogger.GUIFatalError("Bad format in status nodes, correct in Customisation");
				return;
			}
			string status1 = s.Split(',')[0];
			string status2 = s.Split(',')[1];
			if (status == status1)
				possibleStatus.Items.Add(status2);
		}
		possibleStatus.Text = common_Status.Text;
	}

	/// <summary>
	/// The element is saved with the new entry before the data is uploaded. Stored names take the
	/// first index from the current count up that no attachment of the element uses, for example
	/// "&lt;id&gt;_Attachment_2.att": a removal renumbers the entries but keeps their stored names.
	/// </summary>
	private void attachmentAdd_Click(object sender, EventArgs e) {	//long code
		if (editedElemNameUI == null) {
			HRLogger.GUIFatalError("elemNameIU is null for delete");
			return;
		}
		byte[] buff;
		string filePath;
		// The file dialog and file read are inside the try, so a SecurityException shows the
		// UsingCAS window instead of failing.
		try {
			OpenFileDialog file = new OpenFileDialog();
			if (file.ShowDialog() != DialogResult.OK)
				return;
			System.IO.Stream fs = file.OpenFile();
			buff = HRTools.LoadFile(fs);
			filePath = file.FileName;
		} catch (System.Security.SecurityException e1) {
			UsingCAS wnd = new UsingCAS();
			wnd.hrMessage.Text += e1.ToString();
			wnd.HRShowDialog();
			return;
		}
		HRElementImpl elem = new HRElementImpl(HRTools.GetHRElemFactoryWS().GetElementUI(editedElemNameUI));
		int nbAtt = int.Parse(elem.GetEntryValueAt("HRE/Common/AttachmentList"));
		System.Collections.Generic.List<string> usedNames = new System.Collections.Generic.List<string>();
		for (int i = 0; i < nbAtt; i++)
			usedNames.Add(elem.GetEntryValueAt("HRE/Common/AttachmentList/Attachment" + i + "/AttachmentName"));
		// Example: with two entries stored as ..._Attachment_0.att and ..._Attachment_2.att, index
		// 2 is taken, so the new file becomes ..._Attachment_3.att.
		int index = nbAtt;
		while (usedNames.Contains(HRTools.GetINFromUI(editedElemNameUI) + "_Attachment_" + index + ".att"))
			index++;
		string attachFileName = HRTools.GetINFromUI(editedElemNameUI) + "_Attachment_" + index + ".att";
		// The new entry always goes at position nbAtt, the end of the list.
		elem.SetEntryValueAt("HRE/Common/AttachmentList", ""+(nbAtt+1));
		elem.SetEntryValueAt("HRE/Common/AttachmentList/Attachment" + nbAtt + "/OriginalName", HRTools.GetFileWithoutPath(filePath));
		elem.SetEntryValueAt("HRE/Common/AttachmentList/Attachment" + nbAtt + "/AttachmentName", attachFileName);
		HRTools.GetHRElemFactoryWS().SaveElementUI((string)HRAppCtrl.registry["core/userName"], editedElemNameUI, elem.SerialiseHRElementImpl(), null);
		FillAttachments(elem);
		// The compressed file data is uploaded only after the element holding its entry has been
		// saved.
		HRTools.GetHRElemFactoryWS().AddAttachment(attachFileName, HRTools.CompressData(buff));
	}

	/// <summary>
	/// Works on the selected list position, which matches the entry index because FillAttachments
	/// lists the entries in order. The later entries shift down one place and keep their stored
	/// names. The stored data is deleted after the element is saved.
	/// </summary>
	private void attachmentDelete_Click(object sender, EventArgs e) {
		if (attachmentList.SelectedItem == null) {
			HRLogger.GUIInfo("Please select an attachment", "Input error");
			return;
		}
		string attach = (string) attachmentList.SelectedItem;
		HRElementImpl elem = new HRElementImpl(HRTools.GetHRElemFactoryWS().GetElementUI(editedElemNameUI));
		int nbAtt = int.Parse(elem.GetEntryValueAt("HRE/Common/AttachmentList"));
		System.Collections.Generic.List<string[]> other = new System.Collections.Generic.List<string[]>();
		for (int i = 0; i < nbAtt; i++) {
			string file = elem.GetEntryValueAt("HRE/Common/AttachmentList/Attachment" + i + "/OriginalName");
			string title = elem.GetEntryValueAt("HRE/Common/AttachmentList/Attachment" + i + "/AttachmentName");
			other.Add(new string[] { file, title });
		}
		elem.SetEntryValueAt("HRE/Common/AttachmentList", ""+(nbAtt-1));
		int j = 0;
		for (int i = 0; i < nbAtt; i++) {
			if (i == attachmentList.SelectedIndex)
				continue;
			elem.SetEntryValueAt("HRE/Common/AttachmentList/Attachment" + j + "/OriginalName", other[i][0]);
			elem.SetEntryValueAt("HRE/Common/AttachmentList/Attachment" + j + "/AttachmentName", other[i][1]);
			j++;
		}
		HRTools.GetHRElemFactoryWS().SaveElementUI((string)HRAppCtrl.registry["core/userName"], editedElemNameUI, elem.SerialiseHRElementImpl(), null);
		FillAttachments(elem);
		string attachFileName = attach.Substring(attach.IndexOf("-->")+3);
		HRTools.GetHRElemFactoryWS().DeleteAttachment(attachFileName);
	}

	/// <summary>
	/// Splits the selected item at "--&gt;" into the stored name, which is fetched, and the
	/// original name, which is offered as the default file name.
	/// </summary>
	private void attachmentGet_Click(object sender, EventArgs e) {	//long code
		if (attachmentList.SelectedItem == null) {
			HRLogger.GUIInfo("Please select an attachment", "Input error");
			return;
		}
		string attachFileName = ((string) attachmentList.SelectedItem).Substring(((string) attachmentList.SelectedItem).IndexOf("-->")+3);
		string originalName = ((string) attachmentList.SelectedItem).Substring(0, ((string) attachmentList.SelectedItem).IndexOf("-->"));
		try {
			SaveFileDialog sfd = new SaveFileDialog();
			sfd.FileName = originalName;
			if (sfd.ShowDialog() != DialogResult.OK)
				return;
			// The attachment is fetched before the file is opened, so a failed fetch leaves no
			// open, empty file behind.
			byte[] uncompr = HRTools.DecompressData(HRTools.GetHRElemFactoryWS().GetAttachment(attachFileName));
			System.IO.Stream fs = sfd.OpenFile();
			HRTools.SaveFile(fs, uncompr);
		} catch (System.Security.SecurityException e1) {
			UsingCAS wnd = new UsingCAS();
			wnd.hrMessage.Text += e1.ToString();
			wnd.HRShowDialog();
		}
	}

	/// <summary>
	/// Shows a SecurityException in the UsingCAS window.
	/// </summary>
	private void reportWord_Click(object sender, EventArgs e) {	//long code
		try {
			reportWord_Click2(sender, e);
		} catch (System.Security.SecurityException e1) {
			UsingCAS wnd = new UsingCAS();
			wnd.hrMessage.Text += e1.ToString();
			wnd.HRShowDialog();
		}
	}

	/// <summary>
	/// Uses as templates the attachments of ReportTemplates elements whose original name starts
	/// with "tw" plus the meta. With several templates, the first click only fills the combo and
	/// returns, and a second click uses the selection. The template is written to Conf.appData +
	/// "report.doc" and opened in a visible Word window.
	/// </summary>
	private void reportWord_Click2(object sender, EventArgs e) {	//long code
		HRElementImpl curElemImpl = GetCurrent();
		if (curElemImpl == null) {
			HRLogger.GUIInfo("Inputs must be valid for report creation", "Input error");
			return;
		}
		Object filename = Conf.appData + "report.doc";
		//get the list of templates
		String[] elems = HRTools.GetHRElemFactoryWS().GetElementFilesFromMetaUI("ReportTemplates",
			(string)HRAppCtrl.registry["core/corpName"]);
		System.Collections.Generic.List<string> reports = new System.Collections.Generic.List<string>();
		for (int i = 0; i < elems.Length; i++) {
			HRElementImpl elem = new HRElementImpl(HRTools.GetHRElemFactoryWS().GetElementUI(elems[i]));
			int nbAtt = int.Parse(elem.GetEntryValueAt("HRE/Common/AttachmentList"));
			for (int j = 0; j < nbAtt; j++) {
				string attachFileName = elem.GetEntryValueAt("HRE/Common/AttachmentList/Attachment" + j + "/AttachmentName");
				string original = elem.GetEntryValueAt("HRE/Common/AttachmentList/Attachment" + j + "/OriginalName");
				if (original.StartsWith("tw" + metaElementName))
					reports.Add(original + "-->" + attachFileName);
			}
		}
		// Without a matching template nothing is opened.
		if (reports.Count == 0) {
			HRLogger.GUIInfo("Please first create a template named tw" + metaElementName + ".doc", "Missing template");
			return;
		}
		string reportName = reports[0];
		if (reports.Count > 1) {
			// The combo is refilled when nothing is selected or its count no longer matches the
			// template list, so a stale index is never used.
			if (wordReports.SelectedIndex == -1 || wordReports.Items.Count != reports.Count) {
				wordReports.Items.Clear();
				for (int i = 0; i < reports.Count; i++)
					wordReports.Items.Add(reports[i].Substring(0, reports[i].IndexOf("-->")));
				wordReports.Text = "Please select";
				return;
			}
			reportName = reports[wordReports.SelectedIndex];
		}
		string attachName = reportName.Substring(reportName.IndexOf("-->")+3);
		byte[] uncompr = HRTools.DecompressData(HRTools.GetHRElemFactoryWS().GetAttachment(attachName));
		HRTools.SaveFile((string) filename, uncompr);
		Word.Application wa = new Word.ApplicationClass();
		wa.Visible = true;
		object missing = System.Reflection.Missing.Value;
		Word.Document wd = wa.Documents.Open(ref filename,
                                     ref missing, ref missing, ref missing, ref missing,
                                     ref missing, ref missing, ref missing, ref missing,
                                     ref missing, ref missing, ref missing);
		//treat HRE
		for (int i = 0; i < curElemImpl.GetNbEntries(); i++) {
			string entry = curElemImpl.GetEntryAt(i);
			// Entries shorter than four characters are skipped so Substring(4) cannot throw.
			if (entry.Length < 4)
				continue;
			// Form field names are the path without "HRE/", with '/' replaced by '_', keeping the
			// last 20 characters. "HRE/Person/Address/Street" gives "Person_Address_Street" (21
			// characters), which becomes "erson_Address_Street".
			string field = entry.Substring(4);
			field = field.Replace('/', '_');
			if (field.Length > 20)
				field = field.Substring(field.Length - 20);
			// A template without a matching form field throws, and that entry is skipped. For list
			// entries a macro named "macro_" plus the field is then run.
			try {
				object name = field;
				Word.FormField ff = wd.FormFields.Item(ref name);
				ff.Result = curElemImpl.GetEntryValueAt(i);
				string macro = "macro_" + field;
				if (curElemImpl.IsListEntryAt(i))
					wa.Run(macro, ref missing, ref missing, ref missing,	//no worry, is_Ref => out
						ref missing, ref missing, ref missing, ref missing,
						ref missing, ref missing, ref missing, ref missing,
						ref missing, ref missing, ref missing, ref missing,
						ref missing, ref missing, ref missing, ref missing,
						ref missing, ref missing, ref missing, ref missing,
						ref missing, ref missing, ref missing, ref missing,
						ref missing, ref missing, ref missing);
			} catch (Exception e1) {
				continue;
			}
		}
		//Treat PLugin custom
		if (metaElementName == "Customisation")
			return;
		// Custom values come from the table row at the same position as the path, and these field
		// names are not shortened to 20 characters.
		if (!customEntriesFilled)
			ClearCustomEntries(curElemImpl);
		System.Collections.Generic.List<string> l = curElemImpl.GetAllEntriesUnderEntry("HRE/Customisation");
		l.Remove("HRE/Customisation/StatusNodes");
		for (int i = 0; i < l.Count; i++) {
			string entry = l[i];
			if (entry.Length < 4)
				continue;
			string field = entry.Substring(4);
			field = field.Replace('/', '_');
			try {
				object name = field;
				Word.FormField ff = wd.FormFields.Item(ref name);
				ff.Result = (string) customEntries.Rows[i].Cells[1].Value;
			} catch (Exception e1) {
				continue;
			}
		}
	}




	/// <summary>
	/// Shows a SecurityException in the UsingCAS window.
	/// </summary>
	private void reportExcel_Click(object sender, EventArgs e) {	//long code
		try {
			reportExcel_Click2(sender, e);
		} catch (System.Security.SecurityException e1) {
			UsingCAS wnd = new UsingCAS();
			wnd.hrMessage.Text += e1.ToString();
			wnd.HRShowDialog();
		}
	}

	/// <summary>
	/// Same flow as the Word report, but it uses templates starting with "te", the file report.xls
	/// and the first worksheet. Values go into named ranges, using the same 20-character field
	/// names.
	/// </summary>
	private void reportExcel_Click2(object sender, EventArgs e) {	//long code
		HRElementImpl curElemImpl = GetCurrent();
		if (curElemImpl == null) {
			HRLogger.GUIInfo("Inputs must be valid for report creation", "Input error");
			return;
		}
		Object filename =  Conf.appData + "report.xls";
		//get the list of templates
		String[] elems = HRTools.GetHRElemFactoryWS().GetElementFilesFromMetaUI("ReportTemplates",
			(string)HRAppCtrl.registry["core/corpName"]
			);
		System.Collections.Generic.List<string> reports = new System.Collections.Generic.List<string>();
		for (int i = 0; i < elems.Length; i++) {
			HRElementImpl elem = new HRElementImpl(HRTools.GetHRElemFactoryWS().GetElementUI(elems[i]));
			int nbAtt = int.Parse(elem.GetEntryValueAt("HRE/Common/AttachmentList"));
			for (int j = 0; j < nbAtt; j++) {
				string attachFileName = elem.GetEntryValueAt("HRE/Common/AttachmentList/Attachment" + j + "/AttachmentName");
				string original = elem.GetEntryValueAt("HRE/Common/AttachmentList/Attachment" + j + "/OriginalName");
				if (original.StartsWith("te" + metaElementName))
					reports.Add(original + "-->" + attachFileName);
			}
		}
		if (reports.Count == 0) {
			HRLogger.GUIInfo("Please first create a template named te" + metaElementName + ".xls", "Missing template");
			return;
		}
		string reportName = reports[0];
		if (reports.Count > 1) {
			if (excelReports.SelectedIndex == -1 || excelReports.Items.Count != reports.Count) {
				excelReports.Items.Clear();
				for (int i = 0; i < reports.Count; i++)
					excelReports.Items.Add(reports[i].Substring(0, reports[i].IndexOf("-->")));
				excelReports.Text = "Please select";
				return;
			}
			reportName = reports[excelReports.SelectedIndex];
		}
		string attachName = reportName.Substring(reportName.IndexOf("-->")+3);
		byte[] uncompr = HRTools.DecompressData(HRTools.GetHRElemFactoryWS().GetAttachment(attachName));
		HRTools.SaveFile((string) filename, uncompr);
		Excel.Application wa = new Excel.ApplicationClass();
		wa.Visible = true;
		object missing = System.Reflection.Missing.Value;
		Excel.Workbook wd = wa.Workbooks.Open((string) filename,
		        missing, missing, missing, missing,
		        missing, missing, missing, missing,
		        missing, missing, missing, missing);
		// Sheets is 1-based, so index 1 is the first worksheet.
		Excel.Worksheet worksheet = (Excel.Worksheet) wd.Sheets[1];
		//treat HRE
		for (int i = 0; i < curElemImpl.GetNbEntries(); i++) {
			string entry = curElemImpl.GetEntryAt(i);
			if (entry.Length < 4)
				continue;
			string field = entry.Substring(4);
			field = field.Replace('/', '_');
			if (field.Length > 20)
				field = field.Substring(field.Length - 20);
			try {
				object name = field;
				// A missing range name throws, and that entry is skipped. For list entries the
				// macro "macro_" plus the field is then run.
				worksheet.get_Range(name, name).Value2 = curElemImpl.GetEntryValueAt(i);
				string macro = "macro_" + field;
				if (curElemImpl.IsListEntryAt(i))
					wa.Run(macro, missing, missing, missing,	//no worry, is_Ref => out
					                  missing, missing, missing, missing,
					                  missing, missing, missing, missing,
					                  missing, missing, missing, missing,
					                  missing, missing, missing, missing,
					                  missing, missing, missing, missing,
					                  missing, missing, missing, missing,
					                  missing, missing, missing);
			} catch (Exception e1) {
				continue;
			}
		}
		//Treat PLugin custom
		if (metaElementName == "Customisation")
			return;
		if (!customEntriesFilled)
			ClearCustomEntries(curElemImpl);
		System.Collections.Generic.List<string> l = curElemImpl.GetAllEntriesUnderEntry("HRE/Customisation");
		l.Remove("HRE/Customisation/StatusNodes");
		for (int i = 0; i < l.Count; i++) {
			string entry = l[i];
			if (entry.Length < 4)
				continue;
			string field = entry.Substring(4);
			field = field.Replace('/', '_');
			try {
				object name = field;
				// Custom values go into ranges named after the full path without "HRE/", with '/'
				// replaced by '_', taken from the table row with the same index.
				worksheet.get_Range(name, name).Value2 = (string) customEntries.Rows[i].Cells[1].Value;
			} catch (Exception e1) {
				continue;
			}
		}
	}


	/// <summary>
	/// A negative index, such as after the items are cleared, is ignored.
	/// </summary>
	private void categoriesSelector_SelectedIndexChanged(object sender, EventArgs e) {
		if (categoriesSelector.SelectedIndex < 0)
			return;
		string o = (string)categoriesSelector.SelectedItem;
		string cat = common_Categories.Text;
		// Clicking a category toggles it: it is removed if present and appended with ';' if
		// absent. Whole ';'-separated names are compared, so "A" does not match "BigA;".
		if ((";" + cat).Contains(";" + o + ";"))
			cat = (";" + cat).Replace(";" + o + ";", ";").Substring(1);
		else
			cat = cat + o + ";";
		common_Categories.Text = cat;
	}

	/// <summary>
	/// Toggles a role in roleList, then recomputes metaElementName. For example, "Person;" plus
	/// Skill gives "Person;Skill;" and the meta becomes "Person;Skill".
	/// </summary>
	private void rolesSelector_SelectedIndexChanged(object sender, EventArgs e) {
		if (rolesSelector.SelectedIndex < 0)
			return;
		string o = (string)rolesSelector.SelectedItem;
		string roles = roleList.Text;
		if (roles.Contains(o))
			roles = roles.Replace(o + ";", "");
		else
			roles = roles + o +";";
		roleList.Text = roles;
		PowerRolesChanged();
	}

	/// <summary>
	/// Drops the trailing ';' from roleList to form metaElementName. An empty roleList leaves the
	/// meta unchanged.
	/// </summary>
	protected virtual void PowerRolesChanged() {
		if (roleList.Text.Length <= 0)
			return;
		metaElementName = roleList.Text.Substring(0, roleList.Text.Length - 1);
	}

	/// <summary>
	/// Returns the first element of the meta in the corp, or null after a message when there is
	/// none.
	/// </summary>
	protected static string GetDefaultElemem(string metaName) {
		string[] elems = HRTools.GetHRElemFactoryWS().GetElementFilesFromMetaUI(metaName,
			(string)HRAppCtrl.registry["core/corpName"]);
		if (elems.Length == 0) {
			HRLogger.GUIInfo("Can't find any " + metaName, "Invalid operation");
			return null;
		}
		return elems[0];
	}

	/// <summary>
	/// Values look like "number(unit)". Splitting "10(a)" on the brackets gives ["10","a",""], and
	/// the length of 3 signals that a unit is present. The result is v1 + v2 * num in the unit of
	/// valUnit1. If valUnit1 has no unit, v1 counts as 0 and valUnit2's unit is used. If the units
	/// differ, valUnit2 is converted first. For example, "10(a)", "3", "2(a)" gives "16(a)".
	/// </summary>
	protected static string AddQuantityValueUnits(string valUnit1, string numStr, string valUnit2, string unitType) {
		//the num field has priority on the formatUnit, so that we can have quick kind of unit conversion
		float num = float.Parse(numStr, System.Globalization.NumberFormatInfo.InvariantInfo);
		string[] splitted;	//1(euro)
		string val11, val12 = null;
		splitted = valUnit1.Split('(', ')');
		val11 = splitted[0];
		val12 = splitted.Length == 3 ? splitted[1] : null;
		string val21, val22 = null;
		splitted = valUnit2.Split('(', ')');
		val21 = splitted[0];
		val22 = splitted.Length == 3 ? splitted[1] : null;
		if (val12 == null) {
			val12 = val22;
			val11 = "0";
		} else if (val12 != val22) {
			valUnit2 = ConvertValue(val12, unitType, valUnit2, true);	// /!\ num takes priority
			splitted = valUnit2.Split('(', ')');
			val21 = splitted[0];
			val22 = splitted.Length == 3 ? splitted[1] : null;
		}
		float v1 = float.Parse(val11, System.Globalization.NumberFormatInfo.InvariantInfo);
		float v2 = float.Parse(val21, System.Globalization.NumberFormatInfo.InvariantInfo);
		float v = v1 + v2 * num;
		return "" + v.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "(" + val12 + ")";
	}

	/// <summary>
	/// When convert is false it only relabels: "12(a)" to b gives "12(b)". Otherwise it divides by
	/// the old unit's factor and multiplies by the new one's. With factors a=1 and b=2, "12(a)"
	/// becomes "24(b)". An unknown unit skips its step. Numbers use the invariant culture.
	/// </summary>
	protected static string ConvertValue(string newUnit, string unitType, string oldValUnit, bool convert) {
		string[] splitted;
		splitted = oldValUnit.Split('(', ')');
		string oldNum = splitted[0];
		string oldUnit = splitted.Length == 3 ? splitted[1] : null;
		if (!convert)
			return oldNum + "(" + newUnit + ")";
		//get old and new values numbers
		string[] distSymbol = null;
		float[] distValues = null;
		if (unitType.EndsWith("m")) {
			distSymbol = Conf.moneySymbols;
			distValues = Conf.moneyValues;
		}
		if (unitType.EndsWith("d")) {
			distSymbol = Conf.distanceSymbols;
			distValues = Conf.distanceValues;
		}
		float fOldVal = float.Parse(oldNum, System.Globalization.NumberFormatInfo.InvariantInfo);
		for (int i = 0; i < distSymbol.Length; i++) {
			if (distSymbol[i] == oldUnit)
				fOldVal /= distValues[i];
		}
		for (int i = 0; i < distSymbol.Length; i++) {
			if (distSymbol[i] == newUnit)
				fOldVal *= distValues[i];
		}
		return fOldVal.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "(" + newUnit + ")";
	}

	/// <summary>
	/// Takes a snapshot of the form with ignoreUnitsCheck set, so values without units do not
	/// throw. It then rewrites only the controls and table cells whose entry has a "t" attribute
	/// ending in unitType. Table row counts come from the snapshot.
	/// </summary>
	protected virtual void ChangeUnit(string newUnit, string unitType, bool convert) {
		HRElementImpl elem = new HRElementImpl(HRTools.GetHRElemFactoryWS().Instantiate(metaElementName,
			(string)HRAppCtrl.registry["core/userName"], (string)HRAppCtrl.registry["core/corpName"]));
		elem.ignoreUnitsCheck = true;
		ElemSave(elem);
		for (int i = 0; i < elem.GetNbEntries(); i++) {
			string entry = elem.GetEntryAt(i);
			if (!entry.StartsWith("HRE/Common") && !(CheckStartWith(metaElementName, entry)))
				continue;
			string field = entry.Substring(4);
			string field2 = field.Substring(0, 1).ToLower() + field.Substring(1);
			field2 = field2.Replace('/', '_');
			Control fi = GetFieldInfoHR(field2);
			if (fi == null)
				continue;
			Type fiType = fi.GetType();
			if (!elem.IsListEntryAt(i)) {
				if (elem.GetAttributeValueAt(i, "t") == null || !elem.GetAttributeValueAt(i, "t").EndsWith(unitType))
					continue;
				System.Reflection.PropertyInfo pi = fiType.GetProperty("Text");
				string oldVal = (string) pi.GetValue(fi, null);
				string newVal = ConvertValue(newUnit, unitType, oldVal, convert);
				pi.SetValue(fi, newVal, null);
				continue;
			}
			//can only be a table...(non for now)
			DataGridView dg = (DataGridView) fi;
			dg.RowCount = int.Parse(elem.GetEntryValueAt(entry));
			string subCategory = entry.Substring(entry.LastIndexOf('/') + 1);
			subCategory = subCategory.Substring(0, subCategory.Length - 4);
			for (int r = 0; r < dg.RowCount; r++) {
				for (int c = 0; c < dg.ColumnCount; c++) {
					string colName = dg.Columns[c].Name;
					if (elem.GetAttributeValueAt(entry+"/" + subCategory + r + "/" + colName, "t") == null)
						continue;
					if (!elem.GetAttributeValueAt(entry + "/" + subCategory + r + "/" + colName, "t").EndsWith(unitType))
						continue;
					string oldVal = (string) dg.Rows[r].Cells[c].Value;
					if (oldVal == null)
						continue;
					string newVal = ConvertValue(newUnit, unitType, oldVal, convert);
					dg.Rows[r].Cells[c].Value = newVal;
				}
			}
		}
	}

	/// <summary>
	/// Relabels the unit without changing the numbers.
	/// </summary>
	private void formatUnitsList_SelectedIndexChanged(object sender, EventArgs e) {
		string unitType = ((string) formatUnitsList.SelectedItem).Split('/')[0];	//'m'or'd'
		string newUnit = ((string) formatUnitsList.SelectedItem).Split('/')[1];
		ChangeUnit(newUnit, unitType, false);
	}

	/// <summary>
	/// Converts the numbers to the chosen unit.
	/// </summary>
	private void convertUnitsList_SelectedIndexChanged(object sender, EventArgs e) {
		string unitType = ((string) convertUnitsList.SelectedItem).Split('/')[0];	//'m'or'd'
		string newUnit = ((string) convertUnitsList.SelectedItem).Split('/')[1];
		ChangeUnit(newUnit, unitType, true);
	}

	protected CrudGUICtrl LoadCtrl(string meta) {
		string[] plugins = HRTools.GetAllPlugins(2);
		for (int i = 0; i < plugins.Length; i++) {
			if (plugins[i] == meta) {
				string f = HRTools.GetAllPlugins(1)[i];
				System.Reflection.AssemblyName anh = new System.Reflection.AssemblyName();
				anh.CodeBase = HRConfig.pluginsFolder + f + ".DLL";
				HRLogger.DisplayStatus("Loading plugin " + f, 0);
				System.Reflection.Assembly a = System.Reflection.Assembly.Load(anh);
				Type t = a.GetType(HRTools.GetNSName(f) + ".GUI", true);
				System.Reflection.ConstructorInfo ci0 = t.GetConstructor(new System.Type[1] { typeof (HRTopCtrl) });
				System.Reflection.ConstructorInfo ci = t.GetConstructor(new System.Type[0]);
				CrudGUICtrl toRet = null;
				HRLogger.DisplayStatus("Instantiating plugin " + f, 60);
				if (ci0 != null)
					toRet = (CrudGUICtrl) ci0.Invoke(new object[1] { this });
				else if (ci != null)
					toRet = (CrudGUICtrl) ci.Invoke(null);
				HRLogger.DisplayStatus("Finished operation", 100);
				return toRet;
			}
		}
		return null;
	}

	/// <summary>
	/// Runs the macro "&lt;meta&gt;_Refresh" from the configured macro sources. currentElem is set
	/// and the type registered as HRCrudElement before the script runs, so the script can reach
	/// this form.
	/// </summary>
	private void refreshAll_Click(object sender, EventArgs e) {
		System.Collections.Generic.Dictionary<string, string> dicoMacro = Conf.GetMacroSources();
		if (dicoMacro == null)
			return;
		string macroName = metaElementName + "_Refresh";
		if (!dicoMacro.ContainsKey(macroName)) {
			HRLogger.GUIInfo("Couldn't find macro " + macroName, "Unexpected error");
			return;
		}
		string macroCode = dicoMacro[macroName];
		csinterpretor.CsInterpretor csi = new csinterpretor.CsInterpretor(macroCode);
		MacroHRCrudElement.currentElem = new MacroHRCrudElement(this);
		HRTools.AddCsiType("HRCrudElement", typeof (MacroHRCrudElement));
		csi.runScript();
	}

	/// <summary>
	/// currentElem is static, so a macro always works on the form that started the last refresh.
	/// </summary>
	public class MacroHRCrudElement {
		public static MacroHRCrudElement currentElem;
		private CrudGUICtrl elem;

		public static MacroHRCrudElement GetCurrentElem() {
			return currentElem;
		}


		public MacroHRCrudElement(CrudGUICtrl e) {
			elem = e;
		}

		/// <summary>
		/// "customisation_&lt;name&gt;" writes the matching custom row. If no row matches, the
		/// lookup falls through to a control named field.
		/// </summary>
		public void SetFieldValue(string field, string val) {
			if (field.StartsWith("customisation_")) {
				for (int i=0; i<elem.customEntries.RowCount; i++) {
					string name = ((LabelAndName) elem.customEntries.Rows[i].Cells[0].Value).name;
					if ("customisation_" + name != field)
						continue;
					elem.customEntries.Rows[i].Cells[1].Value = val;
					return;
				}
			}
			Control fi = elem.GetFieldInfoHR(field);
			fi.Text = val;
		}

		/// <summary>
		/// Same lookup as SetFieldValue, returning the custom cell value or the control text.
		/// </summary>
		public string GetFieldValue(string field) {
			if (field.StartsWith("customisation_")) {
				for (int i=0; i<elem.customEntries.RowCount; i++) {
					string name = ((LabelAndName) elem.customEntries.Rows[i].Cells[0].Value).name;
					if ("customisation_" + name != field)
						continue;
					return (string) elem.customEntries.Rows[i].Cells[1].Value;
				}
			}
			Control fi = elem.GetFieldInfoHR(field);
			return fi.Text;
		}
	}

	/// <summary>
	/// Mirrors the typed status into the combo text, which possibleStatus_SelectedIndexChanged
	/// feeds back when a listed status is chosen.
	/// </summary>
	private void common_Status_TextChanged(object sender, EventArgs e) {
		possibleStatus.Text = common_Status.Text;
	}

}
}
