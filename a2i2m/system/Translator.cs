using System.Collections.Generic;
using System.IO;
using System.Text;

namespace a2i2m.system
{
    /// <summary>
    /// Translates screen texts between English and French from the pairs in translations.txt. A text
    /// already shown in the other language is mapped back, so the language can be switched both ways.
    /// </summary>
    public static class Translator
    {
        public static string Language = "EN";
        private static Dictionary<string, string> toFrench;
        private static Dictionary<string, string> toEnglish;

        public static string Translate(string text)
        {
            if (toFrench == null)
                LoadPairs();
            string translated;
            if (text != null && (Language == "FR" ? toFrench : toEnglish).TryGetValue(text, out translated))
                return translated;
            return text;
        }

        private static void LoadPairs()
        {
            toFrench = new Dictionary<string, string>();
            toEnglish = new Dictionary<string, string>();
            using (Stream s = typeof(Translator).Assembly.GetManifestResourceStream("a2i2m.translations.txt"))
            using (StreamReader reader = new StreamReader(s, Encoding.UTF8))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    int sep = line.IndexOf('=');
                    if (sep <= 0)
                        continue;
                    toFrench[line.Substring(0, sep)] = line.Substring(sep + 1);
                    toEnglish[line.Substring(sep + 1)] = line.Substring(0, sep);
                }
            }
        }
    }
}
