namespace WellaFen.RennoVik.Classes
{
    /// <summary>
    /// Outcome of the web update check.
    /// </summary>
    public enum CheckUpdateStatus
    {
        NeedUpdate,
        UpToDate,
        Error
    }
}
