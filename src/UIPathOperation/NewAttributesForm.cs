/*
 * Lets the user pick new attribute flags and new created, modified and last-accessed timestamps,
 * and moves them in and out of a PathOperationInfo. A caller fills the controls with LoadSettings,
 * shows the dialog, and on OK reads them back with ApplySettings. Each "change" checkbox enables
 * or disables the controls it governs, both when it is toggled and once when the form is first
 * shown. Each timestamp is split over a date picker and a time picker, which GetDate joins again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WellaFen.RennoVik.UIPathOperation
{
    public class NewAttributesForm : Form
    {
        private System.ComponentModel.IContainer components;
        private CheckBox chkReadOnly;
        private CheckBox chkArchive;
        private CheckBox chkSystem;
        private CheckBox chkHidden;
        private DateTimePicker dtpCreated;
        private CheckBox chkCreated;
        private GroupBox gpxFlags;
        private GroupBox gpxDate;
        private CheckBox chkModified;
        private DateTimePicker dtpModified;
        private Button btnCancel;
        private Button btnOk;
        private CheckBox chkUseFlags;
        private CheckBox chkAccessed;
        private DateTimePicker dtpAccessed;
        /// <summary>
        /// Time-only up-down pickers paired with the date pickers above; GetDate takes the hour
        /// through millisecond from these and the calendar day from their partners.
        /// </summary>
        private DateTimePicker dtpCreatedTime;
        private DateTimePicker dtpAccessedTime;
        private DateTimePicker dtpModifiedTime;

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
            this.chkReadOnly = new System.Windows.Forms.CheckBox();
            this.chkArchive = new System.Windows.Forms.CheckBox();
            this.chkSystem = new System.Windows.Forms.CheckBox();
            this.chkHidden = new System.Windows.Forms.CheckBox();
            this.dtpCreated = new System.Windows.Forms.DateTimePicker();
            this.chkCreated = new System.Windows.Forms.CheckBox();
            this.gpxFlags = new System.Windows.Forms.GroupBox();
            this.chkUseFlags = new System.Windows.Forms.CheckBox();
            this.gpxDate = new System.Windows.Forms.GroupBox();
            this.chkAccessed = new System.Windows.Forms.CheckBox();
            this.chkModified = new System.Windows.Forms.CheckBox();
            this.dtpAccessed = new System.Windows.Forms.DateTimePicker();
            this.dtpModified = new System.Windows.Forms.DateTimePicker();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.dtpCreatedTime = new System.Windows.Forms.DateTimePicker();
            this.dtpModifiedTime = new System.Windows.Forms.DateTimePicker();
            this.dtpAccessedTime = new System.Windows.Forms.DateTimePicker();
            this.gpxFlags.SuspendLayout();
            this.gpxDate.SuspendLayout();
            this.SuspendLayout();
            // 
            // chkReadOnly
            // 
            this.chkReadOnly.AutoSize = true;
            this.chkReadOnly.Location = new System.Drawing.Point(22, 42);
            this.chkReadOnly.Name = "chkReadOnly";
            this.chkReadOnly.Size = new System.Drawing.Size(93, 17);
            this.chkReadOnly.TabIndex = 1;
            this.chkReadOnly.Text = "(R) Read-Only";
            this.chkReadOnly.UseVisualStyleBackColor = true;
            // 
            // chkArchive
            // 
            this.chkArchive.AutoSize = true;
            this.chkArchive.Location = new System.Drawing.Point(22, 65);
            this.chkArchive.Name = "chkArchive";
            this.chkArchive.Size = new System.Drawing.Size(78, 17);
            this.chkArchive.TabIndex = 2;
            this.chkArchive.Text = "(A) Archive";
            this.chkArchive.UseVisualStyleBackColor = true;
            // 
            // chkSystem
            // 
            this.chkSystem.AutoSize = true;
            this.chkSystem.Location = new System.Drawing.Point(22, 88);
            this.chkSystem.Name = "chkSystem";
            this.chkSystem.Size = new System.Drawing.Size(76, 17);
            this.chkSystem.TabIndex = 3;
            this.chkSystem.Text = "(S) System";
            this.chkSystem.UseVisualStyleBackColor = true;
            // 
            // chkHidden
            // 
            this.chkHidden.AutoSize = true;
            this.chkHidden.Location = new System.Drawing.Point(22, 111);
            this.chkHidden.Name = "chkHidden";
            this.chkHidden.Size = new System.Drawing.Size(77, 17);
            this.chkHidden.TabIndex = 4;
            this.chkHidden.Text = "(H) Hidden";
            this.chkHidden.UseVisualStyleBackColor = true;
            // 
            // dtpCreated
            // 
            this.dtpCreated.Location = new System.Drawing.Point(16, 42);
            this.dtpCreated.Name = "dtpCreated";
            this.dtpCreated.Size = new System.Drawing.Size(239, 20);
            this.dtpCreated.TabIndex = 1;
            // 
            // chkCreated
            // 
            this.chkCreated.AutoSize = true;
            this.chkCreated.Location = new System.Drawing.Point(16, 19);
            this.chkCreated.Name = "chkCreated";
            this.chkCreated.Size = new System.Drawing.Size(129, 17);
            this.chkCreated.TabIndex = 0;
            this.chkCreated.Text = "Change created date:";
            this.chkCreated.UseVisualStyleBackColor = true;
            this.chkCreated.CheckedChanged += new System.EventHandler(this.chkCreated_CheckedChanged);
            // 
            // gpxFlags
            // 
            this.gpxFlags.Controls.Add(this.chkReadOnly);
            this.gpxFlags.Controls.Add(this.chkUseFlags);
            this.gpxFlags.Controls.Add(this.chkArchive);
            this.gpxFlags.Controls.Add(this.chkSystem);
            this.gpxFlags.Controls.Add(this.chkHidden);
            this.gpxFlags.Location = new System.Drawing.Point(12, 12);
            this.gpxFlags.Name = "gpxFlags";
            this.gpxFlags.Size = new System.Drawing.Size(122, 255);
            this.gpxFlags.TabIndex = 0;
            this.gpxFlags.TabStop = false;
            this.gpxFlags.Text = "Flags";
            // 
            // chkUseFlags
            // 
            this.chkUseFlags.AutoSize = true;
            this.chkUseFlags.Location = new System.Drawing.Point(16, 19);
            this.chkUseFlags.Name = "chkUseFlags";
            this.chkUseFlags.Size = new System.Drawing.Size(91, 17);
            this.chkUseFlags.TabIndex = 0;
            this.chkUseFlags.Text = "Change flags:";
            this.chkUseFlags.UseVisualStyleBackColor = true;
            this.chkUseFlags.CheckedChanged += new System.EventHandler(this.chkUseFlags_CheckedChanged);
            // 
            // gpxDate
            // 
            this.gpxDate.Controls.Add(this.chkAccessed);
            this.gpxDate.Controls.Add(this.chkModified);
            this.gpxDate.Controls.Add(this.dtpAccessed);
            this.gpxDate.Controls.Add(this.chkCreated);
            this.gpxDate.Controls.Add(this.dtpModified);
            this.gpxDate.Controls.Add(this.dtpAccessedTime);
            this.gpxDate.Controls.Add(this.dtpModifiedTime);
            this.gpxDate.Controls.Add(this.dtpCreatedTime);
            this.gpxDate.Controls.Add(this.dtpCreated);
            this.gpxDate.Location = new System.Drawing.Point(140, 12);
            this.gpxDate.Name = "gpxDate";
            this.gpxDate.Size = new System.Drawing.Size(267, 255);
            this.gpxDate.TabIndex = 1;
            this.gpxDate.TabStop = false;
            this.gpxDate.Text = "Dates";
            // 
            // chkAccessed
            // 
            this.chkAccessed.AutoSize = true;
            this.chkAccessed.Location = new System.Drawing.Point(16, 174);
            this.chkAccessed.Name = "chkAccessed";
            this.chkAccessed.Size = new System.Drawing.Size(158, 17);
            this.chkAccessed.TabIndex = 6;
            this.chkAccessed.Text = "Change last accessed date:";
            this.chkAccessed.UseVisualStyleBackColor = true;
            this.chkAccessed.CheckedChanged += new System.EventHandler(this.chkAccessed_CheckedChanged);
            // 
            // chkModified
            // 
            this.chkModified.AutoSize = true;
            this.chkModified.Location = new System.Drawing.Point(16, 95);
            this.chkModified.Name = "chkModified";
            this.chkModified.Size = new System.Drawing.Size(132, 17);
            this.chkModified.TabIndex = 3;
            this.chkModified.Text = "Change modified date:";
            this.chkModified.UseVisualStyleBackColor = true;
            this.chkModified.CheckedChanged += new System.EventHandler(this.chkModified_CheckedChanged);
            // 
            // dtpAccessed
            // 
            this.dtpAccessed.Location = new System.Drawing.Point(16, 197);
            this.dtpAccessed.Name = "dtpAccessed";
            this.dtpAccessed.Size = new System.Drawing.Size(239, 20);
            this.dtpAccessed.TabIndex = 7;
            // 
            // dtpModified
            // 
            this.dtpModified.Location = new System.Drawing.Point(16, 118);
            this.dtpModified.Name = "dtpModified";
            this.dtpModified.Size = new System.Drawing.Size(239, 20);
            this.dtpModified.TabIndex = 4;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(332, 284);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(251, 284);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // dtpCreatedTime
            // 
            this.dtpCreatedTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtpCreatedTime.Location = new System.Drawing.Point(16, 65);
            this.dtpCreatedTime.Name = "dtpCreatedTime";
            this.dtpCreatedTime.ShowUpDown = true;
            this.dtpCreatedTime.Size = new System.Drawing.Size(71, 20);
            this.dtpCreatedTime.TabIndex = 2;
            // 
            // dtpModifiedTime
            // 
            this.dtpModifiedTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtpModifiedTime.Location = new System.Drawing.Point(16, 144);
            this.dtpModifiedTime.Name = "dtpModifiedTime";
            this.dtpModifiedTime.ShowUpDown = true;
            this.dtpModifiedTime.Size = new System.Drawing.Size(71, 20);
            this.dtpModifiedTime.TabIndex = 5;
            // 
            // dtpAccessedTime
            // 
            this.dtpAccessedTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtpAccessedTime.Location = new System.Drawing.Point(16, 223);
            this.dtpAccessedTime.Name = "dtpAccessedTime";
            this.dtpAccessedTime.ShowUpDown = true;
            this.dtpAccessedTime.Size = new System.Drawing.Size(71, 20);
            this.dtpAccessedTime.TabIndex = 8;
            // 
            // NewAttributesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(429, 327);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.gpxDate);
            this.Controls.Add(this.gpxFlags);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewAttributesForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Change attributes";
            this.gpxFlags.ResumeLayout(false);
            this.gpxFlags.PerformLayout();
            this.gpxDate.ResumeLayout(false);
            this.gpxDate.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        public NewAttributesForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// LoadSettings sets Checked before the form is shown, but CheckedChanged fires only when
        /// the value actually changes, so a box left at its default never runs its handler; these
        /// calls bring every dependent control's Enabled state into line with its box once, at
        /// display.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            EnableFlags();
            EnableChangeCreated();
            EnableChangeModified();
            EnableChangeAccessed();
        }

        /// <summary>
        /// Setting DialogResult on a modal form closes it and makes ShowDialog return OK; Cancel
        /// needs no handler because its button carries DialogResult.Cancel and is the form's
        /// CancelButton.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        private void EnableFlags()
        {
            bool enabled = chkUseFlags.Checked;
            chkReadOnly.Enabled = enabled;
            chkSystem.Enabled = enabled;
            chkArchive.Enabled = enabled;
            chkHidden.Enabled = enabled;
        }

        private void EnableChangeCreated()
        {
            dtpCreated.Enabled = chkCreated.Checked;
            dtpCreatedTime.Enabled = chkCreated.Checked;
        }

        private void EnableChangeModified()
        {
            dtpModified.Enabled = chkModified.Checked;
            dtpModifiedTime.Enabled = chkModified.Checked;
        }

        private void EnableChangeAccessed()
        {
            dtpAccessed.Enabled = chkAccessed.Checked;
            dtpAccessedTime.Enabled = chkAccessed.Checked;
        }

        private void chkUseFlags_CheckedChanged(object sender, EventArgs e)
        {
            EnableFlags();
        }

        private void chkCreated_CheckedChanged(object sender, EventArgs e)
        {
            EnableChangeCreated();
        }

        private void chkModified_CheckedChanged(object sender, EventArgs e)
        {
            EnableChangeModified();
        }

        private void chkAccessed_CheckedChanged(object sender, EventArgs e)
        {
            EnableChangeAccessed();
        }

        /// <summary>
        /// Copies the dialog back into the settings. The four flag bits and all three timestamps
        /// are written whatever their "change" boxes say; those boxes are stored only in the
        /// separate Change properties.
        /// </summary>
        internal void ApplySettings(PathOperationInfo pathOperationInfo)
        {
            pathOperationInfo.ChangeNewFlags = chkUseFlags.Checked;
            ApplyFlag(pathOperationInfo, chkReadOnly.Checked, FileMatchFlags.ReadOnly);
            ApplyFlag(pathOperationInfo, chkSystem.Checked, FileMatchFlags.System);
            ApplyFlag(pathOperationInfo, chkArchive.Checked, FileMatchFlags.Archive);
            ApplyFlag(pathOperationInfo, chkHidden.Checked, FileMatchFlags.Hidden);
            pathOperationInfo.ChangeCreatedDate = chkCreated.Checked;
            pathOperationInfo.NewCreatedDate = GetDate(dtpCreated, dtpCreatedTime);
            pathOperationInfo.ChangeModifiedDate = chkModified.Checked;
            pathOperationInfo.NewModifiedDate = GetDate(dtpModified, dtpModifiedTime);
            pathOperationInfo.ChangeAccessedDate = chkAccessed.Checked;
            pathOperationInfo.NewAccessedDate = GetDate(dtpAccessed, dtpAccessedTime);
        }

        /// <summary>
        /// Joins the calendar day of datePicker with the clock time of timePicker; a date picker on
        /// the 3rd of a month and a time picker at 14:05:09 give the 3rd at 14:05:09, and the time
        /// picker's own date is discarded.
        /// </summary>
        private DateTime GetDate(DateTimePicker datePicker, DateTimePicker timePicker)
        {
            DateTime date = datePicker.Value;
            DateTime time = timePicker.Value;
            return new DateTime(date.Year, date.Month, date.Day, time.Hour, time.Minute, time.Second, time.Millisecond);
        }

        /// <summary>
        /// Sets or clears only the given bit and leaves every other bit of NewFlags as it was; with
        /// NewFlags holding ReadOnly and Hidden, a false set for Hidden leaves just ReadOnly.
        /// </summary>
        private void ApplyFlag(PathOperationInfo settings, bool set, FileMatchFlags fileMatchFlags)
        {
            if (set)
            {
                settings.NewFlags |= fileMatchFlags;
            }
            else
            {
                settings.NewFlags &= ~fileMatchFlags;
            }
        }

        /// <summary>
        /// Each flag box ends up checked exactly when its bit is present in NewFlags, whether or
        /// not ChangeNewFlags is set.
        /// </summary>
        internal void LoadSettings(PathOperationInfo pathOperationInfo)
        {
            this.chkUseFlags.Checked = pathOperationInfo.ChangeNewFlags;
            chkReadOnly.Checked = ( pathOperationInfo.NewFlags & FileMatchFlags.ReadOnly ) == FileMatchFlags.ReadOnly;
            chkSystem.Checked = (pathOperationInfo.NewFlags & FileMatchFlags.System) == FileMatchFlags.System;
            chkArchive.Checked = (pathOperationInfo.NewFlags & FileMatchFlags.Archive) == FileMatchFlags.Archive;
            chkHidden.Checked = (pathOperationInfo.NewFlags & FileMatchFlags.Hidden) == FileMatchFlags.Hidden;
            LoadNewDateControl(chkCreated, dtpCreated, dtpCreatedTime, pathOperationInfo.ChangeCreatedDate, pathOperationInfo.NewCreatedDate);
            LoadNewDateControl(chkModified, dtpModified, dtpModifiedTime, pathOperationInfo.ChangeModifiedDate, pathOperationInfo.NewModifiedDate);
            LoadNewDateControl(chkAccessed, dtpAccessed, dtpAccessedTime, pathOperationInfo.ChangeAccessedDate, pathOperationInfo.NewAccessedDate);
        }

        /// <summary>
        /// Assigning a DateTimePicker a Value outside its MinDate and MaxDate throws, so an
        /// out-of-range time such as a default DateTime leaves both pickers at their current value
        /// while the checkbox is still set. The test is strict, so a value equal to either bound is
        /// skipped too.
        /// </summary>
        private void LoadNewDateControl(CheckBox checkBox, DateTimePicker datePicker, DateTimePicker timePicker, bool change, DateTime newDateTime)
        {
            checkBox.Checked = change;
            if (newDateTime > datePicker.MinDate && newDateTime < datePicker.MaxDate)
            {
                datePicker.Value = newDateTime;
                timePicker.Value = newDateTime;
            }
        }
    }
}
