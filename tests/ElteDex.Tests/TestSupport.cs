using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using CourseletEditor.Utils;
using CourseletEditor.WebService;
using ElteDex.Forms;
using ElteDex.Model;
using ElteDex.Utils;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ElteDex.Tests
{
    /// <summary>
    /// One UI thread with a message loop for all tests, as the program has. Test bodies run on it;
    /// the modal windows that they open (message boxes, dialogs) are answered by queued handlers.
    /// </summary>
    static class Ui
    {
        static Form pump;
        static readonly List<Func<Form, bool>> handlers = new List<Func<Form, bool>>();
        /// <summary>The captions of the message boxes answered so far.</summary>
        public static readonly List<string> Shown = new List<string>();

        static void Start()
        {
            if (pump != null) return;
            ManualResetEvent ready = new ManualResetEvent(false);
            Thread thread = new Thread(() =>
            {
                Form form = new Form();
                IntPtr handle = form.Handle;
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer() { Interval = 100 };
                timer.Tick += (s, e) => AnswerModalForms();
                timer.Start();
                pump = form;
                ready.Set();
                Application.Run();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.WaitOne();
        }

        public static void Run(Func<Task> body)
        {
            Start();
            TaskCompletionSource<bool> done = new TaskCompletionSource<bool>();
            pump.BeginInvoke(new Action(async () =>
            {
                try
                {
                    await body();
                    done.SetResult(true);
                }
                catch (Exception e)
                {
                    done.SetException(e);
                }
            }));
            bool ended = done.Task.Wait(TimeSpan.FromSeconds(150));
            lock (handlers) handlers.Clear();
            if (!ended)
            {
                // Whatever is left open would hold up the next tests.
                pump.Invoke(new Action(() =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f != pump).ToList())
                    {
                        if (form.Modal) form.DialogResult = DialogResult.Cancel;
                        else form.Close();
                    }
                }));
                throw new TimeoutException("the test body did not end");
            }
        }

        public static void Run(Action body)
        {
            Run(() => { body(); return Task.FromResult(true); });
        }

        /// <summary>
        /// The handler is offered each modal window until it takes one (returns true).
        /// </summary>
        public static void When(Func<Form, bool> handler)
        {
            lock (handlers) handlers.Add(handler);
        }

        /// <summary>The next message box is answered with the given result.</summary>
        public static void Answer(DialogResult result)
        {
            When(form =>
            {
                if (form.GetType().Name != "MessageBoxForm") return false;
                Shown.Add(form.Text);
                form.DialogResult = result;
                return true;
            });
        }

        static void AnswerModalForms()
        {
            List<Form> forms = new List<Form>();
            foreach (Form f in Application.OpenForms) forms.Add(f);
            foreach (Form form in forms)
            {
                if (!form.Modal || !form.Visible) continue;
                lock (handlers)
                {
                    Func<Form, bool> taker = handlers.Find(h => h(form));
                    if (taker != null) handlers.Remove(taker);
                }
            }
        }

        /// <summary>Waits, with the message loop running, until the condition holds.</summary>
        public static async Task Until(Func<bool> condition, int seconds = 60)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.Now > end) throw new TimeoutException("condition not reached");
                await Task.Delay(50);
            }
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        public static void Click(object owner, string name)
        {
            object control = Field<object>(owner, name);
            if (control is ToolStripItem) ((ToolStripItem)control).PerformClick();
            else if (control is Button) ((Button)control).PerformClick();
            else typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
        }
    }

    /// <summary>
    /// The platform stand-in that stubs/start.sh starts, reached through the program's own classes.
    /// </summary>
    static class Platform
    {
        public const string Domain = "testschule.example";
        public const string School = "info@testschule.example";
        public const string Admin = "administrator@testschule.example";
        public const string Password = "Admin-1234";

        /// <summary>Back to the seed: the school and its administrator, nothing else.</summary>
        public static void Reset()
        {
            using (System.Net.WebClient client = new System.Net.WebClient())
            {
                client.UploadString("https://localhost:8443/reset", "");
            }
            BaseApiConnector.DisplayErrors = true;
            BaseApiConnector.ServerUrl = null;
            LoginData.CurrentLoginUser = null;
            LoginData.CurrentSession = "";
            LoginData.CurrentToken = null;
        }

        public static async Task SignIn()
        {
            Assert.True(await BaseApiConnector.LoginPassword(Admin, Password, false));
            LoginData.CurrentUser = Admin;
            LoginData.CurrentPassword = Password;
        }

        /// <summary>The state file the stand-in writes after each change.</summary>
        public static string State()
        {
            DirectoryInfo dir = new DirectoryInfo(TestData.PathOf(""));
            while (!File.Exists(Path.Combine(dir.FullName, "stubs", "state.json"))) dir = dir.Parent;
            return File.ReadAllText(Path.Combine(dir.FullName, "stubs", "state.json"));
        }
    }

    static class TestData
    {
        public static string PathOf(string name)
        {
            return Path.Combine(Path.GetDirectoryName(new Uri(typeof(TestData).Assembly.CodeBase).LocalPath), "Data", name);
        }

        /// <summary>
        /// A syncer on a real (hidden) ImportForm, set up as SaxSyncer.start sets it up.
        /// </summary>
        public static SaxSyncer Syncer(string file)
        {
            ImportObject importObject = File.ReadAllText(PathOf(file)).ParseXML<ImportObject>();
            SaxSyncer syncer = new SaxSyncer() { ImportForm = new ImportForm(), ImportObject = importObject, SyncData = new SyncData() };
            syncer.CreateParents = Properties.Settings.Default.CreateParents;
            syncer.TeacherLoginConvention = NameConvention.FIRST_LAST;
            syncer.StudentLoginConvention = NameConvention.FIRST_LAST;
            return syncer;
        }

        /// <summary>
        /// The settings of a first start in the given mode (1 extended, 2 light), for a private
        /// computer, with the password list in a fresh temporary file.
        /// </summary>
        public static void FreshSettings(int mode)
        {
            foreach (System.Configuration.SettingsProperty setting in Properties.Settings.Default.Properties)
            {
                Properties.Settings.Default[setting.Name] = setting.DefaultValue == null ? null
                    : System.ComponentModel.TypeDescriptor.GetConverter(setting.PropertyType).ConvertFromInvariantString((string)setting.DefaultValue);
            }
            Properties.Settings.Default.SettingIsPrivateComputer = 1;
            Properties.Settings.Default.IsExtendedVersion = mode;
            Properties.Settings.Default.SelectedOrgDomain = Platform.Domain;
            SaxSyncer.passwordPath = Path.Combine(Path.GetTempPath(), "Passwords-" + Guid.NewGuid() + ".txt");
        }

        /// <summary>
        /// Runs the dry run or the sync from the main window on the given file, as the buttons
        /// do, and gives the log of the import window.
        /// </summary>
        public static async Task<string> RunImport(MainForm form, string file, bool doImport)
        {
            string log = null;
            Ui.Field<TextBox>(form, "textFilePath").Text = PathOf(file);
            Ui.When(f =>
            {
                if (!(f is ImportForm) || Ui.Field<object>(f, "syncer") == null || Ui.Field<bool>(f, "running")) return false;
                log = Ui.Field<TextBox>(f, "textBoxLog").Text;
                f.Close();
                return true;
            });
            form.loadFile(doImport);
            await Ui.Until(() => log != null, 120);
            return log;
        }
    }
}
