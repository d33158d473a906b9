// Stand-in for the Microsoft Word interop (Word.ApplicationClass, Documents, FormFields).
// A document is a text template; see TextTemplate.cs. Macros are not supported: Run does nothing.
namespace Word
{
    public class Application
    {
        public bool Visible { get; set; }
        public Documents Documents { get; } = new Documents();

        public void Run(string macroName,
            ref object arg1, ref object arg2, ref object arg3, ref object arg4, ref object arg5,
            ref object arg6, ref object arg7, ref object arg8, ref object arg9, ref object arg10,
            ref object arg11, ref object arg12, ref object arg13, ref object arg14, ref object arg15,
            ref object arg16, ref object arg17, ref object arg18, ref object arg19, ref object arg20,
            ref object arg21, ref object arg22, ref object arg23, ref object arg24, ref object arg25,
            ref object arg26, ref object arg27, ref object arg28, ref object arg29, ref object arg30)
        {
        }
    }

    public class ApplicationClass : Application
    {
    }

    public class Documents
    {
        public Document Open(ref object fileName,
            ref object arg2, ref object arg3, ref object arg4, ref object arg5,
            ref object arg6, ref object arg7, ref object arg8, ref object arg9,
            ref object arg10, ref object arg11, ref object arg12)
        {
            return new Document((string) fileName);
        }
    }

    public class Document
    {
        public FormFields FormFields { get; }

        public Document(string path)
        {
            FormFields = new FormFields(path);
        }
    }

    public class FormFields
    {
        private readonly string path;

        public FormFields(string path)
        {
            this.path = path;
        }

        public FormField Item(ref object index)
        {
            // Only a name works here: a numeric index, which Word accepts as a 1-based position,
            // fails this cast.
            string name = (string) index;
            TextTemplate.CheckField(path, name);
            return new FormField(path, name);
        }
    }

    public class FormField
    {
        private readonly string path;
        private readonly string name;

        public FormField(string path, string name)
        {
            this.path = path;
            this.name = name;
        }

        public string Result
        {
            get { return TextTemplate.GetValue(path, name); }
            // Each set rewrites the file on disk at once. Word changes only the open document
            // until it is saved.
            set { TextTemplate.SetValue(path, name, value); }
        }
    }
}
