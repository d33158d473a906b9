namespace uc_price_list_plugin
{
	public partial class GUI
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Panel thePriceList;
		private crud_price_list_plugin.GUI crudPriceList;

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
			this.thePriceList = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// thePriceList
			// 
			this.thePriceList.AutoScroll = true;
			this.thePriceList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.thePriceList.Location = new System.Drawing.Point(0, 0);
			this.thePriceList.Name = "thePriceList";
			this.thePriceList.Size = new System.Drawing.Size(886, 473);
			this.thePriceList.TabIndex = 0;
			// 
			// GUI
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(886, 473);
			this.Controls.Add(this.thePriceList);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.Name = "GUI";
			this.Text = "Price list UC";
			this.ResumeLayout(false);
		}

		#endregion
	}
}
