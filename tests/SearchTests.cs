/*
 * Tests the search window and the tree list that shows its results. It checks the hit lines for
 * text and binary files, and collapsing and expanding rows with mouse presses. Other tests cover
 * node levels and indexes, the text placed after the icon, and the size and encoding helpers.
 * WithForm hands the shown window to one action, and Search types the pattern and presses Find.
 * Press fakes a left click by calling the protected OnMouseDown through reflection.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using WellaFen.RennoVik.Classes;
using WellaFen.RennoVik.Controls;
using WellaFen.RennoVik.UISearchReplace;
using Xunit;

namespace WellaFen.RennoVik.Tests
{
    public class SearchTests
    {
        /// <summary>
        /// A per-test folder, created on the first MakeFile.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        private string MakeFile(string name, byte[] data)
        {
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, name);
            File.WriteAllBytes(path, data);
            return path;
        }

        /// <summary>
        /// Shows the search window for files; act gets it and its tree once it shows.
        /// </summary>
        private static void WithForm(string[] files, Action<SearchForm, TreeListBox> act)
        {
            // Once done is set, later calls return at once, so act runs a single time before the
            // form is closed.
            bool done = false;
            Ui.Run(() => SearchForm.MainEntry(files), () =>
            {
                SearchForm form = Ui.Find<SearchForm>();
                if (done || form == null || !form.Visible)
                    return;
                done = true;
                act(form, Ui.Control<TreeListBox>(form));
                form.Close();
            });
        }

        private static string[] Search(SearchForm form, TreeListBox tree, string find)
        {
            Ui.Control<TextBox>(form).Text = find;
            Ui.Click<SearchForm>("Find");
            return Texts(tree);
        }

        private static string[] Texts(TreeListBox tree)
        {
            // Items are compared through their ToString text, one string per row.
            return tree.Items.Cast<object>().Select(i => i.ToString()).ToArray();
        }

        /// <summary>
        /// A mouse press on the row, on its plus/minus box or at x.
        /// </summary>
        private static void Press(TreeListBox tree, int row, int x = -1)
        {
            // The press lands at the row's vertical middle. The default x is the row's left edge
            // plus Level times LevelIndent plus 12, on the plus/minus box; for level 0 that is
            // bounds.X + 12.
            System.Drawing.Rectangle bounds = tree.GetItemRectangle(row);
            if (x < 0)
                x = bounds.X + ((ColorTreeNode)tree.Items[row]).Level * tree.LevelIndent + 12;
            // OnMouseDown is protected on Control, so reflection calls it to run the tree's own
            // handling without a real mouse.
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(tree, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, bounds.Y + bounds.Height / 2, 0) });
        }

        [Fact]
        public void FindsMatchesAndDropsFilesWithout()
        {
            string a = MakeFile("a.txt", Encoding.UTF8.GetBytes("one abc\r\nabc two\n"));
            string b = MakeFile("b.txt", Encoding.UTF8.GetBytes("nothing"));
            string[] found = null;
            int collapsed = 0, expanded = 0;
            WithForm(new[] { a, b }, (form, tree) =>
            {
                found = Search(form, tree, "abc");
                // Row 0 is the file node: the first press folds its three child rows away, leaving
                // one row, and the second brings all four back.
                Press(tree, 0);
                collapsed = tree.Items.Count;
                Press(tree, 0);
                expanded = tree.Items.Count;
            });
            Assert.Equal(new[]
            {
                "Processing file: " + a,
                "Ln:1 Col:5 Off:0x4 : one abc",
                "Ln:2 Col:1 Off:0x9 : abc two",
                "Found 2 occurrences, 17 bytes (UTF-8)",
            }, found);
            Assert.Equal(1, collapsed);
            Assert.Equal(4, expanded);
        }

        [Fact]
        public void BinaryFileIsSearchedByBytes()
        {
            // The expected line shows the bytes around each hit with 0, 1 and 0xFF as dots, which
            // in a 10-byte file is the whole content.
            string bin = MakeFile("x.bin", new byte[] { 0, 1, 0x61, 0x62, 0x63, 0x20, 0x61, 0x62, 0x63, 0xFF });
            string[] found = null;
            // The folder is passed, not the file, so the search has to walk into it.
            WithForm(new[] { dir }, (form, tree) => found = Search(form, tree, "abc"));
            Assert.Equal(new[]
            {
                "Processing file: " + bin,
                "Offset 0x2: ..abc abc.",
                "Offset 0x6: ..abc abc.",
                "Found 2 occurrences, 10 bytes (binary)",
            }, found);
        }

        [Fact]
        public void TreeKeepsNestedStateOnCollapseAndExpand()
        {
            // root and a are expanded but a1 is not, so a1x stays hidden and four rows show, not
            // five.
            ColorTreeNode root = new ColorTreeNode { Expanded = true };
            root.AddBlock(System.Drawing.Color.Empty, System.Drawing.Color.Empty, "root");
            ColorTreeNode a = root.Nodes.Add("a");
            ColorTreeNode b = root.Nodes.Add("b");
            ColorTreeNode a1 = a.Nodes.Add("a1");
            ColorTreeNode a1x = a1.Nodes.Add("a1x");
            a.Expanded = true;
            Assert.Equal(new[] { 0, 1, 2, 3 }, new[] { root.Level, a.Level, a1.Level, a1x.Level });
            Assert.Same(a1, a1x.Parent);
            // root, which has no parent, gives Index -1, and children count from 0 in their
            // parent.
            Assert.Equal(new[] { -1, 0, 1 }, new[] { root.Index, a.Index, b.Index });

            string[][] steps = new string[6][];
            WithForm(new string[0], (form, tree) =>
            {
                form.AddRoot(root);
                steps[0] = Texts(tree);
                // Rows are root, a, a1, b. Row 1 is a, so it hides and restores a1. Row 0 folds
                // everything under root, and unfolding it must bring a back still open with a1
                // showing.
                Press(tree, 1);
                steps[1] = Texts(tree);
                Press(tree, 1);
                steps[2] = Texts(tree);
                Press(tree, 0);
                steps[3] = Texts(tree);
                Press(tree, 0);
                steps[4] = Texts(tree);
                // Presses on the text or on a node without children change nothing.
                Press(tree, 1, 200);
                Press(tree, 3);
                steps[5] = Texts(tree);
            });
            string[] all = { "root", "a", "a1", "b" };
            Assert.Equal(all, steps[0]);
            Assert.Equal(new[] { "root", "a", "b" }, steps[1]);
            Assert.Equal(all, steps[2]);
            Assert.Equal(new[] { "root" }, steps[3]);
            Assert.Equal(all, steps[4]);
            Assert.Equal(all, steps[5]);
        }

        [Fact]
        public void NodeTextStartsAfterItsIcon()
        {
            var node = new ColorTreeNode();
            node.AddBlock(System.Drawing.Color.Black, System.Drawing.Color.White, "text");
            using (var tree = new TreeListBox())
            using (var bitmap = new System.Drawing.Bitmap(200, 20))
            using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap))
            using (var cache = new IconCache(item => new System.Drawing.Icon(System.Drawing.SystemIcons.Application, 16, 16)))
            {
                // The cache gives a 16x16 icon for every item, so the first text block must start
                // at or right of the icon's right edge.
                ColorTreeNodeInfo info = tree.CalculateNodeInfo(node, 0, new System.Drawing.Rectangle(0, 0, 200, 20), graphics, cache);
                Assert.True(info.TextRects[0].X >= info.IconRect.Right);
            }
        }

        [Fact]
        public void FormatsSizesAndEncodings()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // The invariant culture fixes the comma and point in the sizes; finally restores the
            // thread's culture even if an assertion fails.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                // 1023 stays in bytes. 1536 becomes 1.5 KB, and true adds the exact count in
                // brackets while false leaves it out. 2048 TB stays in TB rather than moving to a
                // larger unit.
                Assert.Equal("1,023 bytes", FormatUtils.FormatSizeBytes(1023, true));
                Assert.Equal("1.5 KB (1,536 bytes)", FormatUtils.FormatSizeBytes(1536, true));
                Assert.Equal("3 GB", FormatUtils.FormatSizeBytes(3L << 30, false));
                Assert.Equal("2048 TB", FormatUtils.FormatSizeBytes(2048L << 40, false));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
            // BOM appears only where the encoding writes a preamble: UTF8Encoding(false) has none,
            // while Encoding.Unicode and BigEndianUnicode do.
            Assert.Equal("UTF-8", FormatUtils.EncodingName(new UTF8Encoding(false)));
            Assert.Equal("UTF-16 BOM", FormatUtils.EncodingName(Encoding.Unicode));
            Assert.Equal("UTF-16BE BOM", FormatUtils.EncodingName(Encoding.BigEndianUnicode));
        }
    }
}
