/*
 * Tests the path-operation tool, which applies new attributes and a new modified date to the paths
 * that pass a filter. The tests check the changes on disk and the result list the window shows.
 * Run fills in the filter dialog, then the new-attributes dialog, then reads the list from the
 * main window. PathOperationForm.Matches is also tested directly, one filter criterion at a time,
 * against a file with known flags, date and size.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WellaFen.RennoVik.UIPathOperation;
using Xunit;

namespace WellaFen.RennoVik.Tests
{
    public class PathOperationTests
    {
        /// <summary>
        /// Whole seconds, so the value set through the two pickers and read back by
        /// GetLastWriteTime can match exactly.
        /// </summary>
        private static readonly DateTime Modified = new DateTime(2001, 2, 3, 4, 5, 6);
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own temp folder.
        /// </summary>
        private readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;

        /// <summary>
        /// Writes size zero bytes, creating folders named in a relative path such as sub/deep.bin
        /// first, so only the size matters to the filter.
        /// </summary>
        private string Write(string name, int size)
        {
            string path = Path.Combine(dir, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, new byte[size]);
            return path;
        }

        private static T Named<T>(Form form, string name) where T : Control
        {
            // Controls.Find with true searches nested controls by Name; an empty result makes the
            // index throw.
            return (T)form.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Runs the tool on paths with the filter "bigger than 1 kb" and the new attributes
        /// read-only and modified date; returns the result list.
        /// </summary>
        private static PathOperationResult[] Run(params string[] paths)
        {
            PathOperationResult[] results = null;
            Ui.Run(() => PathOperationForm.MainEntry(paths), () =>
            {
                AttributesForm filter = Ui.Find<AttributesForm>();
                NewAttributesForm change = Ui.Find<NewAttributesForm>();
                PathOperationForm form = Ui.Find<PathOperationForm>();
                // Each branch also needs Visible, so a form that exists but is not showing is
                // passed over and the next branch is tried.
                if (filter != null && filter.Visible)
                {
                    Ui.Control<CheckBox>(filter, "Bigger than:").Checked = true;
                    Named<NumericUpDown>(filter, "nudBiggerThan").Value = 1;
                    Ui.Click<AttributesForm>("OK");
                }
                else if (change != null && change.Visible)
                {
                    Ui.Control<CheckBox>(change, "Change flags:").Checked = true;
                    Ui.Control<CheckBox>(change, "(R) Read-Only").Checked = true;
                    Ui.Control<CheckBox>(change, "Change modified date:").Checked = true;
                    Named<DateTimePicker>(change, "dtpModified").Value = Modified;
                    Named<DateTimePicker>(change, "dtpModifiedTime").Value = Modified;
                    Ui.Click<NewAttributesForm>("OK");
                }
                else if (form != null && form.Visible)
                {
                    // Items are cast to PathOperationResult and copied out before the form is
                    // closed.
                    results = Ui.Control<PathOperationListBox>(form).Items.Cast<PathOperationResult>().ToArray();
                    form.Close();
                }
            });
            return results;
        }

        [Fact]
        public void SetsReadOnlyAndModifiedDateOnFilesPassingTheSizeFilter()
        {
            // Sizes sit around 1 KB: 1024 bytes does not count as bigger, 1025 does, and deep.bin
            // in sub shows that subfolders are included.
            string big = Write("big.bin", 2000), small = Write("small.txt", 1024), deep = Write(@"sub/deep.bin", 1025);
            // Only the folder is passed; each file inside that passes comes back as its own
            // result.
            PathOperationResult[] results = Run(dir);
            Assert.Equal(new[] { big, deep }, results.Select(r => r.Path).OrderBy(p => p));
            Assert.All(results, r => Assert.Null(r.Error));
            foreach (string path in new[] { big, deep })
            {
                // The attributes must equal ReadOnly alone, not merely include it.
                Assert.Equal(FileAttributes.ReadOnly, File.GetAttributes(path));
                Assert.Equal(Modified, File.GetLastWriteTime(path));
            }
            Assert.NotEqual(FileAttributes.ReadOnly, File.GetAttributes(small));
            Assert.NotEqual(Modified, File.GetLastWriteTime(small));
        }

        [Fact]
        public void FailedPathIsRedWithItsError()
        {
            string missing = Path.Combine(dir, "missing.bin");
            // A path that does not exist gives exactly one result, whose error text names the
            // file.
            PathOperationResult result = Run(missing).Single();
            Assert.Equal(missing, result.Path);
            Assert.Contains("missing.bin", result.Error);
            // A failed result's first block is red, and its full text is the path, CRLF, then the
            // error.
            Assert.Equal(Color.Red, result.Blocks[0].Color);
            Assert.Equal(missing + "\r\n" + result.Error, result.BuildFullText());
        }

        [Fact]
        public void EachFilterCriterionAndItsOffState()
        {
            FileInfo file = new FileInfo(Write("f.bin", 2048));
            // The file is read-only, last written at Modified and 2048 bytes long, and each
            // failing setting below sits just past one of these.
            file.Attributes = FileAttributes.ReadOnly;
            file.LastWriteTime = Modified;
            Func<Action<PathOperationInfo>, bool> matches = set =>
            {
                PathOperationInfo info = new PathOperationInfo();
                set(info);
                return PathOperationForm.Matches(file, info);
            };
            // Each criterion set so that the file fails it: only the switched-on ones count.
            Action<PathOperationInfo>[] failing =
            {
                i => { i.Flags = FileMatchFlags.ReadOnly | FileMatchFlags.Hidden; i.FilterFlags = true; },
                i => { i.ChangedAfterDate = Modified.AddSeconds(1); i.FilterChangedAfterDate = true; },
                i => { i.ChangedBeforeDate = Modified.AddSeconds(-1); i.FilterChangedBeforeDate = true; },
                i => { i.SizeBigger = 2; i.FilterSizeBigger = true; },
                i => { i.SizeSmaller = 2; i.FilterSizeSmaller = true; },
            };
            Assert.All(failing, set => Assert.False(matches(set)));
            // The same settings with every Filter switch off must match, so a value counts only
            // when its switch is on.
            Assert.All(failing, set => Assert.True(matches(i => { set(i); i.FilterFlags = i.FilterChangedAfterDate = i.FilterChangedBeforeDate = i.FilterSizeBigger = i.FilterSizeSmaller = false; })));
            // Every switch on with bounds the file meets: both dates equal to Modified pass, so
            // the limits are inclusive. 2048 bytes passes between 1 and 3 but fails bigger-than 2
            // and smaller-than 2, so the sizes count in KB.
            Assert.True(matches(i =>
            {
                i.FilterFlags = i.FilterChangedAfterDate = i.FilterChangedBeforeDate = i.FilterSizeBigger = i.FilterSizeSmaller = true;
                i.Flags = FileMatchFlags.ReadOnly;
                i.ChangedAfterDate = i.ChangedBeforeDate = Modified;
                i.SizeBigger = 1;
                i.SizeSmaller = 3;
            }));
        }
    }
}
