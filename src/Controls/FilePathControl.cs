/*
 * Draws a path on a window-coloured strip over a bottom divider line, shortening it with an
 * ellipsis inside the path when it is too wide; setting FileName repaints it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace WellaFen.RennoVik.Controls
{
    /// <summary>
    /// Header strip that shows a path.
    /// </summary>
    internal class FilePathControl : UserControl
    {
        private string fileName;

        public FilePathControl()
        {
            // ResizeRedraw repaints the whole strip on resize, since the shortened text depends on
            // the width.
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            BackColor = SystemColors.Window;
        }

        public string FileName
        {
            get { return fileName; }
            set { fileName = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Leaves 8 pixels at each side and stops above the divider at Height - 1.
            Rectangle textBounds = new Rectangle(8, 0, Width - 16, Height - 1);
            TextRenderer.DrawText(e.Graphics, fileName, Font, textBounds, ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.PathEllipsis | TextFormatFlags.SingleLine);
            e.Graphics.DrawLine(SystemPens.ControlDark, 0, Height - 1, Width, Height - 1);
        }
    }
}
