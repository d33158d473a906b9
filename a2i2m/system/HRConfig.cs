using System;
using System.Collections;
using System.IO;

namespace a2i2m.system
{
    /// <summary>
    /// Where the store, the plug-ins and the service are; set by Conf.WebClient/WebServer and the window.
    /// </summary>
    public static class HRConfig
    {
        public static string wsUrl;
        public static string pluginsFolder;
        public static bool usingDB;
        public static bool connected = true;
        public static bool amWebClient;
        public static string installRoot = AppDomain.CurrentDomain.BaseDirectory;
        public static string elementsFolder = "elements" + Path.DirectorySeparatorChar;
        public static string attachmentsFolder = "attachments" + Path.DirectorySeparatorChar;
        public static string metaElementsFolder = "meta_elements" + Path.DirectorySeparatorChar;
        public static string elementsFolderEXP;
        public static string attachmentsFolderEXP;
        public static string metaElementsFolderEXP;
    }

    /// <summary>
    /// Session values shared by the window and the plug-ins ("core/userName", "core/corpName").
    /// </summary>
    public static class HRAppCtrl
    {
        public static Hashtable registry = new Hashtable();
    }

    [Serializable]
    public class HRException : Exception
    {
        public bool display;

        public HRException(string message, bool display) : base(message)
        {
            this.display = display;
        }

        protected HRException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }
}
