using System.Drawing;
using System.Windows.Forms;

namespace WellaFen.RennoVik.Controls
{
    /// <summary>
    /// Caption followed by a divider line to the right edge.
    /// </summary>
    internal class DivLabel : Label
    {
        private int captionOffset;
        private bool whiteBack;

        /// <summary>
        /// Left margin of the caption, in pixels.
        /// </summary>
        public int CaptionOffset
        {
            get { return captionOffset; }
            set { captionOffset = value; Invalidate(); }
        }

        /// <summary>
        /// Paints the background white instead of BackColor.
        /// </summary>
        public bool WhiteBack
        {
            get { return whiteBack; }
            set { whiteBack = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(whiteBack ? Color.White : BackColor);
            Size textSize = TextRenderer.MeasureText(e.Graphics, Text, Font);
            TextRenderer.DrawText(e.Graphics, Text, Font, new Point(captionOffset, (Height - textSize.Height) / 2), ForeColor);
            int lineY = Height / 2;
            int lineX = captionOffset + textSize.Width + 2;
            if (lineX < Width)
                e.Graphics.DrawLine(SystemPens.ControlDark, lineX, lineY, Width, lineY);
        }
    }
}
