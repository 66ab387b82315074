/*
 * Tests the tool that starts one chosen program with typed arguments and remembers them for next
 * time. RunTool drives the window and its message boxes and returns the first message and the
 * arguments the box first showed. The tests check what the started program received, what the next
 * run offers, the warnings for zero or several files, and MRUBag, the most-recently-used list.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using WellaFen.RennoVik.Classes;
using WellaFen.RennoVik.CommonForms;
using WellaFen.RennoVik.UIRunWithArguments;
using Xunit;

namespace WellaFen.RennoVik.Tests
{
    public class RunWithArgumentsTests
    {
        /// <summary>
        /// Starts the tool on paths; with args given they are typed and OK pressed, else Cancel.
        /// Gives the first message box's text and the arguments offered when the dialog opened.
        /// </summary>
        private static string RunTool(string[] paths, string args, out string offered)
        {
            // message keeps the first box's text only, and pressed stops the arguments being
            // entered and a button pressed more than once.
            string message = null, shown = null;
            bool pressed = false;
            Ui.Run(() => RunWithArgumentsForm.MainEntry(paths), () =>
            {
                DetailMessageBox box = Ui.Find<DetailMessageBox>();
                RunWithArgumentsForm form = Ui.Find<RunWithArgumentsForm>();
                if (box != null)
                {
                    // Later boxes are closed as well but do not replace the first text.
                    message = message ?? box.Message;
                    Ui.Click<DetailMessageBox>("OK");
                }
                else if (form != null && form.Visible && !pressed)
                {
                    ComboBox cmb = Ui.Control<ComboBox>(form);
                    shown = cmb.Text;
                    if (args != null)
                        cmb.Text = args;
                    pressed = true;
                    // Pressed after the tick returns: a dialog opened inside a tick stops the ticks.
                    form.BeginInvoke((Action)(() => Ui.Click<RunWithArgumentsForm>(args != null ? "OK" : "Cancel")));
                }
                else if (form != null && form.Visible && message != null)
                    Ui.Click<RunWithArgumentsForm>("Cancel");
            });
            offered = shown;
            return message;
        }

        [Fact]
        public void RunsProgramWithArgumentsAndOffersThemNextTime()
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            // A unique script name gives a fresh MRU key, which is built from the file name, so no
            // earlier run leaves arguments to offer.
            string script = Path.Combine(dir, "args" + Guid.NewGuid().ToString("N") + ".sh");
            string output = Path.Combine(dir, "out.txt");
            // The script writes all its arguments on one line to out.txt; it needs /bin/sh, and
            // chmod on the next line makes it runnable.
            File.WriteAllText(script, "#!/bin/sh\necho \"$@\" > \"" + output + "\"\n");
            Process.Start("chmod", "+x " + script).WaitForExit();
            string offered;

            Assert.Null(RunTool(new[] { script }, "one two", out offered));
            // Polls up to 100 times at 50 ms, about five seconds, until out.txt exists and is not
            // empty.
            for (int i = 0; i < 100 && !(File.Exists(output) && new FileInfo(output).Length > 0); i++)
                Thread.Sleep(50);
            Assert.Equal("one two\n", File.ReadAllText(output));

            // Cancel this time; only what the box held on opening is kept, which must be the
            // arguments of the run before.
            RunTool(new[] { script }, null, out offered);
            Assert.Equal("one two", offered);
        }

        [Fact]
        public void FailedStartShowsErrorAndIsNotRemembered()
        {
            // A random name under /tmp that no run can have used before.
            string missing = "/tmp/missing" + Guid.NewGuid().ToString("N");
            string offered;
            Assert.Equal("Failed to run selected application with given arguments.", RunTool(new[] { missing }, "x", out offered));
            // The MRU list for that file name stays empty, so a failed start leaves nothing to
            // offer.
            Assert.Empty(new MRUBag(Path.Combine("RunWithArgs\\MRU", Path.GetFileName(missing)), 10).GetValues());
        }

        [Fact]
        public void NoFileOrSeveralFilesWarn()
        {
            string offered;
            Assert.Equal("No file supplied for executing.", RunTool(new string[0], null, out offered));
            Assert.Equal("Multiple files supplied for executing.", RunTool(new[] { "a", "b" }, null, out offered));
        }

        [Fact]
        public void MRUBagKeepsNewestFirstWithoutRepeatsUpToLimit()
        {
            string key = "RunWithArgs\\MRU\\test" + Guid.NewGuid().ToString("N");
            // Limit 3. Adding a, b, c, a, d gives [a], [b a], [c b a], then [a c b] as the
            // repeated a moves to the front, and finally [d a c] as b drops off the end.
            MRUBag bag = new MRUBag(key, 3);
            foreach (string value in new[] { "a", "b", "c", "a", "d" })
                bag.Add(value);
            // Save stores the list so a new bag on the same key reads it back.
            bag.Save();
            Assert.Equal(new[] { "d", "a", "c" }, new MRUBag(key, 3).GetValues());
        }
    }
}
