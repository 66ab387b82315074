namespace WellaFen.RennoVik.Controls
{
    /// <summary>
    /// Whether a row of an IconListBox draws an icon.
    /// </summary>
    internal enum IconUsage
    {
        None,
        Icon
    }
}
