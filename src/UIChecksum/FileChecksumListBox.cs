/*
 * Returns each list item's file path, with the item cast to CheckSumInputFile. Every item is
 * reported as a file, never as a directory.
 */
using System.ComponentModel;

namespace WellaFen.RennoVik.UIChecksum
{
    /// <summary>
    /// FileChecksumListBox
    /// </summary>
    [ToolboxItem(true)]
    internal class FileChecksumListBox : WellaFen.RennoVik.Controls.SystemIconListBox
    {

        protected override string GetFilePath(object renderItem, out bool isDirectory)
        {
            CheckSumInputFile f = (CheckSumInputFile)renderItem;
            isDirectory = false;
            return f.FileName;
        }

    }
}
