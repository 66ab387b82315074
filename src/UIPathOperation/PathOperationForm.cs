using System;
using System.IO;
using System.Windows.Forms;

namespace WellaFen.RennoVik.UIPathOperation
{
    /// <summary>
    /// Window of the Path Operation tool: asks for the filter and the new attributes, changes the
    /// files under the given paths that pass the filter and lists each of them.
    /// </summary>
    internal class PathOperationForm : Form
    {
        private const FileMatchFlags AllFlags = FileMatchFlags.ReadOnly | FileMatchFlags.Hidden | FileMatchFlags.System | FileMatchFlags.Archive;

        private PathOperationListBox lbxResults;

        public static void MainEntry(string[] paths)
        {
            PathOperationInfo info = new PathOperationInfo();
            using (AttributesForm filterForm = new AttributesForm())
            {
                filterForm.LoadSettings(info);
                if (filterForm.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                filterForm.ApplySettings(info);
            }
            using (NewAttributesForm newAttributesForm = new NewAttributesForm())
            {
                newAttributesForm.LoadSettings(info);
                if (newAttributesForm.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                newAttributesForm.ApplySettings(info);
            }
            using (PathOperationForm form = new PathOperationForm())
            {
                foreach (string path in paths)
                {
                    form.Process(path, info);
                }
                form.ShowDialog();
            }
        }

        public PathOperationForm()
        {
            this.lbxResults = new PathOperationListBox();
            this.lbxResults.Dock = DockStyle.Fill;
            this.Controls.Add(this.lbxResults);
            this.ClientSize = new System.Drawing.Size(500, 300);
            this.Text = "Path Operation";
        }

        /// <summary>
        /// True when the file passes every filter that is on; the sizes are whole kb.
        /// </summary>
        internal static bool Matches(FileInfo file, PathOperationInfo info)
        {
            return (!info.FilterFlags || ((FileMatchFlags)file.Attributes & info.Flags) == info.Flags)
                && (!info.FilterChangedAfterDate || file.LastWriteTime >= info.ChangedAfterDate)
                && (!info.FilterChangedBeforeDate || file.LastWriteTime <= info.ChangedBeforeDate)
                && (!info.FilterSizeBigger || file.Length > info.SizeBigger * 1024)
                && (!info.FilterSizeSmaller || file.Length < info.SizeSmaller * 1024);
        }

        /// <summary>
        /// Changes the file, or every file in the folder and its subfolders, that passes the filter.
        /// The dates go first, so a file made read-only here still gets them.
        /// </summary>
        private void Process(string path, PathOperationInfo info)
        {
            try
            {
                if (Directory.Exists(path))
                {
                    foreach (string entry in Directory.GetFileSystemEntries(path))
                    {
                        this.Process(entry, info);
                    }
                }
                else if (Matches(new FileInfo(path), info))
                {
                    if (info.ChangeCreatedDate)
                        File.SetCreationTime(path, info.NewCreatedDate);
                    if (info.ChangeModifiedDate)
                        File.SetLastWriteTime(path, info.NewModifiedDate);
                    if (info.ChangeAccessedDate)
                        File.SetLastAccessTime(path, info.NewAccessedDate);
                    if (info.ChangeNewFlags)
                        File.SetAttributes(path, (FileAttributes)(((FileMatchFlags)File.GetAttributes(path) & ~AllFlags) | info.NewFlags));
                    this.lbxResults.Items.Add(new PathOperationResult(path, false));
                }
            }
            catch (Exception ex)
            {
                this.lbxResults.Items.Add(new PathOperationResult(path, Directory.Exists(path), ex));
            }
        }
    }
}
