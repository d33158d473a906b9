/*
 * Builds a throwaway disk store. The constructor copies the data folder beside the test binaries
 * into a fresh temporary folder, points HRConfig's folders at it in disconnected mode, sets the
 * registry to the admin of the demo corp and captures info messages in lastInfo. Dispose deletes
 * the folder. Because these settings are static, the assembly attribute turns off parallel test
 * runs.
 */
using System;
using System.IO;
using a2i2m.system;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace a2im.Tests
{
    /// <summary>
    /// A disk store in a temporary folder holding a copy of data/, with the demo corp logged in and
    /// the dialogs answered without clicks.
    /// </summary>
    public class Store : IDisposable
    {
        /// <summary>
        /// A new GUID per instance keeps stores apart; the trailing slash lets subfolder names be
        /// appended by plain concatenation.
        /// </summary>
        public readonly string root = Path.Combine(Path.GetTempPath(), "a2im_" + Guid.NewGuid().ToString("N")) + "/";
        public string lastInfo;

        public Store()
        {
            Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data"), root);
            FileIO.fio = new FileIO();
            Compressing.SetDelegates();
            HRConfig.connected = false;
            HRConfig.elementsFolder = root + "elements/";
            HRConfig.attachmentsFolder = root + "attachments/";
            HRConfig.metaElementsFolder = root + "meta_elements/";
            HRConfig.pluginsFolder = root;
            HRAppCtrl.registry["core/userName"] = "admin";
            HRAppCtrl.registry["core/corpName"] = "jalviren";
            HRLogger.GUIInfo = delegate (string message, string title) { lastInfo = message; };
        }

        /// <summary>
        /// Copies recursively; File.Copy throws on an existing target, which a freshly named root
        /// avoids.
        /// </summary>
        public static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            foreach (string folder in Directory.GetDirectories(from))
                Copy(folder, Path.Combine(to, Path.GetFileName(folder)));
        }

        public void Dispose()
        {
            Directory.Delete(root, true);
        }
    }
}
