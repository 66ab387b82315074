namespace WellaFen.RennoVik.Controls
{
    /// <summary>
    /// The row and column where a byte index is shown.
    /// </summary>
    internal struct HexEditCellInfo
    {
        public long Row;
        public int Column;
    }
}
