using System;
using System.Windows.Forms;

namespace a2i2m.system
{
    /// <summary>
    /// Messages to the user. Each entry is a replaceable delegate: the window sets DisplayStatus, and
    /// tests may answer the dialogs.
    /// </summary>
    public static class HRLogger
    {
        public static Action<string, int> DisplayStatus = delegate (string status, int percent) { };
        public static Action<string, string> GUIInfo = delegate (string message, string title) { MessageBox.Show(message, title); };
        public static Action<string> GUIFatalError = delegate (string message) { MessageBox.Show(message, "Fatal error"); };
        public static Func<string, string, bool> GUIQuestion = delegate (string message, string title)
        {
            return MessageBox.Show(message, title, MessageBoxButtons.YesNo) == DialogResult.Yes;
        };
    }
}
