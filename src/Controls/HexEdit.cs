using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using WellaFen.RennoVik.Utilities;

namespace WellaFen.RennoVik.Controls
{
    /// <summary>
    /// Shows the bytes of a HexDataSource in a hex pane and a text pane, laid out by
    /// HexEditViewInfo and painted by HexEditPainter. The mouse and the keys move the focus,
    /// Shift selects; the scroll bars, the wheel and the keys scroll. The selection is painted as
    /// a colour region.
    /// </summary>
    internal class HexEdit : Control
    {
        #region Private Members

        private HexDataSource dataSource = new HexDataSource(new byte[0]);
        private readonly HexEditViewInfo viewInfo;
        private readonly HexEditPainter painter;
        private readonly VScrollBar vScroll = new VScrollBar();
        private readonly HScrollBar hScroll = new HScrollBar();
        private readonly ColorRegion selectionRegion = new ColorRegion();
        private readonly Dictionary<string, List<ColorRegion>> colorRegions = new Dictionary<string, List<ColorRegion>>();
        private Win32Caret caret;
        private long focusIndex;
        /// <summary>
        /// The end of the selection that stays where it is while Shift moves the focus.
        /// </summary>
        private long anchorIndex;
        private bool focusedIsHex = true;
        private long hotRow = -1;
        private int hotColumn = -1;

        #endregion

        public HexEdit()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            Font = new Font(FontFamily.GenericMonospace, 10F);
            Encoding = Encoding.Default;
            viewInfo = new HexEditViewInfo(this);
            painter = new HexEditPainter(this);
            selectionRegion.BackColor = Color.LightSteelBlue;
            selectionRegion.BorderColor = Color.SteelBlue;
            selectionRegion.ShowInGutter = true;
            colorRegions.Add("Selection", new List<ColorRegion> { selectionRegion });
            vScroll.Scroll += (s, e) => { viewInfo.TopRow = e.NewValue; UpdateView(false); };
            hScroll.Scroll += (s, e) => { viewInfo.HorzScrollData(e.NewValue); UpdateView(false); };
            Controls.Add(vScroll);
            Controls.Add(hScroll);
        }

        #region Properties

