namespace WellaFen.RennoVik.Utilities
{
    /// <summary>
    /// Answer to an error while moving a path.
    /// </summary>
    public enum PathOperationAction
    {
        Retry,
        Skip,
        Cancel
    }
}
