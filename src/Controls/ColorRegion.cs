using System.Drawing;
using System.Windows.Forms;

namespace WellaFen.RennoVik.Controls
{
    /// <summary>
    /// A range of bytes painted with a back colour and a border, and marked in the gutter when
    /// ShowInGutter is set.
    /// </summary>
    internal class ColorRegion
    {
        public long Offset { get; set; }
        public long Length { get; set; }
        public bool ShowInGutter { get; set; }
        public Color BackColor { get; set; }
        public Color BorderColor { get; set; }

        public bool IsInsideRange(long offset)
        {
            return offset >= Offset && offset < Offset + Length;
        }

        /// <summary>
        /// The edges of the cell at offset that lie on the outline of the region: those whose
        /// neighbouring cell is outside it or outside the row.
        /// </summary>
        public ToolStripStatusLabelBorderSides CalculateBorders(HexDataSource dataSource, long offset)
        {
            ToolStripStatusLabelBorderSides sides = ToolStripStatusLabelBorderSides.None;
            if (!IsInsideRange(offset))
                return sides;
            int columns = dataSource.DataColumnCount;
            int column = dataSource.GetVisiblePointFromDataCellIndex(offset).Column;
            if (column == 0 || !IsInsideRange(offset - 1))
                sides |= ToolStripStatusLabelBorderSides.Left;
            if (column == columns - 1 || !IsInsideRange(offset + 1))
                sides |= ToolStripStatusLabelBorderSides.Right;
            if (!IsInsideRange(offset - columns))
                sides |= ToolStripStatusLabelBorderSides.Top;
            if (!IsInsideRange(offset + columns))
                sides |= ToolStripStatusLabelBorderSides.Bottom;
            return sides;
        }
    }
}
