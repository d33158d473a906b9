using System;
using System.Drawing;
using System.Windows.Forms;

namespace a2i2m.system
{
    /// <summary>
    /// Base of the program's dialogs and forms; hrMessage is shown by the dialogs that display text.
    /// </summary>
    public class HRDialogForm : Form
    {
        public TextBox hrMessage = new TextBox();

        public HRDialogForm()
        {
            hrMessage.Multiline = true;
            hrMessage.ReadOnly = true;
            hrMessage.ScrollBars = ScrollBars.Vertical;
            hrMessage.Dock = DockStyle.Fill;
        }

        public void HRShowDialog()
        {
            ShowDialog();
        }

        public void HRClose()
        {
            Close();
        }
    }

    /// <summary>
    /// Tells that the security settings refused an operation; the details are appended to hrMessage.
    /// </summary>
    public class UsingCAS : HRDialogForm
    {
        public UsingCAS()
        {
            Text = "Security";
            ClientSize = new Size(500, 300);
            hrMessage.Text = "This operation was refused by the security settings of this computer.\r\n";
            Controls.Add(hrMessage);
        }
    }

    public class HRMessageBox : HRDialogForm
    {
        public HRMessageBox(string text, bool withButton)
        {
            Text = "a2im";
            ClientSize = new Size(400, 120);
            hrMessage.Text = text;
            Controls.Add(hrMessage);
            if (withButton)
            {
                Button ok = new Button();
                ok.Text = "OK";
                ok.Dock = DockStyle.Bottom;
                ok.Click += delegate (object sender, EventArgs e) { HRClose(); };
                Controls.Add(ok);
            }
        }
    }

    /// <summary>
    /// Lets the user choose one element of elementList; selectedElem stays null when none is chosen.
    /// </summary>
    public class ElementSelector : HRDialogForm
    {
        public ListBox elementList = new ListBox();
        public string selectedElem;

        public ElementSelector()
        {
            Text = "Select element";
            ClientSize = new Size(300, 300);
            elementList.Dock = DockStyle.Fill;
            Button ok = new Button();
            ok.Text = "OK";
            ok.Dock = DockStyle.Bottom;
            ok.Click += delegate (object sender, EventArgs e)
            {
                selectedElem = (string)elementList.SelectedItem;
                HRClose();
            };
            Controls.Add(elementList);
            Controls.Add(ok);
        }
    }

    /// <summary>
    /// Groups creations and saves under one transaction id, kept in the elements' histories.
    /// </summary>
    public class HRTransactionWS
    {
        private string id = "Transaction " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");

        public string CreateElement(string meta, string user, string corp)
        {
            return HRTools.GetHRElemFactoryWS().CreateElement(meta, user, corp, id);
        }

        public void SaveElem(a2i2m.element_manager.HRElementImpl elem, string user)
        {
            HRTools.GetHRElemFactoryWS().SaveElementUI(user, elem.GetUI(), elem.SerialiseHRElementImpl(), id);
        }
    }
}
