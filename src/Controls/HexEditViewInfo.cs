/*
 * Computes and holds the pixel layout of a hex-editing control. The layout covers the hex and text
 * column cells, the column and row headers, borders, empty filler areas, scroll-bar and gutter
 * areas, and the rows the current scroll position shows. Calculate drives it: it measures the font
 * once, builds column geometry from the data source, settles which scroll bars are needed while
 * clamping the scroll origins, then derives the other rectangles and the visible row range. Lookup
 * methods use the same origins and topRow to turn indexes into rectangles and mouse points back
 * into cells. Clone and UpdateDirtyRegion compare two layouts to find areas to repaint.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WellaFen.RennoVik.Classes;

namespace WellaFen.RennoVik.Controls
{
    internal class HexEditViewInfo
    {
        #region Properties

        /// <summary>
        /// Supplies the Graphics and Font that Calculate uses to measure the average character
        /// cell.
        /// </summary>
        private HexEdit hexEditor;
        /// <summary>
        /// Pixels left empty right of the vertical scroll bar; reserved only while the vertical bar
        /// is shown.
        /// </summary>
        public const int VerticalGutterWidth = 7;
        public const int HeaderSeparator = 5;
        /// <summary>
        /// Calculate shrinks the given bounds by this much on every side to form contentRect, and
        /// the four border rectangles are the strips this leaves.
        /// </summary>
        public const int BorderSize = 1;
        /// <summary>
        /// Gap used between the hex area and the text columns, and for hex captions before each
        /// group after the first.
        /// </summary>
        public const int AsciiSeparator = 10;
        /// <summary>
        /// Extra pixels before the first hex column and after each group that ends before the last
        /// column.
        /// </summary>
        public const int GroupIndent = 5;
        /// <summary>
        /// Bounds minus the border; at the end of Calculate it is also reduced by the scroll-bar
        /// thickness.
        /// </summary>
        private Rectangle contentRect;
        private Rectangle columnsHeaderClip;
        private Rectangle columnsHeader;
        private Rectangle verticalGutter;
        private Rectangle rowsHeader;
        private Rectangle rowsHeaderClip;
        private Rectangle topEmpty;
        private Rectangle leftEmpty;
        private Rectangle rightEmpty;
        private Rectangle bottomEmpty;
        private Rectangle leftBorder;
        private Rectangle topBorder;
        private Rectangle rightBorder;
        private Rectangle bottomBorder;
        private Rectangle indicatorColumnClip;
        private Rectangle indicatorColumn;
        /// <summary>
        /// Area showing cell rows, including a cut-off last row; fullVisibleRows shares its left,
        /// top and width but holds whole rows only.
        /// </summary>
        private Rectangle partialVisibleRows;
        private Rectangle fullVisibleRows;
        private Rectangle horzScrollBounds;
        private Rectangle vertScrollBounds;
        /// <summary>
        /// Index just past the last row shown, counting a partly shown row; fullVisibleBottomRow
        /// counts whole rows only.
        /// </summary>
        private long bottomRow;
        private long fullVisibleBottomRow;
        /// <summary>
        /// First row shown; FixScrollPositions always sets it to originOfRows divided by rowHeight.
        /// </summary>
        private long topRow;
        private int columnHeaderHeight;
        private int rowHeight;
        /// <summary>
        /// X of the line dividing hex and text areas; CalculateHexColumns writes it and
        /// CalculateAsciiColumns reads it, so hex columns must be built first.
        /// </summary>
        private int asciiLineSeparatorCoord;
        private Size charSize;
        /// <summary>
        /// Vertical scroll offset in pixels from the first row, kept within 0 to totalRowHeight
        /// minus the whole-row height.
        /// </summary>
        private long originOfRows = 0;
        /// <summary>
        /// Horizontal scroll offset in pixels, subtracted from the starting X of the hex columns
        /// when they are rebuilt.
        /// </summary>
        private int originOfColumns = 0;
        private bool hasVertScroll;
        private bool hasHorzScroll;
        /// <summary>
        /// Span from the first hex column to the end of the last text column, less HeaderSeparator;
        /// compared with the visible width to decide horizontal scrolling.
        /// </summary>
        private int totalColumnWidth;
        private long totalRowHeight;
        /// <summary>
        /// Set when the column geometry is stale, after a font reset or a horizontal origin change;
        /// Calculate rebuilds the column arrays and clears it.
        /// </summary>
        private bool needCalculateColumns;

        /// <summary>
        /// Formater for row headers
        /// </summary>
        private string rowHeaderFormatString;

        /// <summary>
        /// Colored regions
        /// </summary>
        private Dictionary<string, List<ColorRegion>> colorRegions;

        /// <summary>
        /// Is ready to use
        /// </summary>
        private bool isReady;

        /// <summary>
        /// Cell info for hex view
        /// </summary>
        private HexEditColumn[] hexColumns;

        /// <summary>
        /// Cell info for ascii view
        /// </summary>
        private HexEditColumn[] asciiColumns;

        #endregion

        #region Ctors & Dtor

        public HexEditViewInfo(HexEdit hexEditor)
        {
            this.hexEditor = hexEditor;
            // Starts with an empty character size so the first Calculate measures the font and
            // builds the columns.
            Reset();
        }

        #endregion

        #region Methods

        public string RowHeaderFormatString
        {
            // Hex format such as X8 or X10 for row-header offsets, set whenever the font is
            // measured.
            get { return rowHeaderFormatString; }
        }

        public long OriginOfRows
        {
            get { return originOfRows; }
        }

        public int OriginOfColumns
        {
            get { return originOfColumns; }
        }

        public bool HasVertScroll
        {
            get { return hasVertScroll; }
        }

        public bool HasHorzScroll
        {
            get { return hasHorzScroll; }
        }

        public int TotalColumnWidth
        {
            get { return totalColumnWidth; }
        }

        public long TotalRowHeight
        {
            get { return totalRowHeight; }
        }

        public long TopRow
        {
            get { return topRow; }
            // Converts a row index into a pixel origin; VertScrollData then clamps it and
            // recomputes topRow.
            set { VertScrollData(value * rowHeight); }
        }

        public int AsciiLineSeparatorCoord
        {
            get { return asciiLineSeparatorCoord; }
        }

        /// <summary>
        /// Partially bottom visible row index
        /// </summary>
        public long PartiallyVisibleBottomRow
        {
            get { return bottomRow; }
        }

        /// <summary>
        /// Full bottom visible row index
        /// </summary>
        public long FullVisibleBottomRow
        {
            get { return fullVisibleBottomRow; }
        }

        public Size CharSize
        {
            get { return charSize; }
        }

        public Rectangle VerticalGutter
        {
            get { return verticalGutter; }
        }

        public Rectangle HorzScrollBounds
        {
            get { return horzScrollBounds; }
        }

        public Rectangle VertScrollBounds
        {
            get { return vertScrollBounds; }
        }

        public Rectangle ColumnsHeaderClip
        {
            get { return columnsHeaderClip; }
        }

        public Rectangle ColumnsHeader
        {
            get { return columnsHeader; }
        }

        public Rectangle IndicatorColumn
        {
            get { return indicatorColumn; }
        }

        public Rectangle IndicatorColumnClip
        {
            get { return indicatorColumnClip; }
        }

        public Rectangle LeftEmpty
        {
            get { return leftEmpty; }
        }

        public Rectangle TopEmpty
        {
            get { return topEmpty; }
        }

        public Rectangle RightEmpty
        {
            get { return rightEmpty; }
        }

        public Rectangle BottomEmpty
        {
            get { return bottomEmpty; }
        }

        public Rectangle LeftBorder
        {
            get { return leftBorder; }
        }

        public Rectangle TopBorder
        {
            get { return topBorder; }
        }

        public Rectangle RightBorder
        {
            get { return rightBorder; }
        }

        public Rectangle BottomBorder
        {
            get { return bottomBorder; }
        }

        public Rectangle RowsHeader
        {
            get { return rowsHeader; }
        }

        public Rectangle RowsHeaderClip
        {
            get { return rowsHeaderClip; }
        }

        public Rectangle FullVisibleRows
        {
            get { return fullVisibleRows; }
        }

        public Rectangle PartialVisibleRows
        {
            get { return partialVisibleRows; }
        }

        public Rectangle ContentRect
        {
            get { return contentRect; }
        }

        /// <summary>
        /// Height of the column header
        /// </summary>
        public int ColumnHeaderHeight
        {
            get { return columnHeaderHeight; }
        }

        /// <summary>
        /// Height of the row
        /// </summary>
        public int RowHeight
        {
            get { return rowHeight; }
        }

        /// <summary>
        /// Color regions
        /// </summary>
        public Dictionary<string, List<ColorRegion>> ColorRegions
        {
            get { return colorRegions; }
        }

        /// <summary>
        /// Reset view info
        /// </summary>
        public void Reset()
        {
            // IsReady stays false until UpdateViewInfo is called again.
            isReady = false;
            // An empty size makes the next Calculate remeasure the font and rebuild the row
            // height, indicator column and row-header format.
            charSize = Size.Empty;
            needCalculateColumns = true;
        }

        /// <summary>
        /// Calculate the view info
        /// </summary>
        /// <param name="bounds">Bounds</param>
        /// <param name="dataSource">Data source</param>
        internal void Calculate(Rectangle bounds, HexDataSource dataSource)
        {
            //Bounds
            contentRect = bounds;
            // Shrinks by BorderSize on each side, so 100x50 bounds at (0,0) give a 98x48 content
            // area at (1,1).
            contentRect.Inflate(-BorderSize, -BorderSize);
            // Very small bounds would have negative sizes after the shrink, so they are clamped to
            // zero.
            CheckEmptyRectangle(ref contentRect);

            // Font metrics and header sizes are computed only while the character size is empty,
            // that is on first use or after Reset.
            if (charSize.IsEmpty)
            {
                using (var g = hexEditor.CreateGraphics())
                {
                    // A mixed sample is measured as one string and its width divided by its
                    // length, giving an average character width rather than that of a single
                    // glyph.
                    var sample = "@0123456789_ABCDEFGHIJKLMNOPQRSTUVWXYZ-";
                    charSize = TextRenderer.MeasureText(sample, hexEditor.Font);
                    charSize.Width /= sample.Length;
                }

                // Header and rows share one height with 4 pixels of padding, so a 16-pixel
                // character height gives 20.
                columnHeaderHeight = rowHeight = charSize.Height + 4;
                // Offsets show at least 8 hex digits, more if the data length needs them, rounded
                // up to an even count: a length of 0x123456789 has 9 digits, so the format becomes
                // X10.
                int headerTextWidth = Math.Max(8, dataSource.DataLength.ToString("X").Length);
                if (headerTextWidth % 2 != 0) headerTextWidth++;
                rowHeaderFormatString = string.Format("X{0}", headerTextWidth);
                // Half a character of slack is added: an 8-pixel character and 10 digits give an
                // 84-pixel indicator column.
                int headerWidth = (charSize.Width * headerTextWidth) + (charSize.Width / 2);
                indicatorColumn = new Rectangle(contentRect.Left, contentRect.Top, headerWidth, columnHeaderHeight);
                // Column positions depend on the measured width, so they must be rebuilt.
                needCalculateColumns = true;
            }

            // Repeats because FixScrollPositions, run inside CalculateScrollInfo, sets
            // needCalculateColumns when it clamps the horizontal origin, and the columns must then
            // be rebuilt at the new offset.
            do
            {
                // When stale, the columns are rebuilt and totalColumnWidth is taken from the right
                // of the last text column's Bounds minus the first hex column's left and
                // HeaderSeparator.
                if (needCalculateColumns)
                {
                    // Cleared before building so a clamp during this pass can set it again and
                    // force another pass.
                    needCalculateColumns = false;
                    // Calculate columns info
                    CalculateHexColumns(dataSource);
                    // Must follow CalculateHexColumns, which sets the separator coordinate the
                    // text columns start from.
                    CalculateAsciiColumns(dataSource);

                    // Calculate total column width and total row height
                    totalColumnWidth = GetColumnHeaderRect(hexColumns.Length - 1, false).Right - (GetColumnHeaderRect(0, true).Left + HeaderSeparator);
                }
                // Row count times row height, kept as long since large data gives heights beyond
                // int range.
                totalRowHeight = (rowHeight * dataSource.RecordCount);

                // Calculate the scroll info
                CalculateScrollInfo(contentRect, dataSource);
            } while (needCalculateColumns);

            // Pixel height of the rows from topRow to the end: 10 records, topRow 8 and 20-pixel
            // rows leave 40 pixels.
            long visibleRowsHeight = (dataSource.RecordCount - topRow) * rowHeight;
            // Both row areas are shortened so they end after the last record.
            partialVisibleRows.Height = (int)Math.Min(visibleRowsHeight, partialVisibleRows.Height);
            fullVisibleRows.Height = (int)Math.Min(visibleRowsHeight, fullVisibleRows.Height);

            // Column headers run from the indicator column to the right content edge, at the
            // indicator's height.
            columnsHeader = Rectangle.FromLTRB(indicatorColumn.Right, indicatorColumn.Top, contentRect.Right, indicatorColumn.Bottom);
            columnsHeaderClip = columnsHeader;
            columnsHeaderClip.Intersect(contentRect);

            // Row headers sit below the indicator and stop HeaderSeparator pixels before the cell
            // rows; leftEmpty fills that gap.
            rowsHeader = Rectangle.FromLTRB(contentRect.Left, indicatorColumn.Bottom, partialVisibleRows.Left - HeaderSeparator, contentRect.Bottom);
            rowsHeaderClip = rowsHeader;
            rowsHeaderClip.Intersect(contentRect);

            leftEmpty = Rectangle.FromLTRB(rowsHeader.Right, indicatorColumn.Bottom, partialVisibleRows.Left, partialVisibleRows.Bottom);
            leftEmpty.Intersect(contentRect);

            // Filler between the right end of the cells and the vertical scroll bar, starting at
            // the gutter's top just below the column header.
            rightEmpty = Rectangle.FromLTRB(partialVisibleRows.Right, verticalGutter.Y, vertScrollBounds.Left, partialVisibleRows.Bottom);

            // Each border is the strip of bounds outside contentRect on one side, BorderSize wide
            // unless contentRect was clamped.
            leftBorder = bounds;
            leftBorder.X = bounds.Left;
            leftBorder.Width = contentRect.Left - bounds.Left;

            topBorder = bounds;
            topBorder.Y = bounds.Top;
            topBorder.Height = contentRect.Top - bounds.Top;

            rightBorder = bounds;
            rightBorder.X = contentRect.Right;
            rightBorder.Width = bounds.Right - contentRect.Right;

            bottomBorder = bounds;
            bottomBorder.Y = contentRect.Bottom;
            bottomBorder.Height = bounds.Bottom - contentRect.Bottom;

            // Filler from the last row down to the content bottom; Math.Max keeps it from starting
            // above the column header when no rows are shown.
            bottomEmpty = Rectangle.FromLTRB(rowsHeader.Right, Math.Max(partialVisibleRows.Bottom, columnsHeader.Top), contentRect.Right, contentRect.Bottom);

            indicatorColumnClip = indicatorColumn;
            indicatorColumnClip.Intersect(contentRect);

            // Rounding up counts a partly shown row: 95 pixels with 20-pixel rows become 100, i.e.
            // 5 rows, capped by the rows left after topRow.
            int partiallyVisibleHeight = AlignValue(partialVisibleRows.Height, rowHeight);
            int visibleRows = (int)Math.Min(partiallyVisibleHeight / rowHeight, dataSource.RecordCount - topRow);
            bottomRow = topRow + visibleRows;

            // Whole rows only; fullVisibleRows already holds a multiple of rowHeight unless it was
            // cut at the data end.
            var visibleFullRows = (int)Math.Min((fullVisibleRows.Height / rowHeight), dataSource.RecordCount - topRow);
            fullVisibleBottomRow = topRow + visibleFullRows;

            // Runs after every other rectangle is derived, so only the stored contentRect excludes
            // the scroll-bar thickness.
            contentRect.Width -= vertScrollBounds.Width;
            contentRect.Height -= horzScrollBounds.Height;
        }

        /// <summary>
        /// Check that the layout rectangles do not overlap
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        private void SelfDiagnostics()
        {
            // Because of the Conditional attribute, calls to this method are compiled only when
            // DEBUG is defined; it throws at the first listed pair of areas that intersect.
            DoNotOverlap(indicatorColumn, partialVisibleRows);
            DoNotOverlap(indicatorColumn, fullVisibleRows);
            DoNotOverlap(indicatorColumn, rowsHeader);
            DoNotOverlap(indicatorColumn, columnsHeaderClip);
            DoNotOverlap(indicatorColumn, topEmpty);
            DoNotOverlap(indicatorColumn, leftEmpty);
            DoNotOverlap(indicatorColumn, rightEmpty);
            DoNotOverlap(indicatorColumn, bottomEmpty);
            DoNotOverlap(indicatorColumn, verticalGutter);
            DoNotOverlap(partialVisibleRows, rowsHeader);
            DoNotOverlap(partialVisibleRows, columnsHeaderClip);
            DoNotOverlap(partialVisibleRows, topEmpty);
            DoNotOverlap(partialVisibleRows, leftEmpty);
            DoNotOverlap(partialVisibleRows, rightEmpty);
            DoNotOverlap(partialVisibleRows, bottomEmpty);
        }

        /// <summary>
        /// Check if two rectangles overlap
        /// </summary>
        /// <param name="rectangleA">The first rectangle</param>
        /// <param name="rectangleB">The second rectangle</param>
        private void DoNotOverlap(Rectangle rectangleA, Rectangle rectangleB)
        {
            // Rectangle.IntersectsWith treats touching edges as no overlap, so adjacent areas
            // pass.
            if (rectangleA.IntersectsWith(rectangleB))
            {
                throw new ApplicationException();
            }
        }

        /// <summary>
        /// Check if a rectangle is emtpy
        /// </summary>
        /// <param name="rectangle">The rectangle to check</param>
        private void CheckEmptyRectangle(ref Rectangle rectangle)
        {
            // Only the size is clamped to zero; the location is kept.
            if (rectangle.Height < 0)
            {
                rectangle.Height = 0;
            }
            if (rectangle.Width < 0)
            {
                rectangle.Width = 0;
            }
        }

        /// <summary>
        /// Calculate rows rectangles
        /// </summary>
        /// <param name="contentRect"></param>
        /// <param name="dataSource"></param>
        internal void CalculateRowsRects(Rectangle contentRect, HexDataSource dataSource)
        {
            // Scroll-bar areas follow the current hasVertScroll and hasHorzScroll flags and are
            // needed below to clip the rows.
            CalculateScrollBarRects(contentRect);

            // Cells start HeaderSeparator pixels right of the indicator column and directly below
            // the header row.
            partialVisibleRows = Rectangle.FromLTRB(indicatorColumn.Right + HeaderSeparator, indicatorColumn.Bottom, contentRect.Right, contentRect.Bottom);
            int contentRectRight = contentRect.Right;
            if (hasVertScroll)
            {
                // With a vertical bar, the rows must stop at its left edge instead of the content
                // edge.
                contentRectRight = Math.Min(contentRectRight, vertScrollBounds.Left);
            }
            // Narrow data does not stretch the cell area beyond the total column width.
            if (partialVisibleRows.Width > totalColumnWidth)
            {
                partialVisibleRows.Width = totalColumnWidth;
            }
            if (partialVisibleRows.Right > contentRectRight)
            {
                partialVisibleRows.Width -= (partialVisibleRows.Right - contentRectRight);
            }

            int contentRectBottom = contentRect.Bottom;
            if (hasHorzScroll)
            {
                // Rows stop at the top of the horizontal bar while it is shown.
                contentRectBottom = horzScrollBounds.Top;
            }
            if (partialVisibleRows.Bottom > contentRectBottom)
            {
                partialVisibleRows.Height -= (partialVisibleRows.Bottom - contentRectBottom);
            }

            fullVisibleRows = partialVisibleRows;
            // Rounding up and then stepping back one row when that overshoots floors to whole
            // rows: 95 with 20-pixel rows gives 100, then 80, while exactly 100 stays 100.
            fullVisibleRows.Height = AlignValue(fullVisibleRows.Height, rowHeight);
            if (fullVisibleRows.Height > partialVisibleRows.Height)
            {
                fullVisibleRows.Height -= rowHeight;
            }

            // Clipping can drive sizes negative in a tiny control, so they are clamped to zero.
            CheckEmptyRectangle(ref partialVisibleRows);
            CheckEmptyRectangle(ref fullVisibleRows);
        }

        /// <summary>
        /// Calculate the bounds of scroll bars
        /// </summary>
        /// <param name="rectangle">Rectangle to calculate</param>
        private void CalculateScrollBarRects(Rectangle rectangle)
        {
            // Sizes stay zero for a bar that is not shown, so its rectangle collapses to zero
            // thickness at the edge.
            int scrollBoundsWidth = 0;
            int vScrollWidth = 0;
            int hScrollHeight = 0;
            if (hasHorzScroll)
            {
                hScrollHeight = SystemInformation.HorizontalScrollBarHeight;
            }
            if (hasVertScroll)
            {
                vScrollWidth = SystemInformation.VerticalScrollBarWidth;
                // The vertical bar reserves its width plus the gutter on the right.
                scrollBoundsWidth = vScrollWidth + VerticalGutterWidth;
            }

            // Horizontal scroll
            horzScrollBounds = rectangle;
            // The horizontal bar is a strip along the bottom, shortened on the right by the
            // vertical bar and gutter.
            horzScrollBounds.Y = horzScrollBounds.Bottom - hScrollHeight;
            horzScrollBounds.Height = hScrollHeight;
            horzScrollBounds.Width -= scrollBoundsWidth;

            // Vertical scroll
            vertScrollBounds = rectangle;
            // The vertical bar starts below the column header and ends above the horizontal bar; a
            // 17-pixel bar with right edge 500 spans X 476 to 493.
            vertScrollBounds.Y += columnHeaderHeight;
            vertScrollBounds.X = vertScrollBounds.Right - scrollBoundsWidth;
            vertScrollBounds.Width = vScrollWidth;
            vertScrollBounds.Height -= (hScrollHeight + columnHeaderHeight);

            // Gutter
            verticalGutter = vertScrollBounds;
            // The gutter fills from the bar's right edge to the rectangle's right edge, 493 to 500
            // in that example, or is zero wide without a vertical bar.
            verticalGutter.X = verticalGutter.Right;
            verticalGutter.Width = rectangle.Right - vertScrollBounds.Right;
        }

        /// <summary>
        /// Get the column info
        /// </summary>
        /// <param name="col">Column number</param>
        /// <returns>HexEditColumnInfo</returns>
        public HexEditColumn GetColumn(int col, bool hexColumn)
        {
            // The index must be within 0 to DataColumnCount-1 of the last build, since both arrays
            // have that length.
            if (hexColumn)
            {
                return hexColumns[col];
            }
            else
            {
                return asciiColumns[col];
            }
        }

        /// <summary>
        /// Calculate ascii columns
        /// </summary>
        /// <param name="dataSource">Data source</param>
        private void CalculateAsciiColumns(HexDataSource dataSource)
        {
            // Text columns start one pixel right of the separator line plus AsciiSeparator, and
            // each is one average character wide.
            int lineSeparatorCoord = asciiLineSeparatorCoord + 1;
            Rectangle rect = new Rectangle(lineSeparatorCoord + AsciiSeparator, indicatorColumn.Top, charSize.Width, columnHeaderHeight);
            asciiColumns = new HexEditColumn[dataSource.DataColumnCount];
            for (var i = 0; i < asciiColumns.Length; i++)
            {
                // Cell, header and caption rectangles are identical for text columns, unlike hex
                // columns.
                asciiColumns[i].CellsBounds = rect;
                asciiColumns[i].Bounds = rect;
                asciiColumns[i].Caption = rect;
                // The header caption is the column index in hex, so column 10 shows A.
                asciiColumns[i].Text = i.ToString("X");
                asciiColumns[i].ForeColor = Color.Black;
                asciiColumns[i].SelectionForeColor = Color.White;

                // The running rectangle moves on before the first-column adjustment, which changes
                // only the stored element.
                rect.Offset(rect.Width, 0);
                if (i == 0)
                {
                    // The first text column's Bounds reach back to the separator so the gap
                    // belongs to it, and it marks the start of the text group there.
                    asciiColumns[i].Bounds.X = lineSeparatorCoord;
                    asciiColumns[i].Bounds.Width += AsciiSeparator;
                    asciiColumns[i].BeginGroup = true;
                    asciiColumns[i].BeginGroupCoord = lineSeparatorCoord;
                }
            }
        }

        /// <summary>
        /// Calculate hex columns
        /// </summary>
        /// <param name="dataSource">Data source</param>
        private void CalculateHexColumns(HexDataSource dataSource)
        {
            // Starts at the indicator's right edge shifted left by the horizontal scroll origin;
            // each hex column is two characters wide.
            Rectangle rect = new Rectangle(indicatorColumn.Right - originOfColumns, indicatorColumn.Top, charSize.Width * 2, columnHeaderHeight);
            // bounds tracks the cell area and rect the caption, which is 2 pixels shorter at both
            // top and bottom.
            Rectangle bounds = rect;
            rect.Inflate(0, -2);
            hexColumns = new HexEditColumn[dataSource.DataColumnCount];
            for (var i = 0; i < hexColumns.Length; i++)
            {
                // A column that starts a group: the first one is pushed right by GroupIndent, and
                // later ones push only the caption by AsciiSeparator and record the group start X.
                if (dataSource.IsColumnIndexMultipleGroup(i))
                {
                    if (i == 0)
                    {
                        bounds.Offset(GroupIndent, 0);
                        rect.Offset(GroupIndent, 0);
                    }
                    else
                    {
                        rect.Offset(AsciiSeparator, 0);
                        hexColumns[i].BeginGroup = true;
                        hexColumns[i].BeginGroupCoord = bounds.X;
                    }
                }
                else
                {
                    // A plain column is two characters wide; if the next index starts a group,
                    // this column closes the current one.
                    bounds.Width = charSize.Width * 2;
                    if (dataSource.IsColumnIndexMultipleGroup(i + 1))
                    {
                        hexColumns[i].FinishGroup = true;
                        // For the final column, the group end and the hex-to-text separator line
                        // lie AsciiSeparator past its right edge.
                        if ((i + 1) == dataSource.DataColumnCount)
                        {
                            hexColumns[i].FinishGroupCoord = bounds.Right + AsciiSeparator;
                            asciiLineSeparatorCoord = bounds.Right + AsciiSeparator;
                            bounds.Width = (charSize.Width * 2);
                        }
                        else
                        {
                            // Otherwise this column takes the GroupIndent gap into its width so
                            // the next group starts after it, and the end line falls just inside
                            // that gap.
                            hexColumns[i].FinishGroupCoord = bounds.Right + GroupIndent - 1;
                            bounds.Width = (charSize.Width * 2) + GroupIndent;
                        }
                    }
                    else
                    {
                        bounds.Width = charSize.Width * 2;
                    }
                }

                hexColumns[i].CellsBounds = bounds;

                hexColumns[i].Bounds = bounds;

                hexColumns[i].Caption = rect;
                hexColumns[i].Text = i.ToString("X");

                // Colors alternate by the parity of the group column: even is gray, odd is dark
                // blue with yellow selection text.
                bool isGray = dataSource.GetGroupColumnFromVisibleColumn(i) % 2 == 0 ? true : false;
                if (isGray)
                {
                    hexColumns[i].ForeColor = Color.Gray;
                    hexColumns[i].SelectionForeColor = Color.Gray;
                }
                else
                {
                    hexColumns[i].ForeColor = Color.DarkBlue;
                    hexColumns[i].SelectionForeColor = Color.Yellow;
                }

                // Only Bounds of column 0 are widened left over the GroupIndent; CellsBounds were
                // stored first and keep the cell position. With char width 8, indicator right 90
                // and column 0 starting a group, cells start at 95 and Bounds at 90, 21 wide.
                if (i == 0)
                {
                    hexColumns[i].Bounds.X -= GroupIndent;
                    hexColumns[i].Bounds.Width += GroupIndent;
                }

                // The caption advances by its own two-character width, and the cells by their
                // width, which includes any GroupIndent.
                rect.Offset(rect.Width, 0);
                bounds.Offset(bounds.Width, 0);
            }
        }

        /// <summary>
        /// Layout the control hiding or showing scroll bars as needed
        /// </summary>
        /// <param name="rectangle">Rectangle where scrolls are placed</param>
        /// <returns>True if scroll info changes</returns>
        private bool CalculateScrollInfo(Rectangle rectangle, HexDataSource dataSource)
        {
            // Flags on entry are kept to fall back to if the choice changes twice.
            bool oldVert = hasVertScroll;
            bool oldHorz = hasHorzScroll;
            bool set = true;
            bool retVal = false;

            int iter = 0;
            while (set)
            {
                // Layout is redone with the current flags before judging the need for bars, since
                // the bars themselves shrink the area.
                CalculateRowsRects(rectangle, dataSource);
                FixScrollPositions();

                bool newHorz;
                bool newVert;
                // In an area no bigger than a scroll bar's thickness, no bars are shown at all.
                if ((partialVisibleRows.Height > SystemInformation.HorizontalScrollBarHeight) && (partialVisibleRows.Width > (SystemInformation.VerticalScrollBarWidth)))
                {
                    // A vertical bar is needed when the whole visible rows cannot hold all rows,
                    // and a horizontal bar when the cell area is narrower than all columns.
                    newVert = fullVisibleRows.Height < totalRowHeight;
                    newHorz = fullVisibleRows.Width < totalColumnWidth;
                }
                else
                {
                    newHorz = false;
                    newVert = false;
                }

                set = (newVert != hasVertScroll) || (newHorz != hasHorzScroll);
                if (set)
                {
                    iter++;
                    // A second change means the bars would keep toggling, for example a vertical
                    // bar narrowing the area enough to need a horizontal one; the entry flags are
                    // restored, the layout is rebuilt with them, and the loop ends.
                    if (iter > 1)
                    {
                        // Force scrollbars to be whatever they were last time through the loop and end
                        // the loop.
                        hasVertScroll = oldVert;
                        hasHorzScroll = oldHorz;
                        CalculateRowsRects(rectangle, dataSource);
                        FixScrollPositions();
                        retVal = true;
                        break;
                    }

                    retVal = true;
                }

                hasVertScroll = newVert;
                hasHorzScroll = newHorz;
            }

            // True when the flags changed at least once during the call.
            return retVal;
        }

        /// <summary>
        /// Fix scroll positions
        /// </summary>
        private void FixScrollPositions()
        {
            // Clip horizontal scroll
            int newOrigin = Math.Min(originOfColumns, totalColumnWidth - partialVisibleRows.Width);
            // Limits the origin to 0 to totalColumnWidth minus the visible width; when content is
            // narrower than the view, that upper limit is negative and Max resets it to 0.
            newOrigin = Math.Max(newOrigin, 0);

            // Clip vertical scroll
            long newOriginRows = Math.Min(originOfRows, totalRowHeight - fullVisibleRows.Height);
            // Rows are clamped the same way against whole visible rows: totalRowHeight 2000, full
            // height 400 and origin 1800 give 1600.
            newOriginRows = Math.Max(newOriginRows, 0);

            // A changed horizontal origin moves every hex column, so the columns are flagged and
            // Calculate's loop rebuilds them.
            needCalculateColumns |= (originOfColumns != newOrigin);

            originOfColumns = newOrigin;
            originOfRows = newOriginRows;
            // 1600 with 20-pixel rows gives topRow 80; integer division floors an origin that is
            // not row-aligned.
            topRow = originOfRows / rowHeight;
        }

        /// <summary>
        /// Gets the rectangle of a visible column header
        /// </summary>
        /// <param name="columnIndex">Visible index of the column to get</param>
        /// <param name="hexColumn">Is hex column</param>
        /// <returns>Rectangle of a visible column header</returns>
        public Rectangle GetColumnHeaderRect(int columnIndex, bool hexColumn)
        {
            return GetColumn(columnIndex, hexColumn).Bounds;
        }

        /// <summary>
        /// Gets the rectangle for the text of a visible cell
        /// </summary>
        /// <param name="columnIndex">Visible column</param>
        /// <param name="rowIndex">Visible row</param>
        /// <param name="hexColumn">Is hex column</param>
        /// <returns>Rectangle of a visible cell</returns>
        public Rectangle GetCellTextRect(int columnIndex, long rowIndex, bool hexColumn)
        {
            HexEditColumn column = GetColumn(columnIndex, hexColumn);
            Rectangle rectangle = column.Caption;
            // Rows are placed relative to topRow from the top of the cell area, so a row above
            // topRow gets a Y above that area.
            rectangle.Y = (int)(partialVisibleRows.Top + (rowIndex - topRow) * rowHeight);
            // Centers the caption vertically: 20-pixel rows and a 16-pixel caption add 2.
            rectangle.Y += (rowHeight - rectangle.Height) >> 1;

            return rectangle;
        }

        /// <summary>
        /// Gets the rectangle for a visible cell
        /// </summary>
        /// <param name="columnIndex">Visible column</param>
        /// <param name="rowIndex">Visible row</param>
        /// <param name="hexColumn">Is hex column</param>
        /// <returns>Rectangle of a visible cell</returns>
        public Rectangle GetCellBoundsRect(int columnIndex, long rowIndex, bool hexColumn)
        {
            HexEditColumn column = GetColumn(columnIndex, hexColumn);
            Rectangle rectangle = column.CellsBounds;
            rectangle.Y = (int)(partialVisibleRows.Top + (rowIndex - topRow) * rowHeight);
            // Cell rectangles take the full row height, unlike the text rectangle.
            rectangle.Height = rowHeight;
            return rectangle;
        }

        /// <summary>
        /// Gets the rectangle of a visible row header
        /// </summary>
        /// <param name="rowIndex">Visible row to get</param>
        /// <returns>Rectangle of a visible row header</returns>
        public Rectangle GetRowHeaderRect(long rowIndex)
        {
            Rectangle rectangle = rowsHeader;
            long headerY = rowsHeader.Y + (rowIndex - topRow) * rowHeight;
            // The offset is computed as long and capped at int.MaxValue, so rows far below topRow
            // do not wrap when narrowed to int.
            if (headerY > int.MaxValue)
            {
                rectangle.Y = int.MaxValue;
            }
            else
            {
                rectangle.Y = (int)headerY;
            }
            // Height is trimmed so that Y plus height stays within int range.
            if ((long)rectangle.Y + rowHeight > int.MaxValue)
            {
                rectangle.Height = int.MaxValue - rectangle.Y;
            }
            else
            {
                rectangle.Height = rowHeight;
            }
            return rectangle;
        }

        /// <summary>
        /// Tells if the view info is ready to use
        /// </summary>
        public bool IsReady
        {
            // True only between UpdateViewInfo and the next Reset.
            get { return isReady; }
        }

        /// <summary>
        /// Calculates hit inf
        /// </summary>
        /// <param name="dataSource">Data source</param>
        /// <param name="rectangle">Current rectangle</param>
        /// <param name="x">X</param>
        /// <param name="y">Y</param>
        /// <returns>HexEditHitInfo</returns>
        internal HexEditHitInfo CalcHitInfo(HexDataSource dataSource, Rectangle rectangle, int x, int y)
        {
            HexEditHitInfo info = new HexEditHitInfo();

            // -1 marks that no column or row was found.
            info.Column = -1; info.Row = -1;
            var goodFirstColumn = -1;
            for (int i = 0; i < dataSource.DataColumnCount; i++)
            {
                Rectangle bounds = GetColumnHeaderRect(i, true);
                // Only columns whose Bounds lie wholly inside the column header count, and the
                // first such column is kept as a fallback.
                if ((bounds.Left >= columnsHeader.Left) && (bounds.Right <= columnsHeader.Right))
                {
                    if (goodFirstColumn == -1)
                    {
                        goodFirstColumn = i;
                    }
                    // Edges are inclusive and the loop stops at the first match, so an X on a
                    // shared edge goes to the left column.
                    if ((bounds.Left <= x) && (bounds.Right >= x))
                    {
                        info.IsHex = true;
                        info.Column = i;
                        break;
                    }
                }
            }
            if (info.Column == -1)
            {
                // Text columns are tried only when no hex column matched, and IsHex stays false
                // for them.
                for (int i = 0; i < dataSource.DataColumnCount; i++)
                {
                    Rectangle bounds = GetColumnHeaderRect(i, false);
                    if ((bounds.Left >= columnsHeader.Left) && (bounds.Right <= columnsHeader.Right))
                    {
                        if (goodFirstColumn == -1)
                        {
                            goodFirstColumn = i;
                        }
                        if ((bounds.Left <= x) && (bounds.Right >= x))
                        {
                            info.Column = i;
                            break;
                        }
                    }
                }
            }

            // The fallbacks and the row lookup apply only when the point is inside the cell area.
            bool visibleRowAvailable = partialVisibleRows.Contains(x, y);

            if (info.Column == -1)
            {
                if (visibleRowAvailable)
                {
                    // Left of the cells picks the first wholly visible column; beyond the last hex
                    // column picks the last index, counted as hex only while X is within
                    // totalColumnWidth of the cell area's left edge.
                    if ((x < partialVisibleRows.Left) && (goodFirstColumn != -1))
                    {
                        info.Column = goodFirstColumn;
                    }
                    else if (x > this.hexColumns[this.hexColumns.Length - 1].Bounds.Right)
                    {
                        info.IsHex = x < (partialVisibleRows.Left + totalColumnWidth);
                        info.Column = this.hexColumns.Length - 1;
                    }
                }
            }

            if (visibleRowAvailable)
            {
                // Y is capped at the bottom of the cell area before the row is computed.
                y = Math.Min(y, partialVisibleRows.Bottom);

                // Row headers start at the same Y as the cell rows, so this is the row within the
                // view: with top 24, 20-pixel rows and Y 70 it is 2.
                info.PartialRow = (y - rowsHeader.Top) / RowHeight;
                if (info.PartialRow < 0)
                {
                    info.PartialRow = 0;
                }                
                // Bottom edge of that row in pixels, 84 in the example.
                long bottomLimit = rowsHeader.Top + (rowHeight * (info.PartialRow + 1));

                info.PartialRow += TopRow;

                // Past the last record, both indexes are clamped to the last record.
                if (info.PartialRow >= dataSource.RecordCount)
                {
                    info.PartialRow = dataSource.RecordCount - 1;
                    info.Row = info.PartialRow;
                }
                else if ((bottomLimit > partialVisibleRows.Bottom) && (dataSource.RecordCount > 1))
                {
                    // If the hit row is cut off at the bottom, such as 84 beyond a bottom of 80,
                    // Row steps back to the last whole row while PartialRow keeps the hit row.
                    info.Row = info.PartialRow - 1;
                }
                else
                {
                    info.Row = info.PartialRow;
                }

                // Visible point of the cell at DataLength, just past the last byte; on that row
                // the column may not go beyond it.
                var lastCell = dataSource.GetVisiblePointFromDataCellIndex(dataSource.DataLength);
                if ((info.Row == lastCell.Row) && (info.Column > lastCell.Column))
                {
                    info.Column = lastCell.Column;
                }
            }

            return info;
        }

        /// <summary>
        /// Gets the row and column for the cell for a given point.
        /// If the point is not on a cell, chooses the closest one.
        /// It doesn't consider partially visible cells as visible ones.
        /// </summary>
        /// <param name="dataSource">Data source</param>
        /// <param name="x">Horizontal coordinate</param>
        /// <param name="y">Vertical coordinate</param>
        /// <returns>RowAndColumn</returns>
        internal HexEditCellInfo GetCellUnderMouse(HexDataSource dataSource, int x, int y, bool isHex)
        {
            HexEditCellInfo cell = new HexEditCellInfo();

            cell.Column = -1; cell.Row = -1;
            int goodFirstColumn = -1;
            // Unlike CalcHitInfo, every column counts whether or not it lies inside the header,
            // and goodFirstColumn becomes 0 as soon as any column exists.
            for (int i = 0; i < dataSource.DataColumnCount; i++)
            {
                Rectangle bounds = GetColumnHeaderRect(i, isHex);
                if (goodFirstColumn == -1)
                {
                    goodFirstColumn = i;
                }
                if ((bounds.Left <= x) && (bounds.Right >= x))
                {
                    cell.Column = i;
                    break;
                }
            }

            // Without an exact hit, a point left of the first column picks it, and a point right
            // of the last hex column picks the last index.
            if (cell.Column == -1)
            {
                int left;
                if (isHex)
                {
                    left = partialVisibleRows.Left;
                }
                else
                {
                    left = this.asciiColumns[goodFirstColumn].Bounds.Left;
                }

                if ((x < left) && (goodFirstColumn != -1))
                {
                    cell.Column = goodFirstColumn;
                }
                else if (x > this.hexColumns[this.hexColumns.Length - 1].Bounds.Right)
                {
                    cell.Column = this.hexColumns.Length - 1;
                }
            }

            // Above the cell area, Y is pushed further up by the area's top because integer
            // division truncates toward zero: with top 24, 20-pixel rows and Y 10, (-14-24)/20
            // gives -1, one row before TopRow, where (10-24)/20 would give 0.
            if (y < partialVisibleRows.Top)
            {
                y -= partialVisibleRows.Top;
            } 

            // Rows past the data end or before zero are clamped into 0 to RecordCount-1.
            cell.Row = TopRow + ((y - rowsHeader.Top) / RowHeight);
            if (cell.Row >= dataSource.RecordCount)
            {
                cell.Row = dataSource.RecordCount - 1;
            }

            if (cell.Row < 0)
            {
                cell.Row = 0;
            }

            // Applies the same end-of-data column limit as CalcHitInfo.
            var lastCell = dataSource.GetVisiblePointFromDataCellIndex(dataSource.DataLength);
            if ((cell.Row == lastCell.Row) && (cell.Column > lastCell.Column))
            {
                cell.Column = lastCell.Column;
            }

            return cell;
        }

        /// <summary>
        /// Align the value to the specified boundary
        /// </summary>
        /// <param name="value">The value to align</param>
        /// <param name="alignment">The desired alignment</param>
        /// <returns>Aligned and padded value</returns>
        public static int AlignValue(int value, int alignment)
        {
            // Rounds up to the next multiple: 45 with alignment 20 is 64/20*20 = 60, while exact
            // multiples and zero are unchanged; alignment must be non-zero.
            return (((value) + (alignment) - 1) / (alignment) * (alignment));
        }

        /// <summary>
        /// Align the value to the specified boundary
        /// </summary>
        /// <param name="value">The value to align</param>
        /// <param name="alignment">The desired alignment</param>
        /// <returns>Aligned and padded value</returns>
        public static long AlignValue(long value, int alignment)
        {
            // Long variant for pixel origins beyond int range, with the same rounding.
            return (((value) + (alignment) - 1) / (alignment) * (alignment));
        }

        /// <summary>
        /// Adjusts horizontally scroll
        /// </summary>
        /// <param name="newValue">New horizontally origin</param>
        public bool HorzScrollData(int newValue)
        {
            // Only the lower bound is applied here; the flag makes the next Calculate rebuild the
            // columns, and FixScrollPositions applies the upper bound then. Returns true when the
            // origin changed.
            int newOrigin = System.Math.Max(0, newValue);
            if (newOrigin != this.originOfColumns)
            {
                this.originOfColumns = System.Math.Max(0, newValue);
                this.needCalculateColumns = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the HexEditColumn info for the column with the given index
        /// </summary>
        /// <param name="columnIndex">The column index</param>
        /// <returns>HexEditColumn</returns>
        private HexEditColumn GetAbsoluteColumn(int columnIndex)
        {
            // The index runs through the hex columns, then the text columns; below 0 gives the
            // first hex column and past the end the last text column. With 16 columns each, 20 is
            // text column 4.
            if (columnIndex < 0)
            {
                columnIndex = 0;
            }
            if (columnIndex < hexColumns.Length)
            {
                return hexColumns[columnIndex];
            }
            columnIndex -= hexColumns.Length;
            if (columnIndex >= asciiColumns.Length)
            {
                columnIndex = asciiColumns.Length - 1;
            }
            return asciiColumns[columnIndex];
        }

        /// <summary>
        /// Adjusts vertically scroll
        /// </summary>
        /// <param name="newValue">New vertically origin</param>
        public bool VertScrollData(long newValue)
        {
            // Rounded up to a row boundary, so with 20-pixel rows 45 becomes 60;
            // FixScrollPositions then clamps it and sets topRow, 3 here. rowHeight must already be
            // set by Calculate.
            newValue = AlignValue(newValue, rowHeight);
            if (newValue != originOfRows)
            {
                originOfRows = newValue;
                FixScrollPositions();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Ensure the specified rowIndex is visible and if not adjust scroll
        /// </summary>
        /// <param name="rowIndex">The row index</param>
        /// <param name="columnIndex">The column index</param>
        internal bool EnsureRowColumnVisible(long rowIndex, int columnIndex)
        {
            // Scrolls only when the row is above topRow: topRow 10, row 7 and 20-pixel rows move
            // the origin up by 60. Otherwise nothing changes and false is returned.
            if ((rowIndex < topRow) && (rowIndex >= 0))
            {
                long rowsToShow = topRow - rowIndex;
                VertScrollData(originOfRows - (rowsToShow * rowHeight));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Clone the current viewinfo
        /// </summary>
        /// <returns>HexEdit View info</returns>
        internal HexEditViewInfo Clone()
        {
            // The new instance starts from Reset's state and then gets all layout fields copied;
            // colorRegions and isReady are not copied, so the copy reports not ready.
            HexEditViewInfo r = new HexEditViewInfo(this.hexEditor);
            r.indicatorColumn = this.indicatorColumn;
            r.indicatorColumnClip = this.indicatorColumnClip;
            r.rightEmpty = this.rightEmpty;
            r.bottomEmpty = this.bottomEmpty;
            r.verticalGutter = this.verticalGutter;
            r.columnsHeaderClip = this.columnsHeaderClip;
            r.columnsHeader = this.columnsHeader;
            r.topEmpty = this.topEmpty;
            r.rowsHeader = this.rowsHeader;
            r.leftEmpty = this.leftEmpty;
            r.partialVisibleRows = this.partialVisibleRows;
            r.fullVisibleRows = this.fullVisibleRows;
            r.horzScrollBounds = this.horzScrollBounds;
            r.vertScrollBounds = this.vertScrollBounds;
            r.bottomRow = this.bottomRow;
            r.fullVisibleBottomRow = this.fullVisibleBottomRow;
            r.topRow = this.topRow;
            r.columnHeaderHeight = this.columnHeaderHeight;
            r.rowHeight = this.rowHeight;
            r.asciiLineSeparatorCoord = this.asciiLineSeparatorCoord;
            r.charSize = this.charSize;
            r.originOfRows = this.originOfRows;
            r.originOfColumns = this.originOfColumns;
            r.hasVertScroll = this.hasVertScroll;
            r.hasHorzScroll = this.hasHorzScroll;
            r.totalColumnWidth = this.totalColumnWidth;
            r.totalRowHeight = this.totalRowHeight;
            r.needCalculateColumns = this.needCalculateColumns;
            r.rowHeaderFormatString = this.rowHeaderFormatString;
            r.leftBorder = leftBorder;
            r.topBorder = topBorder;
            r.rightBorder = rightBorder;
            r.bottomBorder = bottomBorder;
            // Array.Clone gives the copy its own column arrays, separate from this instance's.
            r.hexColumns = (HexEditColumn[])this.hexColumns.Clone();
            r.asciiColumns = (HexEditColumn[])this.asciiColumns.Clone();
            return r;
        }

        /// <summary>
        /// Update dirty region
        /// </summary>
        /// <param name="rgn">Dirty region</param>
        /// <param name="beforeViewInfo">Before view info</param>
        internal void UpdateDirtyRegion(RegionEx rgn, HexEditViewInfo beforeViewInfo)
        {
            // With no earlier layout, nothing is added.
            if (beforeViewInfo != null)
            {
                // A scroll moves all cell content, so both the old and new cell areas are dirtied,
                // plus the column headers on a horizontal scroll and the row headers on a vertical
                // one.
                if ((originOfColumns != beforeViewInfo.originOfColumns) || (originOfRows != beforeViewInfo.originOfRows))
                {
                    rgn.AddRectangle(partialVisibleRows);
                    rgn.AddRectangle(beforeViewInfo.partialVisibleRows);

                    if (originOfColumns != beforeViewInfo.originOfColumns)
                    {
                        rgn.AddRectangle(beforeViewInfo.columnsHeaderClip);
                        rgn.AddRectangle(columnsHeaderClip);
                    }

                    if (originOfRows != beforeViewInfo.originOfRows)
                    {
                        rgn.AddRectangle(beforeViewInfo.rowsHeader);
                        rgn.AddRectangle(rowsHeader);
                    }
                }

                // A moved or resized gutter is repainted at both positions.
                if (verticalGutter != beforeViewInfo.verticalGutter)
                {
                    rgn.AddRectangle(verticalGutter);
                    rgn.AddRectangle(beforeViewInfo.verticalGutter);
                }

                // Each area also adds the strips where its edges moved between the two layouts.
                this.AddRectsDifferences(rgn, partialVisibleRows, beforeViewInfo.partialVisibleRows);
                this.AddRectsDifferences(rgn, rowsHeader, beforeViewInfo.rowsHeader);
                this.AddRectsDifferences(rgn, indicatorColumnClip, beforeViewInfo.indicatorColumnClip);
                this.AddRectsDifferences(rgn, columnsHeaderClip, beforeViewInfo.columnsHeaderClip);
                this.AddRectsDifferences(rgn, leftEmpty, beforeViewInfo.leftEmpty);
                this.AddRectsDifferences(rgn, topEmpty, beforeViewInfo.topEmpty);
                this.AddRectsDifferences(rgn, rightEmpty, beforeViewInfo.rightEmpty);
                this.AddRectsDifferences(rgn, bottomEmpty, beforeViewInfo.bottomEmpty);
                this.AddRectsDifferences(rgn, leftBorder, beforeViewInfo.leftBorder);
                this.AddRectsDifferences(rgn, topBorder, beforeViewInfo.topBorder);
                this.AddRectsDifferences(rgn, rightBorder, beforeViewInfo.rightBorder);
                this.AddRectsDifferences(rgn, bottomBorder, beforeViewInfo.bottomBorder);
            }
        }

        /// <summary>
        /// Add rectangles differences
        /// </summary>
        /// <param name="region">Current region</param>
        /// <param name="before">Before view info</param>
        /// <param name="after">After view info</param>
        private void AddRectsDifferences(RegionEx region, Rectangle before, Rectangle after)
        {
            int beforeLeft, afterLeft;
            int beforeTop, afterTop;
            int beforeRight, afterRight;
            int beforeBottom, afterBottom;

            // Each before/after pair holds the smaller and larger value of one edge across the two
            // rectangles.
            beforeLeft = Math.Min(before.Left, after.Left);
            afterLeft = Math.Max(before.Left, after.Left);
            beforeTop = Math.Min(before.Top, after.Top);
            afterTop = Math.Max(before.Top, after.Top);
            beforeRight = Math.Min(before.Right, after.Right);
            afterRight = Math.Max(before.Right, after.Right);
            beforeBottom = Math.Min(before.Bottom, after.Bottom);
            afterBottom = Math.Max(before.Bottom, after.Bottom);

            // The left and right strips span the full combined height, while the top and bottom
            // strips span only between the inner left and right edges, so corners are not added
            // twice. When only the right edge moves from 100 to 120 on an area 0 to 50 tall, just
            // the strip 100 to 120 by 0 to 50 is added.
            if (beforeLeft != afterLeft)
            {
                region.AddRectangle(Rectangle.FromLTRB(beforeLeft, beforeTop, afterLeft, afterBottom));
            }

            if (beforeTop != afterTop)
            {
                region.AddRectangle(Rectangle.FromLTRB(afterLeft, beforeTop, beforeRight, afterTop));
            }

            if (beforeRight != afterRight)
            {
                region.AddRectangle(Rectangle.FromLTRB(beforeRight, beforeTop, afterRight, afterBottom));
            }

            if (beforeBottom != afterBottom)
            {
                region.AddRectangle(Rectangle.FromLTRB(afterLeft, beforeBottom, beforeRight, afterBottom));
            }
        }

        internal void UpdateViewInfo(Rectangle bounds, Dictionary<string, List<ColorRegion>> colorRegions)
        {
            // Stores the color regions as given and marks the layout ready, which is what IsReady
            // reads.
            this.colorRegions = colorRegions;
            this.isReady = true;
        }
                
        #endregion
    }
}
