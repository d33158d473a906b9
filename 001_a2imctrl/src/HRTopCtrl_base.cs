/*
 * Builds the main window in code, stacking a top area, the tab area and a status area by docking.
 * The menus, buttons, check box, tab changes and the status table's Paint event are wired to
 * protected virtual handlers that do nothing here. A subclass gives the window its behaviour by
 * overriding those handlers. The plug-in tool strip panel starts empty, and Welcome is the only
 * tab.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace a2im_ctrl
{
    /// <summary>
    /// The main window's controls: log-in bar, menus and tool strip on top, the plug-ins' own tool
    /// strips under them, the tabs (Welcome first) and three status rows at the bottom. HRTopCtrl
    /// overrides the handlers.
    /// </summary>
    public class HRTopCtrl_base : Form
    {
        protected Panel toolBars;
        protected MenuStrip menuStrip;
        protected ToolStripMenuItem menuPlugins;
        protected ToolStripMenuItem menuCrudPlugins;
        protected ToolStripMenuItem menuUcPlugins;
        protected ToolStripMenuItem menuWfPlugins;
        protected ToolStripMenuItem menuHelp;
        protected ToolStripMenuItem menuHelpAbout;
        protected ToolStrip toolStrip;
        protected ToolStripButton languageEnTSButton;
        protected ToolStripButton languageFrTSButton;
        protected ToolStripButton closeTabTSButton1;
        protected ToolStripButton cachePlugins;
        protected FlowLayoutPanel loginPanel;
        protected Label corpLabel;
        protected TextBox userCorp;
        protected Label userLabel;
        protected TextBox userName;
        protected Label passwordLabel;
        protected TextBox password;
        protected Button logIn;
        protected Button logOut;
        protected Button createCorp;
        protected CheckBox isConnected;
        protected Button extractDB;
        protected Button synchroniseDB;
        protected Label versionTag;
        protected Panel pluginToolBars;
        protected TabControl tabPane;
        protected TabPage welcome;
        protected Label welcomeText;
        /// <summary>
        /// Has two columns of 70 and 30 percent. The status controls are added in text-then-bar
        /// pairs, so statusLabel1 and statusProgress1 share the first row, and the other pairs fill
        /// rows two and three.
        /// </summary>
        protected TableLayoutPanel lastPainted;
        public TextBox statusLabel1;
        public TextBox statusLabel2;
        public TextBox statusLabel3;
        public ProgressBar statusProgress1;
        public ProgressBar statusProgress2;
        public ProgressBar statusProgress3;

        public HRTopCtrl_base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets the text and appends the control to parent, returning it typed as T so one line
        /// creates, labels and places it. In loginPanel, the order of these calls is the
        /// left-to-right order of the controls.
        /// </summary>
        private static T Add<T>(Control parent, T control, string text) where T : Control
        {
            control.Text = text;
            parent.Controls.Add(control);
            return control;
        }

        /// <summary>
        /// Docking lays out controls from the last added to the first. So menuStrip, added last to
        /// toolBars, ends up above toolStrip, loginPanel and pluginToolBars, and tabPane, added
        /// first to the form, fills the space that toolBars and lastPainted leave.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            Text = "a2im";
            ClientSize = new Size(1000, 720);
            Font = new Font("Microsoft Sans Serif", 9F);

            menuPlugins = new ToolStripMenuItem("Plugins");
            menuPlugins.DropDownItemClicked += menuPlugins_DropDownItemClicked;
            menuCrudPlugins = new ToolStripMenuItem("CRUD");
            menuCrudPlugins.DropDownItemClicked += menuElementsPlugins_DropDownItemClicked;
            menuUcPlugins = new ToolStripMenuItem("Use cases");
            menuUcPlugins.DropDownItemClicked += menuUcPlugins_DropDownItemClicked;
            menuWfPlugins = new ToolStripMenuItem("Workflows");
            menuWfPlugins.DropDownItemClicked += menuWfPlugins_DropDownItemClicked;
            menuHelpAbout = new ToolStripMenuItem("About", null, menuHelpAbout_Click);
            menuHelp = new ToolStripMenuItem("Help", null, menuHelpAbout);
            menuStrip = new MenuStrip();
            menuStrip.Items.AddRange(new ToolStripItem[] { menuPlugins, menuCrudPlugins, menuUcPlugins, menuWfPlugins, menuHelp });
            menuStrip.Dock = DockStyle.Top;

            languageEnTSButton = new ToolStripButton("EN", null, languageEnTSButton_Click);
            languageFrTSButton = new ToolStripButton("FR", null, languageFrTSButton_Click);
            closeTabTSButton1 = new ToolStripButton("Close tab", null, closeTabTSButton1_Click);
            cachePlugins = new ToolStripButton("Cache plugins", null, cachePlugins_Click);
            toolStrip = new ToolStrip();
            toolStrip.Items.AddRange(new ToolStripItem[] { languageEnTSButton, languageFrTSButton, closeTabTSButton1, cachePlugins });
            toolStrip.Dock = DockStyle.Top;

            loginPanel = new FlowLayoutPanel();
            loginPanel.Dock = DockStyle.Top;
            loginPanel.Height = 64;
            corpLabel = Add(loginPanel, new Label(), "Corp");
            userCorp = Add(loginPanel, new TextBox(), "");
            userLabel = Add(loginPanel, new Label(), "User");
            userName = Add(loginPanel, new TextBox(), "");
            passwordLabel = Add(loginPanel, new Label(), "Password");
            password = Add(loginPanel, new TextBox(), "");
            password.PasswordChar = '*';
            foreach (Label label in new Label[] { corpLabel, userLabel, passwordLabel })
            {
                label.AutoSize = true;
                label.Margin = new Padding(3, 8, 0, 0);
            }
            logIn = Add(loginPanel, new Button(), "Log in");
            logIn.Click += logIn_Click;
            logOut = Add(loginPanel, new Button(), "Log out");
            logOut.Click += logOut_Click;
            createCorp = Add(loginPanel, new Button(), "Create corp");
            createCorp.Click += createCorp_Click;
            isConnected = Add(loginPanel, new CheckBox(), "Connected");
            isConnected.CheckedChanged += isConnected_CheckedChanged;
            extractDB = Add(loginPanel, new Button(), "Extract DB");
            extractDB.Click += extractDB_Click;
            synchroniseDB = Add(loginPanel, new Button(), "Synchronise DB");
            synchroniseDB.Click += synchroniseDB_Click;
            versionTag = Add(loginPanel, new Label(), "");
            versionTag.AutoSize = true;
            versionTag.Margin = new Padding(3, 8, 0, 0);
            foreach (Control c in loginPanel.Controls)
                if (c is Button)
                    ((Button)c).AutoSize = true;

            // The plug-ins' tool strips sit inside toolBars, so the language handlers reach them.
            pluginToolBars = new Panel();
            pluginToolBars.Dock = DockStyle.Top;
            pluginToolBars.Height = 40;

            toolBars = new Panel();
            toolBars.Dock = DockStyle.Top;
            toolBars.Height = 156;
            toolBars.Controls.Add(pluginToolBars);
            toolBars.Controls.Add(loginPanel);
            toolBars.Controls.Add(toolStrip);
            toolBars.Controls.Add(menuStrip);

            welcomeText = new Label();
            welcomeText.Text = "Welcome to a2im. Enter your corp, user and password, then Log in (or Create corp).";
            welcomeText.Dock = DockStyle.Fill;
            welcomeText.Padding = new Padding(20);
            welcome = new TabPage("Welcome");
            welcome.Controls.Add(welcomeText);
            tabPane = new TabControl();
            tabPane.Dock = DockStyle.Fill;
            tabPane.TabPages.Add(welcome);
            tabPane.SelectedIndexChanged += tabPane_SelectedIndexChanged;

            lastPainted = new TableLayoutPanel();
            lastPainted.Dock = DockStyle.Bottom;
            lastPainted.Height = 84;
            lastPainted.ColumnCount = 2;
            lastPainted.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 70));
            lastPainted.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30));
            statusLabel1 = new TextBox();
            statusLabel2 = new TextBox();
            statusLabel3 = new TextBox();
            statusProgress1 = new ProgressBar();
            statusProgress2 = new ProgressBar();
            statusProgress3 = new ProgressBar();
            foreach (Control c in new Control[] { statusLabel1, statusProgress1, statusLabel2, statusProgress2, statusLabel3, statusProgress3 })
            {
                c.Dock = DockStyle.Fill;
                lastPainted.Controls.Add(c);
            }
            foreach (TextBox t in new TextBox[] { statusLabel1, statusLabel2, statusLabel3 })
                t.ReadOnly = true;
            lastPainted.Paint += lastPainted_Paint;

            Controls.Add(tabPane);
            Controls.Add(toolBars);
            Controls.Add(lastPainted);
            ResumeLayout(false);
        }

        /// <summary>
        /// The base handlers are empty, so a wired event has no effect until a subclass overrides
        /// its handler.
        /// </summary>
        protected virtual void lastPainted_Paint(object sender, PaintEventArgs e) { }
        protected virtual void languageEnTSButton_Click(object sender, EventArgs e) { }
        protected virtual void languageFrTSButton_Click(object sender, EventArgs e) { }
        protected virtual void closeTabTSButton1_Click(object sender, EventArgs e) { }
        protected virtual void tabPane_SelectedIndexChanged(object sender, EventArgs e) { }
        protected virtual void menuHelpAbout_Click(object sender, EventArgs e) { }
        protected virtual void createCorp_Click(object sender, EventArgs e) { }
        protected virtual void logIn_Click(object sender, EventArgs e) { }
        protected virtual void logOut_Click(object sender, EventArgs e) { }
        protected virtual void menuPlugins_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e) { }
        protected virtual void menuElementsPlugins_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e) { }
        protected virtual void menuUcPlugins_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e) { }
        protected virtual void menuWfPlugins_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e) { }
        protected virtual void cachePlugins_Click(object sender, EventArgs e) { }
        protected virtual void extractDB_Click(object sender, EventArgs e) { }
        protected virtual void synchroniseDB_Click(object sender, EventArgs e) { }
        protected virtual void isConnected_CheckedChanged(object sender, EventArgs e) { }
    }
}
