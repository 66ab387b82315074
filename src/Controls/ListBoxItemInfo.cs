using System.Drawing;

namespace WellaFen.RennoVik.Controls
{
    /// <summary>
    /// Layout of one row of an IconListBox.
    /// </summary>
    internal class ListBoxItemInfo
    {
        /// <param name="textRects">One rectangle per ColorStringBlock of the line.</param>
        /// <param name="textRect">The part of the row drawn as hot or selected.</param>
        /// <param name="measuredTextWidth">Right edge of the last text run.</param>
        public ListBoxItemInfo(int index, Rectangle bounds, IconUsage iconUsage, Rectangle iconRect, Rectangle[] textRects, Rectangle textRect, int measuredTextWidth)
        {
            this.Index = index;
            this.Bounds = bounds;
            this.IconUsage = iconUsage;
            this.IconRect = iconRect;
            this.TextRects = textRects;
            this.TextRect = textRect;
            this.MeasuredTextWidth = measuredTextWidth;
        }

        public int Index { get; private set; }

        public Rectangle Bounds { get; private set; }

        public IconUsage IconUsage { get; private set; }

        public Rectangle IconRect { get; private set; }

        public Rectangle[] TextRects { get; private set; }

        public Rectangle TextRect { get; private set; }

        public int MeasuredTextWidth { get; private set; }
    }
}
