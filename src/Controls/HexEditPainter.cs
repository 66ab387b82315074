/*
 * Paints a hex editor control with GDI+ through a ResourceCache: the border frame and empty
 * margins, a vertical gutter that maps color regions onto the record range, the column and row
 * headers, and the data cells of both the hex pane and the text pane. Draw is the usual entry
 * point. It converts the focus index to a row and column once and passes them to the helpers.
 * DrawRows can also be called on its own with isCapturing set, which stretches the clip and fill
 * areas to the requested rows instead of the visible area. Every stage first asks
 * cache.IsNeedDrawRect, and the helpers set and reset the cache clip in sequence, so the call
 * order matters.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using WellaFen.RennoVik.Utilities;

namespace WellaFen.RennoVik.Controls
{
    internal class HexEditPainter
    {

        #region Private Members

        /// <summary>
        /// One format shared by every header and cell string: text is centered both ways on a
        /// single line.
        /// </summary>
        private static StringFormat DrawTextFormat;

        /// <summary>
        /// The owning control, read for the focus index, keyboard focus, font, encoding and the hot
        /// row and column.
        /// </summary>
        private HexEdit hexEdit;

        #endregion

        static HexEditPainter()
        {
            DrawTextFormat = new StringFormat();
            DrawTextFormat.Alignment = StringAlignment.Center;
            // NoWrap keeps a two-digit hex value or a row offset on one line even when the cell is
            // narrow.
            DrawTextFormat.FormatFlags = StringFormatFlags.NoWrap | StringFormatFlags.LineLimit | StringFormatFlags.NoClip;
            DrawTextFormat.LineAlignment = StringAlignment.Center;
            DrawTextFormat.Trimming = StringTrimming.None;            
        }

        public HexEditPainter(HexEdit hexEdit)
        {
            this.hexEdit = hexEdit;
        }

        public void Draw(ResourceCache cache, HexEditViewInfo viewInfo, HexDataSource dataSource)
        {
            // The focus cell's column highlights the column headers, and its row and column
            // together mark the focused cell and row header further down.
            HexEditCellInfo focusCell = dataSource.GetVisiblePointFromDataCellIndex(hexEdit.FocusIndex);

            long topRow = viewInfo.TopRow;
            long lastRow = viewInfo.PartiallyVisibleBottomRow;

            // The frame is filled with the Control color and the margins between frame and content
            // with the Window color, before any content is drawn.
            cache.Graphics.FillRectangle(SystemBrushes.Control, viewInfo.LeftBorder);
            cache.Graphics.FillRectangle(SystemBrushes.Control, viewInfo.TopBorder);
            cache.Graphics.FillRectangle(SystemBrushes.Control, viewInfo.RightBorder);
            cache.Graphics.FillRectangle(SystemBrushes.Control, viewInfo.BottomBorder);

            cache.Graphics.FillRectangle(SystemBrushes.Window, viewInfo.TopEmpty);
            cache.Graphics.FillRectangle(SystemBrushes.Window, viewInfo.LeftEmpty);
            cache.Graphics.FillRectangle(SystemBrushes.Window, viewInfo.BottomEmpty);
            cache.Graphics.FillRectangle(SystemBrushes.Window, viewInfo.RightEmpty);

            DrawVerticalGutter(cache, viewInfo, dataSource);
            DrawColumnHeader(cache, viewInfo, dataSource, focusCell.Column);
            // Passing isCapturing as false keeps the row clip at the on-screen visible rows.
            DrawRows(cache, viewInfo, dataSource, topRow, lastRow, false, focusCell);
        }



        /// <summary>
        /// Draws every region that has ShowInGutter set as a bar whose vertical position is
        /// proportional to its rows within RecordCount. The bars are stacked in ColorRegions order,
        /// so later regions paint over earlier ones.
        /// </summary>
        private void DrawVerticalGutter(ResourceCache cache, HexEditViewInfo viewInfo, HexDataSource dataSource)
        {
            Rectangle gutter = viewInfo.VerticalGutter;
            cache.Graphics.FillRectangle(SystemBrushes.Control, gutter);
            // Region bars are copied from this narrowed rectangle, which leaves the gutter's last
            // pixel column in plain Control color.
            gutter.Width -= 1;

            // Worked example: with 200 records and a 400 px gutter, percentPerRecord is 0.5 and
            // pixelPercent is 4. A region on rows 10 to 19 then gives 5% to 10%, which is y 20 and
            // height 20, before the offset by gutter.Y.
            double percentPerRecord = 100D / dataSource.RecordCount;
            double pixelPercent = gutter.Height / 100D;

            foreach (KeyValuePair<string, List<ColorRegion>> groupRegions in viewInfo.ColorRegions)
            {
                foreach (ColorRegion region in groupRegions.Value)
                {
                    if (region.Length != 0 && region.ShowInGutter)
                    {
                        HexEditCellInfo firstCell = dataSource.GetVisiblePointFromDataCellIndex(region.Offset);
                        // The region's last byte is Offset + Length - 1, so a region of length 1
                        // starts and ends in the same row.
                        HexEditCellInfo lastCell = dataSource.GetVisiblePointFromDataCellIndex(region.Offset + region.Length - 1);

                        Rectangle regionRect = gutter;
                        double startPercent = firstCell.Row * percentPerRecord;
                        double endPercent = (lastCell.Row + 1) * percentPerRecord;

                        regionRect.Y = Convert.ToInt32(pixelPercent * startPercent);
                        // Short regions get a minimum height of 3 px so they stay visible. With
                        // 10000 records in 400 px, one row works out to 0.04 px and is raised to
                        // 3.
                        regionRect.Height = Math.Max(3, Convert.ToInt32(pixelPercent * endPercent) - regionRect.Y);
                        regionRect.Offset(0, gutter.Y);

                        cache.Graphics.FillRectangle(cache.GetSolidBrush(region.BackColor), regionRect);
                        // DrawRectangle covers one extra pixel on the right and bottom, so the
                        // outline is shrunk to stay on the filled area.
                        regionRect.Width -= 1;
                        regionRect.Height -= 1;
                        cache.Graphics.DrawRectangle(cache.GetPen(region.BorderColor), regionRect);
                    }
                }
            }
        }

        public void DrawRows(ResourceCache cache, HexEditViewInfo viewInfo, HexDataSource dataSource, long topRow, long lastRow, bool isCapturing, HexEditCellInfo focusCell)
        {
            Rectangle partialRows = viewInfo.PartialVisibleRows;

            if (isCapturing)
            {
                // When capturing, the fill area runs from the top of topRow's header to the bottom
                // of lastRow's header, even where those rows lie off screen.
                partialRows.Y = viewInfo.GetRowHeaderRect(topRow).Top;
                partialRows.Height = viewInfo.GetRowHeaderRect(lastRow).Bottom - partialRows.Y;
            }

            // DrawRowHeader sets its own clip, and the clip is reset afterwards so the data area
            // fill below is not limited to the header.
            DrawRowHeader(cache, viewInfo, dataSource, topRow, lastRow, isCapturing, focusCell.Row);
            cache.ResetClip();

            cache.Graphics.FillRectangle(SystemBrushes.Window, partialRows);

            // The separator between the hex and text panes is drawn only when its x coordinate
            // falls within the visible rows' horizontal span. It stops just above the bottom
            // border, or at the end of the captured range.
            if (viewInfo.PartialVisibleRows.Height > 0 && viewInfo.PartialVisibleRows.Left <= viewInfo.AsciiLineSeparatorCoord && viewInfo.PartialVisibleRows.Right >= viewInfo.AsciiLineSeparatorCoord)
            {
                int rightLinePoint = viewInfo.BottomBorder.Top - 1;
                if (isCapturing)
                    rightLinePoint = partialRows.Bottom;
                
                cache.Graphics.DrawLine(SystemPens.ControlLight, viewInfo.AsciiLineSeparatorCoord, partialRows.Y, viewInfo.AsciiLineSeparatorCoord, rightLinePoint);
            }

            if (cache.IsNeedDrawRect(viewInfo.PartialVisibleRows))
            {
                Rectangle clipRect = viewInfo.PartialVisibleRows;
                if (isCapturing)
                {
                    clipRect.Y = viewInfo.GetRowHeaderRect(topRow).Top;
                    clipRect.Height = viewInfo.GetRowHeaderRect(lastRow).Bottom - clipRect.Y;
                }

                // Both passes below share this clip, so cell contents cannot spill into the
                // headers or borders.
                cache.SetClip(clipRect);

                DrawDataRows(cache, viewInfo, dataSource, true, topRow, lastRow, focusCell);
                DrawDataRows(cache, viewInfo, dataSource, false, topRow, lastRow, focusCell);
            }
        }

        /// <summary>
        /// Paints one pane per call, either hex digits or decoded characters. Each cell is layered
        /// in order: region background, region borders, focus shade, text, then focus rectangle.
        /// lastRow is exclusive.
        /// </summary>
        private void DrawDataRows(ResourceCache cache, HexEditViewInfo viewInfo, HexDataSource dataSource, bool hexColumns, long firstRow, long lastRow, HexEditCellInfo focusCell)
        {
            // One-element buffers are reused to decode a single byte at a time without allocating
            // per cell.
            byte[] oneByteArray = new byte[1];
            char[] oneCharArray = new char[1];

            bool selectionIsEmpty = dataSource.IsSelectionEmpty();
            bool focused = hexEdit.Focused;

            Decoder decoder = hexEdit.Encoding.GetDecoder();

            for (long row = firstRow; row < lastRow; row++)
            {
                for (int col = 0; col < dataSource.DataColumnCount; col++)
                {
                    Rectangle rectCell = viewInfo.GetCellBoundsRect(col, row, hexColumns);
                    // Cells outside the area being repainted are skipped before any data is read.
                    if (!cache.IsNeedDrawRect(rectCell))
                        continue;

                    long offset = dataSource.GetDataCellIndexFromVisiblePoint(row, col);
                    // The first offset outside the data ends both loops, so no later cell in this
                    // pass is drawn.
                    if (offset < 0 || offset >= dataSource.DataLength)
                        return;

                    Color foreColor;
                    bool editedCell;

                    string text;
                    if (hexColumns)
                    {
                        // Hex cells show two uppercase digits, so the byte 10 becomes "0A".
                        text = dataSource.GetCellData(offset, out editedCell).ToString("X2");
                    }
                    else
                    {
                        oneByteArray[0] = dataSource.GetCellData(offset, out editedCell);
                        // Flush is true, so every byte is decoded by itself with no state carried
                        // over from the previous cell.
                        decoder.GetChars(oneByteArray, 0, 1, oneCharArray, 0, true);
                        // Control characters are replaced by a dot so that line breaks or tabs
                        // cannot disturb the single-line layout.
                        if (char.IsControl(oneCharArray[0]))
                        {
                            text = ".";
                        }
                        else
                        {
                            text = new string(oneCharArray);
                        }
                    }

                    if (hexColumns)
                    {
                        // Hex digits alternate by group: columns in an even group are gray and
                        // those in an odd group are dark blue. Text-pane characters are always
                        // black.
                        bool isGray = dataSource.GetGroupColumnFromVisibleColumn(col) % 2 == 0;
                        if (isGray)
                        {
                            foreColor = Color.Gray;
                        }
                        else
                        {
                            foreColor = Color.DarkBlue;
                        }
                    }
                    else
                    {
                        foreColor = Color.Black;
                    }

                    // Edited bytes are shown in red in both panes, overriding the group color.
                    if (editedCell)
                        foreColor = Color.Red;

                    // Color.Empty means no region covers this byte. Each further region that
                    // contains the offset is blended into the color found so far, in ColorRegions
                    // order.
                    Color backColor = Color.Empty;

                    // Unlike the gutter, this loop tolerates a null ColorRegions collection and
                    // simply skips the background and border steps.
                    if (viewInfo.ColorRegions != null)
                    {
                        foreach (var keyAndRegions in viewInfo.ColorRegions)
                        {
                            foreach (var reg in keyAndRegions.Value)
                            {
                                if (reg.IsInsideRange(offset))
                                {
                                    if (backColor != Color.Empty)
                                    {
                                        backColor = GraphicUtils.Blend(backColor, reg.BackColor);
                                    }
                                    else
                                    {
                                        backColor = reg.BackColor;
                                    }
                                }
                            }
                        }
                    }

                    Rectangle textCell = viewInfo.GetCellTextRect(col, row, hexColumns);

                    if (backColor != Color.Empty)
                    {
                        cache.Graphics.FillRectangle(cache.GetSolidBrush(backColor), rectCell);
                    }

                    if (viewInfo.ColorRegions != null)
                    {
                        foreach (var keyAndRegions in viewInfo.ColorRegions)
                        {
                            foreach (var reg in keyAndRegions.Value)
                            {
                                if (reg.BorderColor != Color.Empty)
                                {
                                    // Only regions with a border color are asked for sides. Lines
                                    // are drawn at Right - 1 and Bottom - 1 so they stay inside
                                    // the cell.
                                    ToolStripStatusLabelBorderSides borderSides = reg.CalculateBorders(dataSource, offset);
                                    if (borderSides != ToolStripStatusLabelBorderSides.None)
                                    {
                                        Pen myPen = cache.GetPen(reg.BorderColor);
                                        if ((borderSides & ToolStripStatusLabelBorderSides.Left) != 0)
                                        {
                                            cache.Graphics.DrawLine(myPen, rectCell.Left, rectCell.Top, rectCell.Left, rectCell.Bottom - 1);
                                        }
                                        if ((borderSides & ToolStripStatusLabelBorderSides.Right) != 0)
                                        {
                                            cache.Graphics.DrawLine(myPen, rectCell.Right - 1, rectCell.Top, rectCell.Right - 1, rectCell.Bottom - 1);
                                        }
                                        if ((borderSides & ToolStripStatusLabelBorderSides.Top) != 0)
                                        {
                                            cache.Graphics.DrawLine(myPen, rectCell.Left, rectCell.Top, rectCell.Right - 1, rectCell.Top);
                                        }
                                        if ((borderSides & ToolStripStatusLabelBorderSides.Bottom) != 0)
                                        {
                                            cache.Graphics.DrawLine(myPen, rectCell.Left, rectCell.Bottom - 1, rectCell.Right - 1, rectCell.Bottom - 1);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // The focus marker is drawn only when the selection is empty and this is the
                    // focus cell. It is also skipped in the pane that holds keyboard focus while
                    // the control itself is focused. For example, with the control focused on the
                    // hex pane, only the matching text-pane cell gets the marker.
                    bool skipCellFocus = (hexColumns == hexEdit.FocusedIsHex && focused || !selectionIsEmpty || focusCell.Row != row || focusCell.Column != col);
                    if (!skipCellFocus) // if it is the focused cell
                    {
                        // A translucent gray (alpha 70) is laid over any region background before
                        // the text, so both stay visible.
                        cache.Graphics.FillRectangle(cache.GetSolidBrush(Color.FromArgb(70, Color.Gray)), textCell);
                    }

                    cache.Graphics.DrawString(text, hexEdit.Font, cache.GetSolidBrush(foreColor), textCell, DrawTextFormat);

                    if (!skipCellFocus) // if it is the focused cell
                    {
                        // The dotted focus rectangle is drawn after the text so that it sits on
                        // top.
                        ControlPaint.DrawFocusRectangle(cache.Graphics, textCell);
                    }
                }
            }
        }

        private void DrawRowHeader(ResourceCache cache, HexEditViewInfo viewInfo, HexDataSource dataSource, long firstRow, long lastRow, bool isCapturing, long focusRow)
        {
            // The clip is reset first so the header's own clip is not intersected with a clip left
            // by an earlier stage.
            cache.ResetClip();

            Rectangle clipRect = viewInfo.RowsHeaderClip;
            if (isCapturing)
            {
                clipRect.Y = viewInfo.GetRowHeaderRect(firstRow).Top;
                clipRect.Height = viewInfo.GetRowHeaderRect(lastRow).Bottom - clipRect.Y;
            }

            if (cache.IsNeedDrawRect(clipRect))
            {
                cache.SetClip(clipRect);

                cache.Graphics.FillRectangle(SystemBrushes.Control, clipRect);

                // Clamping to RecordCount stops headers from being drawn for rows past the end of
                // the data.
                if (lastRow > dataSource.RecordCount)
                    lastRow = dataSource.RecordCount;

                for (long row = firstRow; row < lastRow; row++)
                {
                    DrawRowHeaderCell(cache, viewInfo, dataSource, row, focusRow);
                }

                // The separator line sits on the header's last pixel column, next to the data
                // area.
                int x = clipRect.Right - 1;
                cache.Graphics.DrawLine(SystemPens.ControlLight, x, clipRect.Y, x, clipRect.Bottom);
            }
        }                         

        private void DrawRowHeaderCell(ResourceCache cache, HexEditViewInfo viewInfo, HexDataSource dataSource, long row, long focusRow)
        {
            Rectangle rectCell = viewInfo.GetRowHeaderRect(row);
            if (cache.IsNeedDrawRect(rectCell))
            {
                Brush brush = null;
                // Focus is checked before hot, so when the focus row is also the hot row it shows
                // the hot colors (blue).
                var foreColor = Color.Gray; 

                if (focusRow == row)
                {
                    brush = SystemBrushes.ControlLight;
                    foreColor = Color.DarkRed;
                }

                if (row == hexEdit.HotRow)
                {
                    brush = SystemBrushes.ControlLight;
                    foreColor = Color.Blue;
                }

                if (brush != null)
                    cache.Graphics.FillRectangle(brush, rectCell);
                // The label is the offset of the row's first byte, for example row 3 with 16
                // columns gives 48, formatted with RowHeaderFormatString.
                string title = (row * dataSource.DataColumnCount).ToString(viewInfo.RowHeaderFormatString);
                cache.Graphics.DrawString(title, hexEdit.Font, cache.GetSolidBrush(foreColor), rectCell, DrawTextFormat);
            }
        }

        private void DrawColumnHeader(ResourceCache cache, HexEditViewInfo viewInfo, HexDataSource dataSource, int focusColumn)
        {
            // Draws the corner indicator above the row headers, with lines on its right and bottom
            // edges, under its own clip.
            if (cache.IsNeedDrawRect(viewInfo.IndicatorColumnClip))
            {
                cache.SetClip(viewInfo.IndicatorColumnClip);

                cache.Graphics.FillRectangle(SystemBrushes.Control, viewInfo.IndicatorColumn);

                int x = viewInfo.IndicatorColumn.Right;
                cache.Graphics.DrawLine(SystemPens.ControlLight, x - 1, viewInfo.IndicatorColumn.Top, x - 1, viewInfo.IndicatorColumn.Bottom - 1);

                int y = viewInfo.IndicatorColumn.Bottom - 1;
                cache.Graphics.DrawLine(SystemPens.ControlLight, viewInfo.IndicatorColumn.Left, y, viewInfo.IndicatorColumn.Right, y);

                // Resetting the clip here lets the column header set a fresh clip instead of one
                // narrowed to the corner.
                cache.ResetClip();
            }

            if (cache.IsNeedDrawRect(viewInfo.ColumnsHeaderClip))
            {
                cache.SetClip(viewInfo.ColumnsHeaderClip);

                cache.Graphics.FillRectangle(SystemBrushes.Control, viewInfo.ColumnsHeader);

                // The hex pane headers are drawn first, then the text pane headers, and the same
                // focusColumn index highlights the matching column in both.
                for (int col = 0; col < dataSource.DataColumnCount; col++)
                {
                    DrawColumnHeaderCell(cache, viewInfo, dataSource, col, true, focusColumn);
                }

                for (int col = 0; col < dataSource.DataColumnCount; col++)
                {
                    DrawColumnHeaderCell(cache, viewInfo, dataSource, col, false, focusColumn);
                }

                int y = viewInfo.ColumnsHeader.Bottom - 1;
                cache.Graphics.DrawLine(SystemPens.ControlLight, viewInfo.ColumnsHeader.Left, y, viewInfo.ColumnsHeader.Right, y);
            }
        }

        private void DrawColumnHeaderCell(ResourceCache cache, HexEditViewInfo viewInfo, HexDataSource dataSource, int col, bool hexColumn, int focusColumn)
        {
            HexEditColumn column = viewInfo.GetColumn(col, hexColumn);

            if (cache.IsNeedDrawRect(column.Bounds))
            {
                Brush brush = null;
                var foreColor = Color.Gray;

                if (focusColumn == col)
                {
                    brush = SystemBrushes.ControlLight;
                    foreColor = Color.DarkRed;
                }

                // Hot is checked after focus, so hover colors win when the same column is both
                // focused and hot.
                if (hexEdit.HotColumn == col)
                {
                    brush = SystemBrushes.ControlLight;
                    foreColor = Color.Blue;
                }

                // The highlight fills only the caption area, while the group lines below span the
                // column's full bounds.
                if (brush != null)
                    cache.Graphics.FillRectangle(brush, column.Caption);
                
                cache.Graphics.DrawString(column.Text, hexEdit.Font, cache.GetSolidBrush(foreColor), column.Caption, DrawTextFormat);

                // A group boundary can show both a ControlLight end line and a ControlLightLight
                // start line, each at its own coordinate.
                if (column.FinishGroup)
                {
                    cache.Graphics.DrawLine(SystemPens.ControlLight, column.FinishGroupCoord, column.Bounds.Top, column.FinishGroupCoord, column.Bounds.Bottom - 1);
                }

                if (column.BeginGroup)
                {
                    cache.Graphics.DrawLine(SystemPens.ControlLightLight, column.BeginGroupCoord, column.Bounds.Top, column.BeginGroupCoord, column.Bounds.Bottom - 1);
                }
            }            
        }

    }
}
