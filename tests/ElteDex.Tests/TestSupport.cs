using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using CourseletEditor.Utils;
using ElteDex.Forms;
using ElteDex.Model;
using ElteDex.Utils;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ElteDex.Tests
{
    /// <summary>
    /// One UI thread with a message loop for all tests, as the program has; test bodies run on it,
    /// and the message boxes and file dialogs that they open are answered from a queue.
    /// </summary>
    static class Ui
    {
        static Form pump;
        static readonly Queue<Func<Form, bool>> answers = new Queue<Func<Form, bool>>();
        public static readonly List<string> Shown = new List<string>();

        static void Start()
        {
            if (pump != null) return;
            ManualResetEvent ready = new ManualResetEvent(false);
            Thread thread = new Thread(() =>
            {
                Form form = new Form();
                IntPtr handle = form.Handle;
                pump = form;
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer() { Interval = 100 };
                timer.Tick += (s, e) => AnswerDialogs();
                timer.Start();
                ready.Set();
                Application.Run();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.WaitOne();
        }

        public static void Run(Func<Task> body, int seconds = 180)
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
            if (!done.Task.Wait(TimeSpan.FromSeconds(seconds)))
            {
                throw new TimeoutException("the test body did not end");
            }
        }

        public static void Run(Action body)
        {
            Run(() => { body(); return Task.FromResult(true); });
        }

        /// <summary>
        /// The next message box is answered with the given result.
        /// </summary>
        public static void Answer(DialogResult result)
        {
            lock (answers)
            {
                answers.Enqueue(form =>
                {
                    if (form.GetType().Name != "MessageBoxForm") return false;
                    form.DialogResult = result;
                    return true;
                });
            }
        }

        /// <summary>
        /// The next file dialog is answered with the given path.
        /// </summary>
        public static void AnswerFile(string path)
        {
            lock (answers)
            {
                answers.Enqueue(form =>
                {
                    ComboBox name = Find<ComboBox>(form);
                    if (form.GetType().Name == "MessageBoxForm" || name == null) return false;
                    name.Text = path;
                    foreach (Control c in All(form))
                    {
                        if (c is Button && (c.Text.Contains("Save") || c.Text.Contains("Open") || c.Text.Contains("Speichern") || c.Text.Contains("Öffnen")))
                        {
                            ((Button)c).PerformClick();
                            return true;
                        }
                    }
                    return false;
                });
            }
        }

        static void AnswerDialogs()
        {
            foreach (Form form in new List<Form>(Application.OpenForms.Count > 0 ? ToList(Application.OpenForms) : new List<Form>()))
            {
                if (!form.Modal || !form.Visible) continue;
                lock (answers)
                {
                    if (answers.Count > 0 && answers.Peek()(form))
                    {
                        Shown.Add(form.Text);
                        answers.Dequeue();
                    }
                }
            }
        }

        static List<Form> ToList(FormCollection forms)
        {
            List<Form> list = new List<Form>();
            foreach (Form f in forms) list.Add(f);
            return list;
        }

        static IEnumerable<Control> All(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control d in All(c)) yield return d;
            }
        }

        public static T Find<T>(Control parent, string name = null) where T : Control
        {
            foreach (Control c in All(parent))
            {
                if (c is T && (name == null || c.Name == name)) return (T)c;
            }
            return null;
        }
    }

    static class TestData
    {
        public static string PathOf(string name)
        {
            return Path.Combine(Path.GetDirectoryName(new Uri(typeof(TestData).Assembly.CodeBase).LocalPath), "Data", name);
        }

        public static ImportObject Load(string name)
        {
            return File.ReadAllText(PathOf(name)).ParseXML<ImportObject>();
        }

        /// <summary>
        /// A syncer on a real (hidden) ImportForm, set up as SaxSyncer.start sets it up.
        /// </summary>
        public static SaxSyncer Syncer(string file)
        {
            SaxSyncer syncer = new SaxSyncer() { ImportForm = new ImportForm(), ImportObject = Load(file), SyncData = new SyncData() };
            syncer.CreateParents = Properties.Settings.Default.CreateParents;
            syncer.TeacherLoginConvention = NameConvention.FIRST_LAST;
            syncer.StudentLoginConvention = NameConvention.FIRST_LAST;
            return syncer;
        }
    }
}
