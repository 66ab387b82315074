/*
 * Builds the form around the Simple Rename options and lists the given files by name. It refreshes
 * a preview of the new names whenever the options change. RefreshPreview is both the display step
 * and the gate: renaming runs it once more and goes ahead only if the options allow renaming and
 * no preview file is marked as a name clash. The options are read from the registry when the form
 * opens, and they are written back when it closes, one value per BatchRenameInfo property.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using WellaFen.RennoVik.Classes;
using WellaFen.RennoVik.Utilities;

namespace WellaFen.RennoVik.UIBatchRename
{
    /// <summary>
    /// Shows the files with the names the Simple Rename options give them and renames them.
    /// </summary>
    internal class BatchRenameForm : Form
    {
        private const string SettingsKey = "BatchRename";

        private readonly SimpleRenameControl simpleRenameControl = new SimpleRenameControl();
        private readonly ListBox lstFiles = new ListBox();
        private readonly ListBox lstPreview = new ListBox();
        private readonly Button btnRename = new Button();
        /// <summary>
        /// The files as given, with full paths. The list is built once and passed to the rename
        /// control on every refresh.
        /// </summary>
        private readonly List<FileRenameInfo> fileInfos;
        /// <summary>
        /// Replaced on every refresh; RenameFiles walks the list from the latest refresh.
        /// </summary>
        private List<FileRenameInfo> previewFileInfos;

        public static void MainEntry(string[] paths)
        {
            using (BatchRenameForm form = new BatchRenameForm(paths))
            {
                form.ShowDialog();
            }
        }

        public BatchRenameForm(string[] paths)
        {
            IBatchRenameControl renameControl = this.simpleRenameControl;
            // GetFullPath resolves relative paths against the current directory, so the folder of
            // each file and the rename targets come from full paths.
            this.fileInfos = paths.Select(path => new FileRenameInfo(Path.GetFullPath(path))).ToList();

            this.SuspendLayout();
            this.Text = "Batch Rename - " + renameControl.Description;
            // Scaled with the font as the control is.
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(400, 480);
            this.simpleRenameControl.Dock = DockStyle.Top;
            this.lstFiles.Dock = DockStyle.Left;
            this.lstFiles.Width = 198;
            this.lstPreview.Dock = DockStyle.Fill;
            this.btnRename.Dock = DockStyle.Bottom;
            this.btnRename.Text = "&Rename";
            this.btnRename.Click += (sender, e) => this.RenameFiles();
            // Docking lays out the last added control first.
            this.Controls.AddRange(new Control[] { this.lstPreview, this.lstFiles, this.btnRename, this.simpleRenameControl });
            this.ResumeLayout(false);
            this.lstFiles.Items.AddRange(this.fileInfos.Select(fileInfo => Path.GetFileName(fileInfo.OriginalName)).ToArray());

            // The handler is attached before the settings are restored, so any option change
            // raised by the restore also refreshes the preview. The explicit refresh after the
            // restore covers the case where nothing changed.
            renameControl.ChangedOptions += (sender, e) => this.RefreshPreview();
            renameControl.RestoreSettings(LoadSettings());
            this.RefreshPreview();
        }

        /// <summary>
        /// Fills the preview list; returns whether the files may be renamed.
        /// </summary>
        private bool RefreshPreview()
        {
            IBatchRenameControl renameControl = this.simpleRenameControl;
            this.previewFileInfos = new List<FileRenameInfo>();
            renameControl.RenameFiles(this.fileInfos, this.previewFileInfos);
            this.lstPreview.Items.Clear();
            foreach (FileRenameInfo fileInfo in this.previewFileInfos)
            {
                // The clash note is only shown in the list; NewName itself stays unchanged.
                this.lstPreview.Items.Add(fileInfo.Duplicated ? fileInfo.NewName + "  (name clash)" : fileInfo.NewName);
            }
            // A single preview file marked Duplicated is enough to disable renaming.
            this.btnRename.Enabled = renameControl.AllowRename && !this.previewFileInfos.Any(fileInfo => fileInfo.Duplicated);
            return this.btnRename.Enabled;
        }

        private void RenameFiles()
        {
            // The preview is rebuilt before renaming, so the moves match the current options and
            // the latest clash check.
            if (!this.RefreshPreview())
            {
                return;
            }
            foreach (FileRenameInfo fileInfo in this.previewFileInfos)
            {
                // NewName holds only the file name, so the target stays in the file's own folder.
                string newPath = Path.Combine(Path.GetDirectoryName(fileInfo.OriginalName), fileInfo.NewName);
                try
                {
                    // File.Move never replaces an existing file.
                    if (newPath != fileInfo.OriginalName) File.Move(fileInfo.OriginalName, newPath);
                }
                catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
                {
                    // A failed move is reported and the loop goes on with the next file; files
                    // already moved keep their new names.
                    UIMessages.ShowException(this, e);
                }
            }
            this.Close();
        }

        #region Settings

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            BatchRenameInfo batchRenameInfo = new BatchRenameInfo();
            ((IBatchRenameControl)this.simpleRenameControl).CommitSettings(batchRenameInfo);
            // Each public property is saved under its own name as an invariant-culture string, so
            // a decimal such as 1.5 is written the same way on any locale.
            foreach (PropertyInfo property in typeof(BatchRenameInfo).GetProperties())
            {
                AppSettings.SetRegistryValue(SettingsKey, property.Name, Convert.ToString(property.GetValue(batchRenameInfo, null), CultureInfo.InvariantCulture));
            }
            base.OnFormClosed(e);
        }

        private static BatchRenameInfo LoadSettings()
        {
            BatchRenameInfo batchRenameInfo = new BatchRenameInfo();
            foreach (PropertyInfo property in typeof(BatchRenameInfo).GetProperties())
            {
                // The property's default value is passed along with its name, and the result is
                // set back by reflection, so the returned value must have the property's type.
                property.SetValue(batchRenameInfo, AppSettings.GetRegistryValue(SettingsKey, property.Name, property.GetValue(batchRenameInfo, null)), null);
            }
            return batchRenameInfo;
        }

        #endregion
    }
}
