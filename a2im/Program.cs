using System;
using System.Windows.Forms;
using a2i2m.system;
using a2im_ctrl;

namespace a2im
{
    /// <summary>
    /// The client: a2im.exe [service address], e.g. http://localhost:8080/ (the vendor's address by
    /// default). Plug-ins are cached in the program's folder.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            if (args.Length > 0)
                Conf.wsUrl = args[0];
            HRConfig.installRoot = AppDomain.CurrentDomain.BaseDirectory;
            Application.Run(new HRTopCtrl());
        }
    }
}
