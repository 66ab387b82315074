namespace WellaFen.RennoVik.UIBatchRename
{
    partial class SimpleRenameControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.chkChangeIncludeExtensions = new System.Windows.Forms.CheckBox();
            this.rbChangeCaseTitle = new System.Windows.Forms.RadioButton();
            this.rbChangeCaseLower = new System.Windows.Forms.RadioButton();
            this.rbChangeCaseUpper = new System.Windows.Forms.RadioButton();
            this.chkTrimLeadAndTrail = new System.Windows.Forms.CheckBox();
            this.chkChangeCase = new System.Windows.Forms.CheckBox();
            this.chkChangeExtensions = new System.Windows.Forms.CheckBox();
            this.chkSuffixWith = new System.Windows.Forms.CheckBox();
            this.chkPrefixWith = new System.Windows.Forms.CheckBox();
            this.chkReplaceText = new System.Windows.Forms.CheckBox();
            this.chkInsertText = new System.Windows.Forms.CheckBox();
            this.chkRemoveChars = new System.Windows.Forms.CheckBox();
            this.txtChangeExtensions = new System.Windows.Forms.TextBox();
            this.txtReplaceTextNew = new System.Windows.Forms.TextBox();
            this.txtSuffixWith = new System.Windows.Forms.TextBox();
            this.txtPrefixWith = new System.Windows.Forms.TextBox();
            this.txtReplaceTextOld = new System.Windows.Forms.TextBox();
            this.txtInsertText = new System.Windows.Forms.TextBox();
            this.lblReplaceText = new System.Windows.Forms.Label();
            this.lblInsertText = new System.Windows.Forms.Label();
            this.lblRemoveChars = new System.Windows.Forms.Label();
            this.nudInsertTextPos = new System.Windows.Forms.NumericUpDown();
            this.nudRemoveCharsCount = new System.Windows.Forms.NumericUpDown();
            this.cmbInsertTextAt = new System.Windows.Forms.ComboBox();
            this.nudRemoveAtPos = new System.Windows.Forms.NumericUpDown();
            this.lblRemoveAt = new System.Windows.Forms.Label();
            this.cmbRemoveAt = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.nudInsertTextPos)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRemoveCharsCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRemoveAtPos)).BeginInit();
            this.SuspendLayout();
            // 
            // chkChangeIncludeExtensions
            // 
            this.chkChangeIncludeExtensions.AutoSize = true;
            this.chkChangeIncludeExtensions.Location = new System.Drawing.Point(153, 262);
            this.chkChangeIncludeExtensions.Name = "chkChangeIncludeExtensions";
            this.chkChangeIncludeExtensions.Size = new System.Drawing.Size(114, 17);
            this.chkChangeIncludeExtensions.TabIndex = 8;
            this.chkChangeIncludeExtensions.Text = "Include e&xtensions";
            this.chkChangeIncludeExtensions.UseVisualStyleBackColor = true;
            this.chkChangeIncludeExtensions.CheckedChanged += new System.EventHandler(this.chkChangeCase_CheckedChanged);
            // 
            // rbChangeCaseTitle
            // 
            this.rbChangeCaseTitle.AutoSize = true;
            this.rbChangeCaseTitle.Location = new System.Drawing.Point(277, 241);
            this.rbChangeCaseTitle.Name = "rbChangeCaseTitle";
            this.rbChangeCaseTitle.Size = new System.Drawing.Size(45, 17);
            this.rbChangeCaseTitle.TabIndex = 7;
            this.rbChangeCaseTitle.TabStop = true;
            this.rbChangeCaseTitle.Text = "&Title";
            this.rbChangeCaseTitle.UseVisualStyleBackColor = true;
            this.rbChangeCaseTitle.CheckedChanged += new System.EventHandler(this.chkChangeCase_CheckedChanged);
            // 
            // rbChangeCaseLower
            // 
            this.rbChangeCaseLower.AutoSize = true;
            this.rbChangeCaseLower.Location = new System.Drawing.Point(221, 241);
            this.rbChangeCaseLower.Name = "rbChangeCaseLower";
            this.rbChangeCaseLower.Size = new System.Drawing.Size(50, 17);
            this.rbChangeCaseLower.TabIndex = 7;
            this.rbChangeCaseLower.TabStop = true;
            this.rbChangeCaseLower.Text = "lo&wer";
            this.rbChangeCaseLower.UseVisualStyleBackColor = true;
            this.rbChangeCaseLower.CheckedChanged += new System.EventHandler(this.chkChangeCase_CheckedChanged);
            // 
            // rbChangeCaseUpper
            // 
            this.rbChangeCaseUpper.AutoSize = true;
            this.rbChangeCaseUpper.Location = new System.Drawing.Point(153, 240);
            this.rbChangeCaseUpper.Name = "rbChangeCaseUpper";
            this.rbChangeCaseUpper.Size = new System.Drawing.Size(62, 17);
            this.rbChangeCaseUpper.TabIndex = 7;
            this.rbChangeCaseUpper.TabStop = true;
            this.rbChangeCaseUpper.Text = "&UPPER";
            this.rbChangeCaseUpper.UseVisualStyleBackColor = true;
            this.rbChangeCaseUpper.CheckedChanged += new System.EventHandler(this.chkChangeCase_CheckedChanged);
            // 
            // chkTrimLeadAndTrail
            // 
            this.chkTrimLeadAndTrail.AutoSize = true;
            this.chkTrimLeadAndTrail.Location = new System.Drawing.Point(3, 173);
            this.chkTrimLeadAndTrail.Name = "chkTrimLeadAndTrail";
            this.chkTrimLeadAndTrail.Size = new System.Drawing.Size(214, 17);
            this.chkTrimLeadAndTrail.TabIndex = 6;
            this.chkTrimLeadAndTrail.Text = "Trim &leading && trailing spaces from name";
            this.chkTrimLeadAndTrail.UseVisualStyleBackColor = true;
            this.chkTrimLeadAndTrail.CheckedChanged += new System.EventHandler(this.chkTrimLeadAndTrail_CheckedChanged);
            // 
            // chkChangeCase
            // 
            this.chkChangeCase.AutoSize = true;
            this.chkChangeCase.Location = new System.Drawing.Point(3, 241);
            this.chkChangeCase.Name = "chkChangeCase";
            this.chkChangeCase.Size = new System.Drawing.Size(104, 17);
            this.chkChangeCase.TabIndex = 6;
            this.chkChangeCase.Text = "Change c&ase to:";
            this.chkChangeCase.UseVisualStyleBackColor = true;
            this.chkChangeCase.CheckedChanged += new System.EventHandler(this.chkChangeCase_CheckedChanged);
            // 
            // chkChangeExtensions
            // 
            this.chkChangeExtensions.AutoSize = true;
            this.chkChangeExtensions.Location = new System.Drawing.Point(3, 207);
            this.chkChangeExtensions.Name = "chkChangeExtensions";
            this.chkChangeExtensions.Size = new System.Drawing.Size(131, 17);
            this.chkChangeExtensions.TabIndex = 6;
            this.chkChangeExtensions.Text = "&Change extensions to:";
            this.chkChangeExtensions.UseVisualStyleBackColor = true;
            this.chkChangeExtensions.CheckedChanged += new System.EventHandler(this.chkChangeExtensions_CheckedChanged);
            // 
            // chkSuffixWith
            // 
            this.chkSuffixWith.AutoSize = true;
            this.chkSuffixWith.Location = new System.Drawing.Point(3, 139);
            this.chkSuffixWith.Name = "chkSuffixWith";
            this.chkSuffixWith.Size = new System.Drawing.Size(74, 17);
            this.chkSuffixWith.TabIndex = 6;
            this.chkSuffixWith.Text = "&Sufix with:";
            this.chkSuffixWith.UseVisualStyleBackColor = true;
            this.chkSuffixWith.CheckedChanged += new System.EventHandler(this.chkSuffixWith_CheckedChanged);
            // 
            // chkPrefixWith
            // 
            this.chkPrefixWith.AutoSize = true;
            this.chkPrefixWith.Location = new System.Drawing.Point(3, 105);
            this.chkPrefixWith.Name = "chkPrefixWith";
            this.chkPrefixWith.Size = new System.Drawing.Size(77, 17);
            this.chkPrefixWith.TabIndex = 6;
            this.chkPrefixWith.Text = "Pre&fix with:";
            this.chkPrefixWith.UseVisualStyleBackColor = true;
            this.chkPrefixWith.CheckedChanged += new System.EventHandler(this.chkPrefixWith_CheckedChanged);
            // 
            // chkReplaceText
            // 
            this.chkReplaceText.AutoSize = true;
            this.chkReplaceText.Location = new System.Drawing.Point(3, 71);
            this.chkReplaceText.Name = "chkReplaceText";
            this.chkReplaceText.Size = new System.Drawing.Size(89, 17);
            this.chkReplaceText.TabIndex = 6;
            this.chkReplaceText.Text = "&Replace text:";
            this.chkReplaceText.UseVisualStyleBackColor = true;
            this.chkReplaceText.CheckedChanged += new System.EventHandler(this.chkReplaceText_CheckedChanged);
            // 
            // chkInsertText
            // 
            this.chkInsertText.AutoSize = true;
            this.chkInsertText.Location = new System.Drawing.Point(3, 37);
            this.chkInsertText.Name = "chkInsertText";
            this.chkInsertText.Size = new System.Drawing.Size(75, 17);
            this.chkInsertText.TabIndex = 6;
            this.chkInsertText.Text = "&Insert text:";
            this.chkInsertText.UseVisualStyleBackColor = true;
            this.chkInsertText.CheckedChanged += new System.EventHandler(this.chkInsertText_CheckedChanged);
            // 
            // chkRemoveChars
            // 
            this.chkRemoveChars.AutoSize = true;
            this.chkRemoveChars.Location = new System.Drawing.Point(3, 3);
            this.chkRemoveChars.Name = "chkRemoveChars";
            this.chkRemoveChars.Size = new System.Drawing.Size(84, 17);
            this.chkRemoveChars.TabIndex = 5;
            this.chkRemoveChars.Text = "Re&move the";
            this.chkRemoveChars.UseVisualStyleBackColor = true;
            this.chkRemoveChars.CheckedChanged += new System.EventHandler(this.chkRemoveChars_CheckedChanged);
            // 
            // txtChangeExtensions
            // 
            this.txtChangeExtensions.Location = new System.Drawing.Point(153, 205);
            this.txtChangeExtensions.Name = "txtChangeExtensions";
            this.txtChangeExtensions.Size = new System.Drawing.Size(108, 20);
            this.txtChangeExtensions.TabIndex = 4;
            this.txtChangeExtensions.Validating += new System.ComponentModel.CancelEventHandler(this.txtChangeExtensions_Validating);
            this.txtChangeExtensions.TextChanged += new System.EventHandler(this.chkChangeExtensions_CheckedChanged);
            // 
            // txtReplaceTextNew
            // 
            this.txtReplaceTextNew.Location = new System.Drawing.Point(246, 69);
            this.txtReplaceTextNew.Name = "txtReplaceTextNew";
            this.txtReplaceTextNew.Size = new System.Drawing.Size(107, 20);
            this.txtReplaceTextNew.TabIndex = 4;
            this.txtReplaceTextNew.TextChanged += new System.EventHandler(this.chkReplaceText_CheckedChanged);
            // 
            // txtSuffixWith
            // 
            this.txtSuffixWith.Location = new System.Drawing.Point(99, 137);
            this.txtSuffixWith.Name = "txtSuffixWith";
            this.txtSuffixWith.Size = new System.Drawing.Size(109, 20);
            this.txtSuffixWith.TabIndex = 4;
            this.txtSuffixWith.TextChanged += new System.EventHandler(this.chkSuffixWith_CheckedChanged);
            // 
            // txtPrefixWith
            // 
            this.txtPrefixWith.Location = new System.Drawing.Point(99, 103);
            this.txtPrefixWith.Name = "txtPrefixWith";
            this.txtPrefixWith.Size = new System.Drawing.Size(109, 20);
            this.txtPrefixWith.TabIndex = 4;
            this.txtPrefixWith.TextChanged += new System.EventHandler(this.chkPrefixWith_CheckedChanged);
            // 
            // txtReplaceTextOld
            // 
            this.txtReplaceTextOld.Location = new System.Drawing.Point(99, 69);
            this.txtReplaceTextOld.Name = "txtReplaceTextOld";
            this.txtReplaceTextOld.Size = new System.Drawing.Size(109, 20);
            this.txtReplaceTextOld.TabIndex = 4;
            this.txtReplaceTextOld.TextChanged += new System.EventHandler(this.chkReplaceText_CheckedChanged);
            // 
            // txtInsertText
            // 
            this.txtInsertText.Location = new System.Drawing.Point(99, 35);
            this.txtInsertText.Name = "txtInsertText";
            this.txtInsertText.Size = new System.Drawing.Size(78, 20);
            this.txtInsertText.TabIndex = 4;
            this.txtInsertText.TextChanged += new System.EventHandler(this.chkInsertText_CheckedChanged);
            // 
            // lblReplaceText
            // 
            this.lblReplaceText.AutoSize = true;
            this.lblReplaceText.Location = new System.Drawing.Point(214, 72);
            this.lblReplaceText.Name = "lblReplaceText";
            this.lblReplaceText.Size = new System.Drawing.Size(26, 13);
            this.lblReplaceText.TabIndex = 3;
            this.lblReplaceText.Text = "with";
            // 
            // lblInsertText
            // 
            this.lblInsertText.AutoSize = true;
            this.lblInsertText.Location = new System.Drawing.Point(253, 38);
            this.lblInsertText.Name = "lblInsertText";
            this.lblInsertText.Size = new System.Drawing.Size(46, 13);
            this.lblInsertText.TabIndex = 3;
            this.lblInsertText.Text = "character";
            // 
            // lblRemoveChars
            // 
            this.lblRemoveChars.AutoSize = true;
            this.lblRemoveChars.Location = new System.Drawing.Point(150, 5);
            this.lblRemoveChars.Name = "lblRemoveChars";
            this.lblRemoveChars.Size = new System.Drawing.Size(63, 13);
            this.lblRemoveChars.TabIndex = 3;
            this.lblRemoveChars.Text = "character(s)";
            // 
            // nudInsertTextPos
            // 
            this.nudInsertTextPos.Location = new System.Drawing.Point(305, 35);
            this.nudInsertTextPos.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.nudInsertTextPos.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudInsertTextPos.Name = "nudInsertTextPos";
            this.nudInsertTextPos.Size = new System.Drawing.Size(48, 20);
            this.nudInsertTextPos.TabIndex = 2;
            this.nudInsertTextPos.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudInsertTextPos.ValueChanged += new System.EventHandler(this.chkInsertText_CheckedChanged);
            // 
            // nudRemoveCharsCount
            // 
            this.nudRemoveCharsCount.Location = new System.Drawing.Point(99, 2);
            this.nudRemoveCharsCount.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.nudRemoveCharsCount.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudRemoveCharsCount.Name = "nudRemoveCharsCount";
            this.nudRemoveCharsCount.Size = new System.Drawing.Size(46, 20);
            this.nudRemoveCharsCount.TabIndex = 2;
            this.nudRemoveCharsCount.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudRemoveCharsCount.ValueChanged += new System.EventHandler(this.chkRemoveChars_CheckedChanged);
            // 
            // cmbInsertTextAt
            // 
            this.cmbInsertTextAt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbInsertTextAt.FormattingEnabled = true;
            this.cmbInsertTextAt.Items.AddRange(new object[] {
            "after",
            "before"});
            this.cmbInsertTextAt.Location = new System.Drawing.Point(183, 35);
            this.cmbInsertTextAt.Name = "cmbInsertTextAt";
            this.cmbInsertTextAt.Size = new System.Drawing.Size(64, 21);
            this.cmbInsertTextAt.TabIndex = 1;
            this.cmbInsertTextAt.SelectedIndexChanged += new System.EventHandler(this.chkInsertText_CheckedChanged);
            // 
            // nudRemoveAtPos
            // 
            this.nudRemoveAtPos.Location = new System.Drawing.Point(336, 2);
            this.nudRemoveAtPos.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.nudRemoveAtPos.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudRemoveAtPos.Name = "nudRemoveAtPos";
            this.nudRemoveAtPos.Size = new System.Drawing.Size(46, 20);
            this.nudRemoveAtPos.TabIndex = 2;
            this.nudRemoveAtPos.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudRemoveAtPos.ValueChanged += new System.EventHandler(this.chkRemoveChars_CheckedChanged);
            // 
            // lblRemoveAt
            // 
            this.lblRemoveAt.AutoSize = true;
            this.lblRemoveAt.Location = new System.Drawing.Point(281, 5);
            this.lblRemoveAt.Name = "lblRemoveAt";
            this.lblRemoveAt.Size = new System.Drawing.Size(52, 13);
            this.lblRemoveAt.TabIndex = 3;
            this.lblRemoveAt.Text = "character";
            // 
            // cmbRemoveAt
            // 
            this.cmbRemoveAt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRemoveAt.FormattingEnabled = true;
            this.cmbRemoveAt.Items.AddRange(new object[] {
            "after",
            "before"});
            this.cmbRemoveAt.Location = new System.Drawing.Point(214, 2);
            this.cmbRemoveAt.Name = "cmbRemoveAt";
            this.cmbRemoveAt.Size = new System.Drawing.Size(64, 21);
            this.cmbRemoveAt.TabIndex = 1;
            this.cmbRemoveAt.SelectedIndexChanged += new System.EventHandler(this.chkRemoveChars_CheckedChanged);
            // 
            // SimpleRenameControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.chkChangeIncludeExtensions);
            this.Controls.Add(this.rbChangeCaseTitle);
            this.Controls.Add(this.chkRemoveChars);
            this.Controls.Add(this.rbChangeCaseLower);
            this.Controls.Add(this.rbChangeCaseUpper);
            this.Controls.Add(this.cmbRemoveAt);
            this.Controls.Add(this.cmbInsertTextAt);
            this.Controls.Add(this.chkTrimLeadAndTrail);
            this.Controls.Add(this.nudRemoveAtPos);
            this.Controls.Add(this.nudRemoveCharsCount);
            this.Controls.Add(this.chkChangeCase);
            this.Controls.Add(this.nudInsertTextPos);
            this.Controls.Add(this.chkChangeExtensions);
            this.Controls.Add(this.lblRemoveChars);
            this.Controls.Add(this.lblRemoveAt);
            this.Controls.Add(this.chkSuffixWith);
            this.Controls.Add(this.lblInsertText);
            this.Controls.Add(this.chkPrefixWith);
            this.Controls.Add(this.lblReplaceText);
            this.Controls.Add(this.chkReplaceText);
            this.Controls.Add(this.txtInsertText);
            this.Controls.Add(this.chkInsertText);
            this.Controls.Add(this.txtReplaceTextOld);
            this.Controls.Add(this.txtPrefixWith);
            this.Controls.Add(this.txtChangeExtensions);
            this.Controls.Add(this.txtSuffixWith);
            this.Controls.Add(this.txtReplaceTextNew);
            this.Name = "SimpleRenameControl";
            this.Size = new System.Drawing.Size(388, 286);
            ((System.ComponentModel.ISupportInitialize)(this.nudInsertTextPos)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRemoveCharsCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRemoveAtPos)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblRemoveChars;
        private System.Windows.Forms.NumericUpDown nudRemoveCharsCount;
        private System.Windows.Forms.TextBox txtInsertText;
        private System.Windows.Forms.Label lblInsertText;
        private System.Windows.Forms.NumericUpDown nudInsertTextPos;
        private System.Windows.Forms.ComboBox cmbInsertTextAt;
        private System.Windows.Forms.CheckBox chkRemoveChars;
        private System.Windows.Forms.CheckBox chkInsertText;
        private System.Windows.Forms.CheckBox chkReplaceText;
        private System.Windows.Forms.TextBox txtReplaceTextNew;
        private System.Windows.Forms.TextBox txtReplaceTextOld;
        private System.Windows.Forms.Label lblReplaceText;
        private System.Windows.Forms.CheckBox chkPrefixWith;
        private System.Windows.Forms.TextBox txtPrefixWith;
        private System.Windows.Forms.CheckBox chkSuffixWith;
        private System.Windows.Forms.TextBox txtSuffixWith;
        private System.Windows.Forms.CheckBox chkTrimLeadAndTrail;
        private System.Windows.Forms.CheckBox chkChangeExtensions;
        private System.Windows.Forms.TextBox txtChangeExtensions;
        private System.Windows.Forms.CheckBox chkChangeCase;
        private System.Windows.Forms.RadioButton rbChangeCaseTitle;
        private System.Windows.Forms.RadioButton rbChangeCaseLower;
        private System.Windows.Forms.RadioButton rbChangeCaseUpper;
        private System.Windows.Forms.CheckBox chkChangeIncludeExtensions;
        private System.Windows.Forms.NumericUpDown nudRemoveAtPos;
        private System.Windows.Forms.Label lblRemoveAt;
        private System.Windows.Forms.ComboBox cmbRemoveAt;
    }
}
