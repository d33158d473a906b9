using System;
using System.Windows.Forms;

using a2i2m.system;
using a2im_ctrl;

namespace uc_stock_plugin
{
	/// <summary>
	/// Use case screen holding the stock element form.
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

			crudStock = new crud_stock_plugin.GUI();
			crudStock.TopLevel = false;
			crudStock.FormBorderStyle = FormBorderStyle.None;
			crudStock.Dock = DockStyle.Fill;
			theStock.Controls.Add(crudStock);
			crudStock.Show();

			Conf.ConfigureGUIA2IM(this);
		}

		/// <summary>
		/// Only "UpgradeOnly" is accepted: the stock form then only updates existing elements. Any
		/// other mode is reported as a fatal GUI error.
		/// </summary>
		public void SetUCMode(string mode)
		{
			if (mode == "UpgradeOnly")
				crudStock.SetCRUDMode("UpdateOnly");
			else
				HRLogger.GUIFatalError("UCMode " + mode + " isn't supported here");
		}
	}
}
