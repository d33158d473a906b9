namespace uc_stock_plugin
{
	public partial class GUI
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Panel theStock;
		private crud_stock_plugin.GUI crudStock;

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
			this.theStock = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// theStock
			// 
			this.theStock.AutoScroll = true;
			this.theStock.Dock = System.Windows.Forms.DockStyle.Fill;
			this.theStock.Location = new System.Drawing.Point(0, 0);
			this.theStock.Name = "theStock";
			this.theStock.Size = new System.Drawing.Size(886, 473);
			this.theStock.TabIndex = 0;
			// 
			// GUI
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(886, 473);
			this.Controls.Add(this.theStock);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.Name = "GUI";
			this.Text = "Stock UC";
			this.ResumeLayout(false);
		}

		#endregion
	}
}
