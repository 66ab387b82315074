namespace WellaFen.RennoVik.Classes
{
    /// <summary>
    /// Yes / no / cancel answer.
    /// </summary>
    public enum CancelBoolean
    {
        True,
        False,
        Cancel
    }
}
