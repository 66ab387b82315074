namespace WellaFen.RennoVik.Utilities
{
    /// <summary>
    /// Answer to a move target that already exists. The "All" answers are kept for later items.
    /// </summary>
    public enum FileExistsAction
    {
        Cancel,
        Overwrite,
        OverwriteAll,
        Skip,
        SkipAll
    }
}
