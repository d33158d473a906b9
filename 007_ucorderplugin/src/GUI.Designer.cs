using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace uc_order_plugin
{
	public partial class GUI
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel theOrder;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GUI));
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.panel1 = new System.Windows.Forms.Panel();
			this.productSubElementSelector = new a2im_ctrl.SubElementSelector();
			this.clientSubElementSelector = new a2im_ctrl.SubElementSelector();
			this.theOrder = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "a2im_core_consult.png");
			this.imageList1.Images.SetKeyName(1, "a2im_blue_plus.png");
			this.imageList1.Images.SetKeyName(2, "a2im_core_ok.png");
			this.imageList1.Images.SetKeyName(3, "a2im_core_search.png");
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.productSubElementSelector);
			this.panel1.Controls.Add(this.clientSubElementSelector);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(886, 150);
			this.panel1.TabIndex = 5;
			// 
			// productSubElementSelector
			// 
			this.productSubElementSelector.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.productSubElementSelector.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.productSubElementSelector.Location = new System.Drawing.Point(440, 10);
			this.productSubElementSelector.Name = "productSubElementSelector";
			this.productSubElementSelector.Size = new System.Drawing.Size(410, 130);
			this.productSubElementSelector.TabIndex = 14;
			// 
			// clientSubElementSelector
			// 
			this.clientSubElementSelector.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.clientSubElementSelector.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.clientSubElementSelector.Location = new System.Drawing.Point(10, 10);
			this.clientSubElementSelector.Name = "clientSubElementSelector";
			this.clientSubElementSelector.Size = new System.Drawing.Size(410, 130);
			this.clientSubElementSelector.TabIndex = 13;
			// 
			// theOrder
			// 
			this.theOrder.Dock = System.Windows.Forms.DockStyle.Fill;
			this.theOrder.Location = new System.Drawing.Point(0, 165);
			this.theOrder.Name = "theOrder";
			this.theOrder.Size = new System.Drawing.Size(886, 308);
			this.theOrder.TabIndex = 6;
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.Black;
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(0, 150);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(886, 15);
			this.panel2.TabIndex = 7;
			// 
			// GUI
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(886, 473);
			this.Controls.Add(this.theOrder);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.Name = "GUI";
			this.Text = "Order UC";
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		private crud_order_plugin.GUI crudOrder;
		private a2im_ctrl.SubElementSelector productSubElementSelector;
		private a2im_ctrl.SubElementSelector clientSubElementSelector;
		private System.Windows.Forms.Panel panel2;
	}
}
