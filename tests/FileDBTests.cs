/*
 * Checks FileDB against a database file freshly copied for each fact, along with its "_meta"
 * companion. Names under meta_elements are stored in the companion and every other name in the
 * main file. FileDB.dbFile is static and read at each call, so the constructor points it at the
 * copy and Dispose resets it to null.
 */
using System;
using System.IO;
using System.Xml;
using a2im_ctrl;
using Xunit;

namespace a2im.Tests
{
    /// <summary>
    /// FileDB on the stand-in OleDb: the database and its _meta file start as copies of
    /// data/empty_sync.jalviren_db.
    /// </summary>
    public class FileDBTests : IDisposable
    {
        /// <summary>
        /// Supplies the directory both copies live in and is disposed after each fact.
        /// </summary>
        private Store store = new Store();
        /// <summary>
        /// Field initialisers run before the constructor body, so this instance exists before
        /// dbFile is set; it still uses the copy because the path is read when each call runs.
        /// </summary>
        private FileDB db = new FileDB();

        public FileDBTests()
        {
            FileDB.dbFile = store.root + "local.jalviren_db";
            File.Copy(store.root + "empty_sync.jalviren_db", FileDB.dbFile);
            // The companion must exist as well, since writes to meta_elements names go there.
            File.Copy(store.root + "empty_sync.jalviren_db", FileDB.dbFile + "_meta");
        }

        public void Dispose()
        {
            FileDB.dbFile = null;
            store.Dispose();
        }

        [Fact]
        public void MetaElementsNamesGoToTheMetaFile()
        {
            db.WriteFile("meta_elements/Stock.xml", "meta");
            db.WriteFile("elements/Stock1.xml", "element");
            // An empty folder and extension list every name in the main file, which holds only the
            // element.
            Assert.Equal(new[] { "elements/Stock1.xml" }, db.GetFiles("", ""));
            Assert.Equal("meta", db.ReadFileStr("meta_elements/Stock.xml"));
            string main = FileDB.dbFile;
            // Pointing the static path at the companion shows where the meta name was stored.
            FileDB.dbFile = main + "_meta";
            Assert.Equal(new[] { "meta_elements/Stock.xml" }, db.GetFiles("", ""));
        }

        [Fact]
        public void ASecondWriteReplacesTheRow()
        {
            // The seed makes the 2500 bytes the same on every run; a binary write then replaces a
            // string row.
            byte[] big = new byte[2500];
            new Random(1).NextBytes(big);
            db.WriteFile("elements/Stock1.xml", "first");
            db.WriteFile("elements/Stock1.xml", big);
            Assert.Equal(big, db.ReadFile("elements/Stock1.xml"));
            // Only one row remains after two writes to the same name.
            Assert.Equal(new[] { "elements/Stock1.xml" }, db.GetFiles("elements", ".xml"));
        }

        [Fact]
        public void AMissingNameReadsAsNullAndDoesNotExist()
        {
            Assert.Null(db.ReadFile("elements/none.xml"));
            Assert.Null(db.ReadFileStr("elements/none.xml"));
            Assert.False(db.ExistsFile("elements/none.xml"));
            // Reading into an XmlDocument reports a missing name as false.
            Assert.False(db.ReadFile("elements/none.xml", new XmlDocument()));
            db.WriteFile("elements/Stock1.xml", "x");
            Assert.True(db.ExistsFile("elements/Stock1.xml"));
            Assert.True(db.DeleteFile("elements/Stock1.xml"));
            Assert.False(db.ExistsFile("elements/Stock1.xml"));
        }

        [Fact]
        public void AnXmlDocumentReadsBackEqual()
        {
            XmlDocument doc = new XmlDocument();
            // Accented characters, the euro sign and an empty element check that encoding and
            // structure survive the round trip.
            doc.LoadXml("<HRE><Stock id=\"1\"><Name>Crème brûlée € 2</Name><Empty /></Stock></HRE>");
            db.WriteFile("elements/Stock1.xml", doc);
            XmlDocument read = new XmlDocument();
            Assert.True(db.ReadFile("elements/Stock1.xml", read));
            // Saving adds an XML declaration, so compare the root elements.
            Assert.Equal(doc.DocumentElement.OuterXml, read.DocumentElement.OuterXml);
        }

        [Fact]
        public void GetFilesFiltersByFolderAndExtension()
        {
            db.WriteFile("elements/Stock1.xml", "a");
            db.WriteFile("elements/Stock1.txt", "b");
            db.WriteFile("attachments/Stock2.xml", "c");
            db.WriteFile("elements/Stock3.xml", "d");
            // The .txt name and the attachments folder are left out.
            Assert.Equal(new[] { "elements/Stock1.xml", "elements/Stock3.xml" }, db.GetFiles("elements", ".xml"));
        }
    }
}
