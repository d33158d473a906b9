using System;
using System.Windows.Forms;

using a2i2m.system;
using a2im_ctrl;

namespace uc_price_list_plugin
{
	/// <summary>
	/// Use case screen holding the price list element form.
	/// </summary>
	public partial class GUI : Form
	{
		/// <summary>This function has been added intentionally by A2iM, to make sure to compile all code used by a plug-in.
		/// </summary>
		public static void UsedForJIT()
		{
		}

		public GUI()
		{
			InitializeComponent();

			crudPriceList = new crud_price_list_plugin.GUI();
			crudPriceList.TopLevel = false;
			crudPriceList.FormBorderStyle = FormBorderStyle.None;
			crudPriceList.Dock = DockStyle.Fill;
			thePriceList.Controls.Add(crudPriceList);
			crudPriceList.Show();

			Conf.ConfigureGUIA2IM(this);
		}

		/// <summary>
		/// Only "UpgradeOnly" is accepted: the price list form then only updates existing
		/// elements. Any other mode is reported as a fatal GUI error.
		/// </summary>
		public void SetUCMode(string mode)
		{
			if (mode == "UpgradeOnly")
				crudPriceList.SetCRUDMode("UpdateOnly");
			else
				HRLogger.GUIFatalError("UCMode " + mode + " isn't supported here");
		}
	}
}
