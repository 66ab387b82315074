namespace WellaFen.RennoVik.Utilities.Win32
{
    using System;
    using System.Runtime.InteropServices;

    internal static class Shell32
    {
        /// <summary>
        /// With SHGFI_ICON in <paramref name="uFlags"/> the icon handle arrives in
        /// <see cref="SHFILEINFO.hIcon"/> and must be freed with <see cref="User32.DestroyIcon"/>.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);
    }
}
