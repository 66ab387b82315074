/*
 * Dialog that launches one executable with arguments supplied by the user, through the native
 * RunProgram export, optionally forcing elevation. MainEntry checks that exactly one file was
 * given and calls Show. Show loads a history of earlier argument strings for that executable into
 * the combo box and opens the dialog modally. Clicking OK runs the program: on success the
 * arguments join the history and the dialog closes; on failure the last Win32 error is reported
 * unless it is 1223. Closing the dialog saves the history.
 */
using System;
using System.Runtime.InteropServices;
using WellaFen.RennoVik.Classes;
using WellaFen.RennoVik.Controls;
using WellaFen.RennoVik.Utilities;
using WellaFen.RennoVik.Utilities.Win32;
using S = System.Diagnostics;
using W = System.Windows.Forms;
using WellaFen.RennoVik.IconReader;
using System.ComponentModel;
using System.IO;

namespace WellaFen.RennoVik.UIRunWithArguments
{
    [ToolboxItem(false), ComVisible(false)]
    internal class RunWithArgumentsForm : FormEx
    {
        private System.ComponentModel.IContainer components;
        private FilePathControl filePathControl;
        private W.Label lblArgs;
        private W.ComboBox cmbArguments;
        private W.Button btnCancel;
        private W.Button btnRun;
        private W.CheckBox chkAdmin;
        /// <summary>
        /// Assigned only in Show, so Show has to run before the OK button or OnClosed use it.
        /// </summary>
        private MRUBag mruExecute;

        #region Win32Dlls
        /// <summary>
        /// Runs the program.
        /// </summary>
        /// <param name="hwnd">The hwnd.</param>
        /// <param name="path">The path.</param>
        /// <param name="parameters">The parameters.</param>
        /// <param name="allowElevate">if set to <c>true</c> [allow elevate].</param>
        /// <param name="forceElevate">if set to <c>true</c> [force elevate].</param>
        /// <returns>true if success</returns>
        [DllImport("RennoVikExt.dll", EntryPoint = "RunProgram", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool RunProgram(IntPtr hwnd, string path, string parameters, bool allowElevate, bool forceElevate);
        #endregion

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) 
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.filePathControl = new WellaFen.RennoVik.Controls.FilePathControl();
            this.lblArgs = new W.Label();
            this.cmbArguments = new W.ComboBox();
            this.btnCancel = new W.Button();
            this.btnRun = new W.Button();
            this.chkAdmin = new W.CheckBox();
            this.SuspendLayout();
            // 
            // filePathControl
            // 
            this.filePathControl.Dock = W.DockStyle.Top;
            this.filePathControl.FileName = null;
            this.filePathControl.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.filePathControl.Location = new System.Drawing.Point(0, 0);
            this.filePathControl.Name = "filePathControl";
            this.filePathControl.Size = new System.Drawing.Size(428, 50);
            this.filePathControl.TabIndex = 0;
            // 
            // lblArgs
            // 
            this.lblArgs.AutoSize = true;
            this.lblArgs.Location = new System.Drawing.Point(12, 65);
            this.lblArgs.Name = "lblArgs";
            this.lblArgs.Size = new System.Drawing.Size(220, 13);
            this.lblArgs.TabIndex = 1;
            this.lblArgs.Text = "Run application with the following arguments:";
            // 
            // cmbArguments
            // 
            this.cmbArguments.FormattingEnabled = true;
            this.cmbArguments.Location = new System.Drawing.Point(15, 81);
            this.cmbArguments.Name = "cmbArguments";
            this.cmbArguments.Size = new System.Drawing.Size(400, 21);
            this.cmbArguments.TabIndex = 2;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = W.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(340, 124);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnRun
            // 
            this.btnRun.Location = new System.Drawing.Point(259, 124);
            this.btnRun.Name = "btnRun";
            this.btnRun.Size = new System.Drawing.Size(75, 23);
            this.btnRun.TabIndex = 3;
            this.btnRun.Text = "OK";
            this.btnRun.UseVisualStyleBackColor = true;
            this.btnRun.Click += new System.EventHandler(this.btnRun_Click);
            // 
            // chkAdmin
            // 
            this.chkAdmin.AutoSize = true;
            this.chkAdmin.Location = new System.Drawing.Point(15, 124);
            this.chkAdmin.Name = "chkAdmin";
            this.chkAdmin.Size = new System.Drawing.Size(123, 17);
            this.chkAdmin.TabIndex = 5;
            this.chkAdmin.Text = "Run as Administrator";
            this.chkAdmin.UseVisualStyleBackColor = true;
            // 
            // RunWithArgumentsForm
            // 
            this.AcceptButton = this.btnRun;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(428, 159);
            this.Controls.Add(this.chkAdmin);
            this.Controls.Add(this.btnRun);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.cmbArguments);
            this.Controls.Add(this.lblArgs);
            this.Controls.Add(this.filePathControl);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RunWithArgumentsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Run With Arguments";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RunWithArgumentsForm"/> class.
        /// </summary>
        public RunWithArgumentsForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Gets the image ID.
        /// </summary>
        /// <value>The image ID.</value>
        public override int ImageID
        {
            get { return 312; }
        }

