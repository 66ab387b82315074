namespace WellaFen.RennoVik.Utilities.Win32
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Win32 SIZE: width and height.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct SIZE
    {
        public int cx;
        public int cy;
    }
}
