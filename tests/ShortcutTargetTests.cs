/*
 * Tests for the URL shortcut tool. Each test writes a temporary .url file, starts the tool's entry
 * point on it through Ui.Run, and clicks a named button once the address has loaded. Every later
 * tick goes to the test's own callback, which checks the clipboard, an error box or the form.
 * Environment variables are set before the run: RENNOVIK_OPENER_LOG names a file in which the
 * opener is expected to leave the address, and a PATH of a missing folder makes starting the
 * opener fail.
 */
using System;
using System.IO;
using System.Windows.Forms;
using WellaFen.RennoVik.CommonForms;
using WellaFen.RennoVik.Controls;
using WellaFen.RennoVik.UIShortcutTarget;
using Xunit;

namespace WellaFen.RennoVik.Tests
{
    public class ShortcutTargetTests
    {
        /// <summary>
        /// The address written into the shortcut and expected back in the path control, the opener
        /// log and the clipboard.
        /// </summary>
        private const string Url = "https://example.org/a?b=1";

        /// <summary>
        /// Starts the tool on a .url file and clicks the button once the address is shown; after
        /// is called on every tick from the click on.
        /// </summary>
        private static void ClickWhenLoaded(string button, Action<UrlTargetForm> after)
        {
            string path = Path.GetTempFileName();
            // GetTempFileName creates an empty file, which is filled with an [InternetShortcut]
            // section holding one URL key, with CRLF line ends.
            File.WriteAllText(path, "[InternetShortcut]\r\nURL=" + Url + "\r\n");
            // Captured by the tick closure, so it keeps its value across ticks: once true, the
            // button is never clicked again and every tick is passed to after.
            bool clicked = false;
            Ui.Run(() => UrlTargetForm.MainEntry(new[] { path }), () =>
            {
                UrlTargetForm form = Ui.Find<UrlTargetForm>();
                // Early ticks do nothing while the form is not open yet or the button is still
                // disabled before the address has loaded.
                if (!clicked && form != null && Ui.Control<Button>(form, button).Enabled)
                {
                    // A failing assertion here throws inside the tick, which Ui.Run catches; it
                    // then closes the open forms and rethrows after start returns.
                    Assert.Equal(Url, Ui.Control<FilePathControl>(form).FileName);
                    clicked = true;
                    Ui.Click<UrlTargetForm>(button);
                }
                if (clicked)
                    after(form);
            });
            // Fails a run that ended without the click ever happening, for example because the
            // form closed before the button was enabled.
            Assert.True(clicked);
        }

        [Fact]
        public void OpenUrlHandsItToTheOpenerAndCloses()
        {
            string log = Path.GetTempFileName();
            Environment.SetEnvironmentVariable("RENNOVIK_OPENER_LOG", log);
            ClickWhenLoaded("Open URL", form => { });
            // The log file starts empty, so this polls up to 100 times at 50 ms, about 5 seconds,
            // for the opener to write to it.
            for (int i = 0; i < 100 && new FileInfo(log).Length == 0; i++)
                System.Threading.Thread.Sleep(50);
            Assert.Contains(Url, File.ReadAllText(log));
        }

        [Fact]
        public void CopyUrlPutsItOnTheClipboard()
        {
            string copied = null;
            // Runs on the UI thread on every tick after the click, so the last read before the run
            // ends is the value checked.
            ClickWhenLoaded("&Copy URL", form => copied = Clipboard.GetText());
            Assert.Equal(Url, copied);
        }

        [Fact]
        public void FailedOpenShowsTheErrorAndKeepsTheForm()
        {
            string path = Environment.GetEnvironmentVariable("PATH");
            // The old PATH is saved first and restored in the finally block, so later tests can
            // still start programs.
            Environment.SetEnvironmentVariable("PATH", "/nonexistent");
            string error = null;
            bool stayedOpen = false;
            try
            {
                ClickWhenLoaded("Open URL", form =>
                {
                    // The first ticks see the error box; its message is kept and OK is pressed. A
                    // later tick with no box but a recorded error checks that the form is still
                    // open, then closes it to end the run.
                    DetailMessageBox box = Ui.Find<DetailMessageBox>();
                    if (box != null)
                    {
                        error = box.Message;
                        Ui.Click<DetailMessageBox>("OK");
                    }
                    else if (error != null && Ui.Find<UrlTargetForm>() != null)
                    {
                        stayedOpen = true;
                        form.Close();
                    }
                });
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }
            Assert.True(stayedOpen);
            // Only the prefix is checked, because the rest of the message varies.
            Assert.StartsWith("Failed to run the program", error);
        }
    }
}
