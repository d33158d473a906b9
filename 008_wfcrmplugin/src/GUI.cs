/*
 * Shows a Windows Forms menu of customer relationship activities that opens screens from other
 * plugin assemblies. Each of the four enabled buttons follows the same path: its handler posts
 * status 0 and then 100 through HRLogger, builds a new control from another plugin, sets that
 * control's mode by a string, and passes it to the HRTopCtrl held since construction so it shows
 * in a tab titled like the button. The constructor lays out the form before handing it to
 * Conf.ConfigureGUIA2IM and then stores the controller that every handler depends on.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using a2i2m.system;
using a2im_ctrl;

using uc_order_plugin;
using uc_client_plugin;
using crud_product_plugin;


// UUT startpoint for this assembly
namespace wf_crm_plugin
{
    /// <summary>
    /// GUI is the constructor of the /A2iM/ process plugin wf_crm_plugin
    /// This workflow allow to select workflow to handle cliemts, quotes
    /// </summary>
    public class GUI : Form
    {

        /// <summary>
        /// The body is empty and nothing in this form calls it.
        /// </summary>
        public static void UsedForJIT()
        {
            // This method allow the JIT compile
            // to select witch assemblies are needed to join without error
            // so do not remove, do not rename the method,
            // and do not remove this comments

        }

        /// <summary>
        /// Assigned once in the constructor and read by every click handler, none of which checks
        /// it for null.
        /// </summary>
        private HRTopCtrl hrTopCtrl;

        /// <summary>
        /// GUI construstor of the wf_crm_plugin
        /// </summary>
        /// <param name="hrtop"> hrTopCtrl link controller to the /A2iM/ system</param>
        public GUI(HRTopCtrl hrtop)
        {
            // constructor
            InitializeComponent();
            // Runs after InitializeComponent, so the form passed here already holds its panel,
            // buttons and image list.
            Conf.ConfigureGUIA2IM(this);
            // Assigned after configuration, so Conf.ConfigureGUIA2IM cannot reach the controller
            // through this field.
            this.hrTopCtrl = hrtop;
        }


        //////////////////////////////////////
        ///  button call back methods 
        ///  returns Void
        //////////////////////////////////////

        /// <summary>
        /// createClients_Click method allow to create multiclients and contacs
        /// </summary>
        /// <param name="sender">button who fire the event</param>
        /// <param name="e">event</param>
        public void createClients_Click(object sender, EventArgs e)
        {
            // for progress bar
            HRLogger.DisplayStatus("Instantiating plugin",0);

            // create new plugin user control
            uc_client_plugin.GUI aplug = new uc_client_plugin.GUI();

            // for progress bar
            HRLogger.DisplayStatus("Finished operation",100);
                     
            // The mode is set after the status has already reported 100, so the progress covers
            // only building the control.
            aplug.SetUCMode("CreateMulty");
           
            
            // The tab title repeats the button text.
            hrTopCtrl.DisplayInTab(aplug,"Create clients");  

        }

        /// <summary>
        /// createQuotes_Click method allow to create quotes
        /// </summary>
        /// <param name="sender">button who fire the event</param>
        /// <param name="e">event</param>
        public void createQuotes_Click(object sender, EventArgs e)
        {
            // for progress bar
            HRLogger.DisplayStatus("Instantiating plugin",0);

            // create new plugin user control
            uc_order_plugin.GUI aplug = new uc_order_plugin.GUI();

            // for progress bar
            HRLogger.DisplayStatus("Finished operation",100);
                       
            // The same uc_order_plugin.GUI type serves both quote buttons, and only this mode
            // string tells them apart: "QuoteOnly" here, "ConfirmOnly" in confirmQuotes_Click.
            aplug.SetUCMode("QuoteOnly");
            
            hrTopCtrl.DisplayInTab(aplug,"Create quotes");  

        }

        /// <summary>
        /// confirmQuotes_Click method allow to confirm quotes
        /// </summary>
        /// <param name="sender">button who fire the event</param>
        /// <param name="e">event</param>
        public void confirmQuotes_Click(object sender, EventArgs e)
        {
            // for progress bar
            HRLogger.DisplayStatus("Instantiating plugin",0);

            // create new plugin user controll
            uc_order_plugin.GUI aplug = new uc_order_plugin.GUI();

            // for progress bar
            HRLogger.DisplayStatus("Finished operation",100);
                       
            // Each click builds a separate order control from the one made for quote creation.
            aplug.SetUCMode("ConfirmOnly");
            
            hrTopCtrl.DisplayInTab(aplug,"Confirm quotes");  

        }

        /// <summary>
        /// productInfo_Click method allow to cosult product informations
        /// </summary>
        /// <param name="sender">button who fire the event</param>
        /// <param name="e">event</param>
        public void productInfo_Click(object sender, EventArgs e)
        {
            // for progress bar
            HRLogger.DisplayStatus("Instantiating plugin",0);

            // create new plugin user controll
            crud_product_plugin.GUI aplug = new crud_product_plugin.GUI();

            // for progress bar
            HRLogger.DisplayStatus("Finished operation",100);
                       
            (aplug as CrudGUICtrl).SetCRUDMode("ConsultMulty");
            
            // The product control gets its mode through a cast to CrudGUICtrl and SetCRUDMode, not
            // through SetUCMode as the other handlers do.
            hrTopCtrl.DisplayInTab(aplug,"Provide product information");  

        }
               
        //////////////////////////////////////
        ///  button end of call back methods 
        //////////////////////////////////////


        // dispose of UUT
        protected override void Dispose(bool disposing)
        {
            // components is created in InitializeComponent, and the null check covers disposal
            // before that point.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base Form then disposes the panel and the controls added to it.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        // GUI constructor - Instiantiation of the form objects ////////////////////
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GUI));
            this.label1 = new System.Windows.Forms.Label();
            this.createNewClient = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.createQuote = new System.Windows.Forms.Button();
            this.confirmQuote = new System.Windows.Forms.Button();
            this.productInfo = new System.Windows.Forms.Button();
            this.techSupport = new System.Windows.Forms.Button();
            this.mailingCampaign = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label1.Location = new System.Drawing.Point(10, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(310, 18);
            this.label1.TabIndex = 0;
            this.label1.Text = "Customer Relationship Management Activities";
            // 
            // createNewClient
            // 
            this.createNewClient.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.createNewClient.ImageKey = "a2im_login.png";
            this.createNewClient.ImageList = this.imageList1;
            this.createNewClient.Location = new System.Drawing.Point(10, 40);
            this.createNewClient.Name = "createNewClient";
            this.createNewClient.Size = new System.Drawing.Size(300, 26);
            this.createNewClient.TabIndex = 1;
            this.createNewClient.Text = "Create clients";
            this.createNewClient.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.createNewClient.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.createNewClient.UseVisualStyleBackColor = true;
            this.createNewClient.Click += new System.EventHandler(createClients_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "a2im_core_consult.png");
            this.imageList1.Images.SetKeyName(1, "a2im_core_edit.png");
            this.imageList1.Images.SetKeyName(2, "a2im_core_ok.png");
            this.imageList1.Images.SetKeyName(3, "a2im_login.png");
            // 
            // createQuote
            // 
            this.createQuote.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.createQuote.ImageKey = "a2im_core_edit.png";
            this.createQuote.ImageList = this.imageList1;
            this.createQuote.Location = new System.Drawing.Point(10, 80);
            this.createQuote.Name = "createQuote";
            this.createQuote.Size = new System.Drawing.Size(300, 26);
            this.createQuote.TabIndex = 2;
            this.createQuote.Text = "Create quotes";
            this.createQuote.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.createQuote.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.createQuote.UseVisualStyleBackColor = true;
            this.createQuote.Click += new System.EventHandler(createQuotes_Click);
            // 
            // confirmQuote
            // 
            this.confirmQuote.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.confirmQuote.ImageKey = "a2im_core_ok.png";
            this.confirmQuote.ImageList = this.imageList1;
            this.confirmQuote.Location = new System.Drawing.Point(10, 120);
            this.confirmQuote.Name = "confirmQuote";
            this.confirmQuote.Size = new System.Drawing.Size(300, 26);
            this.confirmQuote.TabIndex = 3;
            this.confirmQuote.Text = "Confirm quotes";
            this.confirmQuote.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.confirmQuote.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.confirmQuote.UseVisualStyleBackColor = true;
            this.confirmQuote.Click += new System.EventHandler(confirmQuotes_Click);
            // 
            // productInfo
            // 
            this.productInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.productInfo.ImageKey = "a2im_core_consult.png";
            this.productInfo.ImageList = this.imageList1;
            this.productInfo.Location = new System.Drawing.Point(10, 160);
            this.productInfo.Name = "productInfo";
            this.productInfo.Size = new System.Drawing.Size(300, 26);
            this.productInfo.TabIndex = 4;
            this.productInfo.Text = "Provide product information";
            this.productInfo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.productInfo.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.productInfo.UseVisualStyleBackColor = true;
            this.productInfo.Click += new System.EventHandler(productInfo_Click);
            // 
            // techSupport
            // 
            this.techSupport.Enabled = false;
            this.techSupport.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.techSupport.ImageKey = "a2im_core_consult.png";
            this.techSupport.ImageList = this.imageList1;
            this.techSupport.Location = new System.Drawing.Point(10, 200);
            this.techSupport.Name = "techSupport";
            this.techSupport.Size = new System.Drawing.Size(300, 26);
            this.techSupport.TabIndex = 5;
            this.techSupport.Text = "Provide product technical support";
            this.techSupport.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.techSupport.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.techSupport.UseVisualStyleBackColor = true;
            // 
            // mailingCampaign
            // 
            this.mailingCampaign.Enabled = false;
            this.mailingCampaign.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.mailingCampaign.ImageKey = "a2im_core_consult.png";
            this.mailingCampaign.ImageList = this.imageList1;
            this.mailingCampaign.Location = new System.Drawing.Point(10, 240);
            this.mailingCampaign.Name = "mailingCampaign";
            this.mailingCampaign.Size = new System.Drawing.Size(300, 26);
            this.mailingCampaign.TabIndex = 6;
            this.mailingCampaign.Text = "Manage mailing campaign";
            this.mailingCampaign.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.mailingCampaign.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.mailingCampaign.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.mailingCampaign);
            this.panel1.Controls.Add(this.createNewClient);
            this.panel1.Controls.Add(this.techSupport);
            this.panel1.Controls.Add(this.createQuote);
            this.panel1.Controls.Add(this.productInfo);
            this.panel1.Controls.Add(this.confirmQuote);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(886, 473);
            this.panel1.TabIndex = 7;
            // 
            // GUI
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(886, 473);
            this.Controls.Add(this.panel1);
            this.Name = "GUI";
            this.Text = "CRM WF";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion


        /// <summary>
        /// Owns imageList1, which was built with this container, so disposing components also
        /// releases the image list.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button createNewClient;
        private System.Windows.Forms.Button createQuote;
        private System.Windows.Forms.Button confirmQuote;
        private System.Windows.Forms.Button productInfo;
        private System.Windows.Forms.Button techSupport;
        /// <summary>
        /// This button and techSupport are disabled and have no Click handler attached.
        /// </summary>
        private System.Windows.Forms.Button mailingCampaign;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Its keys, set in InitializeComponent, must match the ImageKey strings on the buttons, or
        /// a button shows no image.
        /// </summary>
        private System.Windows.Forms.ImageList imageList1;

    }
}

// END GUI constructor - Instiantiation 
