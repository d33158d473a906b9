namespace crud_authorisation_plugin
{
    partial class GUI
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GUI));
            this.panel2 = new System.Windows.Forms.Panel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel14 = new System.Windows.Forms.Panel();
            this.createSubCorp = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.label7 = new System.Windows.Forms.Label();
            this.userSubCorp = new System.Windows.Forms.TextBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.suppressUser = new System.Windows.Forms.Button();
            this.userName = new System.Windows.Forms.TextBox();
            this.addUser = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.authTable = new System.Windows.Forms.DataGridView();
            this.pluginName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.genericEntryPanel.SuspendLayout();
            this.customOrGenericPanel.SuspendLayout();
            this.rootPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel14.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.authTable)).BeginInit();
            this.SuspendLayout();
            // 
            // genericEntryPanel
            // 
            this.genericEntryPanel.Controls.Add(this.authTable);
            this.genericEntryPanel.Controls.Add(this.panel1);
            this.genericEntryPanel.Padding = new System.Windows.Forms.Padding(12, 0, 12, 12);
            this.genericEntryPanel.Size = new System.Drawing.Size(931, 245);
            // 
            // customEntryPanel
            // 
            this.customEntryPanel.Location = new System.Drawing.Point(0, 245);
            this.customEntryPanel.Size = new System.Drawing.Size(931, 154);
            // 
            // customOrGenericPanel
            // 
            this.customOrGenericPanel.Size = new System.Drawing.Size(931, 399);
            // 
            // rootPanel
            // 
            this.rootPanel.AutoScrollMinSize = new System.Drawing.Size(0, 591);
            this.rootPanel.Size = new System.Drawing.Size(931, 591);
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
            // panel1
            // 
            this.panel1.Controls.Add(this.panel14);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(12, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(907, 90);
            this.panel1.TabIndex = 1;
            // 
            // panel14
            // 
            this.panel14.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel14.Controls.Add(this.createSubCorp);
            this.panel14.Controls.Add(this.label7);
            this.panel14.Controls.Add(this.userSubCorp);
            this.panel14.Location = new System.Drawing.Point(370, 10);
            this.panel14.Name = "panel14";
            this.panel14.Size = new System.Drawing.Size(280, 70);
            this.panel14.TabIndex = 17;
            // 
            // createSubCorp
            // 
            this.createSubCorp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.createSubCorp.ImageKey = "a2im_login.png";
            this.createSubCorp.ImageList = this.imageList1;
            this.createSubCorp.Location = new System.Drawing.Point(10, 40);
            this.createSubCorp.Name = "createSubCorp";
            this.createSubCorp.Size = new System.Drawing.Size(260, 26);
            this.createSubCorp.TabIndex = 7;
            this.createSubCorp.Text = "Create";
            this.createSubCorp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.createSubCorp.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.createSubCorp.UseVisualStyleBackColor = true;
            this.createSubCorp.Click += new System.EventHandler(this.createSubCorp_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "a2im_login.png");
            this.imageList1.Images.SetKeyName(1, "a2im_logout.png");
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label7.Location = new System.Drawing.Point(10, 10);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(123, 18);
            this.label7.TabIndex = 7;
            this.label7.Text = "Site management";
            // 
            // userSubCorp
            // 
            this.userSubCorp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.userSubCorp.Location = new System.Drawing.Point(150, 10);
            this.userSubCorp.Name = "userSubCorp";
            this.userSubCorp.Size = new System.Drawing.Size(120, 24);
            this.userSubCorp.TabIndex = 15;
            // 
            // panel3
            // 
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.suppressUser);
            this.panel3.Controls.Add(this.userName);
            this.panel3.Controls.Add(this.addUser);
            this.panel3.Location = new System.Drawing.Point(10, 10);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(350, 70);
            this.panel3.TabIndex = 16;
            // 
            // suppressUser
            // 
            this.suppressUser.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.suppressUser.ImageKey = "a2im_logout.png";
            this.suppressUser.ImageList = this.imageList1;
            this.suppressUser.Location = new System.Drawing.Point(170, 40);
            this.suppressUser.Name = "suppressUser";
            this.suppressUser.Padding = new System.Windows.Forms.Padding(11, 0, 0, 0);
            this.suppressUser.Size = new System.Drawing.Size(169, 26);
            this.suppressUser.TabIndex = 14;
            this.suppressUser.Text = "Suppress user";
            this.suppressUser.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.suppressUser.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.suppressUser.UseVisualStyleBackColor = true;
            this.suppressUser.Click += new System.EventHandler(this.suppressUser_Click);
            // 
            // userName
            // 
            this.userName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.userName.Location = new System.Drawing.Point(190, 10);
            this.userName.Name = "userName";
            this.userName.Size = new System.Drawing.Size(146, 24);
            this.userName.TabIndex = 13;
            // 
            // addUser
            // 
            this.addUser.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.addUser.ImageKey = "a2im_login.png";
            this.addUser.ImageList = this.imageList1;
            this.addUser.Location = new System.Drawing.Point(10, 40);
            this.addUser.Name = "addUser";
            this.addUser.Padding = new System.Windows.Forms.Padding(11, 0, 0, 0);
            this.addUser.Size = new System.Drawing.Size(135, 26);
            this.addUser.TabIndex = 11;
            this.addUser.Text = "Add user";
            this.addUser.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.addUser.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.addUser.UseVisualStyleBackColor = true;
            this.addUser.Click += new System.EventHandler(this.addUser_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label3.Location = new System.Drawing.Point(10, 10);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(167, 18);
            this.label3.TabIndex = 15;
            this.label3.Text = "Add and suppress users";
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
            // authTable
            // 
            this.authTable.AllowUserToAddRows = false;
            this.authTable.AllowUserToDeleteRows = false;
            this.authTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.authTable.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.pluginName});
            this.authTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.authTable.Location = new System.Drawing.Point(12, 90);
            this.authTable.Name = "authTable";
            this.authTable.RowHeadersVisible = false;
            this.authTable.RowTemplate.Height = 24;
            this.authTable.Size = new System.Drawing.Size(907, 143);
            this.authTable.TabIndex = 10;
            // 
            // pluginName
            // 
            this.pluginName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.pluginName.Frozen = true;
            this.pluginName.HeaderText = "Plugin name";
            this.pluginName.MinimumWidth = 160;
            this.pluginName.Name = "pluginName";
            this.pluginName.ReadOnly = true;
            this.pluginName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.pluginName.Width = 160;
            // 
            // GUI
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(931, 629);
            this.Name = "GUI";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Authorisation";
            this.genericEntryPanel.ResumeLayout(false);
            this.customOrGenericPanel.ResumeLayout(false);
            this.rootPanel.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel14.ResumeLayout(false);
            this.panel14.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.authTable)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.DataGridView authTable;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button addUser;
        private System.Windows.Forms.TextBox userName;
        private System.Windows.Forms.Button suppressUser;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.DataGridViewTextBoxColumn pluginName;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel14;
        protected System.Windows.Forms.Button createSubCorp;
        private System.Windows.Forms.Label label7;
        protected System.Windows.Forms.TextBox userSubCorp;
    }
}
