using System;
using System.Drawing;
using System.Runtime.InteropServices;
using WellaFen.RennoVik.Utilities.Win32;

namespace WellaFen.RennoVik.Utilities
{
    /// <summary>
    /// Shell icons of paths.
    /// </summary>
    internal static class SysIconExtractor
    {
        /// <summary>
        /// The shell icon of a file or folder as a bitmap, or null when the shell gives none. The
        /// path need not exist: the icon is picked from its name and kind.
        /// </summary>
        public static Bitmap GetBitmap(bool isDirectory, bool smallIcon, string path)
        {
            SHFILEINFO shfi = new SHFILEINFO();
            // SHGFI_ICON | SHGFI_USEFILEATTRIBUTES, SHGFI_SMALLICON or SHGFI_LARGEICON
            uint flags = 0x100 | 0x10 | (smallIcon ? 0x1u : 0x0u);
            // FILE_ATTRIBUTE_DIRECTORY or FILE_ATTRIBUTE_NORMAL
            uint attributes = isDirectory ? 0x10u : 0x80u;
            Shell32.SHGetFileInfo(path, attributes, ref shfi, (uint)Marshal.SizeOf(shfi), flags);

            if (shfi.hIcon == IntPtr.Zero)
                return null;
            try
            {
                return Icon.FromHandle(shfi.hIcon).ToBitmap();
            }
            finally
            {
                User32.DestroyIcon(shfi.hIcon);
            }
        }
    }
}