        public HexDataSource DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                // The row header width follows the data length, so the layout measures again.
                viewInfo.Reset();
                Select(0, 0);
            }
        }

        public Encoding Encoding { get; set; }

        /// <summary>
        /// The byte index of the focus cell; setting it clears the selection.
        /// </summary>
        public long FocusIndex
        {
            get { return focusIndex; }
            set { MoveFocus(value, false); }
        }

        public bool FocusedIsHex
        {
            get { return focusedIsHex; }
        }

        public long HotRow
        {
            get { return hotRow; }
        }

        public int HotColumn
        {
            get { return hotColumn; }
        }

        public long SelectionStart
        {
            get { return dataSource.SelectionStart; }
        }

        public long SelectionCount
        {
            get { return dataSource.SelectionCount; }
        }

        /// <summary>
        /// The index after the last selected byte.
        /// </summary>
        public long SelectionEnd
        {
            get { return SelectionStart + SelectionCount; }
        }

        internal HexEditViewInfo ViewInfo
        {
            get { return viewInfo; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Selects count bytes from start and puts the focus on start.
        /// </summary>
        public void Select(long start, long count)
        {
            focusIndex = start;
            anchorIndex = start + count;
            UpdateSelection();
        }

        /// <summary>
        /// Puts data in place of count bytes from start. The new bytes are painted as edited and,
        /// when select is set, selected.
        /// </summary>
        public void Replace(long start, long count, byte[] data, bool select)
        {
            dataSource.Replace(start, count, data);
            if (select)
                Select(start, data.Length);
            else
                MoveFocus(focusIndex, false);
        }

        /// <summary>
        /// The client rectangle of the rows that hold the bytes from start to end.
        /// </summary>
        public Rectangle GetBufferRectangle(long start, long end)
        {
            Rectangle rows = viewInfo.PartialVisibleRows;
            int top = viewInfo.GetRowHeaderRect(dataSource.GetVisiblePointFromDataCellIndex(start).Row).Top;
            int bottom = viewInfo.GetRowHeaderRect(dataSource.GetVisiblePointFromDataCellIndex(end).Row).Bottom;
            return Rectangle.FromLTRB(rows.Left, top, rows.Right, bottom);
        }

        /// <summary>
        /// Moves the focus, kept between 0 and DataLength; with extend the selection runs from the
        /// anchor to it, otherwise the selection is cleared.
        /// </summary>
        private void MoveFocus(long index, bool extend)
        {
            focusIndex = Math.Max(0, Math.Min(index, dataSource.DataLength));
            if (!extend)
                anchorIndex = focusIndex;
            UpdateSelection();
        }

        private void UpdateSelection()
        {
            dataSource.SelectionStart = Math.Min(anchorIndex, focusIndex);
            dataSource.SelectionCount = Math.Abs(anchorIndex - focusIndex);
            selectionRegion.Offset = dataSource.SelectionStart;
            selectionRegion.Length = dataSource.SelectionCount;
            UpdateView(true);
            Invalidate();
        }

        /// <summary>
        /// Lays the control out, first scrolling the focus into view when showFocus is set, places
        /// the scroll bars and the caret, and repaints what the layout moved.
        /// </summary>
        private void UpdateView(bool showFocus)
        {
            // The layout measures the font, which needs the window.
            if (!IsHandleCreated)
                return;
            HexEditViewInfo before = viewInfo.IsReady ? viewInfo.Clone() : null;
            viewInfo.Calculate(ClientRectangle, dataSource);
            if (showFocus)
            {
                HexEditCellInfo cell = dataSource.GetVisiblePointFromDataCellIndex(focusIndex);
                // EnsureRowColumnVisible scrolls up only; a row below the view goes to its bottom.
                if (!viewInfo.EnsureRowColumnVisible(cell.Row, cell.Column) && cell.Row >= viewInfo.FullVisibleBottomRow)
                    viewInfo.TopRow = cell.Row + 1 - Math.Max(1, viewInfo.FullVisibleBottomRow - viewInfo.TopRow);
                viewInfo.Calculate(ClientRectangle, dataSource);
            }
            viewInfo.UpdateViewInfo(ClientRectangle, colorRegions);
            SetScrollBar(vScroll, viewInfo.HasVertScroll, viewInfo.VertScrollBounds, (int)dataSource.RecordCount - 1, (int)(viewInfo.FullVisibleBottomRow - viewInfo.TopRow), (int)viewInfo.TopRow);
            SetScrollBar(hScroll, viewInfo.HasHorzScroll, viewInfo.HorzScrollBounds, viewInfo.TotalColumnWidth - 1, viewInfo.PartialVisibleRows.Width, viewInfo.OriginOfColumns);
            UpdateCaret();
            using (RegionEx region = new RegionEx())
            {
                viewInfo.UpdateDirtyRegion(region, before);
                Invalidate(region.Region);
            }
        }

        private static void SetScrollBar(ScrollBar bar, bool visible, Rectangle bounds, int maximum, int largeChange, int value)
        {
            bar.Visible = visible;
            bar.Bounds = bounds;
            bar.Maximum = Math.Max(0, maximum);
            bar.LargeChange = Math.Max(1, largeChange);
            bar.Value = value;
        }

        private void UpdateCaret()
        {
            if (caret != null)
            {
                HexEditCellInfo cell = dataSource.GetVisiblePointFromDataCellIndex(focusIndex);
                Rectangle text = viewInfo.GetCellTextRect(cell.Column, cell.Row, focusedIsHex);
                caret.SetPosition(text.X, text.Y);
            }
        }

        private void SetHot(long row, int column)
        {
            if (row != hotRow || column != hotColumn)
            {
                hotRow = row;
                hotColumn = column;
                Invalidate();
            }
        }

        #endregion

        #region Overrides

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            UpdateView(true);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            UpdateView(false);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (viewInfo.IsReady)
            {
                using (ResourceCache cache = new ResourceCache(e.Graphics, e.ClipRectangle))
                {
                    painter.Draw(cache, viewInfo, dataSource);
                }
            }
        }

        /// <summary>
        /// The caret marks the focus cell in the pane that has the keyboard; the painter marks it
        /// in the other pane.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            caret = new Win32Caret(this);
            caret.Create(viewInfo.CharSize.Width, viewInfo.CharSize.Height);
            UpdateCaret();
            caret.Show();
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            caret.Dispose();
            caret = null;
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            HexEditHitInfo hit = viewInfo.CalcHitInfo(dataSource, ClientRectangle, e.X, e.Y);
            if (e.Button == MouseButtons.Left && hit.Row >= 0 && hit.Column >= 0)
            {
                focusedIsHex = hit.IsHex;
                MoveFocus(dataSource.GetDataCellIndexFromVisiblePoint(hit.Row, hit.Column), (ModifierKeys & Keys.Shift) != 0);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            HexEditHitInfo hit = viewInfo.CalcHitInfo(dataSource, ClientRectangle, e.X, e.Y);
            SetHot(hit.Row, hit.Column);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            SetHot(-1, -1);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            viewInfo.TopRow -= e.Delta / 120 * SystemInformation.MouseWheelScrollLines;
            UpdateView(false);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.Up:
                case Keys.Down:
                case Keys.PageUp:
                case Keys.PageDown:
                case Keys.Home:
                case Keys.End:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            int columns = dataSource.DataColumnCount;
            long page = columns * Math.Max(1, viewInfo.FullVisibleBottomRow - viewInfo.TopRow);
            long index = focusIndex;
            switch (e.KeyCode)
            {
                case Keys.Left: index--; break;
                case Keys.Right: index++; break;
                case Keys.Up: index -= columns; break;
                case Keys.Down: index += columns; break;
                case Keys.PageUp: index -= page; break;
                case Keys.PageDown: index += page; break;
                // Home and End go to the ends of the row, with Ctrl to the ends of the data.
                case Keys.Home: index = e.Control ? 0 : index - index % columns; break;
                case Keys.End: index = e.Control ? dataSource.DataLength : index - index % columns + columns - 1; break;
                default: return;
            }
            e.Handled = true;
            MoveFocus(index, e.Shift);
        }

        #endregion
    }
}
