/*
 * Tests the pack-to-folder tool by moving files and folders into a new or existing folder. Most
 * tests build files in a fresh temporary folder and drive the tool's window, either through Pack
 * or through a handler of their own. They then check what ended up on disk. The last two tests
 * call IOUtils.MoveFile and MoveFolder directly, with lambdas answering the file-exists and error
 * questions. A FileExistsAction is passed by ref into each call, so a choice made for one file is
 * seen by the next.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using WellaFen.RennoVik.Classes;
using WellaFen.RennoVik.CommonForms;
using WellaFen.RennoVik.Controls;
using WellaFen.RennoVik.UIPackToFolder;
using WellaFen.RennoVik.Utilities;
using Xunit;

namespace WellaFen.RennoVik.Tests
{
    public class PackToFolderTests
    {
        private static string NewDir()
        {
            // Each call gives a new folder under the temp path, named by a GUID without hyphens,
            // so no two tests share files.
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
        }

        private static string Write(string dir, string name, string text = "x")
        {
            // File.WriteAllText replaces any file of that name; returning the full path lets a
            // call sit inline in an array of inputs.
            string path = Path.Combine(dir, name);
            File.WriteAllText(path, text);
            return path;
        }

        private static string[] Names(string dir)
        {
            // Only bare names of direct entries, files and folders alike, sorted so assertions do
            // not depend on the order the file system lists them.
            return Directory.GetFileSystemEntries(dir).Select(Path.GetFileName).OrderBy(n => n).ToArray();
        }

        /// <summary>
        /// Runs the tool on the paths, enters the folder name and answers the dialogs through answer.
        /// </summary>
        private static void Pack(string[] paths, string name, Action answer = null)
        {
            // The handler types the name and presses Continue only while the text box is still
            // empty, so that happens once. After that, or whenever no PackToFolderForm is found,
            // txtName is null or filled and the call goes to answer.
            Ui.Run(() => PackToFolderForm.MainEntry(paths), () =>
            {
                PackToFolderForm form = Ui.Find<PackToFolderForm>();
                TextBox txtName = form == null ? null : Ui.Control<TextBox>(form);
                if (txtName != null && txtName.Text == "")
                {
                    txtName.Text = name;
                    Ui.Click<PackToFolderForm>("Continue");
                }
                else if (answer != null)
                {
                    answer();
                }
            });
        }

        [Fact]
        public void PacksFilesAndFolderIntoNewFolder()
        {
            string dir = NewDir();
            string sub = Directory.CreateDirectory(Path.Combine(dir, "sub")).FullName;
            Write(sub, "c.txt");
            // Two files and a folder go in; the one expected entry in dir is the new folder,
            // holding all three, with sub moved whole including c.txt.
            Pack(new[] { Write(dir, "a.txt"), Write(dir, "b.txt"), sub }, "packed");
            Assert.Equal(new[] { "packed" }, Names(dir));
            Assert.Equal(new[] { "a.txt", "b.txt", "sub" }, Names(Path.Combine(dir, "packed")));
            Assert.True(File.Exists(Path.Combine(dir, "packed", "sub", "c.txt")));
        }

        [Fact]
        public void ExistingFolderIsReusedAndCancelOnExistingTargetStopsBatch()
        {
            string dir = NewDir();
            // packed already exists and holds an a.txt reading "old", so both the folder and a.txt
            // clash with the request.
            string packed = Directory.CreateDirectory(Path.Combine(dir, "packed")).FullName;
            Write(packed, "a.txt", "old");
            string a = Write(dir, "a.txt"), b = Write(dir, "b.txt");
            Pack(new[] { a, b }, "packed", () =>
            {
                // Yes accepts the existing folder; Cancel on the clash for a.txt must end the
                // whole batch, so b.txt stays too.
                Ui.Click<DetailMessageBox>("Yes");
                Ui.Click<ConfirmOperationForm>("Cancel");
            });
            // Both sources still in place and "old" unchanged show that nothing was moved or
            // overwritten.
            Assert.True(File.Exists(a) && File.Exists(b));
            Assert.Equal("old", File.ReadAllText(Path.Combine(packed, "a.txt")));
        }

        [Fact]
        public void PackingIntoDotLeavesFilesInPlace()
        {
            string dir = NewDir();
            string a = Write(dir, "a.txt", "A"), b = Write(dir, "b.txt", "B");
            // "." names the folder the files already sit in; after both confirmations each file
            // must keep its place and content.
            Pack(new[] { a, b }, ".", () =>
            {
                Ui.Click<DetailMessageBox>("Yes");
                Ui.Click<ConfirmOperationForm>("&Yes");
            });
            Assert.Equal("A", File.ReadAllText(a));
            Assert.Equal("B", File.ReadAllText(b));
        }

        [Fact]
        public void CancelDuringTheMoveStopsBeforeTheNextItemAndClosesWhenTheWorkerEnds()
        {
            string dir = NewDir();
            string b = Write(dir, "b.txt");
            // Stays null unless FormClosed fires, and then records whether the worker was still
            // running at that moment.
            bool? busyAtClose = null;
            // The first path does not exist, so moving it fails and raises an error question,
            // while b.txt is second in line.
            Ui.Run(() => PackToFolderForm.MainEntry(new[] { Path.Combine(dir, "missing.txt"), b }), () =>
            {
                PackToFolderForm form = Ui.Find<PackToFolderForm>();
                if (form != null && Ui.Control<TextBox>(form).Text == "")
                {
                    // The worker is a private field, read by reflection so the test can tell if it
                    // was busy when the form closed.
                    var worker = (BackgroundWorker)typeof(PackToFolderForm).GetField("worker", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                    form.FormClosed += (s, e) => busyAtClose = worker.IsBusy;
                    Ui.Control<TextBox>(form).Text = "packed";
                    // The first item's error question keeps the worker busy until it is answered.
                    Ui.Click<PackToFolderForm>("Continue");
                    Ui.Click<PackToFolderForm>("Cancel");
                }
                // Runs on every call of the handler, answering the pending error question so the
                // worker can see the cancel and stop before b.txt.
                Ui.Click<DetailMessageBox>("Skip");
            });
            // False rather than null: the form did close, and only once the worker was done.
            Assert.False(busyAtClose);
            Assert.True(File.Exists(b));
        }

        [Fact]
        public void MoveErrorRetriesAfterTheCauseIsGone()
        {
            string dir = NewDir();
            // late.txt does not exist yet, so the first move attempt fails and asks what to do.
            string missing = Path.Combine(dir, "late.txt");
            Pack(new[] { missing }, "packed", () =>
            {
                if (Ui.Find<DetailMessageBox>() != null)
                {
                    // The file is created just before Retry, so the retried move finds it; the
                    // check keeps any later question from writing it again.
                    if (!File.Exists(missing))
                        Write(dir, "late.txt");
                    Ui.Click<DetailMessageBox>("Retry");
                }
            });
            // Only packed remains in dir, so the retry moved late.txt into it.
            Assert.Equal(new[] { "packed" }, Names(dir));
            Assert.True(File.Exists(Path.Combine(dir, "packed", "late.txt")));
        }

        [Fact]
        public void SkipAndOverwriteAllAreCarriedToLaterFiles()
        {
            string from = NewDir(), to = NewDir();
            string[] names = { "a", "b", "c" };
            foreach (string n in names)
            {
                Write(from, n, "new");
                Write(to, n, "old");
            }
            // Answers in order: Skip for a, then OverwriteAll for b, which must also cover c
            // without a third question.
            FileExistsAction[] answers = { FileExistsAction.Skip, FileExistsAction.OverwriteAll };
            int asked = 0;
            // Shared across all three calls by ref; its Cancel start still lets the first question
            // be asked, as asked reaching 2 shows.
            FileExistsAction action = FileExistsAction.Cancel;
            foreach (string n in names)
            {
                CancelBoolean result = IOUtils.MoveFile(Path.Combine(from, n), Path.Combine(to, n), null,
                    e => e.Action = answers[asked++], e => e.Action = PathOperationAction.Cancel, ref action);
                // Every call reports True, including the one where a was skipped.
                Assert.Equal(CancelBoolean.True, result);
            }
            // Three clashes but two questions: c was overwritten on the OverwriteAll carried over
            // from b.
            Assert.Equal(2, asked);
            // a stays in from because it was skipped; b and c moved and their "old" copies were
            // replaced.
            Assert.Equal(new[] { "a" }, Names(from));
            Assert.Equal(new[] { "old", "new", "new" }, names.Select(n => File.ReadAllText(Path.Combine(to, n))));
        }

        [Fact]
        public void OverwrittenFolderIsMergedIntoExistingOne()
        {
            string from = NewDir(), to = NewDir();
            Directory.CreateDirectory(Path.Combine(from, "sub"));
            Directory.CreateDirectory(Path.Combine(to, "sub"));
            Write(from, "sub/same", "new");
            Write(to, "sub/same", "old");
            Write(from, "sub/only");
            Write(to, "kept");
            int asked = 0;
            FileExistsAction action = FileExistsAction.Cancel;
            // Only sub/same exists on both sides, so one overwrite question is expected; sub/only
            // and kept have no counterpart.
            CancelBoolean result = IOUtils.MoveFolder(from, to, true, null,
                e => { asked++; e.Action = FileExistsAction.Overwrite; }, e => e.Action = PathOperationAction.Cancel, ref action);
            Assert.Equal(CancelBoolean.True, result);
            Assert.Equal(1, asked);
            // After the merge the source is gone, kept survives from the target, and sub holds
            // both files with the new content for the clash.
            Assert.False(Directory.Exists(from));
            Assert.Equal(new[] { "kept", "sub" }, Names(to));
            Assert.Equal(new[] { "only", "same" }, Names(Path.Combine(to, "sub")));
            Assert.Equal("new", File.ReadAllText(Path.Combine(to, "sub", "same")));
        }
    }
}
