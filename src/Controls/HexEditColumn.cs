using System.Drawing;

namespace WellaFen.RennoVik.Controls
{
    /// <summary>
    /// Layout of one column of the hex or the text pane. HexEditViewInfo fills the fields in
    /// place, so this is a struct with fields.
    /// </summary>
    internal struct HexEditColumn
    {
        public Rectangle CellsBounds;
        public Rectangle Bounds;
        public Rectangle Caption;
        public string Text;
        public Color ForeColor;
        public Color SelectionForeColor;
        public bool BeginGroup;
        public int BeginGroupCoord;
        public bool FinishGroup;
        public int FinishGroupCoord;
    }
}
