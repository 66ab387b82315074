/*
 * A dialog that maps a folder to an unused drive letter through DefineDosDevice, plus static
 * helpers that resolve such mappings and volume names. Show puts the folder in the header, fills
 * the combo with the letters C to Z that DriveInfo does not report, and blocks in ShowDialog. OK
 * defines the device and closes with DialogResult.OK only on success. GetRealPath reverses a
 * mapping: it asks QueryDosDevice for the drive's target and strips the \??\ prefix.
 */
using WellaFen.RennoVik.Controls;
using WellaFen.RennoVik.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using WinPoint = System.Drawing.Point;
using Win32 = WellaFen.RennoVik.Utilities.Win32;
namespace WellaFen.RennoVik.UIVirtualDrive
{
    [ToolboxItem(false)]
    partial class VirtualDriveForm : FormEx
    {
        public static void MainEntry(string[] path)
        {
            // Only the first argument is used; an empty array throws IndexOutOfRangeException.
            using (VirtualDriveForm form = new VirtualDriveForm())
                form.Show(path[0]);
        }

        public override int ImageID { get { return 217; } }

        /// <summary>
        /// The QueryDosDevice function returns the // file path.
        /// </summary>
        /// <remarks>
        /// The mapped drive is returned as \??\&lt;folder path&gt;. Need to remove \??\
        /// </remarks>
        /// <param name="path">Path from which to extract \??\</param>
        /// <returns>Real path of the file.</returns>
        public static string GetRealPath(string path)
        {
            string realPath;
            StringBuilder sb = new StringBuilder(250);
            // Mono on Linux finds no root in "Z:\a", so the drive part is then taken as written.
            string root = Path.GetPathRoot(path);
            if (root.Length == 0 && path.IndexOf(@":\") == 1) root = path.Substring(0, 3);
            // QueryDosDevice takes a device name without a backslash, so "Z:\" becomes "Z:".
            string rootPath = root.Replace("\\", "");
            if (Win32.Kernel32.QueryDosDevice(rootPath, sb, 250) > 0 && sb.ToString().Contains(@"\??\"))
            {
                // Drops the four-character \??\ prefix, so \??\C:\data becomes C:\data.
                string realRoot = sb.ToString().Remove(0, 4);
                // With Z: mapped to C:\data, "Z:\docs\a.txt" becomes "C:\data\docs\a.txt"; Replace
                // removes every occurrence of root, not only the first.
                realPath = Path.Combine(realRoot, path.Replace(root, ""));
            }
            else realPath = path;

            return realPath;
        }

        public VirtualDriveForm()
        {
            InitializeComponent();
        }

        public void Show(string baseFolder)
        {
            fpcHeader.FileName = baseFolder;
            FillFreeDriveLetters();
            ShowDialog();
        }

        private void FillFreeDriveLetters()
        {
            List<char> used = new List<char>();

            // The first character of each drive name is upper-cased so it matches the C to Z
            // range.
            foreach (DriveInfo d in DriveInfo.GetDrives()) used.Add(char.ToUpper(d.Name[0]));

            cmbLetters.BeginUpdate();
            try
            {
                cmbLetters.Items.Clear();
                for (char i = 'C'; i <= 'Z'; i++)
                {
                    if (!used.Contains(i)) cmbLetters.Items.Add(i);
                }
            }
            finally
            {
                cmbLetters.EndUpdate();
            }
            // If every letter from C to Z is in use the list is empty, and this line throws
            // ArgumentOutOfRangeException.
            cmbLetters.SelectedIndex = 0;
        }

        /// <exception cref="ApplicationException">Unable to retrieve volume name from mount point.</exception>
        public static string GetVolumeName(string mountPoint)
        {
            StringBuilder sb = new StringBuilder(512);
            if (!Win32.Kernel32.GetVolumeNameForVolumeMountPoint(mountPoint, sb, 512))
                throw new ApplicationException("Unable to retrieve volume name from mount point.");
            return sb.ToString();
        }

        private bool MountDrive(char mountPoint, string path)
        {
            string link = string.Format("{0}:", mountPoint);
            // DDD_RAW_TARGET_PATH treats the target as an NT path, hence the \??\ prefix that
            // GetRealPath later strips.
            string target = string.Format(@"\??\{0}", path);
            if (!Win32.Kernel32.DefineDosDevice(Win32.Kernel32.DOS_DEVICE_FLAG.DDD_RAW_TARGET_PATH, link, target))
            {
                // The error code must be read right after the failing call, before another API
                // call overwrites it.
                string message = new Win32Exception(Marshal.GetLastWin32Error()).Message;
                UIMessages.ShowError(this, string.Format("Unable to mount drive {0} to path {1}.\r\nDetails: {2}", link, target, message));
                return false;
            }
            return true;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // SelectedItem is a boxed char because FillFreeDriveLetters fills the combo with
            // chars.
            char driveLetter = (char)cmbLetters.SelectedItem;
            string folder = fpcHeader.FileName;

            // On failure the dialog stays open after the error message, so another letter can be
            // tried.
            if (MountDrive(driveLetter, folder))
                this.DialogResult = DialogResult.OK;
        }

    }
}
