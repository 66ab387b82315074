/*
 * Shows the address stored in an Internet shortcut file and lets the user open it, copy it, or
 * close. Show records the path, puts a placeholder in the path control and starts a background
 * worker before opening the modal dialog; the worker reads the URL key of the InternetShortcut
 * section with GetPrivateProfileString. When it finishes, the completion handler on the UI thread
 * either reports the error and closes, closes on cancellation, or displays the address and enables
 * the buttons.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using WellaFen.RennoVik.Utilities.Win32;
using WellaFen.RennoVik.Utilities;

namespace WellaFen.RennoVik.UIShortcutTarget
{
    [System.ComponentModel.ToolboxItem(false)]
    internal class UrlTargetForm : WellaFen.RennoVik.Controls.FormEx
    {
        private System.ComponentModel.IContainer components;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private Button btnCancelClose;
        private WellaFen.RennoVik.Controls.FilePathControl filePathControl1;
        private Button btnRun;
        private Button btnCopyPath;

        /// <summary>
        /// Path of the shortcut file; set by Show before the worker starts and read on the worker
        /// thread.
        /// </summary>
        private string fileName;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UrlTargetForm));
            this.btnCancelClose = new System.Windows.Forms.Button();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.filePathControl1 = new WellaFen.RennoVik.Controls.FilePathControl();
            this.btnRun = new System.Windows.Forms.Button();
            this.btnCopyPath = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnCancelClose
            // 
            this.btnCancelClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancelClose.Location = new System.Drawing.Point(63, 56);
            this.btnCancelClose.Name = "btnCancelClose";
            this.btnCancelClose.Size = new System.Drawing.Size(94, 23);
            this.btnCancelClose.TabIndex = 4;
            this.btnCancelClose.Text = "&OK";
            this.btnCancelClose.UseVisualStyleBackColor = true;
            this.btnCancelClose.Click += new System.EventHandler(this.btnCancelClose_Click);
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // filePathControl1
            // 
            this.filePathControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.filePathControl1.FileName = null;
            this.filePathControl1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.filePathControl1.Location = new System.Drawing.Point(0, 0);
            this.filePathControl1.Name = "filePathControl1";
            this.filePathControl1.Size = new System.Drawing.Size(421, 50);
            this.filePathControl1.TabIndex = 7;
            // 
            // btnRun
            // 
            this.btnRun.Location = new System.Drawing.Point(163, 56);
            this.btnRun.Name = "btnRun";
            this.btnRun.Size = new System.Drawing.Size(94, 23);
            this.btnRun.TabIndex = 4;
            this.btnRun.Text = "Open URL";
            this.btnRun.UseVisualStyleBackColor = true;
            this.btnRun.Click += new System.EventHandler(this.btnRun_Click);
            // 
            // btnCopyPath
            // 
            this.btnCopyPath.Location = new System.Drawing.Point(263, 56);
            this.btnCopyPath.Name = "btnCopyPath";
            this.btnCopyPath.Size = new System.Drawing.Size(94, 23);
            this.btnCopyPath.TabIndex = 4;
            this.btnCopyPath.Text = "&Copy URL";
            this.btnCopyPath.UseVisualStyleBackColor = true;
            this.btnCopyPath.Click += new System.EventHandler(this.btnCopyPath_Click);
            // 
            // UrlTargetForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(421, 89);
            this.Controls.Add(this.filePathControl1);
            this.Controls.Add(this.btnCopyPath);
            this.Controls.Add(this.btnRun);
            this.Controls.Add(this.btnCancelClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "UrlTargetForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Shortcut Target";
            this.ResumeLayout(false);

        }

        #endregion

        public UrlTargetForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only the first path is used; the form is disposed once its modal dialog returns.
        /// </summary>
        public static void MainEntry(string[] paths)
        {
            using(UrlTargetForm f = new UrlTargetForm())
            {
                f.Show(paths[0]);
            }
        }

        /// <summary>
        /// The worker is started before ShowDialog, so its completion handler runs on the UI thread
        /// once the dialog's message loop is pumping.
        /// </summary>
        public void Show(string fileName)
        {
            this.fileName = fileName;
            this.filePathControl1.FileName = "Getting target...";
            UpdateShortcutTargets();
            this.ShowDialog();
        }

        private void UpdateShortcutTargets()
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            EnableControls(false);
            backgroundWorker1.RunWorkerAsync();
        }

        /// <summary>
        /// The close button reads Cancel while the lookup runs and OK after it; Run and Copy stay
        /// disabled until an address is shown.
        /// </summary>
        private void EnableControls(bool enable)
        {
            btnCopyPath.Enabled = enable;
            btnRun.Enabled = enable;
            if( enable )
            {
                this.btnCancelClose.Text = "OK";
            }
            else
            {
                this.btnCancelClose.Text = "Cancel";
            }
        }

        private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // esperando 500 milisegundos para permitir que el formulario se cierre 
            // en un procesamiento rápido sin mostrar la pantalla de espera,
            System.Threading.Thread.Sleep(500);

            // The builder's capacity of 1040 characters is passed as the buffer size, which bounds
            // how long an address can be read.
            StringBuilder buffer = new StringBuilder(1040);
            int bytesRead = Kernel32.GetPrivateProfileString("InternetShortcut", "URL", null, buffer, buffer.Capacity, this.fileName);
            // The return value is the count of characters copied, without the terminator. No
            // address, or a count that differs from the builder's length, is an invalid file.
            if (bytesRead == 0 || bytesRead != buffer.Length)
            {
                throw new ApplicationException("The input file is not a valid url.");
            }
            e.Result = buffer.ToString();
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // An exception thrown in DoWork arrives here as e.Error; its message is shown and the
            // form closes without displaying an address.
            if (e.Error != null)
            {
                UIMessages.ShowException(this, e.Error);
                this.Close();
                return;
            }
            if (e.Cancelled)
            {
                this.Close();
                return;
            }
            this.Cursor = System.Windows.Forms.Cursors.Default;
            filePathControl1.FileName = Convert.ToString(e.Result);
            EnableControls(true);
        }

        private void btnCancelClose_Click(object sender, EventArgs e)
        {
            // A lookup still running is asked to cancel before the form closes.
            if (backgroundWorker1.IsBusy)
            {
                backgroundWorker1.CancelAsync();
            }
            this.Close();
        }

        private void btnRun_Click(object sender, EventArgs e)
        {
            // The dialog closes only when ShellExec reports success, so after a failure the user
            // can still copy the address.
            if (WellaFen.RennoVik.Classes.SysUtils.ShellExec(this,filePathControl1.FileName, string.Empty))
            {
                this.Close();
            }
        }

        private void btnCopyPath_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(this.filePathControl1.FileName);
            this.Close();
        }
    }
}
