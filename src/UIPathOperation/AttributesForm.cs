/*
 * A modal dialog for editing file-matching filters: four attribute flags, an optional
 * modified-after and modified-before timestamp, and optional lower and upper size bounds. A caller
 * fills the controls from a PathOperationInfo with LoadSettings, shows the form, and after
 * DialogResult.OK copies the controls back with ApplySettings. Each filter has a checkbox whose
 * CheckedChanged handler enables or disables its inputs, and OnShown runs the same enable routines
 * once so the first display matches the loaded values. Each timestamp is split across a date
 * picker and a time picker, and GetDate joins them both for validation and for saving.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using WellaFen.RennoVik.Utilities;

namespace WellaFen.RennoVik.UIPathOperation
{
    /// <summary>
    /// Path operation attributes form
    /// </summary>
    public class AttributesForm : Form
    {
        #region Designer fields

        /// <summary>
        /// InitializeComponent never assigns this, so it stays null and the null check in Dispose
        /// is what lets disposal go ahead.
        /// </summary>
        private IContainer components;
        private CheckBox chkReadOnly;
        private CheckBox chkArchive;
        private CheckBox chkSystem;
        private CheckBox chkHidden;
        /// <summary>
        /// Supplies only the calendar date of the 'changed after' bound; the time of day comes from
        /// dtpChangedAfterTime.
        /// </summary>
        private DateTimePicker dtpChangedAfter;
        private CheckBox chkChangedAfter;
        private GroupBox gpxFlags;
        private GroupBox gpxDate;
        private CheckBox chkChangedBefore;
        private DateTimePicker dtpChangedBefore;
        private GroupBox gbxSize;
        private CheckBox chkSmallerThan;
        private CheckBox chkBiggerThan;
        private Label lblBiggerThan;
        private Label lblSmallerThan;
        private Button btnCancel;
        private Button btnOk;
        /// <summary>
        /// The label beside it reads kb, but ApplySettings copies the number into SizeBigger
        /// unchanged, with no unit scaling in this form.
        /// </summary>
        private NumericUpDown nudBiggerThan;
        private NumericUpDown nudSmallerThan;
        private CheckBox chkUseFlags;
        /// <summary>
        /// A time-format spin picker; GetDate ignores its date part and takes only hours through
        /// milliseconds.
        /// </summary>
        private DateTimePicker dtpChangedAfterTime;
        private DateTimePicker dtpChangedBeforeTime;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="AttributesForm"/> class.
        /// </summary>
        public AttributesForm()
        {
            // This must run first because it creates the NumericUpDown controls changed below,
            // which it leaves at the default Maximum of 100.
            this.InitializeComponent();

            // Raise NumericUpDown maximum value
            this.nudBiggerThan.Maximum = new decimal(int.MaxValue);
            // LoadSettings writes SizeBigger and SizeSmaller straight into these controls, and
            // NumericUpDown rejects values outside Minimum..Maximum, so this bound, with the
            // default Minimum of 0, also limits what can be loaded.
            this.nudSmallerThan.Maximum = new decimal(int.MaxValue);
        }

        #region Public methods

        /// <summary>
        /// Apply settings from form into a <see cref="PathOperationInfo"/> object
        /// </summary>
        /// <param name="pathOperationInfo">object where the settings will be applied</param>
        internal void ApplySettings(PathOperationInfo pathOperationInfo)
        {
            // FilterFlags records only whether flags apply; the four bits below are written either
            // way, so boxes that are disabled but still ticked keep their bits.
            pathOperationInfo.FilterFlags = this.chkUseFlags.Checked;
            // ApplyFlag sets or clears one bit at a time, leaving other bits already in Flags
            // untouched.
            this.ApplyFlag(pathOperationInfo, this.chkReadOnly.Checked, FileMatchFlags.ReadOnly);
            this.ApplyFlag(pathOperationInfo, this.chkSystem.Checked, FileMatchFlags.System);
            this.ApplyFlag(pathOperationInfo, this.chkArchive.Checked, FileMatchFlags.Archive);
            this.ApplyFlag(pathOperationInfo, this.chkHidden.Checked, FileMatchFlags.Hidden);

            pathOperationInfo.FilterChangedAfterDate = this.chkChangedAfter.Checked;
            // The timestamp is stored whether or not its checkbox is ticked;
            // FilterChangedAfterDate is what says whether it applies.
            pathOperationInfo.ChangedAfterDate = this.GetDate(this.dtpChangedAfter, this.dtpChangedAfterTime);

            pathOperationInfo.FilterChangedBeforeDate = this.chkChangedBefore.Checked;
            pathOperationInfo.ChangedBeforeDate = this.GetDate(this.dtpChangedBefore, this.dtpChangedBeforeTime);


            pathOperationInfo.FilterSizeBigger = this.chkBiggerThan.Checked;
            // For example, entering 2048 stores SizeBigger = 2048.
            pathOperationInfo.SizeBigger = Convert.ToInt64(this.nudBiggerThan.Value);

            pathOperationInfo.FilterSizeSmaller = this.chkSmallerThan.Checked;
            pathOperationInfo.SizeSmaller = Convert.ToInt64(this.nudSmallerThan.Value);
        }

        /// <summary>
        /// Load settings from a <see cref="PathOperationInfo"/> object into forms values
        /// </summary>
        /// <param name="pathOperationInfo">object where the settings are taked from</param>
        internal void LoadSettings(PathOperationInfo pathOperationInfo)
        {
            this.chkUseFlags.Checked = pathOperationInfo.FilterFlags;
            // Each checkbox mirrors one bit; for example, Flags = ReadOnly | Hidden ticks ReadOnly
            // and Hidden and clears System and Archive.
            this.chkReadOnly.Checked = (pathOperationInfo.Flags & FileMatchFlags.ReadOnly) == FileMatchFlags.ReadOnly;
            this.chkSystem.Checked = (pathOperationInfo.Flags & FileMatchFlags.System) == FileMatchFlags.System;
            this.chkArchive.Checked = (pathOperationInfo.Flags & FileMatchFlags.Archive) == FileMatchFlags.Archive;
            this.chkHidden.Checked = (pathOperationInfo.Flags & FileMatchFlags.Hidden) == FileMatchFlags.Hidden;

            this.chkChangedAfter.Checked = pathOperationInfo.FilterChangedAfterDate;
            // Only a date strictly inside the picker's MinDate..MaxDate range is assigned, because
            // DateTimePicker throws for values outside it; a default DateTime falls below MinDate,
            // so the picker keeps its current value.
            if (pathOperationInfo.ChangedAfterDate > this.dtpChangedAfter.MinDate && pathOperationInfo.ChangedAfterDate < this.dtpChangedAfter.MaxDate)
            {
                this.dtpChangedAfter.Value = pathOperationInfo.ChangedAfterDate;
                // The full timestamp also goes into the time picker, which shows only its time
                // part.
                this.dtpChangedAfterTime.Value = pathOperationInfo.ChangedAfterDate;
            }

            this.chkChangedBefore.Checked = pathOperationInfo.FilterChangedBeforeDate;
            if (pathOperationInfo.ChangedBeforeDate > this.dtpChangedBefore.MinDate && pathOperationInfo.ChangedBeforeDate < this.dtpChangedBefore.MaxDate)
            {
                this.dtpChangedBefore.Value = pathOperationInfo.ChangedBeforeDate;
                this.dtpChangedBeforeTime.Value = pathOperationInfo.ChangedBeforeDate;
            }

            this.chkBiggerThan.Checked = pathOperationInfo.FilterSizeBigger;
            // Must lie within 0..int.MaxValue, the range set in the constructor, or the assignment
            // throws.
            this.nudBiggerThan.Value = pathOperationInfo.SizeBigger;

            this.chkSmallerThan.Checked = pathOperationInfo.FilterSizeSmaller;
            this.nudSmallerThan.Value = pathOperationInfo.SizeSmaller;
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Override for shown
        /// </summary>
        /// <param name="e">event arguments</param>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // Checked assignments in LoadSettings raise CheckedChanged only when the value
            // actually changes, so a checkbox left unticked would leave its inputs enabled;
            // calling every enable routine here fixes that for all five filters.
            this.EnableFlags();
            this.EnableChangedAfter();
            this.EnableChangedBefore();
            this.EnableSizeBiggerThan();
            this.EnableSizeSmallerThan();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposal of the designer container happens only on an explicit Dispose, not from the
            // finalizer path.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Events

        /// <summary>
        /// Handle Ok button click by validating values and closing if validation is correct
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event arguments</param>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // Each range is checked only when both of its boxes are ticked, and only a strictly
            // greater lower bound fails: an 'after' of 12:00 and a 'before' of 09:00 on the same
            // day is rejected, while equal timestamps pass; likewise bigger 500 with smaller 200
            // is rejected. On failure DialogResult stays unset, so the dialog stays open; setting
            // it to OK closes the modal form.
            if (this.chkChangedBefore.Checked && this.chkChangedAfter.Checked && this.GetDate(this.dtpChangedAfter, this.dtpChangedAfterTime) > this.GetDate(this.dtpChangedBefore, this.dtpChangedBeforeTime))
                UIMessages.ShowError(this, "Modification date range is invalid, 'before' date cannot be lower than 'after' date.");
            else if (this.chkSmallerThan.Checked && this.chkBiggerThan.Checked && this.nudBiggerThan.Value > this.nudSmallerThan.Value)
                UIMessages.ShowError(this, "Size range is invalid, 'bigger' value cannot be bigger than 'smaller' value.");
            else
                this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Handle Use flags checkbox click
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event arguments</param>
        private void chkUseFlags_CheckedChanged(object sender, EventArgs e)
        {
            // Also runs when LoadSettings changes the checkbox in code, not only when the user
            // clicks it.
            this.EnableFlags();
        }

        /// <summary>
        /// Handle Changed after checkbox click
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event arguments</param>
        private void chkChangedAfter_CheckedChanged(object sender, EventArgs e)
        {
            this.EnableChangedAfter();
        }

        /// <summary>
        /// Handle Changed before checkbox click
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event arguments</param>
        private void chkChangedBefore_CheckedChanged(object sender, EventArgs e)
        {
            this.EnableChangedBefore();
        }
        
        /// <summary>
        /// Handle Bigger than checkbox click
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event arguments</param>
        private void chkBiggerThan_CheckedChanged(object sender, EventArgs e)
        {
            this.EnableSizeBiggerThan();
        }

        /// <summary>
        /// Handle Smaller than checkbox click
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event arguments</param>
        private void chkSmallerThan_CheckedChanged(object sender, EventArgs e)
        {
            this.EnableSizeSmallerThan();
        }
        
        #endregion

        #region Private methods

        /// <summary>
        /// Enable or disable flags
        /// </summary>
        private void EnableFlags()
        {
            // Disabling the four boxes keeps their Checked state, and ApplySettings still writes
            // it into Flags.
            bool enabled = this.chkUseFlags.Checked;
            this.chkReadOnly.Enabled = enabled;
            this.chkSystem.Enabled = enabled;
            this.chkArchive.Enabled = enabled;
            this.chkHidden.Enabled = enabled;
        }

        /// <summary>
        /// Enable or disable changed after
        /// </summary>
        private void EnableChangedAfter()
        {
            // The date and time pickers are switched together so the whole timestamp follows its
            // checkbox.
            this.dtpChangedAfter.Enabled = this.chkChangedAfter.Checked;
            this.dtpChangedAfterTime.Enabled = this.chkChangedAfter.Checked;
        }

        /// <summary>
        /// Enable or disable changed before
        /// </summary>
        private void EnableChangedBefore()
        {
            this.dtpChangedBefore.Enabled = this.chkChangedBefore.Checked;
            this.dtpChangedBeforeTime.Enabled = this.chkChangedBefore.Checked;
        }

        /// <summary>
        /// Enable or disable size bigger than
        /// </summary>
        private void EnableSizeBiggerThan()
        {
            // The value stays in the control while disabled and is still saved by ApplySettings.
            this.nudBiggerThan.Enabled = this.chkBiggerThan.Checked;
        }

        /// <summary>
        /// Enable or disable size smaller than
        /// </summary>
        private void EnableSizeSmallerThan()
        {
            this.nudSmallerThan.Enabled = this.chkSmallerThan.Checked;
        }

        /// <summary>
        /// Get date from date and time pickers
        /// </summary>
        /// <param name="datePicker">date time picker with date values</param>
        /// <param name="timePicker">date time picker with time values</param>
        /// <returns>result date based on input parameters date and time</returns>
        private DateTime GetDate(DateTimePicker datePicker, DateTimePicker timePicker)
        {
            // Year, month and day come from datePart only, and the time down to milliseconds from
            // timePart only; a date picker showing day D at 08:15 and a time picker showing
            // 17:45:30 on any day give day D at 17:45:30, with DateTimeKind.Unspecified.
            DateTime datePart = datePicker.Value;
            DateTime timePart = timePicker.Value;
            return new DateTime(datePart.Year, datePart.Month, datePart.Day, timePart.Hour, timePart.Minute, timePart.Second, timePart.Millisecond);
        }

        /// <summary>
        /// Apply flag into <see cref="PathOperationInfo"/> object, replacing acctual stored value if existing
        /// </summary>
        /// <param name="pathOperationInfo">object where the bit flag will be set</param>
        /// <param name="set">new check value</param>
        /// <param name="fileMatchFlags">flag to be set</param>
        private void ApplyFlag(PathOperationInfo pathOperationInfo, bool set, FileMatchFlags fileMatchFlags)
        {
            if (set)
            {
                // OR adds the bit without touching the others.
                pathOperationInfo.Flags |= fileMatchFlags;
            }
            else
            {
                // AND with the complement clears just this bit; for example, Flags = ReadOnly |
                // Hidden with Hidden cleared leaves ReadOnly.
                pathOperationInfo.Flags &= ~fileMatchFlags;
            }
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            this.chkReadOnly = new CheckBox();
            this.chkArchive = new CheckBox();
            this.chkSystem = new CheckBox();
            this.chkHidden = new CheckBox();
            this.dtpChangedAfter = new DateTimePicker();
            this.chkChangedAfter = new CheckBox();
            this.gpxFlags = new GroupBox();
            this.chkUseFlags = new CheckBox();
            this.gpxDate = new GroupBox();
            this.dtpChangedBeforeTime = new DateTimePicker();
            this.dtpChangedAfterTime = new DateTimePicker();
            this.chkChangedBefore = new CheckBox();
            this.dtpChangedBefore = new DateTimePicker();
            this.gbxSize = new GroupBox();
            this.nudSmallerThan = new NumericUpDown();
            this.nudBiggerThan = new NumericUpDown();
            this.lblSmallerThan = new Label();
            this.lblBiggerThan = new Label();
            this.chkSmallerThan = new CheckBox();
            this.chkBiggerThan = new CheckBox();
            this.btnCancel = new Button();
            this.btnOk = new Button();
            this.gpxFlags.SuspendLayout();
            this.gpxDate.SuspendLayout();
            this.gbxSize.SuspendLayout();
            ((ISupportInitialize)this.nudSmallerThan).BeginInit();
            ((ISupportInitialize)this.nudBiggerThan).BeginInit();
            this.SuspendLayout();
            // 
            // chkReadOnly
            // 
            this.chkReadOnly.AutoSize = true;
            this.chkReadOnly.Location = new Point(23, 41);
            this.chkReadOnly.Name = "chkReadOnly";
            this.chkReadOnly.Size = new Size(93, 17);
            this.chkReadOnly.TabIndex = 0;
            this.chkReadOnly.Text = "(R) Read-Only";
            this.chkReadOnly.UseVisualStyleBackColor = true;
            // 
            // chkArchive
            // 
            this.chkArchive.AutoSize = true;
            this.chkArchive.Location = new Point(23, 64);
            this.chkArchive.Name = "chkArchive";
            this.chkArchive.Size = new Size(78, 17);
            this.chkArchive.TabIndex = 0;
            this.chkArchive.Text = "(A) Archive";
            this.chkArchive.UseVisualStyleBackColor = true;
            // 
            // chkSystem
            // 
            this.chkSystem.AutoSize = true;
            this.chkSystem.Location = new Point(23, 87);
            this.chkSystem.Name = "chkSystem";
            this.chkSystem.Size = new Size(76, 17);
            this.chkSystem.TabIndex = 0;
            this.chkSystem.Text = "(S) System";
            this.chkSystem.UseVisualStyleBackColor = true;
            // 
            // chkHidden
            // 
            this.chkHidden.AutoSize = true;
            this.chkHidden.Location = new Point(23, 110);
            this.chkHidden.Name = "chkHidden";
            this.chkHidden.Size = new Size(77, 17);
            this.chkHidden.TabIndex = 0;
            this.chkHidden.Text = "(H) Hidden";
            this.chkHidden.UseVisualStyleBackColor = true;
            // 
            // dtpChangedAfter
            // 
            this.dtpChangedAfter.Location = new Point(16, 42);
            this.dtpChangedAfter.Name = "dtpChangedAfter";
            this.dtpChangedAfter.Size = new Size(239, 20);
            this.dtpChangedAfter.TabIndex = 1;
            // 
            // chkChangedAfter
            // 
            this.chkChangedAfter.AutoSize = true;
            this.chkChangedAfter.Location = new Point(16, 19);
            this.chkChangedAfter.Name = "chkChangedAfter";
            this.chkChangedAfter.Size = new Size(96, 17);
            this.chkChangedAfter.TabIndex = 2;
            this.chkChangedAfter.Text = "Changed after:";
            this.chkChangedAfter.UseVisualStyleBackColor = true;
            this.chkChangedAfter.CheckedChanged += new EventHandler(this.chkChangedAfter_CheckedChanged);
            // 
            // gpxFlags
            // 
            this.gpxFlags.Controls.Add(this.chkUseFlags);
            this.gpxFlags.Controls.Add(this.chkReadOnly);
            this.gpxFlags.Controls.Add(this.chkArchive);
            this.gpxFlags.Controls.Add(this.chkSystem);
            this.gpxFlags.Controls.Add(this.chkHidden);
            this.gpxFlags.Location = new Point(12, 12);
            this.gpxFlags.Name = "gpxFlags";
            this.gpxFlags.Size = new Size(121, 177);
            this.gpxFlags.TabIndex = 3;
            this.gpxFlags.TabStop = false;
            this.gpxFlags.Text = "Flags";
            // 
            // chkUseFlags
            // 
            this.chkUseFlags.AutoSize = true;
            this.chkUseFlags.Location = new Point(16, 19);
            this.chkUseFlags.Name = "chkUseFlags";
            this.chkUseFlags.Size = new Size(51, 17);
            this.chkUseFlags.TabIndex = 1;
            this.chkUseFlags.Text = "Flags";
            this.chkUseFlags.UseVisualStyleBackColor = true;
            this.chkUseFlags.CheckedChanged += new EventHandler(this.chkUseFlags_CheckedChanged);
            // 
            // gpxDate
            // 
            this.gpxDate.Controls.Add(this.dtpChangedBeforeTime);
            this.gpxDate.Controls.Add(this.dtpChangedAfterTime);
            this.gpxDate.Controls.Add(this.chkChangedBefore);
            this.gpxDate.Controls.Add(this.chkChangedAfter);
            this.gpxDate.Controls.Add(this.dtpChangedBefore);
            this.gpxDate.Controls.Add(this.dtpChangedAfter);
            this.gpxDate.Location = new Point(139, 12);
            this.gpxDate.Name = "gpxDate";
            this.gpxDate.Size = new Size(271, 177);
            this.gpxDate.TabIndex = 4;
            this.gpxDate.TabStop = false;
            this.gpxDate.Text = "Modification date";
            // 
            // dtpChangedBeforeTime
            // 
            this.dtpChangedBeforeTime.Format = DateTimePickerFormat.Time;
            this.dtpChangedBeforeTime.Location = new Point(16, 146);
            this.dtpChangedBeforeTime.Name = "dtpChangedBeforeTime";
            this.dtpChangedBeforeTime.ShowUpDown = true;
            this.dtpChangedBeforeTime.Size = new Size(82, 20);
            this.dtpChangedBeforeTime.TabIndex = 3;
            // 
            // dtpChangedAfterTime
            // 
            this.dtpChangedAfterTime.Format = DateTimePickerFormat.Time;
            this.dtpChangedAfterTime.Location = new Point(16, 68);
            this.dtpChangedAfterTime.Name = "dtpChangedAfterTime";
            this.dtpChangedAfterTime.ShowUpDown = true;
            this.dtpChangedAfterTime.Size = new Size(82, 20);
            this.dtpChangedAfterTime.TabIndex = 3;
            // 
            // chkChangedBefore
            // 
            this.chkChangedBefore.AutoSize = true;
            this.chkChangedBefore.Location = new Point(16, 97);
            this.chkChangedBefore.Name = "chkChangedBefore";
            this.chkChangedBefore.Size = new Size(105, 17);
            this.chkChangedBefore.TabIndex = 2;
            this.chkChangedBefore.Text = "Changed before:";
            this.chkChangedBefore.UseVisualStyleBackColor = true;
            this.chkChangedBefore.CheckedChanged += new EventHandler(this.chkChangedBefore_CheckedChanged);
            // 
            // dtpChangedBefore
            // 
            this.dtpChangedBefore.Location = new Point(16, 120);
            this.dtpChangedBefore.Name = "dtpChangedBefore";
            this.dtpChangedBefore.Size = new Size(239, 20);
            this.dtpChangedBefore.TabIndex = 1;
            // 
            // gbxSize
            // 
            this.gbxSize.Controls.Add(this.nudSmallerThan);
            this.gbxSize.Controls.Add(this.nudBiggerThan);
            this.gbxSize.Controls.Add(this.lblSmallerThan);
            this.gbxSize.Controls.Add(this.lblBiggerThan);
            this.gbxSize.Controls.Add(this.chkSmallerThan);
            this.gbxSize.Controls.Add(this.chkBiggerThan);
            this.gbxSize.Location = new Point(416, 12);
            this.gbxSize.Name = "gbxSize";
            this.gbxSize.Size = new Size(143, 177);
            this.gbxSize.TabIndex = 4;
            this.gbxSize.TabStop = false;
            this.gbxSize.Text = "File size";
            // 
            // nudSmallerThan
            // 
            this.nudSmallerThan.Location = new Point(16, 91);
            this.nudSmallerThan.Name = "nudSmallerThan";
            this.nudSmallerThan.Size = new Size(107, 20);
            this.nudSmallerThan.TabIndex = 7;
            // 
            // nudBiggerThan
            // 
            this.nudBiggerThan.Location = new Point(16, 38);
            this.nudBiggerThan.Name = "nudBiggerThan";
            this.nudBiggerThan.Size = new Size(107, 20);
            this.nudBiggerThan.TabIndex = 7;
            // 
            // lblSmallerThan
            // 
            this.lblSmallerThan.AutoSize = true;
            this.lblSmallerThan.Location = new Point(124, 93);
            this.lblSmallerThan.Name = "lblSmallerThan";
            this.lblSmallerThan.Size = new Size(19, 13);
            this.lblSmallerThan.TabIndex = 6;
            this.lblSmallerThan.Text = "kb";
            // 
            // lblBiggerThan
            // 
            this.lblBiggerThan.AutoSize = true;
            this.lblBiggerThan.Location = new Point(124, 40);
            this.lblBiggerThan.Name = "lblBiggerThan";
            this.lblBiggerThan.Size = new Size(19, 13);
            this.lblBiggerThan.TabIndex = 6;
            this.lblBiggerThan.Text = "kb";
            // 
            // chkSmallerThan
            // 
            this.chkSmallerThan.AutoSize = true;
            this.chkSmallerThan.Location = new Point(16, 68);
            this.chkSmallerThan.Name = "chkSmallerThan";
            this.chkSmallerThan.Size = new Size(87, 17);
            this.chkSmallerThan.TabIndex = 2;
            this.chkSmallerThan.Text = "Smaller than:";
            this.chkSmallerThan.UseVisualStyleBackColor = true;
            this.chkSmallerThan.CheckedChanged += new EventHandler(this.chkSmallerThan_CheckedChanged);
            // 
            // chkBiggerThan
            // 
            this.chkBiggerThan.AutoSize = true;
            this.chkBiggerThan.Location = new Point(16, 19);
            this.chkBiggerThan.Name = "chkBiggerThan";
            this.chkBiggerThan.Size = new Size(83, 17);
            this.chkBiggerThan.TabIndex = 2;
            this.chkBiggerThan.Text = "Bigger than:";
            this.chkBiggerThan.UseVisualStyleBackColor = true;
            this.chkBiggerThan.CheckedChanged += new EventHandler(this.chkBiggerThan_CheckedChanged);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(484, 204);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Location = new Point(403, 204);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.TabIndex = 5;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // AttributesForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(570, 239);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.gbxSize);
            this.Controls.Add(this.gpxDate);
            this.Controls.Add(this.gpxFlags);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AttributesForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Filter attributes";
            this.gpxFlags.ResumeLayout(false);
            this.gpxFlags.PerformLayout();
            this.gpxDate.ResumeLayout(false);
            this.gpxDate.PerformLayout();
            this.gbxSize.ResumeLayout(false);
            this.gbxSize.PerformLayout();
            ((ISupportInitialize)this.nudSmallerThan).EndInit();
            ((ISupportInitialize)this.nudBiggerThan).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
