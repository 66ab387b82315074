/*
 * Draws each row itself. OnDrawItem adjusts the draw state for focus and hot tracking and asks
 * CalculateItemInfo for the row layout: an icon slot, one rectangle per text run, and a
 * hot/selected area that ends where the text ends. It then paints the background, the parts and
 * the focus rectangle. Mouse moves track which row is hot, and SetHotIndex repaints the rows
 * involved and reuses the same layout to decide on the tooltip. Icons come from OnGetItemImage
 * through an IconCache that the list owns and disposes with itself. Every item must be a
 * ColorListBoxLine, because both the layout and the drawing cast each item to it.
 */
using System.Drawing;
using System.Windows.Forms;
using WellaFen.RennoVik.Utilities;

namespace WellaFen.RennoVik.Controls
{
    /// <summary>
    /// Owner-drawn list of ColorListBoxLine items: an optional icon before the colored text runs,
    /// hot tracking, selection drawn by GraphicUtils and a tooltip for the item under the mouse.
    /// </summary>
    internal class IconListBox : ListBox
    {
        private const int IconSize = 16;
        private const int IconGap = 3;
        private const int TextPadding = 2;

        private readonly IconCache iconCache;
        /// <summary>
        /// Index of the row under the mouse, or NoMatches when there is none; OnMouseMove and
        /// OnMouseLeave keep it current through SetHotIndex.
        /// </summary>
        private int hotIndex = NoMatches;

        public IconListBox()
        {
            // The cache calls the virtual OnGetItemImage, so a subclass's icon for an item is
            // loaded at the first layout or paint of that item, not here.
            this.iconCache = new IconCache(this.OnGetItemImage);
            this.DrawMode = DrawMode.OwnerDrawFixed;
            // Fixed owner drawing uses this one height for every row.
            this.ItemHeight = GraphicUtils.ListItemHeight;
            // Lets the list take any height rather than a whole number of rows.
            this.IntegralHeight = false;
            this.HotTrack = true;
        }

        #region Properties

        public ShowTooltipMode ShowTooltips { get; set; }

        public bool HotTrack { get; set; }

        /// <summary>
        /// Selected items are drawn as selected only while the list has the focus.
        /// </summary>
        public bool HideSelection { get; set; }

        #endregion

        #region Virtual Methods

        /// <summary>
        /// The icon of the item; null draws none. The result is kept in the list's IconCache.
        /// </summary>
        protected virtual Icon OnGetItemImage(object renderItem)
        {
            return null;
        }

        protected virtual string GetTooltipText(object renderItem, ListBoxItemInfo info)
        {
            return this.GetItemText(renderItem);
        }

        /// <summary>
        /// Auto shows the tooltip only when the text runs past the row.
        /// </summary>
        protected virtual bool NeedToolTip(Graphics graphics, string showInfo, object renderItem, ListBoxItemInfo info)
        {
            if (string.IsNullOrEmpty(showInfo))
                return false;
            // Example: in Auto mode, text ending at x 260 in a row whose right edge is 240 shows
            // the tooltip, while text ending at 230 does not.
            return this.ShowTooltips == ShowTooltipMode.Always || info.MeasuredTextWidth > info.Bounds.Right;
        }

        /// <summary>
        /// Icon, then the text runs; the hot and selected area ends where the text ends.
        /// </summary>
        protected virtual ListBoxItemInfo CalculateItemInfo(Graphics graphics, Rectangle bounds, int index, object renderItem, IconCache iconCache)
        {
            Rectangle textRect = bounds;
            // Moving X and shrinking Width by the same amount keeps the text area's right edge on
            // the row's right edge.
            textRect.X += TextPadding;
            textRect.Width -= TextPadding;
            Rectangle iconRect;
            IconUsage iconUsage = this.CalculateIconInfo(graphics, bounds, iconCache, index, renderItem, ref textRect, out iconRect);
            Rectangle[] textRects = this.CalculateTextRects(graphics, textRect, (ColorListBoxLine)renderItem);
            // This is an x coordinate, not a width. With no blocks it is the text area's left
            // edge, so the hot area covers only the padding and any icon.
            int measuredTextWidth = textRects.Length > 0 ? textRects[textRects.Length - 1].Right : textRect.X;

            Rectangle selectRect = bounds;
            // Subtracting bounds.X turns the x coordinate into a width: a row at x 0 whose text
            // ends at 120 gets a hot/selected area 122 wide.
            selectRect.Width = measuredTextWidth + TextPadding - bounds.X;
            return new ListBoxItemInfo(index, bounds, iconUsage, iconRect, textRects, selectRect, measuredTextWidth);
        }

        protected virtual void RenderItemParts(Graphics graphics, DrawItemState state, ListBoxItemInfo info, object renderItem, Color foreColor, ResourceCache cache)
        {
            // Only rows that got an icon slot draw one; GetIcon returns the stored icon without
            // loading it again.
            if (info.IconUsage == IconUsage.Icon)
            {
                graphics.DrawIcon(this.iconCache.GetIcon(renderItem), info.IconRect);
            }

            bool selected = (state & DrawItemState.Selected) == DrawItemState.Selected;
            ColorListBoxLine line = (ColorListBoxLine)renderItem;
            // TextRects was built with one entry per block in the same order, so the same index
            // pairs each block with its rectangle.
            for (int i = 0; i < line.Blocks.Count; i++)
            {
                ColorStringBlock block = line.Blocks[i];
                if (block.BackgroundColor != Color.Empty)
                {
                    graphics.FillRectangle(cache.GetSolidBrush(block.BackgroundColor), info.TextRects[i]);
                }
                // A block with no color of its own for the drawn state takes the text color
                // returned by the background drawing.
                Color color = selected ? block.SelectedColor : block.Color;
                if (color == Color.Empty)
                    color = foreColor;
                GraphicUtils.DrawSingleTextLine(graphics, block.Text, color, this.Font, info.TextRects[i], cache);
            }
        }

