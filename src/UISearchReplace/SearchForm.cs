using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using WellaFen.RennoVik.Controls;
using WellaFen.RennoVik.UISearchReplace.SearchEngine;
using WellaFen.RennoVik.Utilities;

namespace WellaFen.RennoVik.UISearchReplace
{
    /// <summary>
    /// Window of the Search tool: asks for the text and searches the given files (folders with
    /// all their files) for it. Each file with matches is a tree built by FoundFileReportProgress.
    /// </summary>
    internal class SearchForm : Form
    {
        /// <summary>
        /// Bytes shown on each side of a match found in a binary file.
        /// </summary>
        private const int BinaryPreview = 16;

        private readonly string[] paths;
        private TextBox txtFind;
        private TreeListBox tree;

        public static void MainEntry(string[] paths)
        {
            using (SearchForm form = new SearchForm(paths))
            {
                form.ShowDialog();
            }
        }

        public SearchForm(string[] paths)
        {
            this.paths = paths;
            this.tree = new TreeListBox();
            this.tree.Dock = DockStyle.Fill;
            this.tree.MouseDown += this.tree_MouseDown;
            this.txtFind = new TextBox();
            this.txtFind.Dock = DockStyle.Fill;
            Button btnFind = new Button();
            btnFind.Text = "Find";
            btnFind.Dock = DockStyle.Right;
            btnFind.Click += this.btnFind_Click;
            Label lblFind = new Label();
            lblFind.Text = "Text to find:";
            lblFind.AutoSize = true;
            lblFind.Dock = DockStyle.Left;
            lblFind.Padding = new Padding(0, 4, 0, 0);
            Panel top = new Panel();
            top.Dock = DockStyle.Top;
            top.Height = 26;
            // Docking goes from the last control added to the first.
            top.Controls.AddRange(new Control[] { this.txtFind, btnFind, lblFind });
            this.Controls.AddRange(new Control[] { this.tree, top });
            this.AcceptButton = btnFind;
            this.ClientSize = new Size(640, 400);
            this.Text = "Search";
        }

        #region Tree

        /// <summary>
        /// Adds a root node and its visible descendants to the list.
        /// </summary>
        internal void AddRoot(ColorTreeNode node)
        {
            this.tree.Items.Add(node);
            this.ShowChildren(node, this.tree.Items.Count);
        }

        /// <summary>
        /// Inserts the children of node at index, each followed by its own children when it is
        /// expanded; returns the index after the last one.
        /// </summary>
        private int ShowChildren(ColorTreeNode node, int index)
        {
            if (!node.Expanded)
                return index;
            foreach (ColorTreeNode child in node.Nodes)
            {
                this.tree.Items.Insert(index++, child);
                index = this.ShowChildren(child, index);
            }
            return index;
        }

        /// <summary>
        /// A click on the plus/minus box expands or collapses the node.
        /// </summary>
        private void tree_MouseDown(object sender, MouseEventArgs e)
        {
            int index = this.tree.IndexFromPoint(e.Location);
            if (index < 0)
                return;
            ColorTreeNode node = (ColorTreeNode)this.tree.Items[index];
            ColorTreeNodeInfo info;
            // The tree shows no icons, so an empty cache gives the painted layout.
            using (Graphics graphics = this.tree.CreateGraphics())
            using (IconCache cache = new IconCache(item => null))
            {
                info = this.tree.CalculateNodeInfo(node, index, this.tree.GetItemRectangle(index), graphics, cache);
            }
            if (node.Nodes.Count == 0 || !info.PlusMinusRect.Contains(e.Location))
                return;

            this.tree.BeginUpdate();
            if (node.Expanded)
            {
                while (index + 1 < this.tree.Items.Count && ((ColorTreeNode)this.tree.Items[index + 1]).Level > node.Level)
                    this.tree.Items.RemoveAt(index + 1);
            }
            node.Expanded = !node.Expanded;
            this.ShowChildren(node, index + 1);
            this.tree.EndUpdate();
        }

        #endregion

        #region Search

        private void btnFind_Click(object sender, EventArgs e)
        {
            string find = this.txtFind.Text;
            if (find.Length == 0)
                return;
            this.tree.BeginUpdate();
            this.tree.Items.Clear();
            FoundDetails lastReport = null;
            foreach (string path in this.paths)
            {
                string[] files = Directory.Exists(path) ? Directory.GetFiles(path, "*", SearchOption.AllDirectories) : new[] { path };
                foreach (string file in files)
                {
                    FoundFileReportProgress report = new FoundFileReportProgress(file, lastReport);
                    try
                    {
                        SearchFile(report, file, find);
                    }
                    catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                    {
                        UIMessages.ShowException(ex, this.Text);
                    }
                    lastReport = report.AddReport();
                    if (report.ColorFileName.Nodes.Count > 0)
                        this.AddRoot(report.ColorFileName);
                }
            }
            this.tree.EndUpdate();
        }

        /// <summary>
        /// Searches a text file line by line. A file without a byte order mark that holds a zero
        /// byte is binary and is searched for the text's UTF-8 bytes.
        /// </summary>
        private static void SearchFile(FoundFileReportProgress report, string path, string find)
        {
            byte[] data = File.ReadAllBytes(path);
            string text;
            Encoding encoding;
            using (StreamReader reader = new StreamReader(new MemoryStream(data), new UTF8Encoding(false), true))
            {
                text = reader.ReadToEnd();
                encoding = reader.CurrentEncoding;
            }
            int preamble = encoding.GetPreamble().Length;
            if (preamble == 0 && Array.IndexOf(data, (byte)0) >= 0)
            {
                report.SetFileInfo(data.Length, null);
                SearchBytes(report, data, Encoding.UTF8.GetBytes(find), find.Length);
                return;
            }

            report.SetFileInfo(data.Length, encoding);
            int byteCount = encoding.GetByteCount(find);
            long lineOffset = preamble;
            string[] lines = text.Split('\n');
            for (int line = 0; line < lines.Length; line++)
            {
                string fullLine = lines[line].TrimEnd('\r');
                for (int column = fullLine.IndexOf(find, StringComparison.Ordinal); column >= 0; column = fullLine.IndexOf(find, column + find.Length, StringComparison.Ordinal))
                {
                    long offset = lineOffset + encoding.GetByteCount(fullLine.Remove(column));
                    report.AddLine(fullLine, false, line, column, column, find.Length, byteCount, find.Length, offset);
                }
                lineOffset += encoding.GetByteCount(lines[line] + "\n");
            }
        }

        /// <summary>
        /// Each match is shown with the bytes around it, those outside printable ASCII as dots.
        /// </summary>
        private static void SearchBytes(FoundFileReportProgress report, byte[] data, byte[] find, int matchLength)
        {
            for (int i = 0; i <= data.Length - find.Length; i++)
            {
                int j = 0;
                while (j < find.Length && data[i + j] == find[j])
                    j++;
                if (j < find.Length)
                    continue;
                int start = Math.Max(0, i - BinaryPreview);
                char[] preview = new char[Math.Min(data.Length, i + find.Length + BinaryPreview) - start];
                for (int k = 0; k < preview.Length; k++)
                    preview[k] = data[start + k] >= 32 && data[start + k] < 127 ? (char)data[start + k] : '.';
                report.AddLine(new string(preview), true, -1, 0, i - start, find.Length, find.Length, matchLength, i);
                i += find.Length - 1;
            }
        }

        #endregion
    }
}
