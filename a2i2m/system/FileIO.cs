/*
 * Keeps named files on disk, each name being its path, with virtual methods so a subclass can keep
 * them elsewhere; the shared instance fio is what callers use. Writers first create the missing
 * folder and replace any existing file; ReadFile and DeleteFile report a missing file by null or
 * false, while ReadFileStr throws. GetFiles lists a folder sorted by name, so scans over elements
 * see a stable order.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace a2i2m.system
{
    /// <summary>
    /// The store of named files: here plain disk files, named by their path. FileDB overrides it to keep
    /// them in a database.
    /// </summary>
    public class FileIO
    {
        /// <summary>
        /// Assigning a subclass instance here redirects every caller that goes through fio.
        /// </summary>
        public static FileIO fio = new FileIO();

        private static void MakeFolder(string name)
        {
            // A bare file name has no folder part, so nothing is created.
            string folder = Path.GetDirectoryName(name);
            if (!string.IsNullOrEmpty(folder))
                Directory.CreateDirectory(folder);
        }

        public virtual bool WriteFile(string name, XmlDocument xmlDoc)
        {
            MakeFolder(name);
            // File.Create empties an existing file before the document is saved.
            using (FileStream file = File.Create(name))
                xmlDoc.Save(file);
            return true;
        }

        public virtual bool WriteFile(string name, string content)
        {
            MakeFolder(name);
            File.WriteAllText(name, content, Encoding.UTF8);
            return true;
        }

        public virtual bool WriteFile(string name, byte[] bytes)
        {
            MakeFolder(name);
            File.WriteAllBytes(name, bytes);
            return true;
        }

        public virtual byte[] ReadFile(string name)
        {
            return File.Exists(name) ? File.ReadAllBytes(name) : null;
        }

        public virtual string ReadFileStr(string name)
        {
            // Unlike ReadFile, a missing file throws FileNotFoundException here.
            return File.ReadAllText(name, Encoding.UTF8);
        }

        public virtual bool ReadFile(string name, XmlDocument xmlDoc)
        {
            if (!File.Exists(name))
                return false;
            using (FileStream file = File.OpenRead(name))
                xmlDoc.Load(file);
            return true;
        }

        public virtual bool ExistsFile(string name)
        {
            return File.Exists(name);
        }

        public virtual bool DeleteFile(string name)
        {
            if (!File.Exists(name))
                return false;
            File.Delete(name);
            return true;
        }

        /// <summary>
        /// The files of folder whose names end with ext, as names ReadFile takes.
        /// </summary>
        public virtual string[] GetFiles(string folder, string ext)
        {
            List<string> names = new List<string>();
            if (Directory.Exists(folder))
                foreach (string name in Directory.GetFiles(folder))
                    if (name.EndsWith(ext))
                        names.Add(name);
            names.Sort();
            return names.ToArray();
        }

        public virtual bool DeleteAllFiles()
        {
            // Only files are removed; the folders stay.
            foreach (string folder in new string[] { HRConfig.elementsFolder, HRConfig.attachmentsFolder, HRConfig.metaElementsFolder })
                foreach (string name in GetFiles(folder, ""))
                    File.Delete(name);
            return true;
        }
    }
}
