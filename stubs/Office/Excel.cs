// Stand-in for the Microsoft Excel interop (Excel.ApplicationClass, Workbooks, named ranges).
// A workbook is a text template with one sheet; see TextTemplate.cs. Macros are not supported: Run does nothing.
using System;

namespace Excel
{
    public class Application
    {
        public bool Visible { get; set; }
        public Workbooks Workbooks { get; } = new Workbooks();

        public void Run(string macroName,
            object arg1, object arg2, object arg3, object arg4, object arg5,
            object arg6, object arg7, object arg8, object arg9, object arg10,
            object arg11, object arg12, object arg13, object arg14, object arg15,
            object arg16, object arg17, object arg18, object arg19, object arg20,
            object arg21, object arg22, object arg23, object arg24, object arg25,
            object arg26, object arg27, object arg28, object arg29, object arg30)
        {
        }
    }

    public class ApplicationClass : Application
    {
    }

    public class Workbooks
    {
        public Workbook Open(string fileName,
            object arg2, object arg3, object arg4, object arg5,
            object arg6, object arg7, object arg8, object arg9,
            object arg10, object arg11, object arg12, object arg13)
        {
            return new Workbook(fileName);
        }
    }

    public class Workbook
    {
        public Sheets Sheets { get; }

        public Workbook(string path)
        {
            Sheets = new Sheets(new Worksheet(path));
        }
    }

    public class Sheets
    {
        private readonly Worksheet sheet;

        public Sheets(Worksheet sheet)
        {
            this.sheet = sheet;
        }

        public object this[int index]
        {
            get
            {
                // Only the first sheet exists here. Excel's Sheets also accepts a sheet name, and
                // it reports a bad index with a COMException, not an ArgumentOutOfRangeException.
                if (index != 1)
                    throw new ArgumentOutOfRangeException("index");
                return sheet;
            }
        }
    }

    public class Worksheet
    {
        private readonly string path;

        public Worksheet(string path)
        {
            this.path = path;
        }

        public Range get_Range(object cell1, object cell2)
        {
            // Only a field name is accepted here, and cell2 is ignored. Excel also takes cell
            // addresses such as "A1" and a two-corner range.
            string name = (string) cell1;
            TextTemplate.CheckField(path, name);
            return new Range(path, name);
        }
    }

    public class Range
    {
        private readonly string path;
        private readonly string name;

        public Range(string path, string name)
        {
            this.path = path;
            this.name = name;
        }

        /// <summary>
        /// Values are always stored and read back as text. In Excel, Value2 keeps numbers as
        /// double.
        /// </summary>
        public object Value2
        {
            get { return TextTemplate.GetValue(path, name); }
            set { TextTemplate.SetValue(path, name, value == null ? "" : value.ToString()); }
        }
    }
}
