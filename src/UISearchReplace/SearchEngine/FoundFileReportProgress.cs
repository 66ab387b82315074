using System;
using System.Collections.Generic;
using System.Text;
using WellaFen.RennoVik.Classes;
using S = System.Diagnostics;
using System.Drawing;
using WellaFen.RennoVik.Controls;
using System.Windows.Forms;

namespace WellaFen.RennoVik.UISearchReplace.SearchEngine
{
    /// <summary>
    /// Builds the result tree for one searched file: a header node, one child per match and a
    /// closing summary line. Each match's FoundDetails is linked to the previous match and to the
    /// header's details.
    /// </summary>
    class FoundFileReportProgress
    {
        private string fileName;
        private ColorTreeNode colorFileName;
        private FoundDetails lastFoundReport;
        private Encoding encoding;
        private long size;

        /// <summary>
        /// Initializes a new instance of the <see cref="FoundFileReportProgress"/> class.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="previousFile">The previous file.</param>
        public FoundFileReportProgress(string fileName, FoundDetails previousFile)
        {
            this.fileName = fileName;
            colorFileName = new ColorTreeNode();
            colorFileName.AddBlock(SystemColors.WindowText, SystemColors.HighlightText, "Processing file: ");
            colorFileName.AddBlock(Color.Blue, Color.Yellow, fileName);
            colorFileName.Expanded = true;
            // The header's details chain this file to the previous file's report. Match nodes in
            // AddLine take these details as their parent, so the Tag must be set here first.
            colorFileName.Tag = new FoundDetails(fileName, true, 0, 0, -1, 0, 0, previousFile, null);
        }

        /// <summary>
        /// Adds the line.
        /// </summary>
        /// <param name="fullLine">The full line.</param>
        /// <param name="binaryMode">if set to <c>true</c> [binary mode].</param>
        /// <param name="line">The line.</param>
        /// <param name="column">The column.</param>
        /// <param name="previewIndex">Index of the preview.</param>
        /// <param name="previewCount">The preview count.</param>
        /// <param name="byteCount">The byte count.</param>
        /// <param name="matchLength">Length of the match.</param>
        /// <param name="fileOffset">The file offset.</param>
        public void AddLine(string fullLine, bool binaryMode, int line, int column, int previewIndex, int previewCount, int byteCount, int matchLength, long fileOffset)
        {
            ColorTreeNode tn = new ColorTreeNode();
            // The first match in a file links back to null. Each later match links to the one
            // before it.
            lastFoundReport = new FoundDetails(fileName, binaryMode, line, column, fileOffset, byteCount, matchLength, lastFoundReport, (FoundDetails)colorFileName.Tag);
            tn.Tag = lastFoundReport;
            if (line == -1)
                tn.AddBlock(SystemColors.GrayText, SystemColors.HighlightText, string.Format("Offset 0x{0:X}: ", fileOffset));
            else
                tn.AddBlock(SystemColors.GrayText, SystemColors.HighlightText, string.Format("Ln:{0} Col:{1} Off:0x{2:X} : ", line+1, column+1, fileOffset));
            // Remove(previewIndex) keeps only the text before the match, and it is drawn only when
            // the match does not start at index 0. previewIndex + previewCount must not exceed
            // fullLine.Length, or Substring throws.
            if (previewIndex > 0)
                tn.AddBlock(SystemColors.WindowText, SystemColors.HighlightText, fullLine.Remove(previewIndex));
            tn.AddBlock(Color.Red, Color.Yellow, Color.Gold, fullLine.Substring(previewIndex, previewCount));
            if (fullLine.Length > previewIndex+previewCount)
                tn.AddBlock(SystemColors.WindowText, SystemColors.HighlightText, fullLine.Substring(previewIndex+previewCount));
            colorFileName.Nodes.Add(tn);
        }

        /// <summary>
        /// Sets the file info.
        /// </summary>
        /// <param name="size">The size.</param>
        /// <param name="encoding">The encoding.</param>
        public void SetFileInfo(long size, Encoding encoding)
        {
            this.encoding = encoding;
            this.size = size;
        }

        /// <summary>
        /// Adds the report.
        /// </summary>
        /// <returns>
        /// The last found report.
        /// </returns>
        public FoundDetails AddReport()
        {
            FoundDetails lastReport = (FoundDetails)colorFileName.Tag;
            // The count is taken before the summary node is added, so the summary is not counted
            // as a match.
            int foundCount = colorFileName.Nodes.Count;
            // A file with no matches gets no summary line. The value returned is whatever Discard
            // gives back.
            if (foundCount == 0)
                lastReport = lastReport.Discard();
            else
                colorFileName.Nodes.Add(string.Format("Found {0} occurrences, {1} ({2})", foundCount, FormatUtils.FormatSizeBytes(size, true), FormatUtils.EncodingName(encoding)));
            return lastReport;
        }

        /// <summary>
        /// Gets the color file name.
        /// </summary>
        /// <value>The color file name.</value>
        public ColorTreeNode ColorFileName
        {
            get { return colorFileName; }
        }


        /// <summary>
        /// Gets the name of the file.
        /// </summary>
        /// <value>The name of the file.</value>
        public string FileName
        {
            get { return fileName; }
        }
    }
}
