using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace WellaFen.RennoVik.Tests
{
    /// <summary>
    /// Runs UI code on one STA thread and drives the windows it opens from ticks posted to it.
    /// </summary>
    internal static class Ui
    {
        /// <summary>
        /// Calls start (which may show modal dialogs) on the UI thread; tick is called every 50 ms
        /// on that thread while start runs, from whatever message loop runs there (a modal
        /// dialog's too). Open forms are closed after the timeout.
        /// </summary>
        public static void Run(Action start, Action tick, int timeoutMs = 15000)
        {
            Exception error = null;
            bool finished = false;
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            using (ManualResetEvent done = new ManualResetEvent(false))
            {
                Action onTick = () =>
                {
                    // Ticks still queued when start has returned belong to no run.
                    if (finished)
                        return;
                    try
                    {
                        if (error != null || DateTime.Now > end)
                            throw error ?? new TimeoutException("UI test timed out.");
                        tick();
                    }
                    catch (Exception ex)
                    {
                        error = error ?? ex;
                        foreach (Form f in Application.OpenForms.Cast<Form>().Reverse().ToArray())
                            f.Close();
                    }
                };
                work.Add(() =>
                {
                    try
                    {
                        start();
                    }
                    catch (Exception ex)
                    {
                        error = error ?? ex;
                    }
                    finished = true;
                    done.Set();
                });
                while (!done.WaitOne(50))
                    invoker.BeginInvoke(onTick);
            }
            if (error != null)
                throw new Exception("UI run failed: " + error.Message, error);
        }

        private static Control invoker;
        private static readonly BlockingCollection<Action> work = StartUiThread(out invoker);

        /// <summary>
        /// All UI work runs on one thread. Mono's WindowsFormsSynchronizationContext posts through
        /// one static control made on the thread that first made a control, which may be another
        /// test's: point it at a control of this thread.
        /// </summary>
        private static BlockingCollection<Action> StartUiThread(out Control threadInvoker)
        {
            BlockingCollection<Action> queue = new BlockingCollection<Action>();
            Control control = null;
            using (ManualResetEvent ready = new ManualResetEvent(false))
            {
                Thread thread = new Thread(() =>
                {
                    control = new Control();
                    control.CreateControl();
                    FieldInfo field = typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.NonPublic | BindingFlags.Static);
                    if (field != null)
                        field.SetValue(null, control);
                    SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                    ready.Set();
                    foreach (Action action in queue.GetConsumingEnumerable())
                        action();
                });
                thread.SetApartmentState(ApartmentState.STA);
                thread.IsBackground = true;
                thread.Start();
                ready.WaitOne();
            }
            threadInvoker = control;
            return queue;
        }

        /// <summary>
        /// The open form of type T, or null.
        /// </summary>
        public static T Find<T>() where T : Form
        {
            return Application.OpenForms.OfType<T>().LastOrDefault();
        }

        /// <summary>
        /// The control of type T with the given text (or any text when null) inside parent.
        /// </summary>
        public static T Control<T>(Control parent, string text = null) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T && (text == null || c.Text == text))
                    return (T)c;
                T found = Control<T>(c, text);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// Clicks the button with the given text on the newest open form of type T; false while
        /// there is none.
        /// </summary>
        public static bool Click<T>(string text) where T : Form
        {
            T form = Find<T>();
            Button button = form == null ? null : Control<Button>(form, text);
            if (button == null || !button.Visible)
                return false;
            button.PerformClick();
            return true;
        }
    }
}
