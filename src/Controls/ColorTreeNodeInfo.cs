using System.Drawing;

namespace WellaFen.RennoVik.Controls
{
    /// <summary>
    /// Layout of one row of a TreeListBox: the row of an IconListBox plus the expand box.
    /// </summary>
    internal class ColorTreeNodeInfo : ListBoxItemInfo
    {
        public ColorTreeNodeInfo(int index, Rectangle bounds, IconUsage iconUsage, Rectangle iconRect, Rectangle plusMinusRect, Rectangle textRectAfterIcon, Rectangle[] textRects, Rectangle textRect, int textRectStartX, int measuredTextWidth, ColorTreeNode node)
            : base(index, bounds, iconUsage, iconRect, textRects, textRect, measuredTextWidth)
        {
            this.PlusMinusRect = plusMinusRect;
            // The connector line ends where the icon, or else the text, begins.
            this.DrawLinesPos = iconUsage == IconUsage.Icon ? iconRect.X : textRectStartX;
        }

        public Rectangle PlusMinusRect { get; private set; }

        public int DrawLinesPos { get; private set; }
    }
}
