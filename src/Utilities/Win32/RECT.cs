namespace WellaFen.RennoVik.Utilities.Win32
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Win32 RECT: edges in the order Windows lays them out.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct RECT
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
    }
}
