using System.Drawing;
using System.Windows.Forms;

namespace WellaFen.RennoVik.Controls
{
    /// <summary>
    /// Flat tool strip renderer: no background or border, a plain frame around the hot button.
    /// </summary>
    internal class CleanRenderer : ToolStripRenderer
    {
        protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
        {
            if (e.Item.Selected || e.Item.Pressed)
            {
                Rectangle bounds = new Rectangle(Point.Empty, e.Item.Size);
                e.Graphics.FillRectangle(SystemBrushes.ControlLight, bounds);
                bounds.Width--;
                bounds.Height--;
                e.Graphics.DrawRectangle(SystemPens.ControlDark, bounds);
            }
        }
    }
}
