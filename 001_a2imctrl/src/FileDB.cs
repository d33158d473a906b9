/*
 * Stores the program's files as rows of Table1 in Jet database files opened through OLE DB. The
 * first column holds the file name and the second the content bytes. Names that begin with
 * "meta_elements" go to a separate database at dbFile plus "_meta", and all other names go to
 * dbFile itself. Each operation opens a fresh connection to the database chosen by its name
 * argument. Text is stored as UTF-16 bytes, so WriteFile and ReadFileStr round-trip.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using a2i2m.system;
using a2i2m.element_manager;

namespace a2im_ctrl
{
    public class FileDB : FileIO
    {
        /// <summary>
        /// This is read each time a connection is opened, so a change applies to the next
        /// operation.
        /// </summary>
        public static String dbFile;

        /// <summary>
        /// For example, "meta_elements\a.xml" opens dbFile + "_meta", while "elements\a.xml" opens
        /// dbFile.
        /// </summary>
        private OleDbConnection GetOleDbConnection(String fileName)
        {
            OleDbConnection conn = null;
            if (fileName.StartsWith("meta_elements"))
            {
                conn = new OleDbConnection("PROVIDER=MICROSOFT.JET.OLEDB.4.0;DATA SOURCE=" + dbFile + "_meta");
            }
            else
            {
                conn = new OleDbConnection("PROVIDER=MICROSOFT.JET.OLEDB.4.0;DATA SOURCE=" + dbFile);
            }
            return conn;
        }

        public override bool WriteFile(String name, XmlDocument xmlDoc)
        {
            // The XML is written to a string and stored through the string overload, so it is
            // saved as UTF-16 bytes.
            StringWriter strw = new StringWriter();
            XmlTextWriter tx = new XmlTextWriter(strw);
            xmlDoc.Save(tx);
            String strResult = strw.ToString();

            return WriteFile(name, strResult);
        }

        public override bool WriteFile(String name, String content)
        {
            // Encoding.Unicode is UTF-16 little-endian, the same encoding ReadFileStr uses to
            // decode.
            return WriteFile(name, Encoding.Unicode.GetBytes(content));
        }

        public override bool WriteFile(String name, byte[] bytes)
        {
            // Replacing a file takes three steps: delete any old row, insert a row holding only
            // the name, then set its content by name.
            OleDbConnection conn = GetOleDbConnection(name);
            conn.Open();
            OleDbCommand sql = new OleDbCommand("SELECT * FROM Table1 WHERE fileName=@name");
            sql.Parameters.AddWithValue("@name", name);
            sql.Connection = conn;
            OleDbDataReader reader = sql.ExecuteReader();
            if (reader.HasRows)
            {
                OleDbCommand com = new OleDbCommand("DELETE FROM Table1 WHERE fileName=@name");
                com.Parameters.AddWithValue("@name", name);
                com.Connection = conn;
                com.ExecuteNonQuery();
            }
            reader.Close();
            OleDbCommand com2 = new OleDbCommand("INSERT INTO Table1 ( [fileName] ) VALUES (@name)");
            com2.Parameters.AddWithValue("@name", name);
            com2.Connection = conn;
            com2.ExecuteNonQuery();
            // OLE DB binds parameters by position, not by name, so @data is added before @name to
            // match their order in the SQL text.
            OleDbCommand com3 = new OleDbCommand("UPDATE Table1 SET [fileContent] = @data WHERE fileName = @name");
            com3.Connection = conn;
            OleDbParameter p = com3.Parameters.Add("@data", OleDbType.Binary);
            p.Value = bytes;
            com3.Parameters.AddWithValue("@name", name);
            com3.ExecuteNonQuery();
            conn.Close();

            // Returns true whenever no exception was thrown.
            return true;
        }

        /// <summary>
        /// Returns null when no row matches. Otherwise only the first matching row is read.
        /// </summary>
        public override byte[] ReadFile(String name)
        {
            OleDbConnection conn = GetOleDbConnection(name);
            conn.Open();
            OleDbCommand sql = new OleDbCommand("SELECT * FROM Table1 WHERE fileName=@name");
            sql.Parameters.AddWithValue("@name", name);
            sql.Connection = conn;
            OleDbDataReader reader = sql.ExecuteReader();
            if (!reader.HasRows)
            {
                conn.Close();
                return null;
            }

            reader.Read();
            int len = 0;
            List<byte> rb = new List<byte>();
            // Column 1 is read in chunks of 1000 bytes from offset len until GetBytes returns 0.
            // For example, 2500 bytes come back as 1000, 1000, 500 and then 0.
            while (true)
            {
                byte[] b = new byte[1000];
                long size = reader.GetBytes(1, len, b, 0, 1000);
                if (size == 0)
                {
                    break;
                }
                len += (int)size;
                for (int i = 0; i < size; i++)
                {
                    rb.Add(b[i]);
                }
            }
            reader.Close();
            conn.Close();

            return rb.ToArray();
        }

        public override String ReadFileStr(String name)
        {
            // A missing file reads as null, as in ReadFile.
            byte[] bytes = ReadFile(name);
            return bytes == null ? null : Encoding.Unicode.GetString(bytes);
        }

        /// <summary>
        /// The document is loaded from the raw bytes, so the XML reader detects the encoding
        /// itself. A missing file returns false and leaves xmlDoc unchanged.
        /// </summary>
        public override bool ReadFile(String name, XmlDocument xmlDoc)
        {
            byte[] bytes = ReadFile(name);
            if (bytes == null)
            {
                return false;
            }
            string str2 = System.Text.Encoding.Unicode.GetString(bytes, 0, bytes.Length);
            MemoryStream strCh = new MemoryStream(bytes);
            System.IO.StringReader reader = new System.IO.StringReader(str2);
            System.Xml.XmlTextReader txt = new System.Xml.XmlTextReader(strCh);
            // With no resolver, external references such as DTDs are not fetched.
            txt.XmlResolver = null;
            xmlDoc.Load(txt);

            return true;
        }

        /// <summary>
        /// Returns true if any row carries the name.
        /// </summary>
        public override bool ExistsFile(String name)
        {
            OleDbConnection conn = GetOleDbConnection(name);
            conn.Open();
            OleDbCommand sql = new OleDbCommand("SELECT * FROM Table1 WHERE fileName=@name");
            sql.Parameters.AddWithValue("@name", name);
            sql.Connection = conn;
            OleDbDataReader reader = sql.ExecuteReader();
            if (!reader.HasRows)
            {
                reader.Close();
                conn.Close();
                return false;
            }
            reader.Close();
            conn.Close();

            return true;
        }

        /// <summary>
        /// Returns false when no row has the name. Otherwise it deletes every row with that name
        /// and returns true.
        /// </summary>
        public override bool DeleteFile(String name)
        {
            OleDbConnection conn = GetOleDbConnection(name);
            conn.Open();

            OleDbCommand sql = new OleDbCommand("SELECT * FROM Table1 WHERE fileName=@name");
            sql.Parameters.AddWithValue("@name", name);
            sql.Connection = conn;
            OleDbDataReader reader = sql.ExecuteReader();
            if (!reader.HasRows)
            {
                reader.Close();
                conn.Close();
                return false;
            }

            OleDbCommand com = new OleDbCommand("DELETE FROM Table1 WHERE fileName=@name");
            com.Parameters.AddWithValue("@name", name);
            com.Connection = conn;
            com.ExecuteNonQuery();
            conn.Close();

            return true;
        }

        /// <summary>
        /// folder picks the database and is also the required name prefix, and ext is the required
        /// suffix. For example, folder "elements\" with ext ".xml" lists every such name stored in
        /// dbFile.
        /// </summary>
        public override String[] GetFiles(String folder, String ext)
        {
            OleDbConnection conn = GetOleDbConnection(folder);
            conn.Open();
            OleDbCommand sql = new OleDbCommand("SELECT * FROM Table1");
            sql.Connection = conn;
            OleDbDataReader reader = sql.ExecuteReader();

            List<String> fileNames = new List<string>();
            while (reader.Read())
            {
                String fileName = reader.GetString(0);
                if (fileName.StartsWith(folder) && fileName.EndsWith(ext))
                {
                    fileNames.Add(fileName);
                }
            }
            reader.Close();
            conn.Close();

            return fileNames.ToArray();
        }

        /// <summary>
        /// Empties both databases; the two strings only choose which database is opened.
        /// </summary>
        public override bool DeleteAllFiles()
        {
            DeleteAllFiles("meta_elements");
            DeleteAllFiles("elements");
            return true;
        }

        /// <summary>
        /// Deletes every row of Table1 in the chosen database, whatever the row names are.
        /// </summary>
        private bool DeleteAllFiles(String folder)
        {
            OleDbConnection conn = GetOleDbConnection(folder);
            conn.Open();
            OleDbCommand com = new OleDbCommand("DELETE FROM Table1");
            com.Connection = conn;
            com.ExecuteNonQuery();
            conn.Close();

            return true;
        }
    }
}
