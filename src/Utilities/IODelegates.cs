namespace WellaFen.RennoVik.Utilities
{
    /// <summary>
    /// Called after each path has been moved.
    /// </summary>
    public delegate void PathOperationProgressDelegate(string path);

    /// <summary>
    /// Called when a target exists; waits for args.Action.
    /// </summary>
    public delegate void FileExistsDelegate(FileExistsArgs args);

    /// <summary>
    /// Called when moving a path fails; waits for args.Action.
    /// </summary>
    public delegate void PathOperationErrorDelegate(PathOperationErrorArgs args);
}
