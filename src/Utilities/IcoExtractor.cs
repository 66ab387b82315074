namespace WellaFen.RennoVik.Utilities
{
    using System;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using WellaFen.RennoVik.Utilities.Win32;

    /// <summary>
    /// Loads one icon from a file as a managed Icon, and frees the native handle the shell returns.
    /// </summary>
    internal static class IcoExtractor
    {
        /// <summary>
        /// Extract first icon from file
        /// </summary>
        [DllImport("Shell32.dll")]
        private static extern IntPtr ExtractIcon(IntPtr hInst, string lpszExeFileName, UInt32 nIconIndex);

        /// <summary>
        /// Destroys an icon and frees any memory the icon occupied.
        ///
        /// Return Value
        /// If the function succeeds, the return value is nonzero.
        /// If the function fails, the return value is zero. To get extended error information, call GetLastError.
        ///
        /// Remarks
        ///
        /// An application should not call DestroyIcon to destroy an icon it did not create.
        /// An application typically calls the DestroyIcon function for only those icons that it created by using the CreateIconIndirect function.
        ///
        /// DestroyIcon destroys only those icons that are currently not in use.
        /// If the icon is in use, DestroyIcon returns a nonzero value, but it does not destroy the icon.
        /// If the icon is shared, each process that uses the icon calls the DestroyIcon function.
        ///
        /// A cursor is just a special case of a bitmap. As such, it can't be used in a call to DestroyIcon.
        /// If you need to destroy a cursor, call the DestroyCursor function.
        /// </summary>
        /// <param name="hIcon">The icon handle.</param>
        /// <returns>True if the icon was destroyed.</returns>
        [DllImport("User32.dll")]
        private static extern bool DestroyIcon(IntPtr hIcon);

        /// <summary>
        /// Fills up to nIcons handles into the large array, the small array, or both. Passing null
        /// for an array skips that size.
        /// </summary>
        [DllImport("Shell32.DLL", CharSet = CharSet.Unicode)]
        private static extern int ExtractIconEx(
            [In] string lpszFile,
            [In] int nIconIndex,
            [In] [Out] IntPtr[] phiconLarge,
            [In] [Out] IntPtr[] phiconSmall,
            [In] int nIcons);

        /// <summary>
        /// A negative nIndex selects the icon by resource ID rather than by position. The result is
        /// null when nothing is found.
        /// </summary>
        public static Icon ExtractIconFromFile(string strPath, bool large, int nIndex)
        {
            // A single slot is enough because only one icon is requested.
            var handles = new IntPtr[1];

            // Get a handle to the large or small icon associated with this executable 
            // https://learn.microsoft.com/en-us/windows/win32/api/shellapi/nf-shellapi-extracticonexw
            if (large)
            {
                ExtractIconEx(strPath, nIndex, handles, null, 1);
            }
            else
            {
                ExtractIconEx(strPath, nIndex, null, handles, 1);
            }

            try
            {
                // A zero handle means the file has no icon at that index, so the caller gets null.
                if (handles[0] != IntPtr.Zero)
                {
                    // Build a managed Icon from the handle, we have to clone it because of Get/ReleaseHandle asymetry
                    return (Icon)Icon.FromHandle(handles[0]).Clone();
                }
                else
                {
                    return null;
                }
            }
            finally
            {
                // Destroy icon resource
                foreach (var ico in handles)
                {
                    // Every handle received here is destroyed, even when Clone throws. The
                    // returned clone does not depend on it.
                    if (ico != IntPtr.Zero)
                    {
                        User32.DestroyIcon(ico);
                    }
                }
            }
        }
    }
}
