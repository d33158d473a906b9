/*
 * Shows a window where two selectors at the top pick a price list and a stock for a client editing
 * form embedded below them. The constructor builds the designer layout, embeds the client form in
 * the order panel and registers one callback per selector. Each callback either returns a new
 * editor for its element type or passes the chosen name to the embedded form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using a2i2m.system;
using a2im_ctrl;

namespace uc_client_plugin
{
	public class GUI : Form
	{
		#region Initialisation

		/// <summary>This function has been added intentionally by A2iM, to make sure to compile all code used by a plug-in.
		/// </summary>
		public static void UsedForJIT()
		{
		}

		public GUI()
		{
			InitializeComponent();

			crudClient = new crud_client_plugin.GUI();
			// A Form must stop being top-level before it can be added to another control's
			// Controls collection; otherwise WinForms throws.
			crudClient.TopLevel = false;
			crudClient.FormBorderStyle = FormBorderStyle.None;
			crudClient.Dock = DockStyle.Fill;
			theOrder.Controls.Add(crudClient);
			crudClient.Show();

			priceListSubElementSelector.SetUseCallBack(usePriceList);
			stockSubElementSelector.SetUseCallBack(useStock);

			Conf.ConfigureGUIA2IM(this);
		}

		public void SetUCMode(string mode)
		{
			// Only this mode reaches the embedded form; any other mode is logged as a fatal GUI
			// error.
			if (mode=="CreateMulty") {
				crudClient.SetCRUDMode(mode);
			}
			else
				HRLogger.GUIFatalError("UCMode "+mode+" isn't supported here");
		}

		/// <summary>
		/// When getCrud is true, a new price list editor is returned; otherwise elemName goes to
		/// the embedded form and null is returned.
		/// </summary>
		private CrudGUICtrl usePriceList(Boolean getCrud, String elemName) {
			if(getCrud) return new crud_price_list_plugin.GUI();
			else {
				crudClient.SetPriceList(elemName);
				return null;
			}
		}

		private CrudGUICtrl useStock(Boolean getCrud, String elemName) {
			if(getCrud) return new crud_stock_plugin.GUI();
			else {
				crudClient.SetStock(elemName);
				return null;
			}
		}
		/// <summary>
		/// dispose on closing GUI
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion
		#region Désigner generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
                        this.imageList1 = new System.Windows.Forms.ImageList (this.components);
                        this.panel1 = new System.Windows.Forms.Panel ();
                        this.stockSubElementSelector = new a2im_ctrl.SubElementSelector ();
                        this.priceListSubElementSelector = new a2im_ctrl.SubElementSelector ();
                        this.theOrder = new System.Windows.Forms.Panel ();
                        this.panel2 = new System.Windows.Forms.Panel ();
                        panel1.SuspendLayout ();
                        this.SuspendLayout ();

                        //
                        // imageList1
                        //
                        this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(new System.ComponentModel.ComponentResourceManager (typeof(GUI)).GetObject ("imageList1.ImageStream")));
                        this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
                        this.imageList1.Images.SetKeyName (0, "a2im_core_consult.png");
                        this.imageList1.Images.SetKeyName (1, "a2im_blue_plus.png");
                        this.imageList1.Images.SetKeyName (2, "a2im_core_ok.png");
                        this.imageList1.Images.SetKeyName (3, "a2im_core_search.png");

                        panel1.Controls.Add (this.stockSubElementSelector);
                        panel1.Controls.Add (this.priceListSubElementSelector);
                        panel1.Dock = System.Windows.Forms.DockStyle.Top;
                        panel1.Location = new System.Drawing.Point (0, 0);
                        panel1.Name = "panel1";
                        panel1.Size = new System.Drawing.Size (886, 150);
                        panel1.TabIndex = 5;

                        this.stockSubElementSelector.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                        this.stockSubElementSelector.Font = new System.Drawing.Font ("Microsoft Sans Serif", 9F);
                        this.stockSubElementSelector.Location = new System.Drawing.Point (440, 10);
                        this.stockSubElementSelector.Name = "stockSubElementSelector";
                        this.stockSubElementSelector.Size = new System.Drawing.Size (410, 130);
                        this.stockSubElementSelector.TabIndex = 14;

                        this.priceListSubElementSelector.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                        this.priceListSubElementSelector.Font = new System.Drawing.Font ("Microsoft Sans Serif", 9F);
                        this.priceListSubElementSelector.Location = new System.Drawing.Point (10, 10);
                        this.priceListSubElementSelector.Name = "priceListSubElementSelector";
                        this.priceListSubElementSelector.Size = new System.Drawing.Size (410, 130);
                        this.priceListSubElementSelector.TabIndex = 13;

                        //
                        // theOrder
                        //
                        this.theOrder.AutoScroll = true;
                        this.theOrder.Dock = System.Windows.Forms.DockStyle.Fill;
                        this.theOrder.Location = new System.Drawing.Point (0, 165);
                        this.theOrder.Name = "theOrder";
                        this.theOrder.Size = new System.Drawing.Size (886, 308);
                        this.theOrder.TabIndex = 6;
                        //
                        // panel2
                        //
                        this.panel2.BackColor = System.Drawing.Color.Black;
                        this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
                        this.panel2.Location = new System.Drawing.Point (0, 150);
                        this.panel2.Name = "panel2";
                        this.panel2.Size = new System.Drawing.Size (886, 15);
                        this.panel2.TabIndex = 7;

                        //
                        // GUI
                        //
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
		this.ClientSize = new System.Drawing.Size(886, 473);
		this.Controls.Add(this.theOrder);
		this.Controls.Add(this.panel2);
		this.Controls.Add(this.panel1);

                        this.Font = new System.Drawing.Font ("Microsoft Sans Serif", 9F);
                        this.Name = "GUI";
                        this.Text = "Client UC";
                        panel1.ResumeLayout (false);
                        this.ResumeLayout (false);
		}
		/// <summary>
		/// Set in the constructor after InitializeComponent, because the order panel must exist
		/// before the form is added to it.
		/// </summary>
		private crud_client_plugin.GUI crudClient;

		#endregion

		private System.ComponentModel.IContainer components;
                private System.Windows.Forms.ImageList imageList1;
                private System.Windows.Forms.Panel panel1;
                private System.Windows.Forms.Panel theOrder;
                private System.Windows.Forms.Panel panel2;
                private a2im_ctrl.SubElementSelector stockSubElementSelector;
                private a2im_ctrl.SubElementSelector priceListSubElementSelector;


	}
}
