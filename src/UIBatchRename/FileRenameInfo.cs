using System.IO;

namespace WellaFen.RennoVik.UIBatchRename
{
    /// <summary>
    /// One file to rename: its path and the new name the options give it.
    /// </summary>
    internal class FileRenameInfo
    {
        public FileRenameInfo(string originalName)
        {
            this.OriginalName = originalName;
            this.NewName = Path.GetFileName(originalName);
        }

        /// <summary>
        /// Full path of the file.
        /// </summary>
        public string OriginalName { get; private set; }

        /// <summary>
        /// New file name with its extension, without the folder.
        /// </summary>
        public string NewName { get; private set; }

        /// <summary>
        /// True when another file of the preview gets the same full name.
        /// </summary>
        public bool Duplicated { get; set; }

        public void Rename(string name, string extension)
        {
            this.NewName = name + extension;
            this.Duplicated = false;
        }
    }
}
