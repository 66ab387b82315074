/*
 * Opens a modal window with one list row per given path, in the order given; the form is disposed
 * when the dialog closes.
 */
using System.Windows.Forms;

namespace WellaFen.RennoVik.UIChecksum
{
    /// <summary>
    /// Window of the Checksum tool: the given files in a FileChecksumListBox.
    /// </summary>
    internal class ChecksumForm : Form
    {
        private FileChecksumListBox lbxFiles;

        public static void MainEntry(string[] paths)
        {
            using (ChecksumForm form = new ChecksumForm())
            {
                foreach (string path in paths)
                {
                    // Rows are added before ShowDialog, so the list is already filled when the
                    // window first appears.
                    form.lbxFiles.Items.Add(new CheckSumInputFile(path));
                }
                form.ShowDialog();
            }
        }

        public ChecksumForm()
        {
            this.lbxFiles = new FileChecksumListBox();
            this.lbxFiles.Dock = DockStyle.Fill;
            this.Controls.Add(this.lbxFiles);
            this.ClientSize = new System.Drawing.Size(500, 300);
            this.Text = "Checksum";
        }
    }
}
