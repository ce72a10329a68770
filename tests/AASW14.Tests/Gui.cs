/*
 * Gives the tests reflection access to frmStart's private fields and methods, builds a form ready
 * for its handlers, and waits by polling while pumping Windows messages. DialogCloser runs a
 * background thread that records and closes each visible non-frmStart form. Its Close is sent with
 * BeginInvoke and runs only while the owning thread pumps messages, so a test must wait through
 * WaitFor or WaitForDialogs. Test parallelization is turned off for the assembly, because the
 * tests share LanguageManager.Instance, the process's current directory and Application.OpenForms.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AASW14;
using MITEVEX.Lang.Core;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AASW14.Tests
{
    /// <summary>
    /// Reaches frmStart's private members, pumps its messages while waiting, and closes the dialogs it opens
    /// </summary>
    static class Gui
    {
        /// <summary>
        /// Lets a lookup find public and non-public, instance and static members. If no member has
        /// the name, GetField or GetMethod returns null and the helper throws
        /// NullReferenceException.
        /// </summary>
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

        /// <summary>
        /// Four levels above the test output folder, then into the application's Debug output;
        /// NewForm makes this the current directory before it builds the form.
        /// </summary>
        public static string AppFolder => Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../001_AASW14/bin/Debug"));

        public static T Get<T>(object o, string name) => (T)o.GetType().GetField(name, Any).GetValue(o);

        public static void Set(object o, string name, object value) => o.GetType().GetField(name, Any).SetValue(o, value);

        public static object Call(object o, string name, params object[] args) => o.GetType().GetMethod(name, Any).Invoke(o, args);

        public static string L(int code) => LanguageManager.Instance[code];

        public static TextBox[] Lines(frmStart form) => Enumerable.Range(1, 6).Select(i => Get<TextBox>(form, "txtHeaderLine_L" + i)).ToArray();

        /// <summary>A window as frmStart_Load leaves it for the handlers (counter labels), without the port scan</summary>
        public static frmStart NewForm()
        {
            Environment.CurrentDirectory = AppFolder;
            var form = new frmStart();
            // Links each header textbox to its counter label through Tag, pairing L1 with
            // lblCount_L1 and so on.
            for (int i = 1; i <= 6; i++)
                Get<TextBox>(form, "txtHeaderLine_L" + i).Tag = Get<Label>(form, "lblCount_L" + i);
            // Sets English, so that the dialog texts match the L(code) strings that the tests
            // compare with.
            Call(form, "Language_Set", e_Languages.EN);
            return form;
        }

        /// <summary>
        /// Tests the condition before checking the clock, so a condition that is already true
        /// returns true even with a zero timeout. Between tests it runs DoEvents and sleeps 20 ms,
        /// letting the form's queued calls and dialog closes run on this thread.
        /// </summary>
        public static bool WaitFor(Func<bool> condition, int timeoutMs)
        {
            var sw = Stopwatch.StartNew();
            while (!condition())
            {
                if (sw.ElapsedMilliseconds > timeoutMs)
                    return false;
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }
    }

    /// <summary>
    /// Closes every dialog (message box, About box) that opens while it lives, keeping "title|message" of each
    /// </summary>
    sealed class DialogCloser : IDisposable
    {
        /// <summary>
        /// Guarded by a lock, because the background thread adds to it while the test thread reads
        /// Texts.
        /// </summary>
        readonly List<string> _texts = new List<string>();
        /// <summary>
        /// Keeps a dialog from being recorded again while its queued Close has not yet run.
        /// </summary>
        readonly HashSet<Form> _seen = new HashSet<Form>();
        readonly Thread _thread;
        volatile bool _stop;
        /// <summary>
        /// Called on the background thread, before the dialog's Close is queued.
        /// </summary>
        public Action<Form> Inspect;

        public DialogCloser()
        {
            _thread = new Thread(Run) { IsBackground = true };
            _thread.Start();
        }

        public string[] Texts { get { lock (_texts) return _texts.ToArray(); } }

        void Run()
        {
            while (!_stop)
            {
                Form[] forms;
                // Enumerating OpenForms can throw while another thread opens or closes forms, so
                // that round is skipped.
                try { forms = Application.OpenForms.Cast<Form>().ToArray(); } catch { forms = new Form[0]; }
                foreach (Form f in forms.Where(f => !(f is frmStart) && f.IsHandleCreated && f.Visible && !_seen.Contains(f)))
                {
                    _seen.Add(f);
                    // Reads the private msgbox_text field when the dialog's type has one;
                    // otherwise the entry ends as "title|".
                    string message = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(f) as string;
                    Inspect?.Invoke(f);
                    lock (_texts) _texts.Add(f.Text + "|" + message);
                    // Close must run on the dialog's own thread; any failure to queue it is
                    // ignored.
                    try { f.BeginInvoke((Action)f.Close); } catch { }
                }
                Thread.Sleep(50);
            }
        }

        public bool WaitForDialogs(int count, int timeoutMs) => Gui.WaitFor(() => Texts.Length >= count, timeoutMs);

        public void Dispose()
        {
            _stop = true;
            // Waits at most 1 s; the thread is a background thread, so it cannot keep the process
            // alive anyway.
            _thread.Join(1000);
        }
    }
}
