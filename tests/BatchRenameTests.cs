/*
 * Tests batch renaming in two ways. One drives the running BatchRenameForm, ticking options and
 * clicking Rename on real files in a fresh temp folder. The other calls SimpleRenameControl
 * directly, turning options and one file name into the new name without a form. Form runs share
 * registry-saved options, so most of them clear those first.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using WellaFen.RennoVik.UIBatchRename;
using Xunit;

namespace WellaFen.RennoVik.Tests
{
    public class BatchRenameTests
    {
        private static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches nested child controls too; a missing name throws on the empty result.
            return (T)parent.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Runs BatchRename over the files with saved options cleared; act is called once on the form.
        /// </summary>
        private static void RunForm(string[] paths, bool clearSettings, System.Action<BatchRenameForm> act)
        {
            // Passing false means a missing key raises no error.
            if (clearSettings) Registry.CurrentUser.DeleteSubKeyTree(@"Software\WellaFen\RennoVik\BatchRename", false);
            // Keeps act to a single call even if the callback runs again.
            bool done = false;
            Ui.Run(() => BatchRenameForm.MainEntry(paths), () =>
            {
                BatchRenameForm form = Ui.Find<BatchRenameForm>();
                if (form != null && !done)
                {
                    done = true;
                    act(form);
                }
            });
        }

        private static string NewDir()
        {
            // A random folder for each test keeps other runs' files out of the directory listings
            // that are asserted on.
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void RenamesFilesWithPrefixAndCase()
        {
            string dir = NewDir();
            string[] paths = { Path.Combine(dir, "One.txt"), Path.Combine(dir, "Two.txt") };
            // Each file holds its own original path, so the last assert can tell which file got
            // which new name.
            foreach (string path in paths) File.WriteAllText(path, path);
            string preview = null;
            RunForm(paths, true, form =>
            {
                Find<CheckBox>(form, "chkPrefixWith").Checked = true;
                Find<CheckBox>(form, "chkChangeCase").Checked = true;
                // Values changed after their options are ticked reach the preview too.
                Find<TextBox>(form, "txtPrefixWith").Text = "New ";
                // Trace: "One.txt" gets the prefix, giving "New One.txt", then lower case with the
                // extension included gives "new one.txt".
                Find<CheckBox>(form, "chkChangeIncludeExtensions").Checked = true;
                Find<RadioButton>(form, "rbChangeCaseLower").Checked = true;
                preview = string.Join("|", Ui.Control<ListBox>(form).Items.Cast<string>());
                Ui.Click<BatchRenameForm>("&Rename");
            });
            Assert.Equal("new one.txt|new two.txt", preview);
            Assert.Equal(new[] { "new one.txt", "new two.txt" }, Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n));
            Assert.Equal(paths[1], File.ReadAllText(Path.Combine(dir, "new two.txt")));
        }

        [Fact]
        public void FlagsClashAndRenamesNothing()
        {
            string dir = NewDir();
            // Once the remove option is ticked, both names become "1.txt", so the clash comes only
            // from the rename.
            string[] paths = { Path.Combine(dir, "a1.txt"), Path.Combine(dir, "B1.txt") };
            foreach (string path in paths) File.WriteAllText(path, "");
            string preview = null;
            bool renameEnabled = true;
            RunForm(paths, true, form =>
            {
                Find<CheckBox>(form, "chkRemoveChars").Checked = true;
                preview = string.Join("|", Ui.Control<ListBox>(form).Items.Cast<string>());
                // Read before the click: with a clash, Rename is disabled, and the click must
                // leave both files as they were.
                renameEnabled = Ui.Control<Button>(form, "&Rename").Enabled;
                Ui.Click<BatchRenameForm>("&Rename");
                form.Close();
            });
            Assert.Equal("1.txt  (name clash)|1.txt  (name clash)", preview);
            Assert.False(renameEnabled);
            // Ordinal order sorts the upper-case "B1.txt" before "a1.txt".
            Assert.Equal(new[] { "B1.txt", "a1.txt" }, Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n, System.StringComparer.Ordinal));
        }

        [Fact]
        public void OptionsAreRestoredInTheNextRun()
        {
            BatchRenameInfo saved = new BatchRenameInfo();
            // The first run puts options into the control and closes. The second run keeps the
            // saved options and reads the control back, so the asserts pass only if the options
            // outlived the first form.
            RunForm(new string[0], true, form =>
            {
                ((IBatchRenameControl)Ui.Control<SimpleRenameControl>(form)).RestoreSettings(new BatchRenameInfo
                {
                    InsertText = true, InsertTextVal = "x", InsertTextAt = Position.Before, InsertTextPos = 3,
                    ChangeCase = true, ChangeCaseMode = ChangeCaseMode.Title
                });
                form.Close();
            });
            RunForm(new string[0], false, form =>
            {
                ((IBatchRenameControl)Ui.Control<SimpleRenameControl>(form)).CommitSettings(saved);
                form.Close();
            });
            Assert.True(saved.InsertText && saved.ChangeCase && !saved.RemoveChars);
            Assert.Equal("x", saved.InsertTextVal);
            Assert.Equal(Position.Before, saved.InsertTextAt);
            Assert.Equal(3m, saved.InsertTextPos);
            Assert.Equal(ChangeCaseMode.Title, saved.ChangeCaseMode);
        }

        /// <summary>
        /// The new name the options give one file.
        /// </summary>
        private static string Rename(BatchRenameInfo options, string name)
        {
            // The control is used on its own, without a form, and disposed after one rename.
            using (SimpleRenameControl control = new SimpleRenameControl())
            {
                IBatchRenameControl renameControl = control;
                renameControl.RestoreSettings(options);
                List<FileRenameInfo> preview = new List<FileRenameInfo>();
                renameControl.RenameFiles(new List<FileRenameInfo> { new FileRenameInfo(Path.Combine(Path.GetTempPath(), name)) }, preview);
                return preview[0].NewName;
            }
        }

        [Fact]
        public void RemovesAndInsertsAtPosition()
        {
            // Trace: remove 3 from position 2 of "abcdef" drops "bcd". Before drops the 3 chars
            // that end before position 2, and only "a" exists there. A count past the end is cut
            // off, and a position past the end changes nothing.
            Assert.Equal("aef.txt", Rename(new BatchRenameInfo { RemoveChars = true, RemoveCharsCount = 3, RemoveAtPos = 2 }, "abcdef.txt"));
            Assert.Equal("bcdef.txt", Rename(new BatchRenameInfo { RemoveChars = true, RemoveCharsCount = 3, RemoveAtPos = 2, RemoveAt = Position.Before }, "abcdef.txt"));
            Assert.Equal("abcd.txt", Rename(new BatchRenameInfo { RemoveChars = true, RemoveCharsCount = 9, RemoveAtPos = 5 }, "abcdef.txt"));
            Assert.Equal("ab.txt", Rename(new BatchRenameInfo { RemoveChars = true, RemoveCharsCount = 1, RemoveAtPos = 5 }, "ab.txt"));
            // Inserting at 2 puts the text after the second char, giving "ab_cd". Before puts it
            // ahead of that char, giving "a_bcd". Position 5 on a 4-char name leaves the name
            // unchanged.
            Assert.Equal("ab_cd.txt", Rename(new BatchRenameInfo { InsertText = true, InsertTextVal = "_", InsertTextPos = 2 }, "abcd.txt"));
            Assert.Equal("a_bcd.txt", Rename(new BatchRenameInfo { InsertText = true, InsertTextVal = "_", InsertTextPos = 2, InsertTextAt = Position.Before }, "abcd.txt"));
            Assert.Equal("abcd.txt", Rename(new BatchRenameInfo { InsertText = true, InsertTextVal = "_", InsertTextPos = 5 }, "abcd.txt"));
        }

        [Fact]
        public void ReplacesTrimsAndChangesExtension()
        {
            // "ab." matches the "AB." in "xAB.ab1" regardless of case, giving "x-ab1". The later
            // "ab1" has no dot right after "ab".
            Assert.Equal("x-ab1.txt", Rename(new BatchRenameInfo { ReplaceText = true, ReplaceTextOld = "ab.", ReplaceTextNew = "-" }, "xAB.ab1.txt"));
            // Trace: " a " gets " p" in front and "s " behind, giving " p a s ", and trimming the
            // ends gives "p a s".
            Assert.Equal("p a s.txt", Rename(new BatchRenameInfo { PrefixWith = true, PrefixWithVal = " p", SuffixWith = true, SuffixWithVal = "s ", TrimLeadAndTrail = true }, " a .txt"));
            Assert.Equal("a.md", Rename(new BatchRenameInfo { ChangeExtensions = true, ChangeExtensionsVal = ".md" }, "a.txt"));
            // With no new extension given, the old one is dropped.
            Assert.Equal("a", Rename(new BatchRenameInfo { ChangeExtensions = true }, "a.txt"));
        }

        [Fact]
        public void ChangesCaseWithAndWithoutExtension()
        {
            foreach (bool ext in new[] { false, true })
            {
                // Upper is the default mode. Without the extension option, ".Txt" keeps its case.
                Assert.Equal(ext ? "AB CD.TXT" : "AB CD.Txt", Rename(new BatchRenameInfo { ChangeCase = true, ChangeIncludeExtensions = ext }, "aB cD.Txt"));
                Assert.Equal(ext ? "ab cd.txt" : "ab cd.Txt", Rename(new BatchRenameInfo { ChangeCase = true, ChangeIncludeExtensions = ext, ChangeCaseMode = ChangeCaseMode.Lower }, "aB cD.Txt"));
                // Title case capitalizes each word's first letter and lowers the rest, so "aB cD"
                // gives "Ab Cd".
                Assert.Equal(ext ? "Ab Cd.txt" : "Ab Cd.Txt", Rename(new BatchRenameInfo { ChangeCase = true, ChangeIncludeExtensions = ext, ChangeCaseMode = ChangeCaseMode.Title }, "aB cD.Txt"));
            }
        }
    }
}
