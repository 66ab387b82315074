using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace WellaFen.RennoVik.Tests
{
    /// <summary>
    /// Runs UI code on an STA thread and drives the windows it opens from a timer on that thread.
    /// </summary>
    internal static class Ui
    {
        /// <summary>
        /// Calls start (which may show modal dialogs); tick is called every 50 ms on the same
        /// thread while start runs. Open forms are closed after the timeout.
        /// </summary>
        public static void Run(Action start, Action tick, int timeoutMs = 15000)
        {
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                // As Program.Main does: background workers report back on this thread.
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
                using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 })
                {
                    timer.Tick += (s, e) =>
                    {
                        try
                        {
                            if (DateTime.Now > end)
                                throw new TimeoutException("UI test timed out.");
                            tick();
                        }
                        catch (Exception ex)
                        {
                            error = error ?? ex;
                            timer.Stop();
                            foreach (Form f in Application.OpenForms.Cast<Form>().Reverse().ToArray())
                                f.Close();
                        }
                    };
                    timer.Start();
                    try
                    {
                        start();
                    }
                    catch (Exception ex)
                    {
                        error = error ?? ex;
                    }
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null)
                throw new Exception("UI run failed: " + error.Message, error);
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