        /// <summary>
        /// Mains the entry.
        /// </summary>
        /// <param name="files">The files.</param>
        internal static void MainEntry(string[] files)
        {
            // The form is created before the file list is checked. The using block disposes it on
            // every path, including the warning paths where it is never shown.
            using (RunWithArgumentsForm frm = new RunWithArgumentsForm())
            {
                // Exactly one file is accepted. A null or empty list and a list of two or more
                // each get their own warning.
                if (files == null || files.Length == 0)
                    UIMessages.ShowWarning("No file supplied for executing.");
                else if (files.Length > 1)
                    UIMessages.ShowWarning("Multiple files supplied for executing.");
                else
                    frm.Show(files[0]);
            }
        }

        /// <summary>
        /// Shows this instance.
        /// </summary>
        private void Show(string executable)
        {
            // The history key uses only the file name without its folder, so two executables with
            // the same name in different folders share one list of arguments.
            mruExecute = new MRUBag(System.IO.Path.Combine("RunWithArgs\\MRU", Path.GetFileName(executable)), 10);
            // BeginUpdate pauses combo box redrawing while the items are replaced. The finally
            // block resumes it even if reading the history throws.
            cmbArguments.BeginUpdate();
            try
            {
                cmbArguments.Items.Clear();
                string[] mruValues = mruExecute.GetValues();
                cmbArguments.Items.AddRange(mruValues);
                // Selecting the first stored entry puts it into the combo text as the default
                // arguments. With no history, the text stays empty.
                if (mruValues.Length > 0) cmbArguments.SelectedIndex = 0;
            }
            finally
            {
                cmbArguments.EndUpdate();
            }
            filePathControl.FileName = executable;
            // ShowDialog blocks until the dialog closes, so MainEntry's using block disposes the
            // form only afterwards.
            ShowDialog();
        }

        /// <summary>
        /// Handles the <see cref="E:System.Windows.Forms.Form.Closed"></see> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"></see> containing the event data.</param>
        protected override void OnClosed(EventArgs e)
        {
            try
            {
                // Any failure to save the history is swallowed, so closing still reaches
                // base.OnClosed.
                mruExecute.Save();
            }
            catch (Exception) { }
            base.OnClosed(e);
        }

        /// <summary>
        /// Handles the Click event of the btnRun control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnRun_Click(object sender, EventArgs e)
        {
            // Elevation is always allowed and is forced only when Run as Administrator is checked.
            // The arguments are the combo box text as typed, whether or not it came from the
            // history.
            bool success = RunProgram(Handle, filePathControl.FileName, cmbArguments.Text, true, chkAdmin.Checked);
            if (success)
            {
                // Only argument strings that launched successfully are added to the history.
                mruExecute.Add(cmbArguments.Text);
                Close();
            }
            else
            {
                // The parameterless Win32Exception picks up the last Win32 error, which the import
                // records for RunProgram because SetLastError is true. It is read right after the
                // call. On failure the dialog stays open for another try.
                System.ComponentModel.Win32Exception error = new Win32Exception();
                // 1223 - cancel by the user 
                if (error.NativeErrorCode != 1223)
                    UIMessages.ShowError(this, Text, "Failed to run selected application with given arguments.", error.Message);
            }
        }
    }
}
