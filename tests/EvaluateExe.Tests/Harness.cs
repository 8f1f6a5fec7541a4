using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using EvaluateExe;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EvaluateExe.Tests
{
    /// <summary>
    /// Runs the program's forms as the program would, from the folder the build puts EvaluateExe.exe
    /// in, and answers the message boxes and dialogs they open.
    /// </summary>
    static class App
    {
        public static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');

        [DllImport("__Internal")]
        static extern int mono_runtime_set_main_args(int argc, string[] argv);

        static App()
        {
            // The test host lives elsewhere: Application.StartupPath must name the program's folder.
            if (Type.GetType("Mono.Runtime") != null)
            {
                mono_runtime_set_main_args(1, new[] { Path.Combine(Dir, "EvaluateExe.exe") });
            }
            Application.ThreadException += (s, e) => Error = e.Exception;
            // The loop touches nothing static of this type: it may not wait for this initializer.
            BlockingCollection<Action> queue = work;
            Thread ui = new Thread(() =>
            {
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                while (true)
                {
                    Action a;
                    if (queue.TryTake(out a, 20)) a();
                    Application.DoEvents();
                }
            });
            ui.IsBackground = true;
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            ManualResetEvent ready = new ManualResetEvent(false);
            work.Add(() => ready.Set());
            ready.WaitOne();
        }

        /// <summary>An exception that reached a UI thread's message loop.</summary>
        public static Exception Error;

        public static string File(string name) { return Path.Combine(Dir, name); }

        /// <summary>
        /// Points the web services at the stand-in server, as the program's settings do (Mono's
        /// test host reads settings from its own .config), or, down, at a port where nothing answers.
        /// </summary>
        public static void Server(bool up)
        {
            foreach (XElement setting in XDocument.Load(File("EvaluateExe.exe.config")).Descendants("setting"))
                Properties.Settings.Default[(string)setting.Attribute("name")] = up ? setting.Element("value").Value : "http://localhost:1/evaluateweb/down.asmx";
        }

        /// <summary>The program's folder as a new copy has it, and the program's state at start.</summary>
        public static void Reset()
        {
            Server(true);
            foreach (string f in new[] { "logfiles.dat", "stuunit.dat", "viewsingle.dat", "play.log" })
                System.IO.File.Delete(File(f));
            foreach (string d in new[] { "xmldata", "userdata", "temp", "import" })
                if (Directory.Exists(File(d))) Directory.Delete(File(d), true);
            System.IO.File.WriteAllText(File("modiurl.dat"), "#url:http://localhost:18080/evaluateweb/\r\n");
            System.IO.File.WriteAllText(File("grade.dat"), "#grade:3\r\n");
            Program.userStatus = 0;
            Program.userLoginName = String.Empty;
            Program.isOnline = false;
            Program.ticketProtected = null;
            Program.userId = 0;
            Program.offLineStudentId = 0;
            Dialogs.Clear();
            Error = null;
        }

        /// <summary>
        /// The program's UI thread. Mono posts every WinForms callback to the thread that made the
        /// first WindowsFormsSynchronizationContext, so one thread serves all tests.
        /// </summary>
        static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

        /// <summary>Runs body on the UI thread, as the program runs its forms' handlers.</summary>
        public static void Ui(Action body) { Run(body, false); }

        /// <summary>Runs body on a thread of its own, for a start or an exit of the program.</summary>
        public static void UiAlone(Action body) { Run(body, true); }

        static void Run(Action body, bool alone)
        {
            Exception error = null;
            ManualResetEvent done = new ManualResetEvent(false);
            Action run = () =>
            {
                try { body(); }
                catch (Exception e) { error = e; }
                finally
                {
                    foreach (Form f in Forms()) Try(() => f.Dispose());
                    done.Set();
                }
            };
            if (alone)
            {
                Thread t = new Thread(() => run());
                t.SetApartmentState(ApartmentState.STA);
                t.Start();
            }
            else
            {
                work.Add(run);
            }
            Assert.True(done.WaitOne(TimeSpan.FromSeconds(120)), "the UI thread did not end");
            // An Application.Exit there posts a quit to the UI thread, which would end the next
            // dialog shown on it at once: it is taken off before the next test's work.
            if (alone) work.Add(Application.DoEvents);
            if (error != null) throw new Exception(error.Message, error);
        }

        /// <summary>A Login window past its load and disc check, with the given entries, clicked.</summary>
        public static Login LoginAs(string name, string pwd, bool teacher)
        {
            Login login = new Login();
            login.UserType = 3;
            Call(login, "ReadGradeNumber");
            Get<TextBox>(login, "txtUserName").Text = name;
            Get<TextBox>(login, "txtPwd").Text = pwd;
            Get<RadioButton>(login, teacher ? "radioButton2" : "radioButton1").Checked = true;
            Click(login, "btnLogin_Click");
            return login;
        }

        /// <summary>The Teacher window of the seed's teacher with two classes, logged in online.</summary>
        public static Teacher TeacherWindow()
        {
            LoginAs("wangli", "wl2026", true);
            return Open<Teacher>();
        }

        /// <summary>A student's result folder with its record.txt, zipped by the program's Zip.</summary>
        public static string ResultZip(string name, string record)
        {
            string folder = File("import\\" + name + "\\");
            Directory.CreateDirectory(folder);
            if (record != null) System.IO.File.WriteAllText(folder + "record.txt", record, Encoding.GetEncoding("gb2312"));
            else System.IO.File.WriteAllText(folder + "other.txt", "x");
            string zip = Dir + "\\import\\" + name + ".zip";
            new Zip().CreateZipFile(zip, folder);
            return zip;
        }

        /// <summary>
        /// The PerUnitInfo window of 二（1）班, Unit 1, opened as a teacher does: log in, receive,
        /// view. The server has Unit1.zip of 张三's result.
        /// </summary>
        public static PerUnitInfo UnitWindow()
        {
            new UploadFile().UpFile(ResultZip("Unit1", "#name:张三\r\n#unit:3_Unit 1\r\n"), 1);
            Teacher teacher = TeacherWindow();
            Click(teacher, "btnReceive_Click");
            Until(() => Dialogs.Texts.Length > 0, "the receive");
            Click(teacher, "btnViewRecord_Click");
            Click(Open<ViewStudentRecord>(), "btnView_Click");
            Dialogs.Clear();
            return Open<PerUnitInfo>();
        }

        public static string[] Lines(string file)
        {
            return System.IO.File.ReadAllLines(File(file), Encoding.GetEncoding("gb2312"));
        }

        public static string PlayLog()
        {
            Until(() => System.IO.File.Exists(File("play.log")) && System.IO.File.ReadAllText(File("play.log")).EndsWith("\n"), "play.log");
            return System.IO.File.ReadAllText(File("play.log"));
        }

        /// <summary>Pumps the UI thread's messages until cond holds.</summary>
        public static void Until(Func<bool> cond, string what, int seconds = 30)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!cond())
            {
                if (Error != null) throw new Exception("UI error: " + Error, Error);
                Assert.True(DateTime.Now < end, "timed out waiting for " + what);
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public static Form[] Forms()
        {
            try { return Application.OpenForms.Cast<Form>().ToArray(); }
            catch (InvalidOperationException) { return new Form[0]; }
        }

        public static T Open<T>() where T : Form
        {
            T form = null;
            Until(() => (form = Forms().OfType<T>().FirstOrDefault(f => !f.IsDisposed && f.Visible)) != null, typeof(T).Name);
            return form;
        }

        public static object Get(object o, string name)
        {
            Type t = o as Type ?? o.GetType();
            object target = o is Type ? null : o;
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            FieldInfo f = t.GetField(name, all);
            return f != null ? f.GetValue(target) : t.GetProperty(name, all).GetValue(target);
        }

        public static T Get<T>(object o, string name) { return (T)Get(o, name); }

        public static object Call(object o, string method, params object[] args)
        {
            Type t = o as Type ?? o.GetType();
            MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                .First(x => x.Name == method && x.GetParameters().Length == args.Length);
            try { return m.Invoke(o is Type ? null : o, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        /// <summary>Calls a control's event handler as a click would.</summary>
        public static void Click(object form, string handler) { Call(form, handler, form, EventArgs.Empty); }

        public static void Try(Action a) { try { a(); } catch (Exception) { } }
    }

    /// <summary>
    /// Answers every modal form of the program from a timer, on the form's own thread: message
    /// boxes get OK (or No where there is no OK) and their texts are kept; other dialogs go to
    /// OnDialog, or are closed.
    /// </summary>
    static class Dialogs
    {
        static readonly List<string> texts = new List<string>();
        static readonly HashSet<Form> seen = new HashSet<Form>();
        public static Action<Form> OnDialog;
        static readonly System.Threading.Timer timer = new System.Threading.Timer(Tick, null, 200, 200);

        public static void Clear()
        {
            lock (texts) { texts.Clear(); }
            OnDialog = null;
        }

        public static string[] Texts { get { lock (texts) return texts.ToArray(); } }

        public static string Last { get { return Texts.LastOrDefault() ?? ""; } }

        static void Tick(object state)
        {
            Form[] forms = App.Forms();
            lock (seen) seen.RemoveWhere(f => !forms.Contains(f));
            foreach (Form f in forms)
            {
                bool modal;
                try { modal = !f.IsDisposed && f.IsHandleCreated && f.Visible && f.Modal; }
                catch (Exception) { continue; }
                lock (seen)
                {
                    // A dialog may be shown again: it is answered again.
                    if (!modal) { seen.Remove(f); continue; }
                    if (!seen.Add(f)) continue;
                }
                App.Try(() => f.BeginInvoke(new Action(() => Handle(f))));
            }
        }

        static void Handle(Form f)
        {
            if (f.GetType().Name == "MessageBoxForm")
            {
                string text = (string)App.Get(f, "msgbox_text");
                lock (texts) texts.Add(text);
                MessageBoxButtons buttons = (MessageBoxButtons)App.Get(f, "msgbox_buttons");
                f.DialogResult = buttons == MessageBoxButtons.YesNo || buttons == MessageBoxButtons.YesNoCancel ? DialogResult.No : DialogResult.OK;
            }
            else if (OnDialog != null)
            {
                OnDialog(f);
            }
            else
            {
                f.Close();
            }
        }
    }
}
