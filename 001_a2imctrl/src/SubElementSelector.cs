using System;
using System.Windows.Forms;
using a2i2m.system;

namespace a2im_ctrl
{
    /// <summary>
    /// Chooses an element for a use-case screen: Search opens the callback's element form in Filter
    /// mode, and Use hands the chosen element back to the callback.
    /// </summary>
    public class SubElementSelector : UserControl
    {
        /// <summary>
        /// With getCrud true, returns a new element form; otherwise uses the element named elemName.
        /// </summary>
        public delegate CrudGUICtrl UseElement(bool getCrud, string elemName);

        private UseElement use;
        private Button search = new Button();
        private ListBox found = new ListBox();
        private Button useSelected = new Button();

        public SubElementSelector()
        {
            search.Text = "Search...";
            search.Dock = DockStyle.Top;
            search.Click += search_Click;
            found.Dock = DockStyle.Fill;
            useSelected.Text = "Use selected";
            useSelected.Dock = DockStyle.Bottom;
            useSelected.Click += useSelected_Click;
            Controls.Add(found);
            Controls.Add(search);
            Controls.Add(useSelected);
        }

        public void SetUseCallBack(UseElement callback)
        {
            use = callback;
        }

        private void search_Click(object sender, EventArgs e)
        {
            CrudGUICtrl crud = use(true, null);
            crud.SetCRUDMode("Filter");
            crud.HRShowDialog();
            found.Items.Clear();
            if (crud.filteredElements != null)
                found.Items.AddRange(crud.filteredElements);
        }

        private void useSelected_Click(object sender, EventArgs e)
        {
            if (found.SelectedItem == null)
            {
                HRLogger.GUIInfo("Please select an element", "Input error");
                return;
            }
            use(false, (string)found.SelectedItem);
        }
    }
}
