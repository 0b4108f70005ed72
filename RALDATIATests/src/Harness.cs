/*
 * Gives the tests one shared STA thread with a message loop, a way to start the real SoldaNex main
 * window in a config folder of its own, and a raw-socket second IRC user. Ui moves work onto that
 * thread through a hidden control's BeginInvoke and polls conditions every 50 ms. App and its
 * helpers reach MainForm's controls only through Ui, so each read runs on the thread that owns the
 * form. App sets XDG_CONFIG_HOME and writes options.xml before MainForm is built, so that order
 * matters. Peer reads on its own thread into a locked list and answers PING itself, so tests only
 * poll WaitLine.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using SoldaNex.Forms;
using SoldaNex.Library;

namespace RALDATIA.Tests
{
    /// <summary>
    /// One UI thread for the whole run, with its message loop; tests run code on it and poll it.
    /// </summary>
    internal static class Ui
    {
        /// <summary>
        /// Hidden control whose handle belongs to the UI thread; BeginInvoke on it queues work to
        /// that thread's message loop.
        /// </summary>
        private static readonly Control Invoker;

        static Ui()
        {
            // The caller blocks on this event until the handle exists, because BeginInvoke needs a
            // created handle.
            var ready = new ManualResetEvent(false);
            Control invoker = null;
            var thread = new Thread(() =>
            {
                invoker = new Control();
                invoker.CreateControl();
                // Reading Handle forces the handle to be created here, which binds the control to
                // this thread.
                IntPtr handle = invoker.Handle;
                ready.Set();
                // Runs the loop with no form, so closing windows never ends it; IsBackground lets
                // the test process exit anyway.
                Application.Run();
            }) { IsBackground = true };
            // WinForms controls and the clipboard need an STA thread.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.WaitOne();
            Invoker = invoker;
        }

        public static T Run<T>(Func<T> f)
        {
            // On the UI thread already, call directly: waiting on BeginInvoke from here would
            // block the very loop that has to run it.
            if (!Invoker.InvokeRequired) return f();
            IAsyncResult call = Invoker.BeginInvoke(f);
            // A UI thread stuck for 30 s, for example in a modal dialog, fails the test instead of
            // hanging it.
            if (!call.AsyncWaitHandle.WaitOne(30000)) throw new TimeoutException("the UI thread did not answer");
            return (T)Invoker.EndInvoke(call);
        }

        /// <summary>
        /// Wraps the action as a function returning 0, so it shares the timed path.
        /// </summary>
        public static void Run(Action a) => Run(() => { a(); return 0; });
        /// <summary>
        /// Does not wait, so a call that opens a modal dialog can start without keeping the test
        /// thread blocked until the 30 s timeout.
        /// </summary>
        public static void Post(Action a) => Invoker.BeginInvoke(a);

        /// <summary>
        /// Checks the condition on the UI thread, then sleeps 50 ms; the default 15000 allows up to
        /// 300 checks. Only the sleeps are counted, not the time each check takes.
        /// </summary>
        public static bool WaitFor(Func<bool> condition, int ms = 15000)
        {
            for (int waited = 0; waited < ms; waited += 50)
            {
                if (Run(condition)) return true;
                Thread.Sleep(50);
            }
            return false;
        }

        /// <summary>Waits for an open form of type T, such as a dialog that a click opened.</summary>
        public static T Dialog<T>(Func<T, bool> match = null) where T : Form
        {
            T form = null;
            // The lambda assigns form as it checks; a null match accepts the first open T.
            Assert.IsTrue(WaitFor(() => (form = Application.OpenForms.OfType<T>().FirstOrDefault(f => match == null || match(f))) != null), typeof(T).Name + " did not open");
            return form;
        }

        /// <summary>
        /// Searches all descendants; Single throws if no control, or more than one, has that name.
        /// </summary>
        public static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true).Single();

        /// <summary>Types a line and presses Enter in a text box.</summary>
        public static void Type(TextBox box, string line)
        {
            box.Text = line;
            // Sets the text first, then calls the protected OnKeyPress through reflection with a
            // carriage return, so KeyPress handlers run as they would for Enter. Callers wrap this
            // in Ui.Run.
            typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { new KeyPressEventArgs('\r') });
        }
    }

    /// <summary>
    /// SoldaNex's main window, started as the program starts it, with its own application-data
    /// folder; options.xml points at the test server unless the test says otherwise.
    /// </summary>
    internal sealed class App : IDisposable
    {
        /// <summary>
        /// Shared by every App; Interlocked keeps nicks distinct across threads.
        /// </summary>
        private static int _count;
        public readonly MainForm Main;
        public readonly string DataFolder;
        public readonly string Nick;

        /// <param name="pointAtTestServer">false leaves the default previous server in options.xml.</param>
        /// <param name="writeOptions">false starts with no options.xml, as a first start does.</param>
        public App(bool pointAtTestServer = true, Action<string> prepare = null, bool writeOptions = true)
        {
            // For example, the third App at a tick count of 1234567 gets "sx3n34567".
            Nick = "sx" + Interlocked.Increment(ref _count) + "n" + Environment.TickCount % 100000;
            DataFolder = Path.Combine(Path.GetTempPath(), "soldanex-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataFolder);
            // The variable is process-wide and is set before MainForm is created, so the window's
            // data lands in this App's folder.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", DataFolder);
            if (writeOptions)
                WriteOptions(pointAtTestServer ? TestServer.Host : "irc.librenet.net", pointAtTestServer ? TestServer.Port.ToString() : "6667");
            // Runs after options.xml is written and before the form starts, so a test can change
            // or add files the form reads on start.
            prepare?.Invoke(DataFolder);
            // Created and shown on the UI thread so that thread owns the form.
            Main = Ui.Run(() => { var form = new MainForm(); form.Show(); return form; });
        }

        public void WriteOptions(string host, string port)
        {
            // The config carries this App's nick, the alternate nick + "a", and the given server
            // and port, and is stored through an OptionsFactory bound to DataFolder's options.xml.
            var options = new OptionsFactory(Path.Combine(DataFolder, "options.xml"));
            var config = new SoldaNex.Library.XmlModels.CONFIG { NICK = Nick, ALT = Nick + "a", EMAIL = "x@localhost", PREVSERV = host, PREVPORT = port };
            options.CurrentConfig = config;
        }

        /// <summary>
        /// Reads a MainForm field by name, public or private; an unknown name makes GetField return
        /// null, so GetValue throws.
        /// </summary>
        public T Get<T>(string field) => (T)typeof(MainForm).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(Main);

        public void Click(string item) => Ui.Run(() => Get<ToolStripItem>(item).PerformClick());

        public string Status => Ui.Run(() => Ui.Find<RichTextBox>(Main.MyStatus, "richTextBox1").Text);

        public bool StatusShows(string text, int ms = 15000) => Ui.WaitFor(() => Ui.Find<RichTextBox>(Main.MyStatus, "richTextBox1").Text.Contains(text), ms);

        public void TypeInStatus(string line) => Ui.Run(() => Ui.Type(Ui.Find<TextBox>(Main.MyStatus, "textBox1"), line));

        public void Connect()
        {
            Click("connectToolStripMenuItem");
            // On failure the assert message is the whole Status text.
            Assert.IsTrue(StatusShows("Welcome to the Internet Relay Network"), Status);
        }

        /// <summary>
        /// Matches by caption; returns null if no child has it.
        /// </summary>
        public T Window<T>(string name) where T : Form =>
            Ui.Run(() => Main.MdiChildren.OfType<T>().FirstOrDefault(f => f.Text == name));

        public ChanForm Join(string channel)
        {
            TypeInStatus("/join " + channel);
            // Waits until a channel window with this nom also has users in its list, which means
            // the names reply has arrived. The window is then looked up by caption, not by nom.
            Assert.IsTrue(Ui.WaitFor(() => Main.MdiChildren.OfType<ChanForm>().Any(f => f.nom == channel && Ui.Find<ListBox>(f, "UserList").Items.Count > 0)), "no channel window for " + channel);
            return Window<ChanForm>(channel);
        }

        public static string[] Users(ChanForm window) => Ui.Run(() => Ui.Find<ListBox>(window, "UserList").Items.Cast<object>().Select(u => u.ToString()).ToArray());

        public static string Text(Form window) => Ui.Run(() => Ui.Find<RichTextBox>(window, "TextArea").Text);

        public static bool Shows(Form window, string text) => Ui.WaitFor(() => Ui.Find<RichTextBox>(window, "TextArea").Text.Contains(text));

        public void Dispose()
        {
            Ui.Run(() =>
            {
                // A dialog that a failed test left open would hold the next test in its modal loop.
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList()) dialog.Close();
                // The main form is closed only if it still exists.
                if (!Main.IsDisposed) Main.Close();
            });
        }
    }

    /// <summary>A second user on the test server, speaking raw IRC.</summary>
    internal sealed class Peer : IDisposable
    {
        private readonly TcpClient _tcp;
        private readonly StreamWriter _writer;
        /// <summary>
        /// Shared between the reader thread and WaitLine, so every access takes the lock.
        /// </summary>
        private readonly List<string> _lines = new List<string>();
        public readonly string Nick;

        public Peer(string nick)
        {
            Nick = nick;
            _tcp = new TcpClient(TestServer.Host, TestServer.Port);
            var stream = _tcp.GetStream();
            // UTF-8 without a BOM, so the first bytes sent are the NICK line; AutoFlush sends each
            // CRLF-ended line at once.
            _writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\r\n" };
            var reader = new StreamReader(stream, Encoding.UTF8);
            new Thread(() =>
            {
                try
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        // Answers with the same token, for example "PING :abc" becomes "PONG
                        // :abc". The PING is still stored.
                        if (line.StartsWith("PING")) _writer.WriteLine("PONG" + line.Substring(4));
                        lock (_lines) _lines.Add(line);
                    }
                }
                catch (IOException) { }
                catch (ObjectDisposedException) { }
            }) { IsBackground = true }.Start();
            Send("NICK " + nick);
            Send("USER peer 0 * :Test peer");
            // The constructor returns only after the 001 welcome, so callers get a registered
            // user.
            Assert.IsNotNull(WaitLine(" 001 "), "peer not registered");
        }

        public void Send(string line) => _writer.WriteLine(line);

        /// <summary>The first line received that contains every one of the parts, or null.</summary>
        public string WaitLine(params string[] parts)
        {
            // Lines are never removed, so a later call can match a line that an earlier call
            // already returned.
            for (int waited = 0; waited < 15000; waited += 50)
            {
                lock (_lines)
                {
                    string found = _lines.FirstOrDefault(l => parts.All(l.Contains));
                    if (found != null) return found;
                }
                Thread.Sleep(50);
            }
            return null;
        }

        public void Dispose()
        {
            // The connection may already be gone; the error is ignored so Close still runs.
            try { Send("QUIT :bye"); } catch (IOException) { }
            _tcp.Close();
        }
    }
}
