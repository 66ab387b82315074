using System.Windows.Forms;
using WellaFen.RennoVik.UIHexEdit;

namespace WellaFen.RennoVik.Classes
{
    /// <summary>
    /// Opens a file in a viewer.
    /// </summary>
    internal static class FileOpener
    {
        /// <summary>
        /// Shows the file in the internal hex viewer with length bytes from offset selected.
        /// </summary>
        public static void OpenInternalHexViewer(IWin32Window owner, string path, int offset, int length)
        {
            using (HexEditForm form = new HexEditForm())
            {
                form.OpenFile(path);
                form.CurrentHexEdit.Select(offset, length);
                form.ShowDialog(owner);
            }
        }
    }
}
