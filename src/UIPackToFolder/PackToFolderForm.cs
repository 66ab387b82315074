/*
 * Dialog that asks for a folder name, then moves the given files and folders into a folder of that
 * name inside the directory of the first path. Continue checks the name and starts a background
 * worker that moves each path in turn through IOUtils. When a move fails or a target already
 * exists, IOUtils calls back on the worker thread. The callback posts the question to the UI
 * thread as a progress report of -1, then blocks on an AutoResetEvent until the UI handler has
 * written the answer into the args and signalled. The form closes itself when the worker ends
 * without an exception.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using WellaFen.RennoVik.Controls;
using WellaFen.RennoVik.Utilities;
using WellaFen.RennoVik.Classes;

namespace WellaFen.RennoVik.UIPackToFolder
{
    class PackToFolderForm : FormEx
    {
        /// <summary>
        /// Hands control back to the worker after each question. Each question is answered with
        /// exactly one Set, and each Set lets one waiting call through.
        /// </summary>
        private AutoResetEvent eventQuestion;
        /// <summary>
        /// baseFolder and paths are set by MainEntry before the dialog is shown, and newFolder is
        /// set by Continue before the worker starts. The worker reads all three.
        /// </summary>
        private string baseFolder;
        private string newFolder;
        private string[] paths;

        private IContainer components;
        private Button btnCancel;
        private Button btnContinue;
        private PictureBox pbxLogo;
        private Label lblMessage;
        private TextBox txtName;
        private BackgroundWorker worker;

        public PackToFolderForm()
        {
            InitializeComponent();
            this.eventQuestion = new AutoResetEvent(false);
            this.pbxLogo.Image = GetImage(48, this.ImageID, true);
        }

        public override int ImageID
        {
            get { return 303; }
        }

        public static void MainEntry(string[] args)
        {
            using (PackToFolderForm form = new PackToFolderForm())
            {
                form.paths = args;
                // Requires at least one path, since an empty array throws here. All targets go
                // under the directory of args[0].
                form.baseFolder = Path.GetDirectoryName(args[0]);

                form.ShowDialog();
            }
        }

        private void OnMoveError(PathOperationErrorArgs args)
        {
            // Runs on the worker thread. ReportProgress posts to the UI thread without waiting, so
            // WaitOne keeps IOUtils from reading args.Action before the user has answered.
            this.worker.ReportProgress(-1, args);
            eventQuestion.WaitOne();
        }

        private void OnFileExists(FileExistsArgs args)
        {
            // Uses the same hand-off as OnMoveError, here for a target that already exists.
            this.worker.ReportProgress(-1, args);
            eventQuestion.WaitOne();
        }

        private void btnContinue_Click(object sender, EventArgs e)
        {
            this.newFolder = txtName.Text;

            if (string.IsNullOrEmpty(this.newFolder))
            {
                UIMessages.ShowWarning(this.Text, "Folder name cannot be empty.");
                return;
            }

            if (!IOUtils.NameIsValid(this.newFolder))
            {
                UIMessages.ShowWarning(this.Text, "Folder name contains invalid characters.");
                return;
            }

            // A plain file with the target name blocks the pack. An existing folder can be reused
            // after confirmation, and the items are then moved into it.
            string toFolder = Path.Combine(this.baseFolder, this.newFolder);

            if (File.Exists(toFolder))
            {
                UIMessages.ShowWarning(this.Text, "A file with that name already exists.");
                return;
            }

            if (Directory.Exists(toFolder))
            {
                if (!UIMessages.ShowYesNoWarning(this.Text, "A folder with that name already exists. Do you wish to continue anyway?"))
                {
                    return;
                }
            }

            // Disabled so the worker cannot be started twice; RunWorkerCompleted enables it again.
            this.btnContinue.Enabled = false;

            this.worker.RunWorkerAsync();
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Both actions start as Cancel and are passed by ref on every iteration, so whatever
            // MoveFile and MoveFolder store in them carries over to later items. Files and folders
            // keep separate values.
            FileExistsAction faAction = FileExistsAction.Cancel;
            FileExistsAction faFolderAction = FileExistsAction.Cancel;
            string toFolder = Path.Combine(this.baseFolder, this.newFolder);

            for (int i = 0; i < this.paths.Length; i++)
            {
                // Cancel or closing the form asks the worker to stop; the items not yet moved stay
                // in place and the form closes.
                if (this.worker.CancellationPending)
                {
                    return;
                }

                // Uses integer division and is reported before the item is moved; with 3 paths the
                // steps are 33, 66 and 100. The value is never negative, so it cannot clash with
                // the -1 question marker.
                int percentage = ((i + 1) * 100) / this.paths.Length;
                this.worker.ReportProgress(percentage);

                string source = this.paths[i];
                string target = Path.Combine(toFolder, Path.GetFileName(this.paths[i]));

                if (Directory.Exists(source))
                {
                    CancelBoolean moveResult = IOUtils.MoveFolder(source, target, true, null, this.OnFileExists, this.OnMoveError, ref faFolderAction);

                    // Any result other than True ends the whole run, and the remaining paths stay
                    // where they are. The same holds for files below.
                    if (moveResult != CancelBoolean.True)
                    {
                        return;
                    }
                }
                else
                {
                    CancelBoolean moveResult = IOUtils.MoveFile(source, target, null, this.OnFileExists, this.OnMoveError, ref faAction);

                    if (moveResult != CancelBoolean.True)
                    {
                        return;
                    }
                }
            }
        }

        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // -1 marks a question from a move callback. Real percentages are ignored, since this
            // form shows no progress.
            if (e.ProgressPercentage == -1)
            {
                PathOperationErrorArgs errorArgs = e.UserState as PathOperationErrorArgs;

                if (errorArgs != null)
                {
                    string message;

                    if (errorArgs.IsDirectory)
                    {
                        message = string.Format("Error while moving the folder '{0}'.", Path.GetFileName(errorArgs.Path));
                    }
                    else
                    {
                        message = string.Format("Error while moving the file '{0}'.", Path.GetFileName(errorArgs.Path));
                    }

                    CancelBoolean result = UIMessages.ShowRetrySkipCancelQuestion(
                        this, 
                        "Pack To Folder",
                        message,
                        errorArgs.Error.Message,
                        SysIconExtractor.GetBitmap(errorArgs.IsDirectory, true, errorArgs.Path));

                    // Maps the dialog's answer: True retries, False skips, and anything else
                    // cancels.
                    if (result == CancelBoolean.True)
                    {
                        errorArgs.Action = PathOperationAction.Retry;
                    }
                    else if (result == CancelBoolean.False)
                    {
                        errorArgs.Action = PathOperationAction.Skip;
                    }
                    else
                    {
                        errorArgs.Action = PathOperationAction.Cancel;
                    }

                    // Releases the worker blocked in OnMoveError, now that Action holds the
                    // answer.
                    this.eventQuestion.Set();
                }
                else
                {
                    FileExistsArgs eArgs = e.UserState as FileExistsArgs;

                    if (eArgs != null)
                    {
                        using (ConfirmOperationForm cOp = new ConfirmOperationForm())
                        {
                            cOp.pbxIcon.Image = SysIconExtractor.GetBitmap(eArgs.IsDirectory, true, eArgs.TargetPath);
                            cOp.Text = "File/Folder Exists";

                            if (eArgs.IsDirectory)
                            {
                                cOp.lblQuestion.Text = "Are you sure you want to overwrite the folder?";
                            }
                            else
                            {
                                cOp.lblQuestion.Text = "Are you sure you want to overwrite the file?";
                            }
                            cOp.lblDestination.Text = eArgs.TargetPath;
                            cOp.lblSource.Visible = false;
                            cOp.lblSourceTitle.Visible = false;
                            cOp.Icon = this.Icon;

                            // OK and Ignore apply the answer to all later conflicts, while Yes and
                            // No apply it only to this one. Any result not listed leaves
                            // eArgs.Action unchanged.
                            switch (cOp.ShowDialog(this))
                            {
                                case DialogResult.OK:
                                    eArgs.Action = FileExistsAction.OverwriteAll;
                                    break;

                                case DialogResult.Yes:
                                    eArgs.Action = FileExistsAction.Overwrite;
                                    break;

                                case DialogResult.No:
                                    eArgs.Action = FileExistsAction.Skip;
                                    break;

                                case DialogResult.Ignore:
                                    eArgs.Action = FileExistsAction.SkipAll;
                                    break;

                                case DialogResult.Cancel:
                                    eArgs.Action = FileExistsAction.Cancel;
                                    break;
                            }
                        }

                        // Releases the worker blocked in OnFileExists.
                        this.eventQuestion.Set();
                    }
                }
            }
        }

        /// <summary>
        /// While the worker moves items the form stays open and only asks it to stop, so every
        /// question it still raises is answered; the form closes once it has finished.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (this.worker.IsBusy)
            {
                e.Cancel = true;
                this.worker.CancelAsync();
            }

            base.OnFormClosing(e);
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Exceptions thrown in DoWork arrive here, and the form stays open with Continue
            // enabled so the user can try again. DoWork never sets e.Cancel, so a stop requested
            // by OnFormClosing also ends in Close.
            if (e.Error != null)
            {
                UIMessages.ShowException(e.Error);
            }
            else if (!e.Cancelled)
            {
                this.Close();
            }

            this.btnContinue.Enabled = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// btnCancel's DialogResult closes the modal dialog, which goes through OnFormClosing.
        /// While the worker is busy, it therefore only requests a stop.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnCancel = new Button();
            this.btnContinue = new Button();
            this.pbxLogo = new PictureBox();
            this.lblMessage = new Label();
            this.txtName = new TextBox();
            this.worker = new BackgroundWorker();
            ((ISupportInitialize)(this.pbxLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(329, 121);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnContinue
            // 
            this.btnContinue.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnContinue.Location = new Point(248, 121);
            this.btnContinue.Name = "btnContinue";
            this.btnContinue.Size = new Size(75, 23);
            this.btnContinue.TabIndex = 2;
            this.btnContinue.Text = "Continue";
            this.btnContinue.UseVisualStyleBackColor = true;
            this.btnContinue.Click += new EventHandler(this.btnContinue_Click);
            // 
            // pbxLogo
            // 
            this.pbxLogo.Location = new Point(12, 12);
            this.pbxLogo.Name = "pbxLogo";
            this.pbxLogo.Size = new Size(48, 48);
            this.pbxLogo.TabIndex = 1;
            this.pbxLogo.TabStop = false;
            // 
            // lblMessage
            // 
            this.lblMessage.Location = new Point(66, 12);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new Size(338, 48);
            this.lblMessage.TabIndex = 0;
            this.lblMessage.Text = "Enter the name of the folder that will contain the selected files and folders.";
            // 
            // txtName
            // 
            this.txtName.Location = new Point(12, 81);
            this.txtName.Name = "txtName";
            this.txtName.Size = new Size(392, 20);
            this.txtName.TabIndex = 1;
            // 
            // worker
            // 
            this.worker.WorkerReportsProgress = true;
            this.worker.WorkerSupportsCancellation = true;
            this.worker.DoWork += new DoWorkEventHandler(this.worker_DoWork);
            this.worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.worker_RunWorkerCompleted);
            this.worker.ProgressChanged += new ProgressChangedEventHandler(this.worker_ProgressChanged);
            // 
            // PackToFolderForm
            // 
            this.AcceptButton = this.btnContinue;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(416, 156);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.pbxLogo);
            this.Controls.Add(this.btnContinue);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "PackToFolderForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Pack To Folder";
            ((ISupportInitialize)(this.pbxLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
