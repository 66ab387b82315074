/*
 * Draws a tree in an owner-drawn list with one ColorTreeNode per row. CalculateItemInfo lays out a
 * row from the node's depth (LevelIndent pixels per level, a plus/minus slot, the icon and the
 * text runs) and stores the rectangles in a ColorTreeNodeInfo. RenderItemParts takes that info to
 * draw dotted connector lines and the expand box, then lets the base class paint the icon and
 * text. Changing any display property repaints the control.
 */
namespace WellaFen.RennoVik.Controls
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Utilities;
    using Rectangle = System.Drawing.Rectangle;

    [ToolboxItem(false)]
    internal class TreeListBox : IconListBox
    {
        private bool fullRowSelect;
        private bool drawLines;
        private bool drawBoxes;
        private Pen linePen;
        /// <summary>
        /// Pixels added to the left edge for each level of depth.
        /// </summary>
        private int levelIndent = 19;
        /// <summary>
        /// Gap in pixels between the plus/minus slot and the text area.
        /// </summary>
        private int plusMinusIndent = 5;

        public TreeListBox()
        {
            this.drawLines = false;
            this.drawBoxes = true;
            this.linePen = new Pen(Color.Gray);
            this.linePen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.linePen.Width = 1.0F;
            this.HotTrack = true;
            this.SelectionMode = SelectionMode.MultiExtended;
            this.HideSelection = true;
        }

        #region Virtual Methods

        /// <summary>
        /// Worked layout with bounds.X 0, level 2 and boxes on: the box starts at 2*19+8 = 46 and
        /// is 9 wide, so the text starts at 55+5 = 60. The icon may move textRectAfterIcon further
        /// right, and the text runs are measured from there.
        /// </summary>
        protected override ListBoxItemInfo CalculateItemInfo(
            Graphics graphics, Rectangle bounds, int index, object renderItem, IconCache iconCache)
        {
            Rectangle plusMinusRect = bounds;
            Rectangle iconRect;
            Rectangle textRect = bounds;
            var node = (ColorTreeNode) renderItem;
            plusMinusRect.X += node.Level * this.levelIndent;

            if (this.drawBoxes)
            {
                plusMinusRect.X += 8;
                plusMinusRect.Width = 9;
            }
            else
            {
                plusMinusRect.X += 5;
                plusMinusRect.Width = 0;
            }

            textRect.X = plusMinusRect.Right;
            textRect.X += this.plusMinusIndent;
            textRect.Width -= textRect.X - bounds.X;
            // This copy is passed by ref so the icon can push it right, and the text runs start
            // after the icon, while textRect keeps the position before it.
            Rectangle textRectAfterIcon = textRect;
            IconUsage iconUsage = this.CalculateIconInfo(
                graphics, bounds, iconCache, index, renderItem, ref textRectAfterIcon, out iconRect);
            int textRectStartX = textRectAfterIcon.X;
            Rectangle[] textRects = this.CalculateTextRects(graphics, textRectAfterIcon, node);

            // Despite its name this is an x coordinate: the right edge of the last text run, or
            // the text start when there are no runs.
            int measuredTextWidth = textRects.Length > 0 ? textRects[textRects.Length - 1].Right : textRect.X;
            if (this.fullRowSelect)
            {
                textRect = bounds;
            }
            else
            {
                // Without full-row select, the selection area runs from before the icon to the end
                // of the text.
                textRect.Width = measuredTextWidth - textRect.X;
            }

            return new ColorTreeNodeInfo(
                index, bounds, iconUsage, iconRect, plusMinusRect, textRectAfterIcon, textRects,
                textRect, textRectStartX, measuredTextWidth, node);
        }

        protected override void RenderItemParts(
            Graphics graphics, DrawItemState state, ListBoxItemInfo info, object renderItem, System.Drawing.Color foreColor, ResourceCache cache)
        {
            // These casts hold because CalculateItemInfo always builds a ColorTreeNodeInfo for a
            // ColorTreeNode.
            var nodeInfo = (ColorTreeNodeInfo) info;
            var node = (ColorTreeNode) renderItem;

            if (this.drawLines)
            {
                // The horizontal connector runs from the centre of the box slot to
                // nodeInfo.DrawLinesPos.
                int midY = nodeInfo.PlusMinusRect.Top + nodeInfo.PlusMinusRect.Height / 2;
                int midX = nodeInfo.PlusMinusRect.X + nodeInfo.PlusMinusRect.Width / 2;
                graphics.DrawLine(this.linePen, midX, midY, nodeInfo.DrawLinesPos, midY);
                for (ColorTreeNode n = node; n.Level > 0; n = n.Parent)
                {
                    int bottom = info.Bounds.Bottom;
                    bool isLast = n.Index == n.Parent.Nodes.Count - 1;
                    if (isLast)
                    {
                        bottom = midY;
                    }

                    if (n == node || !isLast)
                    {
                        graphics.DrawLine(this.linePen, midX, nodeInfo.Bounds.Top, midX, bottom);
                    }
                    midX -= this.levelIndent;
                }
            }

            // Only nodes with children get a box, and only when DrawBoxes is on.
            if (node.Nodes.Count > 0 && this.drawBoxes)
            {
                GraphicUtils.DrawPlusMinus(node.Expanded, graphics, nodeInfo.PlusMinusRect, cache);
            }

            // The base call comes last, so the icon and text are painted over the lines.
            base.RenderItemParts(graphics, state, info, renderItem, foreColor, cache);
        }
        #endregion

        #region Properties
        public bool DrawLines
        {
            get
            {
                return this.drawLines;
            }
            set
            {
                // Each of these setters returns early on an unchanged value and otherwise
                // invalidates the control so it repaints with the new layout.
                if (this.drawLines == value)
                {
                    return;
                }

                this.drawLines = value;
                this.Invalidate();
            }
        }

        public bool FullRowSelect
        {
            get
            {
                return this.fullRowSelect;
            }
            set
            {
                if (this.fullRowSelect == value)
                {
                    return;
                }
                this.fullRowSelect = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Matches the constructor's initial value of true, so the designer writes the property
        /// only when it is turned off.
        /// </summary>
        [DefaultValue(true)]
        public bool DrawBoxes
        {
            get
            {
                return this.drawBoxes;
            }
            set
            {
                if (this.drawBoxes == value)
                {
                    return;
                }

                this.drawBoxes = value;
                this.Invalidate();
            }
        }

        public int LevelIndent
        {
            get
            {
                return this.levelIndent;
            }
            set
            {
                if (this.levelIndent == value)
                {
                    return;
                }

                this.levelIndent = value;
                this.Invalidate();
            }
        }
        #endregion

        /// <summary>
        /// Gives other classes the same layout the painting code uses; the cast holds because
        /// CalculateItemInfo returns a ColorTreeNodeInfo.
        /// </summary>
        internal ColorTreeNodeInfo CalculateNodeInfo(
            ColorTreeNode node, int index, Rectangle bounds, Graphics graphics, IconCache cache)
        {
            return (ColorTreeNodeInfo) this.CalculateItemInfo(graphics, bounds, index, node, cache);
        }
    }
}
