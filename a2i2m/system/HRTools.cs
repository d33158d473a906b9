using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Windows.Forms;
using a2i2m.repository;
using a2i2m.ws_wrapper;

namespace a2i2m.system
{
    public static class HRTools
    {
        public const string pluginListName = "plugins.txt";

        internal static Func<byte[], byte[]> compress;
        internal static Func<byte[], byte[]> decompress;

        private static HRElementFactory localFactory = new HRElementFactory();
        private static HRSupport localSupport = new HRSupport();
        private static string pluginListFolder;
        private static List<string[]> pluginList;

        /// <summary>
        /// The factory over this program's own store (FileIO.fio).
        /// </summary>
        public static HRElementFactory GetHRElementFactory()
        {
            return localFactory;
        }

        /// <summary>
        /// The server's factory when connected, else the local one.
        /// </summary>
        public static HRElementFactory GetHRElemFactoryWS()
        {
            if (!HRConfig.connected)
                return localFactory;
            return (HRElementFactory)new WSProxy(typeof(HRElementFactory), HRConfig.wsUrl + "HRElemFactoryWS").GetTransparentProxy();
        }

        public static HRSupport GetHRSupportWS()
        {
            if (!HRConfig.connected)
                return localSupport;
            return (HRSupport)new WSProxy(typeof(HRSupport), HRConfig.wsUrl + "HRSupportWS").GetTransparentProxy();
        }

        /// <summary>
        /// The local path of a file of the plug-ins folder. When that folder is the service address the
        /// file is first fetched into the cache (installRoot/plugins), if connected; offline, or if the
        /// server can't be reached, the cached copy is used.
        /// </summary>
        public static string GetPluginFile(string fileName)
        {
            if (!HRConfig.pluginsFolder.StartsWith("http"))
                return HRConfig.pluginsFolder + fileName;
            string cached = HRConfig.installRoot + "plugins" + Path.DirectorySeparatorChar + fileName;
            if (!HRConfig.connected)
                return cached;
            try
            {
                byte[] content = new WebClient().DownloadData(HRConfig.pluginsFolder + fileName);
                Directory.CreateDirectory(Path.GetDirectoryName(cached));
                File.WriteAllBytes(cached, content);
            }
            catch (WebException)
            {
            }
            return cached;
        }

        /// <summary>
        /// Column k of the plug-in list: 0 display name, 1 file name, 2 meta name (null when none).
        /// </summary>
        public static string[] GetAllPlugins(int k)
        {
            if (pluginList == null || pluginListFolder != HRConfig.pluginsFolder)
            {
                List<string[]> lines = new List<string[]>();
                foreach (string line in File.ReadAllLines(GetPluginFile(pluginListName)))
                    if (line.Trim().Length > 0)
                        lines.Add(line.Split(';'));
                pluginList = lines;
                pluginListFolder = HRConfig.pluginsFolder;
            }
            string[] column = new string[pluginList.Count];
            for (int i = 0; i < column.Length; i++)
                column[i] = pluginList[i].Length > k && pluginList[i][k].Length > 0 ? pluginList[i][k] : null;
            return column;
        }

        public static string GetNSName(string file)
        {
            return Path.GetFileNameWithoutExtension(file);
        }

        public static void AddCsiType(string name, Type type)
        {
            csinterpretor.CsInterpretor.AddType(name, type);
        }

        public static byte[] CompressData(byte[] data)
        {
            return compress(data);
        }

        public static byte[] DecompressData(byte[] data)
        {
            return decompress(data);
        }

        public static byte[] LoadFile(Stream stream)
        {
            using (stream)
            {
                MemoryStream content = new MemoryStream();
                stream.CopyTo(content);
                return content.ToArray();
            }
        }

        public static byte[] LoadFile(string fileName)
        {
            return File.ReadAllBytes(fileName);
        }

        public static void SaveFile(Stream stream, byte[] data)
        {
            using (stream)
                stream.Write(data, 0, data.Length);
        }

        public static void SaveFile(string fileName, byte[] data)
        {
            File.WriteAllBytes(fileName, data);
        }

        /// <summary>
        /// The folder of a file path, without the last separator.
        /// </summary>
        public static string GetFilePath(string filePath)
        {
            return Path.GetDirectoryName(filePath);
        }

        public static string GetFileWithoutExtension(string filePath)
        {
            return Path.Combine(Path.GetDirectoryName(filePath), Path.GetFileNameWithoutExtension(filePath));
        }

        public static string GetFileWithoutPath(string filePath)
        {
            return Path.GetFileName(filePath);
        }

        /// <summary>
        /// The element name (Meta_id) of a UI or file path.
        /// </summary>
        public static string GetINFromUI(string ui)
        {
            return Path.GetFileNameWithoutExtension(ui);
        }

        public static long GetIDFromUI(string ui)
        {
            string name = GetINFromUI(ui);
            return long.Parse(name.Substring(name.LastIndexOf('_') + 1));
        }
    }
}
