/*
 * Supply chain launcher form: a panel of buttons, each of whose Click handlers creates another
 * plugin's GUI, sets a mode string on it, and passes it to the HRTopCtrl given to the constructor
 * to be displayed in a tab under a title. The constructor runs InitializeComponent first, so every
 * control and handler hookup exists before the form is passed to Conf.ConfigureGUIA2IM, and only
 * then stores the tab host. Each handler reports status through HRLogger at 0 before creating the
 * plugin and at 100 after.
 */
using System;

using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using System.Resources;

using a2im_ctrl;


namespace wf_scm_plugin
{
    public class GUI : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit Dispose call, not from a finalizer; it
            // owns imageList1 because that list was created with this.components.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private Label label1;
        private Button shipConfirmeOrders;
        private Button upGradeStocks;
        private Button confirmQuote;
        private Panel panel1;


        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GUI));
            this.label1 = new System.Windows.Forms.Label();
            this.shipConfirmeOrders = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.upGradeStocks = new System.Windows.Forms.Button();
            this.confirmQuote = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.updatePriceList = new System.Windows.Forms.Button();
            this.createProducts = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label1.Location = new System.Drawing.Point(10, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(245, 18);
            this.label1.TabIndex = 0;
            this.label1.Text = "Supply Chain Management Activities";
            // 
            // shipConfirmeOrders
            // 
            this.shipConfirmeOrders.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.shipConfirmeOrders.ImageKey = "a2im_core_send.png";
            this.shipConfirmeOrders.ImageList = this.imageList1;
            this.shipConfirmeOrders.Location = new System.Drawing.Point(10, 40);
            this.shipConfirmeOrders.Name = "shipConfirmeOrders";
            this.shipConfirmeOrders.Size = new System.Drawing.Size(360, 26);
            this.shipConfirmeOrders.TabIndex = 1;
            this.shipConfirmeOrders.Text = "Ship confirmed orders";
            this.shipConfirmeOrders.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.shipConfirmeOrders.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.shipConfirmeOrders.UseVisualStyleBackColor = true;
            this.shipConfirmeOrders.Click += new System.EventHandler(this.shipConfirmedOrders_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "a2im_core_house.png");
            this.imageList1.Images.SetKeyName(1, "a2im_core_create.png");
            this.imageList1.Images.SetKeyName(2, "a2im_core_send.png");
            // 
            // upGradeStocks
            // 
            this.upGradeStocks.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.upGradeStocks.ImageKey = "a2im_core_house.png";
            this.upGradeStocks.ImageList = this.imageList1;
            this.upGradeStocks.Location = new System.Drawing.Point(10, 80);
            this.upGradeStocks.Name = "upGradeStocks";
            this.upGradeStocks.Size = new System.Drawing.Size(360, 26);
            this.upGradeStocks.TabIndex = 2;
            this.upGradeStocks.Text = "Upgrade stocks";
            this.upGradeStocks.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.upGradeStocks.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.upGradeStocks.UseVisualStyleBackColor = true;
            this.upGradeStocks.Click += new System.EventHandler(this.upgradeStocks_Click);
            // 
            // confirmQuote
            // 
            this.confirmQuote.Enabled = false;
            this.confirmQuote.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.confirmQuote.ImageKey = "a2im_core_house.png";
            this.confirmQuote.ImageList = this.imageList1;
            this.confirmQuote.Location = new System.Drawing.Point(10, 200);
            this.confirmQuote.Name = "confirmQuote";
            this.confirmQuote.Size = new System.Drawing.Size(360, 26);
            this.confirmQuote.TabIndex = 3;
            this.confirmQuote.Text = "Stocks procurement";
            this.confirmQuote.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.confirmQuote.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.confirmQuote.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.updatePriceList);
            this.panel1.Controls.Add(this.createProducts);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.shipConfirmeOrders);
            this.panel1.Controls.Add(this.upGradeStocks);
            this.panel1.Controls.Add(this.confirmQuote);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(886, 473);
            this.panel1.TabIndex = 7;
            // 
            // updatePriceList
            // 
            this.updatePriceList.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.updatePriceList.ImageKey = "a2im_core_house.png";
            this.updatePriceList.ImageList = this.imageList1;
            this.updatePriceList.Location = new System.Drawing.Point(10, 160);
            this.updatePriceList.Name = "updatePriceList";
            this.updatePriceList.Size = new System.Drawing.Size(360, 26);
            this.updatePriceList.TabIndex = 5;
            this.updatePriceList.Text = "Upgrade price list";
            this.updatePriceList.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.updatePriceList.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.updatePriceList.UseVisualStyleBackColor = true;
            this.updatePriceList.Click += new System.EventHandler(this.updatePriceList_Click);
            // 
            // createProducts
            // 
            this.createProducts.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.createProducts.ImageKey = "a2im_core_create.png";
            this.createProducts.ImageList = this.imageList1;
            this.createProducts.Location = new System.Drawing.Point(10, 120);
            this.createProducts.Name = "createProducts";
            this.createProducts.Size = new System.Drawing.Size(360, 26);
            this.createProducts.TabIndex = 4;
            this.createProducts.Text = "Create products";
            this.createProducts.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.createProducts.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.createProducts.UseVisualStyleBackColor = true;
            this.createProducts.Click += new System.EventHandler(this.createProducts_Click);
            // 
            // GUI
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(886, 473);
            this.Controls.Add(this.panel1);
            this.Name = "GUI";
            this.Text = "SCM WF";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        public static void UsedForJIT()
        {

        }

        private ImageList imageList1;
        private Button createProducts;
        private Button updatePriceList;
        /// <summary>
        /// Tab host used by every click handler; if the constructor receives null, the first click
        /// on any wired button throws NullReferenceException at DisplayInTab.
        /// </summary>
        private HRTopCtrl hrTopCtrl;

        public GUI(HRTopCtrl hrtop)
        {
            InitializeComponent();
            Conf.ConfigureGUIA2IM(this);

            hrTopCtrl = hrtop;
        }

        public void shipConfirmedOrders_Click(Object sender, EventArgs e)
        {
            // Instantiate the ship confirmed orders plugin
            a2i2m.system.HRLogger.DisplayStatus(
                        "Instantiating plugin", 0);

            // A new plugin GUI is created on every click; nothing is kept in a field between
            // clicks.
            uc_order_plugin.GUI shipOrders
                        = new uc_order_plugin.GUI();

            // The 100 status is reported once the plugin's constructor returns, before its mode is
            // set and before it is handed to the tab host.
            a2i2m.system.HRLogger.DisplayStatus(
                        "Finished operation", 100);

            // Mode is set before DisplayInTab, so the plugin already has it when it is passed to
            // the host.
            shipOrders.SetUCMode("ShipOnly");

            // Display this triggered plugin GUI in a new upper level tab
            hrTopCtrl.DisplayInTab(shipOrders, "Ship confirmed orders");
        }


        public void upgradeStocks_Click(Object sender, EventArgs e)
        {
            // Instantiate the update stocks plugin
            a2i2m.system.HRLogger.DisplayStatus(
                        "Instantiating plugin", 0);

            uc_stock_plugin.GUI upgradeStocks
                        = new uc_stock_plugin.GUI();

            a2i2m.system.HRLogger.DisplayStatus(
                        "Finished operation", 100);

            upgradeStocks.SetUCMode("UpgradeOnly");

            // Display this triggered plugin GUI in a new upper level tab
            hrTopCtrl.DisplayInTab(upgradeStocks, "Upgrade stocks");
        }

        public void createProducts_Click(Object sender, EventArgs e)
        {
            // Instantiate the create products plugin
            a2i2m.system.HRLogger.DisplayStatus(
                        "Instantiating plugin", 0);

            crud_product_plugin.GUI createProducts
                        = new crud_product_plugin.GUI();

            a2i2m.system.HRLogger.DisplayStatus(
                        "Finished operation", 100);

            // This plugin takes its mode through SetCRUDMode rather than SetUCMode.
            createProducts.SetCRUDMode("CreateMulty");

            // Display this triggered plugin GUI in a new upper level tab
            hrTopCtrl.DisplayInTab(createProducts, "Create products");
        }

        /// <summary>
        /// Private unlike the other handlers, but still reached through the Click subscription
        /// added in InitializeComponent.
        /// </summary>
        private void updatePriceList_Click(object sender, EventArgs e)
        {
            // Instantiate the update price list plugin
            a2i2m.system.HRLogger.DisplayStatus(
                        "Instantiating plugin", 0);

            uc_price_list_plugin.GUI updatePriceList
                        = new uc_price_list_plugin.GUI();

            a2i2m.system.HRLogger.DisplayStatus(
                        "Finished operation", 100);

            updatePriceList.SetUCMode("UpgradeOnly");

            // Display this triggered plugin GUI in a new upper level tab
            hrTopCtrl.DisplayInTab(updatePriceList, "Upgrade price list");
        }
    }
}
