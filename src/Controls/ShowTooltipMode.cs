namespace WellaFen.RennoVik.Controls
{
    /// <summary>
    /// When an IconListBox shows the tooltip of the item under the mouse.
    /// </summary>
    internal enum ShowTooltipMode
    {
        /// <summary>
        /// Only when the item's text runs past the row.
        /// </summary>
        Auto,
        Always
    }
}