        #endregion

        #region Layout helpers

        /// <summary>
        /// Places the item's icon at the start of textRect and moves textRect past it.
        /// </summary>
        protected IconUsage CalculateIconInfo(Graphics graphics, Rectangle bounds, IconCache iconCache, int index, object renderItem, ref Rectangle textRect, out Rectangle iconRect)
        {
            if (iconCache.GetIcon(renderItem) == null)
            {
                iconRect = Rectangle.Empty;
                return IconUsage.None;
            }
            // The icon is centered vertically: in a row 20 pixels high, its top sits (20 - 16) / 2
            // = 2 pixels below the row's top.
            iconRect = new Rectangle(textRect.X, bounds.Y + (bounds.Height - IconSize) / 2, IconSize, IconSize);
            textRect.X += IconSize + IconGap;
            textRect.Width -= IconSize + IconGap;
            return IconUsage.Icon;
        }

        /// <summary>
        /// One rectangle per block, side by side from textRect.X.
        /// </summary>
        protected Rectangle[] CalculateTextRects(Graphics graphics, Rectangle textRect, ColorListBoxLine line)
        {
            Rectangle[] rects = new Rectangle[line.Blocks.Count];
            int x = textRect.X;
            for (int i = 0; i < rects.Length; i++)
            {
                // Each block is measured alone and placed right after the previous one, so the
                // runs sit side by side with no gap.
                int width = GraphicUtils.MeasureSingleTextLine(graphics, line.Blocks[i].Text, this.Font, textRect.Height);
                rects[i] = new Rectangle(x, textRect.Y, width, textRect.Height);
                x += width;
            }
            return rects;
        }

        #endregion

        #region Overrides

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // Draw requests for indices outside Items draw nothing.
            if (e.Index < 0 || e.Index >= this.Items.Count)
                return;

            DrawItemState state = e.State;
            // With HideSelection set, an unfocused list draws its selected rows as unselected;
            // OnGotFocus and OnLostFocus invalidate the list so the rows redraw when focus
            // changes.
            if (this.HideSelection && !this.Focused)
                state &= ~DrawItemState.Selected;
            if (this.HotTrack && e.Index == this.hotIndex)
                state |= DrawItemState.HotLight;

            object item = this.Items[e.Index];
            // The using block disposes the cache once this one row is drawn.
            using (ResourceCache cache = new ResourceCache(e.Graphics, e.Bounds))
            {
                ListBoxItemInfo info = this.CalculateItemInfo(e.Graphics, e.Bounds, e.Index, item, this.iconCache);
                // The whole row is cleared first, because the state background covers only the
                // hot/selected area and the rest of the row would otherwise keep its old pixels.
                e.Graphics.FillRectangle(cache.GetSolidBrush(this.BackColor), e.Bounds);
                // The returned color becomes the default text color and the focus-rectangle color
                // for this row.
                Color foreColor = GraphicUtils.DrawBackground(e.Graphics, info.TextRect, state, false);
                this.RenderItemParts(e.Graphics, state, info, item, foreColor, cache);
                if ((state & DrawItemState.Focus) == DrawItemState.Focus && (state & DrawItemState.NoFocusRect) == 0)
                {
                    GraphicUtils.DrawFocusRect(e.Graphics, info.TextRect, foreColor, this.BackColor);
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            int index = this.IndexFromPoint(e.Location);
            // The index is kept only when the point lies inside that row's rectangle, so a point
            // outside every row clears the hot row.
            if (index != NoMatches && !this.GetItemRectangle(index).Contains(e.Location))
                index = NoMatches;
            // Only a change of row repaints the rows and recalculates the tooltip.
            if (index != this.hotIndex)
                this.SetHotIndex(index);
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            base.OnMouseLeave(e);
            this.SetHotIndex(NoMatches);
        }

        protected override void OnGotFocus(System.EventArgs e)
        {
            base.OnGotFocus(e);
            this.Invalidate();
        }

        protected override void OnLostFocus(System.EventArgs e)
        {
            base.OnLostFocus(e);
            this.Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            // Disposing the cache frees every icon it loaded.
            if (disposing)
                this.iconCache.Dispose();
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Repaints the old and new hot rows and shows the new row's tooltip.
        /// </summary>
        private void SetHotIndex(int index)
        {
            // The old hot row is repainted only if its index is still inside Items, since items
            // may have been removed after it became hot.
            if (this.HotTrack && this.hotIndex != NoMatches && this.hotIndex < this.Items.Count)
                this.Invalidate(this.GetItemRectangle(this.hotIndex));
            this.hotIndex = index;
            if (index == NoMatches)
            {
                // With no row under the mouse there is nothing to repaint or show, so the tooltip
                // is hidden and the method stops.
                TooltipManager.Hide(this);
                return;
            }
            if (this.HotTrack)
                this.Invalidate(this.GetItemRectangle(index));

            object item = this.Items[index];
            // The tooltip needs the same layout as painting, so the row's info is computed again
            // on a temporary Graphics that is disposed afterwards.
            using (Graphics graphics = this.CreateGraphics())
            {
                ListBoxItemInfo info = this.CalculateItemInfo(graphics, this.GetItemRectangle(index), index, item, this.iconCache);
                string text = this.GetTooltipText(item, info);
                if (this.NeedToolTip(graphics, text, item, info))
                    TooltipManager.Show(this, new Point(info.TextRect.X, info.Bounds.Bottom), text);
                else
                    TooltipManager.Hide(this);
            }
        }
    }
}
