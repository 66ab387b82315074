namespace WellaFen.RennoVik.Utilities.Win32
{
    /// <summary>
    /// Window message numbers.
    /// </summary>
    internal enum WM
    {
        NCDESTROY = 0x0082,
        NCHITTEST = 0x0084
    }
}
