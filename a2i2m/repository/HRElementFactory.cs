/*
 * Keeps the program's elements as XML documents in the store FileIO.fio: it creates them from meta
 * element templates, reads, saves, rolls back, deletes and searches them, and keeps attachments
 * and meta element files beside them. Each element is one file in elementsFolder whose path
 * ElementFile derives from its UI; ReadXml loads one file and AllElements loads every element
 * file, so Instantiate and Search can filter them with OfCorpAndMetas. Nothing is cached between
 * calls, so every search or creation reads the store anew. CreateElement names and writes what
 * Instantiate builds, and saves go through HRElementImpl.NextRevisionOf so the stored state is
 * kept as history.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using a2i2m.element_manager;
using a2i2m.system;

namespace a2i2m.repository
{
    /// <summary>
    /// All element logic over this program's store (FileIO.fio). The server runs it for its clients;
    /// an offline client runs it over its local database.
    /// </summary>
    public class HRElementFactory : MarshalByRefObject
    {
        /// <summary>
        /// The path of an element's file: elementsFolder, then what HRTools.GetINFromUI makes of
        /// ui, then ".xml".
        /// </summary>
        private static string ElementFile(string ui)
        {
            return HRConfig.elementsFolder + HRTools.GetINFromUI(ui) + ".xml";
        }

        private static XmlDocument ReadXml(string name)
        {
            XmlDocument doc = new XmlDocument();
            // Gives null when FileIO.fio.ReadFile reports no such file, so callers can tell a
            // missing element from a loaded one.
            return FileIO.fio.ReadFile(name, doc) ? doc : null;
        }

        /// <summary>
        /// Every stored element, read once per call.
        /// </summary>
        private static List<HRElementImpl> AllElements()
        {
            List<HRElementImpl> all = new List<HRElementImpl>();
            // Each .xml file of elementsFolder becomes one HRElementImpl wrapping its parsed
            // document, in the order GetFiles returns the names.
            foreach (string name in FileIO.fio.GetFiles(HRConfig.elementsFolder, "xml"))
            {
                XmlDocument doc = ReadXml(name);
                HRElementImpl elem = new HRElementImpl();
                elem.commonDoc = doc;
                all.Add(elem);
            }
            return all;
        }

        private static bool OfCorpAndMetas(HRElementImpl elem, string[] metas, string corp)
        {
            // An element without a Corp entry never belongs to any corp.
            if (elem.GetEntryIndex("HRE/Common/Corp") == -1 || elem.GetEntryValueAt("HRE/Common/Corp") != corp)
                return false;
            // A null metas skips the meta test so only the corp counts; an empty array instead
            // matches nothing, since the loop finds no meta.
            if (metas == null)
                return true;
            // The leading ';' lets the first used meta match the ";meta;" pattern like the others,
            // provided the list ends each name with ';'; names then match only whole, so ";Pers;"
            // is not found in ";Person;".
            string used = ";" + elem.GetAllUsedMetas(true);
            foreach (string meta in metas)
                if (used.Contains(";" + meta + ";"))
                    return true;
            return false;
        }

        public string CreateElement(string meta, string user, string corp)
        {
            // The same creation with no transaction id.
            return CreateElement(meta, user, corp, null);
        }

        /// <summary>
        /// Stores a fresh instance named Meta_id, id one more than the largest stored.
        /// </summary>
        public string CreateElement(string meta, string user, string corp, string transaction)
        {
            HRElementImpl elem = new HRElementImpl(Instantiate(meta, user, corp));
            // The id is one above the largest id of any stored element file, whatever its meta:
            // with stored ids 3 and 7 the new element gets 8, and an empty folder gives 1, so ids
            // are unique across all metas.
            long id = 0;
            foreach (string name in FileIO.fio.GetFiles(HRConfig.elementsFolder, "xml"))
                id = Math.Max(id, HRTools.GetIDFromUI(name));
            // For meta "Person" and id 8 this gives "Person_8"; the element records that name
            // before it is written under ElementFile(ui).
            string ui = elem.GetMetaElementName() + "_" + (id + 1);
            elem.SetXMLFileName(ui);
            FileIO.fio.WriteFile(ElementFile(ui), elem.commonDoc);
            return ui;
        }

        /// <summary>
        /// An unsaved instance of the metas (';'-separated): the Common entries, each meta's entries,
        /// and under Customisation the status nodes and custom entries of the corp's Customisation
        /// element for that meta.
        /// </summary>
        public string Instantiate(string meta, string user, string corp)
        {
            HRElementImpl elem = new HRElementImpl();
            elem.SetMetaElementName(meta);
            XmlElement root = elem.commonDoc.DocumentElement;
            // "Common" goes first, and a top-level node already present is never added again, so
            // Common's nodes win over a meta's same-named ones and earlier metas win over later
            // ones.
            List<string> metas = new List<string>(meta.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
            metas.Insert(0, "Common");
            foreach (string m in metas)
            {
                XmlDocument metaDoc = ReadXml(HRConfig.metaElementsFolder + m + ".xml");
                // An unknown meta aborts the whole instance with HRException; nothing is stored,
                // as Instantiate never writes.
                if (metaDoc == null)
                    throw new HRException("Meta element " + m + " doesn't exist", false);
                foreach (XmlNode node in metaDoc.DocumentElement.ChildNodes)
                    if (node is XmlElement && root[node.Name] == null)
                        root.AppendChild(elem.commonDoc.ImportNode(node, true));
            }
            // These are set after all templates are merged, so they override any template values.
            elem.SetEntryValueAtForce("HRE/Common/CreatedBy", user);
            elem.SetEntryValueAtForce("HRE/Common/CreationDate", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            elem.SetEntryValueAtForce("HRE/Common/Corp", corp);
            // A Customisation instance is returned with only its template entries; it never
            // collects a Customisation section from other elements.
            if (metas.Contains("Customisation"))
                return elem.SerialiseHRElementImpl();
            XmlElement custom = elem.commonDoc.CreateElement("Customisation");
            root.AppendChild(custom);
            // Every Customisation element of this corp whose BaseMeta is one of metas, "Common"
            // included, adds its Customisation children.
            foreach (HRElementImpl customisation in AllElements())
            {
                if (!OfCorpAndMetas(customisation, new string[] { "Customisation" }, corp)
                    || !metas.Contains(customisation.GetEntryValueAt("HRE/Customisation/BaseMeta")))
                    continue;
                // BaseMeta is left out, and a node name already copied is skipped, so for a
                // duplicate name the first element in store order wins.
                foreach (XmlNode node in customisation.commonDoc.DocumentElement["Customisation"].ChildNodes)
                    if (node is XmlElement && node.Name != "BaseMeta" && custom[node.Name] == null)
                        custom.AppendChild(elem.commonDoc.ImportNode(node, true));
            }
            // Ensures every instance has a StatusNodes entry, added through AddEntry when no
            // customisation supplied one.
            if (custom["StatusNodes"] == null)
                elem.AddEntry("HRE/Customisation", null, "StatusNodes", "wns");
            return elem.SerialiseHRElementImpl();
        }

        public string GetElementUI(string ui)
        {
            XmlDocument doc = ReadXml(ElementFile(ui));
            // Unlike ReadXml, a missing element throws here; the result is the raw XML text.
            if (doc == null)
                throw new HRException("Element " + ui + " doesn't exist", false);
            return doc.OuterXml;
        }

        public void SaveElementUI(string user, string ui, string xml)
        {
            SaveElementUI(user, ui, xml, null);
        }

        /// <summary>
        /// Stores xml as the element ui: the stored state becomes a history and the revision goes up.
        /// </summary>
        public void SaveElementUI(string user, string ui, string xml, string transaction)
        {
            HRElementImpl elem = new HRElementImpl(xml);
            XmlDocument storedDoc = ReadXml(ElementFile(ui));
            HRElementImpl stored = null;
            // For a ui with no stored file, stored stays null and that null is what NextRevisionOf
            // receives.
            if (storedDoc != null)
            {
                stored = new HRElementImpl();
                stored.commonDoc = storedDoc;
            }
            elem.NextRevisionOf(stored, user, transaction);
            // The target file comes from ui, not from any name inside xml.
            elem.SetXMLFileName(HRTools.GetINFromUI(ui));
            FileIO.fio.WriteFile(ElementFile(ui), elem.commonDoc);
        }

        public void DeleteElementUI(string ui)
        {
            // The store's boolean result is dropped, so deleting a missing element is silent.
            FileIO.fio.DeleteFile(ElementFile(ui));
        }

        public void RollbackElementUI(string user, string ui, string history, string transaction)
        {
            // Reading through GetElementUI throws for a missing element before anything is
            // written.
            HRElementImpl elem = new HRElementImpl(GetElementUI(ui));
            elem.Rollback(history, transaction);
            FileIO.fio.WriteFile(ElementFile(ui), elem.commonDoc);
        }

        public string[] GetElementFilesFromMetaUI(string meta, string corp)
        {
            // An empty matcher sets no entry condition, so every element of corp using meta is
            // returned.
            return GetElementFilesContainingEntryUI2(new string[] { meta }, new string[0][], corp);
        }

        public string[] GetElementFilesContainingEntryUI2(string[] metas, string[][] matcher, string corp)
        {
            return Search(metas, matcher, corp, delegate (string value, string wanted) { return value == wanted; });
        }

        public string[] GetElementFilesContainingEntryUI2Intuitive(string[] metas, string[][] matcher, string corp)
        {
            return Search(metas, matcher, corp, delegate (string value, string wanted)
            {
                // Case-insensitive substring test: wanted "smi" matches value "Smith".
                return value.ToLowerInvariant().Contains(wanted.ToLowerInvariant());
            });
        }

        public string[] GetElementFilesContainingEntryUI2RegEx(string[] metas, string[][] matcher, string corp)
        {
            // Regex.IsMatch finds a match anywhere in value unless the pattern is anchored: "mit"
            // and "^S" both match "Smith".
            return Search(metas, matcher, corp, delegate (string value, string wanted) { return Regex.IsMatch(value, wanted); });
        }

        /// <summary>
        /// The elements of corp (and of one of metas unless null) that match every {entry, value}
        /// pair; a null value asks only that the entry exists.
        /// </summary>
        private static string[] Search(string[] metas, string[][] matcher, string corp, Func<string, string, bool> matches)
        {
            List<string> found = new List<string>();
            foreach (HRElementImpl elem in AllElements())
            {
                if (!OfCorpAndMetas(elem, metas, corp))
                    continue;
                bool all = true;
                // Each pair is {entry path, wanted}; a missing entry fails the pair even when
                // wanted is null, and && stops reading values and calling matches once one pair
                // fails. An empty matcher keeps every element that passes OfCorpAndMetas.
                foreach (string[] pair in matcher)
                    all = all && elem.GetEntryIndex(pair[0]) != -1 && (pair[1] == null || matches(elem.GetEntryValueAt(pair[0]), pair[1]));
                if (all)
                    found.Add(elem.GetUI());
            }
            return found.ToArray();
        }

        public void AddAttachment(string name, byte[] content)
        {
            FileIO.fio.WriteFile(HRConfig.attachmentsFolder + name, content);
        }

        public byte[] GetAttachment(string name)
        {
            // A missing attachment becomes an HRException instead of null.
            byte[] content = FileIO.fio.ReadFile(HRConfig.attachmentsFolder + name);
            if (content == null)
                throw new HRException("Attachment " + name + " doesn't exist", false);
            return content;
        }

        public void DeleteAttachment(string name)
        {
            // Silent when the attachment is missing, as DeleteFile's result is dropped.
            FileIO.fio.DeleteFile(HRConfig.attachmentsFolder + name);
        }

        public string[] GetAllMetaElementNames()
        {
            string[] names = FileIO.fio.GetFiles(HRConfig.metaElementsFolder, "xml");
            for (int i = 0; i < names.Length; i++)
                names[i] = HRTools.GetFileWithoutPath(names[i]);
            return names;
        }

        public byte[] GetMetaElementContent(string name)
        {
            // Returns the raw bytes, or whatever the store gives for a missing file, without the
            // exception GetAttachment throws.
            return FileIO.fio.ReadFile(HRConfig.metaElementsFolder + name);
        }
    }
}
