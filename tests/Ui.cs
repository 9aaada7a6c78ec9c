using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Runs every test body on one UI thread, since the library's dialogs are shared singletons.
    /// </summary>
    static class Ui
    {
        static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();

        /// <summary>Exceptions thrown in event handlers on the UI thread; Run fails the test on any.</summary>
        public static readonly System.Collections.Generic.List<Exception> Errors = new System.Collections.Generic.List<Exception>();

        static Ui()
        {
            Application.ThreadException += (sender, e) => Errors.Add(e.Exception);
            Thread thread = new Thread(() => { foreach (Action action in queue.GetConsumingEnumerable()) action(); });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public static void Run(Action body)
        {
            Exception error = null;
            ManualResetEvent done = new ManualResetEvent(false);
            queue.Add(() =>
            {
                int errors = Errors.Count;
                try { body(); } catch (Exception e) { error = e; }
                if (error == null && Errors.Count > errors) error = Errors[errors];
                done.Set();
            });
            Assert.True(done.WaitOne(60000), "the UI thread hung");
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>Pumps events until the condition holds or the time runs out; returns the condition.</summary>
        public static bool PumpUntil(Func<bool> condition, int ms)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition() && watch.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return condition();
        }

        public static void Pump(int ms)
        {
            PumpUntil(() => false, ms);
        }

        /// <summary>Runs the action after the given time, from inside whatever modal loop is then running.</summary>
        public static void After(int ms, Action action)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = ms };
            timer.Tick += delegate { timer.Dispose(); action(); };
            timer.Start();
        }

        /// <summary>Delivers a key as the window system would: WM_KEYDOWN, then WM_CHAR for a character key; Type sends the characters alone.</summary>
        public static void Key(Control control, int keyCode, char? keyChar = null)
        {
            Send(control, 0x100, keyCode);
            if (keyChar.HasValue) Send(control, 0x102, keyChar.Value);
        }

        public static void Type(Control control, string text)
        {
            foreach (char c in text)
                Send(control, 0x102, c);
        }

        static void Send(Control control, int msg, int wParam)
        {
            Message message = Message.Create(control.Handle, msg, (IntPtr)wParam, IntPtr.Zero);
            typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { message });
        }

        /// <summary>Shows a form holding the control between two plain text boxes, focuses it, runs the body and closes the form.</summary>
        public static void InForm<T>(T control, Action<Form, T> body) where T : Control
        {
            Run(() =>
            {
                Form form = new Form();
                form.Controls.Add(new TextBox());
                form.Controls.Add(control);
                form.Controls.Add(new TextBox());
                form.Show();
                control.Focus();
                try { body(form, control); } finally { form.Close(); }
            });
        }

        public static void AssertCentred(Form form)
        {
            System.Drawing.Rectangle area = Screen.PrimaryScreen.WorkingArea;
            Assert.Equal(new System.Drawing.Point(area.Left + (area.Width - form.Width) / 2, area.Top + (area.Height - form.Height) / 2), form.Location);
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }
    }
}
