using System.Windows.Forms;
using WellaFen.RennoVik.UIHexEdit;
using WellaFen.RennoVik.Utilities;

namespace WellaFen.RennoVik.Classes
{
    /// <summary>
    /// Opens a file in a viewer.
    /// </summary>
    internal static class FileOpener
    {
        /// <summary>
        /// Starts the program of UserSettings.ExternTextEditor with the file. The program takes
        /// only the file, so the numbers are not passed on.
        /// </summary>
        public static void OpenExternalTextViewer(string path, int mode, int line, int column)
        {
            SysUtils.ShellExec(null, Program.UserSettings.ExternTextEditor, "\"" + path + "\"");
        }

        /// <summary>
        /// Starts the program of UserSettings.ExternHexEditor with the file. The program takes
        /// only the file, so the numbers are not passed on.
        /// </summary>
        public static void OpenExternalHexViewer(string path, int offset, int length)
        {
            SysUtils.ShellExec(null, Program.UserSettings.ExternHexEditor, "\"" + path + "\"");
        }

        /// <summary>
        /// Shows the file in the internal hex viewer with length bytes from offset selected.
        /// </summary>
        public static void OpenInternalHexViewer(IWin32Window owner, string path, int offset, int length)
        {
            using (HexEditForm form = new HexEditForm())
            {
                if (!form.OpenFile(path))
                    return;
                form.CurrentHexEdit.Select(offset, length);
                form.ShowDialog(owner);
            }
        }
    }
}
