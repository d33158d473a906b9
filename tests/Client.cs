/*
 * Test fixtures that run the real server as a separate mono process and drive the client window in
 * this process. Server copies the built server folder to a temporary folder and replaces its data
 * tree with the test data. It then picks a free port, starts the process, and polls until the
 * process answers. Client must build its Server first, because it points the client's static
 * configuration at server.url before creating HRTopCtrl. Tests then reach private fields and
 * handlers through reflection, and Dispose tears everything down in reverse.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using a2i2m.system;
using a2im_ctrl;

namespace a2im.Tests
{
    /// <summary>
    /// A server process on a free localhost port, over a copy of its laid-out folder with fresh data.
    /// </summary>
    public class Server : IDisposable
    {
        /// <summary>
        /// The trailing "/" lets later code build paths by plain concatenation, as in folder +
        /// "C:/...", which gives a subfolder of this temporary folder.
        /// </summary>
        public readonly string folder = Path.Combine(Path.GetTempPath(), "a2im_server_" + Guid.NewGuid().ToString("N")) + "/";
        public readonly string url;
        public readonly string database;
        private Process process;

        /// <summary>
        /// With database, the server runs in database mode (a non-localhost address) over a FileDB
        /// beside its plug-ins, filled with the data.
        /// </summary>
        public Server(bool inDatabase = false)
        {
            string built = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../a2im_server/bin/Debug/net48");
            Store.Copy(built, folder);
            string tree = folder + "C:/utilisateurs/devuser/projets_perso/a2i2m_wm5_cf/distrib/";
            // Directory.Delete throws if this tree is missing, so the built server folder must
            // contain it. It is emptied so that only the test data copied below is served.
            Directory.Delete(tree, true);
            string data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data") + "/";
            Store.Copy(data + "elements", tree + "elements_dcp3");
            Store.Copy(data + "attachments", tree + "attachments_dcp3");
            Store.Copy(data + "meta_elements", tree + "meta_elements");
            // Port 0 makes the system pick a free port. The listener is stopped before the server
            // binds, so the port is only very likely, not sure, to still be free.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            url = "http://" + (inDatabase ? "127.0.0.1" : "localhost") + ":" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
            free.Stop();
            // In file mode the name is relative to the server's working directory, set below to
            // the copied folder.
            database = inDatabase ? tree + "../proj/a2im_web/server.db" : "server.db";
            if (inDatabase)
            {
                File.Copy(data + "empty_sync.jalviren_db", database);
                File.Copy(data + "empty_sync.jalviren_db", database + "_meta");
                // These writes run in the test process before the server starts, so FileDB must
                // point at the server's database file. Inside the loop, folder is the local
                // subfolder name, not the field.
                FileDB.dbFile = database;
                foreach (string folder in new[] { "elements", "attachments", "meta_elements" })
                    foreach (string file in Directory.GetFiles(data + folder))
                        new FileDB().WriteFile(folder + "/" + Path.GetFileName(file), File.ReadAllBytes(file));
            }
            // The two arguments match the server's Main: args[0] is the listen address and args[1]
            // is the database.
            ProcessStartInfo start = new ProcessStartInfo("mono", "a2im_server.exe " + url + " " + database);
            start.WorkingDirectory = folder;
            start.UseShellExecute = false;
            process = Process.Start(start);
            // Both a refused connection and a 404 raise WebException, so this waits until
            // plugins.txt is served. There are at most 102 attempts with 100 ms sleeps between
            // them, about 10 seconds, before the last error is rethrown.
            for (int i = 0; ; i++)
            {
                try
                {
                    new WebClient().DownloadData(url + "plugins.txt");
                    return;
                }
                catch (WebException)
                {
                    if (i > 100)
                        throw;
                    Thread.Sleep(100);
                }
            }
        }

        public void Stop()
        {
            // Kill throws on a process that has already exited, hence the check. WaitForExit makes
            // sure the files are released before Dispose deletes the folder.
            if (!process.HasExited)
                process.Kill();
            process.WaitForExit();
        }

        public void Dispose()
        {
            Stop();
            Directory.Delete(folder, true);
        }
    }

    /// <summary>
    /// The main window as the client start makes it, against a test server, with a fresh plug-in
    /// cache and the dialogs answered without clicks.
    /// </summary>
    public class Client : IDisposable
    {
        public readonly Server server;
        public readonly string home = Path.Combine(Path.GetTempPath(), "a2im_client_" + Guid.NewGuid().ToString("N")) + "/";
        public HRTopCtrl window;
        public string lastInfo;
        public bool answer = true;

        public Client(bool databaseServer = false)
        {
            server = new Server(databaseServer);
            Directory.CreateDirectory(home);
            // Per-user folders resolved from these variables then point into the temporary home
            // instead of the real profile.
            Environment.SetEnvironmentVariable("LOCALAPPDATA", null);
            Environment.SetEnvironmentVariable("APPDATA", home);
            // These are static settings shared by every test in the process. A database-mode
            // Server leaves FileDB.dbFile set, so each client resets them before the window is
            // built.
            FileDB.dbFile = null;
            Conf.wsUrl = server.url;
            Conf.moneySymbols = null;
            Conf.macroSources = null;
            Translator.Language = "EN";
            HRConfig.installRoot = home;
            // With connected true, HRTools hands out proxies to the test server. GetPluginFile
            // downloads into home/plugins, which starts empty for each client.
            HRConfig.connected = true;
            HRLogger.GUIInfo = delegate (string message, string title) { lastInfo = message; };
            HRLogger.GUIFatalError = delegate (string message) { lastInfo = message; };
            // A test sets answer before the action that asks. The message of the latest dialog of
            // any kind is left in lastInfo.
            HRLogger.GUIQuestion = delegate (string message, string title) { lastInfo = message; return answer; };
            window = new HRTopCtrl();
            // The first paint's background version check is left out: log in asks the server itself.
            Set("done_lastPainted_Paint", true);
            window.Show();
        }

        private static FieldInfo Field(Type type, string name)
        {
            // DeclaredOnly with NonPublic is needed to see private fields, and those are never
            // returned through a derived type. So each base type is searched in turn, and
            // MissingFieldException is thrown only after object.
            for (; type != null; type = type.BaseType)
            {
                FieldInfo f = type.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (f != null)
                    return f;
            }
            throw new MissingFieldException(name);
        }

        public T Get<T>(string name)
        {
            return Get<T>(window, name);
        }

        /// <summary>
        /// A field of any object, private or inherited.
        /// </summary>
        public static T Get<T>(object target, string name)
        {
            // A wrong T fails with InvalidCastException, not a conversion.
            return (T)Field(target.GetType(), name).GetValue(target);
        }

        /// <summary>
        /// Calls a method of any object, private or inherited, by name and argument count.
        /// </summary>
        public static object Call(object target, string method, params object[] args)
        {
            // The most derived type is searched first, and the first method with the right name
            // and argument count wins. Overloads with equal counts are told apart only by
            // declaration order. Exceptions from the method arrive wrapped in
            // TargetInvocationException.
            for (Type type = target.GetType(); type != null; type = type.BaseType)
                foreach (MethodInfo m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == method && m.GetParameters().Length == args.Length)
                        return m.Invoke(target, args);
            throw new MissingMethodException(method);
        }

        /// <summary>
        /// The form shown in the selected tab.
        /// </summary>
        public Form Current
        {
            // The selected tab's first control is assumed to be a Form. With no tab selected, this
            // throws NullReferenceException.
            get { return (Form)Get<TabControl>("tabPane").SelectedTab.Controls[0]; }
        }

        public void Set(string name, object value)
        {
            Field(window.GetType(), name).SetValue(window, value);
        }

        /// <summary>
        /// Calls one of the window's handlers.
        /// </summary>
        public void Click(string handler, EventArgs e = null)
        {
            // GetMethod looks up by name only, so an overloaded handler name throws
            // AmbiguousMatchException. The sender is always null.
            window.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .Invoke(window, new object[] { null, e ?? EventArgs.Empty });
        }

        /// <summary>
        /// Clicks the item named text of a menu of the window.
        /// </summary>
        public void Menu(string menu, string handler, string text)
        {
            // Text is compared exactly and case-sensitively with the shown item text. If nothing
            // matches, ArgumentException is thrown with that text.
            foreach (ToolStripItem item in Get<ToolStripMenuItem>(menu).DropDownItems)
                if (item.Text == text)
                {
                    // The handler gets the item as e.ClickedItem, as for a real click on the
                    // menu's drop-down.
                    Click(handler, new ToolStripItemClickedEventArgs(item));
                    return;
                }
            throw new ArgumentException(text);
        }

        public void LogIn(string corp = "jalviren", string user = "admin", string password = "admin")
        {
            Get<TextBox>("userCorp").Text = corp;
            Get<TextBox>("userName").Text = user;
            Get<TextBox>("password").Text = password;
            // The handler runs on this thread, so with connected true the login request goes to
            // the test server before Click returns.
            Click("logIn_Click");
        }

        /// <summary>
        /// Runs act on the first modal form matching when it shows up, then closes it.
        /// </summary>
        public static void WhenShown(Func<Form, bool> matching, Action<Form> act)
        {
            // A Windows Forms Timer ticks through the UI message loop. It fires while a modal
            // ShowDialog pumps messages, so WhenShown must be called before the action that opens
            // the dialog.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 100;
            timer.Tick += delegate (object sender, EventArgs e)
            {
                foreach (Form form in Application.OpenForms)
                    if (form.Visible && form.Modal && matching(form))
                    {
                        // The timer is stopped before act, so a slow act or a second matching form
                        // can't run act twice.
                        timer.Stop();
                        act(form);
                        // Closing the modal form ends its ShowDialog, so the code that opened it
                        // goes on.
                        form.Close();
                        return;
                    }
            };
            timer.Start();
        }

        public void Dispose()
        {
            // The window is disposed first, while the server still answers. Then the server
            // process is stopped and both temporary folders are deleted.
            window.Dispose();
            server.Dispose();
            Directory.Delete(home, true);
        }
    }
}
