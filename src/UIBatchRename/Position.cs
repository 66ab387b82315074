namespace WellaFen.RennoVik.UIBatchRename
{
    /// <summary>
    /// Where text is removed or inserted; the order is that of the "after"/"before" combo items.
    /// </summary>
    internal enum Position
    {
        After = 0,
        Before = 1
    }
}
