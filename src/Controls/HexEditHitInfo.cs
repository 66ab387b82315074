namespace WellaFen.RennoVik.Controls
{
    /// <summary>
    /// The cell under a point of the control: its row, the row the point is partly over, its
    /// column and whether it is in the hex pane.
    /// </summary>
    internal struct HexEditHitInfo
    {
        public int Column;
        public long Row;
        public long PartialRow;
        public bool IsHex;
    }
}
