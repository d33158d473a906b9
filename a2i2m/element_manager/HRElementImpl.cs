/*
 * An element held as one XmlDocument, with entries addressed by slash-separated paths from the
 * root. Entries() walks the tree once in document order, skipping HRHistory and row templates, and
 * caches the result; each change to the entry structure (load, new row, shrunk list, added or
 * removed entry, rollback) sets the cache to null so the next indexed call rebuilds it, which also
 * shifts indices. Writes go FindOrCreate, which builds missing list rows from the template, then
 * CheckValue against the type attribute t, then WriteValue. NextRevisionOf snapshots a stored
 * element's root into HRHistory and Rollback puts one back.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Xml;
using a2i2m.system;

namespace a2i2m.element_manager
{
    /// <summary>
    /// An element: one XML document whose root (HRE) holds the entries. An entry is an XML element
    /// named by its path (HRE/Common/Name); its value is its own text, its type the attribute t. A list
    /// entry (name ending in List) holds its row count; its rows are Item0, Item1... copied from the row
    /// template Item, which is kept in the list but is not an entry. Root attributes: meta (the metas,
    /// ';'-separated), file (the element name), rev (revision) and ver (layout version). The previous
    /// states kept by each save live under HRHistory, which is not an entry either.
    /// </summary>
    public class HRElementImpl
    {
        /// <summary>
        /// Written into ver by the parameterless constructor.
        /// </summary>
        public const int currentVersion = 3;
        private const string historyNode = "HRHistory";
        /// <summary>
        /// Kinds CheckValue knows, read from t after its first character; a kind followed by m or d
        /// is a quantity that carries a unit.
        /// </summary>
        private static readonly string[] kinds = { "ln", "s", "ns", "i", "i-i", "r" };

        /// <summary>
        /// Public, so structural edits made directly on it don't reset the entries cache.
        /// </summary>
        public XmlDocument commonDoc = new XmlDocument();
        /// <summary>
        /// When true, a quantity without "(unit)" is accepted and its whole text is checked as the
        /// number, so "12.5" passes as a real.
        /// </summary>
        public bool ignoreUnitsCheck = false;
        /// <summary>
        /// Cached entry list; null means it must be rebuilt.
        /// </summary>
        private List<XmlElement> entries;

        public HRElementImpl()
        {
            // Empty element: no metas, no file name, revision 0.
            commonDoc.LoadXml("<HRE meta=\"\" file=\"\" rev=\"0\" ver=\"" + currentVersion + "\"/>");
        }

        public HRElementImpl(string xml)
        {
            commonDoc.LoadXml(xml);
        }

        private XmlElement Root
        {
            get { return commonDoc.DocumentElement; }
        }

        public void Load(string fileWithoutExtension, bool checkVersion, bool readOnly)
        {
            // The root is replaced, so the cache is dropped.
            commonDoc.Load(fileWithoutExtension + ".xml");
            entries = null;
        }

        public void SaveExport(string fileName)
        {
            commonDoc.Save(fileName);
        }

        public string SerialiseHRElementImpl()
        {
            return commonDoc.OuterXml;
        }

        // ---- entries ----

        private List<XmlElement> Entries()
        {
            // Built lazily on first indexed access after any reset.
            if (entries == null)
            {
                entries = new List<XmlElement>();
                Walk(Root, entries);
            }
            return entries;
        }

        /// <summary>
        /// Depth-first, parent before children; the root itself is never added, and a skipped
        /// template or history is not descended into either.
        /// </summary>
        private static void Walk(XmlElement parent, List<XmlElement> found)
        {
            foreach (XmlNode node in parent.ChildNodes)
            {
                XmlElement child = node as XmlElement;
                if (child == null || child.Name == historyNode || IsTemplate(child))
                    continue;
                found.Add(child);
                Walk(child, found);
            }
        }

        /// <summary>
        /// For example Item under ItemList is the template, while Item0 and Item3 are rows.
        /// </summary>
        private static bool IsTemplate(XmlElement e)
        {
            return IsList(e.ParentNode) && e.Name == RowBase(e.ParentNode.Name);
        }

        private static bool IsList(XmlNode e)
        {
            return e is XmlElement && e.Name.EndsWith("List");
        }

        /// <summary>
        /// Only called with names ending in List: "ItemList" gives "Item".
        /// </summary>
        private static string RowBase(string listName)
        {
            return listName.Substring(0, listName.Length - 4);
        }

        /// <summary>
        /// Walks up to the document node, so the root name is included, as in HRE/Common/Name.
        /// </summary>
        private static string PathOf(XmlElement e)
        {
            string path = e.Name;
            for (XmlNode p = e.ParentNode; p is XmlElement; p = p.ParentNode)
                path = p.Name + "/" + path;
            return path;
        }

        /// <summary>
        /// With several children of one name, the first wins.
        /// </summary>
        private static XmlElement Child(XmlElement parent, string name)
        {
            foreach (XmlNode node in parent.ChildNodes)
                if (node is XmlElement && node.Name == name)
                    return (XmlElement)node;
            return null;
        }

        /// <summary>
        /// The first part must be the root name; "HRE" alone returns the root, which is not in
        /// Entries, so GetEntryIndex("HRE") gives -1.
        /// </summary>
        private XmlElement Find(string path)
        {
            string[] parts = path.Split('/');
            if (parts[0] != Root.Name)
                return null;
            XmlElement current = Root;
            for (int i = 1; i < parts.Length && current != null; i++)
                current = Child(current, parts[i]);
            return current;
        }

        /// <summary>
        /// Same lookup as Find but a missing path throws instead of returning null.
        /// </summary>
        private XmlElement FindEntry(string path)
        {
            XmlElement e = Find(path);
            if (e == null)
                throw new HRException("Entry " + path + " doesn't exist", false);
            return e;
        }

        /// <summary>
        /// Finds the entry, creating the missing rows of lists on the way from their row templates.
        /// </summary>
        private XmlElement FindOrCreate(string path)
        {
            // Only list rows are created; any other missing part throws. For
            // HRE/ItemList/Item3/Price when only the template exists, Item3 alone is cloned from
            // Item (attributes and children) and appended, then Price is found inside it; Item0 to
            // Item2 are not made and the list's count text is not changed.
            string[] parts = path.Split('/');
            XmlElement current = parts[0] == Root.Name ? Root : null;
            for (int i = 1; i < parts.Length && current != null; i++)
            {
                XmlElement child = Child(current, parts[i]);
                if (child == null && IsList(current) && parts[i].StartsWith(RowBase(current.Name))
                    && Regex.IsMatch(parts[i].Substring(RowBase(current.Name).Length), "^[0-9]+$"))
                {
                    XmlElement template = Child(current, RowBase(current.Name));
                    // A list with no template leaves child null, which ends in the exception
                    // below.
                    if (template != null)
                    {
                        child = commonDoc.CreateElement(parts[i]);
                        foreach (XmlAttribute a in template.Attributes)
                            child.SetAttribute(a.Name, a.Value);
                        foreach (XmlNode n in template.ChildNodes)
                            child.AppendChild(n.CloneNode(true));
                        current.AppendChild(child);
                        entries = null;
                    }
                }
                current = child;
            }
            if (current == null)
                throw new HRException("Entry " + path + " doesn't exist", false);
            return current;
        }

        /// <summary>
        /// Only direct text and CDATA children count, so the values of nested entries are not
        /// included; no text gives "".
        /// </summary>
        private static string Value(XmlElement e)
        {
            string value = "";
            foreach (XmlNode node in e.ChildNodes)
                if (node is XmlText || node is XmlCDataSection)
                    value += node.Value;
            return value;
        }

        /// <summary>
        /// All direct text is removed and the new text prepended, so it stays ahead of child
        /// entries; an empty value leaves no text node.
        /// </summary>
        private void WriteValue(XmlElement e, string value)
        {
            List<XmlNode> texts = new List<XmlNode>();
            foreach (XmlNode node in e.ChildNodes)
                if (node is XmlText || node is XmlCDataSection)
                    texts.Add(node);
            foreach (XmlNode node in texts)
                e.RemoveChild(node);
            if (value.Length > 0)
                e.PrependChild(commonDoc.CreateTextNode(value));
            int count;
            // For a list, a count shrinks the rows: ItemList with Item0 to Item4 set to "2" loses
            // Item2, Item3 and Item4. The template's empty suffix doesn't parse, so it stays; a
            // non-numeric value leaves the rows untouched.
            if (IsList(e) && int.TryParse(value, out count))
            {
                // A list keeps only the rows its count holds.
                List<XmlNode> extra = new List<XmlNode>();
                string rowBase = RowBase(e.Name);
                foreach (XmlNode node in e.ChildNodes)
                {
                    int index;
                    if (node is XmlElement && node.Name.StartsWith(rowBase) && int.TryParse(node.Name.Substring(rowBase.Length), out index) && index >= count)
                        extra.Add(node);
                }
                foreach (XmlNode node in extra)
                    e.RemoveChild(node);
                entries = null;
            }
        }

        public int GetNbEntries()
        {
            return Entries().Count;
        }

        /// <summary>
        /// The index follows the current Entries order and is only valid until the next structural
        /// change.
        /// </summary>
        public string GetEntryAt(int i)
        {
            return PathOf(Entries()[i]);
        }

        /// <summary>
        /// -1 for a missing path as well as for a path that is not an entry.
        /// </summary>
        public int GetEntryIndex(string path)
        {
            XmlElement e = Find(path);
            return e == null ? -1 : Entries().IndexOf(e);
        }

        public bool IsListEntryAt(int i)
        {
            return IsList(Entries()[i]);
        }

        public string GetEntryValueAt(int i)
        {
            return Value(Entries()[i]);
        }

        public string GetEntryValueAt(string path)
        {
            return Value(FindEntry(path));
        }

        /// <summary>
        /// Goes through the path overload so the type check applies.
        /// </summary>
        public void SetEntryValueAt(int i, string value)
        {
            SetEntryValueAt(GetEntryAt(i), value);
        }

        /// <summary>
        /// Writes a value after checking it against the entry's type: integers and reals must parse
        /// (invariant culture), and money (m) or distance (d) quantities need their unit, as 12.5(EUR).
        /// </summary>
        public void SetEntryValueAt(string path, string value)
        {
            // Rows created here stay in the document even when CheckValue then throws.
            XmlElement e = FindOrCreate(path);
            if (value == null)
                value = "";
            // A missing t reads as "", which CheckValue skips.
            CheckValue(path, e.GetAttribute("t"), value);
            WriteValue(e, value);
        }

        /// <summary>
        /// Skips CheckValue; used for copying values between elements.
        /// </summary>
        public void SetEntryValueAtForce(string path, string value)
        {
            WriteValue(FindOrCreate(path), value == null ? "" : value);
        }

        /// <summary>
        /// Empty values and types shorter than two characters always pass, and ln, s and ns accept
        /// any text. For a t whose tail is "rm", "12.5(EUR)" gives kind r and number "12.5", which
        /// parses; "12.5" alone throws unless ignoreUnitsCheck. The unit text itself is not
        /// checked.
        /// </summary>
        private void CheckValue(string path, string type, string value)
        {
            if (type.Length < 2 || value.Length == 0)
                return;
            string kind = type.Substring(1);
            string number = value;
            if (Array.IndexOf(kinds, kind) < 0 && (kind.EndsWith("m") || kind.EndsWith("d"))
                && Array.IndexOf(kinds, kind.Substring(0, kind.Length - 1)) >= 0)
            {
                kind = kind.Substring(0, kind.Length - 1);
                // The first '(' splits number from unit.
                int unit = value.IndexOf('(');
                if (unit >= 0 && value.EndsWith(")"))
                    number = value.Substring(0, unit);
                else if (!ignoreUnitsCheck)
                    throw new HRException("The value " + value + " of " + path + " has no unit. Use Units area to assign units.", false);
            }
            double parsed;
            bool valid = true;
            // i-i is two signed integers joined by a hyphen, such as "3-7" or "-2-+5".
            if (kind == "i")
                valid = Regex.IsMatch(number, "^[+-]?[0-9]+$");
            else if (kind == "i-i")
                valid = Regex.IsMatch(number, "^[+-]?[0-9]+-[+-]?[0-9]+$");
            else if (kind == "r")
                valid = double.TryParse(number, NumberStyles.Float, CultureInfo.InvariantCulture, out parsed);
            if (!valid)
                throw new HRException("The value " + value + " of " + path + " is not " + (kind == "r" ? "a real number" : "an integer"), false);
        }

        /// <summary>
        /// Null for a missing attribute, unlike GetAttribute's "".
        /// </summary>
        public string GetAttributeValueAt(int i, string name)
        {
            XmlElement e = Entries()[i];
            return e.HasAttribute(name) ? e.GetAttribute(name) : null;
        }

        public string GetAttributeValueAt(string path, string name)
        {
            XmlElement e = Find(path);
            return e != null && e.HasAttribute(name) ? e.GetAttribute(name) : null;
        }

        public void SetAttributeValueAt(string path, string name, string value, bool create)
        {
            // Missing list rows are created; other missing paths throw; null is stored as "".
            FindOrCreate(path).SetAttribute(name, value == null ? "" : value);
        }

        /// <summary>
        /// Adds an entry as the last child of parent, or, when parent is null, right after the entry
        /// after. An entry already there is kept.
        /// </summary>
        public void AddEntry(string parent, string after, string name, string type)
        {
            // When parent is given, after is ignored.
            XmlElement at = FindEntry(parent != null ? parent : after);
            XmlElement owner = parent != null ? at : (XmlElement)at.ParentNode;
            // An existing child of that name is left as it is, its type unchanged.
            if (Child(owner, name) != null)
                return;
            XmlElement e = commonDoc.CreateElement(name);
            e.SetAttribute("t", type);
            if (parent != null)
                owner.AppendChild(e);
            else
                owner.InsertAfter(e, at);
            entries = null;
        }

        public void SuppressEntry(string path)
        {
            // Removes the entry with its whole subtree.
            XmlElement e = FindEntry(path);
            e.ParentNode.RemoveChild(e);
            entries = null;
        }

        /// <summary>
        /// The paths of the entries directly under path, in order.
        /// </summary>
        public List<string> GetAllEntriesUnderEntry(string path)
        {
            // A missing path gives an empty list, not an exception.
            List<string> found = new List<string>();
            XmlElement e = Find(path);
            if (e != null)
                foreach (XmlNode node in e.ChildNodes)
                    if (node is XmlElement && node.Name != historyNode && !IsTemplate((XmlElement)node))
                        found.Add(PathOf((XmlElement)node));
            return found;
        }

        /// <summary>
        /// Copies the values of from's entries under path into the same entries here; entries this
        /// element can't hold are skipped. With rootData the revision and histories come along too.
        /// </summary>
        public void CopyFieldToFieldUnder(HRElementImpl from, string path, bool rootData)
        {
            // Only entries strictly below path are copied, in from's order, without type checks;
            // rows are created from templates, and an HRException from an entry this element lacks
            // skips just that entry.
            for (int i = 0; i < from.GetNbEntries(); i++)
            {
                string entry = from.GetEntryAt(i);
                if (!entry.StartsWith(path + "/"))
                    continue;
                try
                {
                    SetEntryValueAtForce(entry, from.GetEntryValueAt(i));
                }
                catch (HRException)
                {
                }
            }
            if (!rootData)
                return;
            // The revision is copied and from's histories replace ours; when from has none, ours
            // are removed.
            Root.SetAttribute("rev", "" + from.GetRevision());
            SetHistories(from.Histories());
        }

        // ---- root data ----

        public string GetAllUsedMetas(bool withSeparator)
        {
            // Each non-empty meta is followed by ';': "Client;;Order" gives "Client;Order;".
            string metas = "";
            foreach (string meta in Root.GetAttribute("meta").Split(';'))
                if (meta.Length > 0)
                    metas += meta + ";";
            return metas;
        }

        public string GetMetaElementName()
        {
            // The first meta; "" when meta is empty.
            return Root.GetAttribute("meta").Split(';')[0];
        }

        public void SetMetaElementName(string metas)
        {
            Root.SetAttribute("meta", metas);
        }

        public string GetUI()
        {
            return GetXMLFileName();
        }

        public string GetXMLFileName()
        {
            return Root.GetAttribute("file");
        }

        public void SetXMLFileName(string name)
        {
            Root.SetAttribute("file", name);
        }

        public int GetRevision()
        {
            // A missing or non-numeric rev makes int.Parse throw.
            return int.Parse(Root.GetAttribute("rev"));
        }

        public int GetVersion()
        {
            return int.Parse(Root.GetAttribute("ver"));
        }

        public void SetVersion(int version)
        {
            Root.SetAttribute("ver", "" + version);
        }

        // ---- histories ----

        private XmlElement Histories()
        {
            return Child(Root, historyNode);
        }

        private void SetHistories(XmlElement histories)
        {
            // The new histories are imported as a deep copy into this document.
            XmlElement old = Histories();
            if (old != null)
                Root.RemoveChild(old);
            if (histories != null)
                Root.AppendChild(commonDoc.ImportNode(histories, true));
        }

        /// <summary>
        /// Makes this the next revision of stored: stored's state (without its histories) is kept as
        /// a history, tagged with the transaction when there is one. Without a stored element the
        /// revision just goes up.
        /// </summary>
        public void NextRevisionOf(HRElementImpl stored, string user, string transaction)
        {
            // Without stored, this element's own revision goes up by one.
            if (stored == null)
            {
                Root.SetAttribute("rev", "" + (GetRevision() + 1));
                return;
            }
            // The snapshot drops stored's HRHistory so histories never nest inside one another.
            XmlElement histories = stored.Histories();
            XmlElement state = (XmlElement)stored.Root.CloneNode(true);
            if (histories != null)
                state.RemoveChild(Child(state, historyNode));
            else
                histories = stored.commonDoc.CreateElement(historyNode);
            XmlElement history = stored.commonDoc.CreateElement("H");
            history.SetAttribute("label", "rev " + stored.GetRevision() + " " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + user);
            if (transaction != null)
                history.SetAttribute("trans", transaction);
            history.AppendChild(state);
            // histories is stored's live node when it has one, so stored gains this H as well as
            // this element's imported copy.
            histories.AppendChild(history);
            SetHistories(histories);
            // The new revision follows stored, not this element: stored at rev 4 gives a history
            // labelled "rev 4 ..." and this element becomes rev 5.
            Root.SetAttribute("rev", "" + (stored.GetRevision() + 1));
        }

        /// <summary>
        /// Histories tagged with a transaction are reported once per transaction and their labels
        /// are not listed.
        /// </summary>
        public void GetHistories(out List<string> histories, out List<string> transactions)
        {
            histories = new List<string>();
            transactions = new List<string>();
            if (Histories() == null)
                return;
            foreach (XmlElement h in Histories().ChildNodes)
            {
                if (h.HasAttribute("trans"))
                {
                    if (!transactions.Contains(h.GetAttribute("trans")))
                        transactions.Add(h.GetAttribute("trans"));
                }
                else
                    histories.Add(h.GetAttribute("label"));
            }
        }

        /// <summary>
        /// Goes back to the state kept by a history (by its label) or from before a transaction: that
        /// state replaces the entries, and the histories from it on are dropped.
        /// </summary>
        public void Rollback(string history, string transaction)
        {
            // Histories are appended, so the first match is the oldest; for a transaction that is
            // the state before its first save. With H0 (rev 1), H1 (rev 2, T), H2 (rev 3, T) at
            // rev 4, Rollback(null, "T") restores the rev 2 state, keeps only H0 and sets rev 5.
            XmlElement histories = Histories();
            int at = -1;
            for (int i = 0; histories != null && i < histories.ChildNodes.Count && at < 0; i++)
            {
                XmlElement h = (XmlElement)histories.ChildNodes[i];
                if ((history != null && h.GetAttribute("label") == history) || (transaction != null && h.GetAttribute("trans") == transaction))
                    at = i;
            }
            if (at < 0)
                throw new HRException("No history " + (history != null ? history : transaction) + " in " + GetUI(), false);
            // The H element's first child is the saved root clone.
            XmlElement state = (XmlElement)commonDoc.ImportNode(histories.ChildNodes[at].FirstChild, true);
            while (histories.ChildNodes.Count > at)
                histories.RemoveChild(histories.ChildNodes[at]);
            // Moving the trimmed histories onto the restored root takes them off the old root.
            state.AppendChild(histories);
            state.SetAttribute("rev", "" + (GetRevision() + 1));
            state.SetAttribute("file", GetXMLFileName());
            // The document's root is swapped, so the cache is dropped below.
            commonDoc.ReplaceChild(state, Root);
            entries = null;
        }

        /// <summary>
        /// Drops the histories but the last nbToKeep.
        /// </summary>
        public void DeleteHistory(string user, int nbToKeep)
        {
            // Removes from the front, the oldest first; with nbToKeep 0 an empty HRHistory node
            // remains.
            XmlElement histories = Histories();
            while (histories != null && histories.ChildNodes.Count > nbToKeep)
                histories.RemoveChild(histories.FirstChild);
        }

        /// <summary>
        /// Replaces, in the link (ln) entries, each old element name by the new one at the same index.
        /// </summary>
        public void RemapLNs(string[] oldNames, string[] newNames)
        {
            // Matches an entry's whole value against oldNames; each entry is read once, so a
            // mapping that swaps A and B works.
            foreach (XmlElement e in Entries())
            {
                if (!e.GetAttribute("t").Contains("ln"))
                    continue;
                int k = Array.IndexOf(oldNames, Value(e));
                if (k >= 0)
                    WriteValue(e, newNames[k]);
            }
        }
    }
}
