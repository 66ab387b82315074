namespace WellaFen.RennoVik.Utilities.Win32
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Filled by <see cref="Shell32.SHGetFileInfo"/>; the caller passes its size, so the full Win32
    /// layout is kept.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct SHFILEINFO
    {
        public IntPtr hIcon;
        public int iIcon;
        public uint dwAttributes;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szDisplayName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public string szTypeName;
    }
}
