/*
 * Turns the checkboxes, text boxes, number boxes and combo boxes of a rename panel into a per-file
 * rename pipeline behind IBatchRenameControl. Every control's change event goes to one Update
 * method per option, which enables or disables that option's inputs and then calls
 * UpdateAllowRename, which recomputes the allowRename flag and raises ChangedOptions. RenameFiles
 * later reads the controls directly and applies the enabled options to each file's name and
 * extension in a fixed order. CommitSettings and RestoreSettings copy the same control state to
 * and from a BatchRenameInfo.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using WellaFen.RennoVik.Utilities;
using System.Text.RegularExpressions;
using WellaFen.RennoVik.Classes;

namespace WellaFen.RennoVik.UIBatchRename
{
    [ToolboxItem(false)]
    internal partial class SimpleRenameControl : UserControl, IBatchRenameControl
    {
        /// <summary>
        /// True when at least one rename option is checked; recomputed on every option change and
        /// exposed as AllowRename.
        /// </summary>
        private bool allowRename;
        /// <summary>
        /// Backing delegate for the explicitly implemented ChangedOptions event.
        /// </summary>
        private EventHandler changedOptions;

        /// <summary>
        /// Each Update call below sets the default combo index or radio choice and the enabled
        /// state of its inputs; ChangedOptions fires too, but no handler can be attached yet.
        /// </summary>
        public SimpleRenameControl()
        {
            InitializeComponent();

            UpdateRemoveChars();
            UpdateInsertText();
            UpdateReplaceText();
            UpdatePrefixWith();
            UpdateSuffixWith();
            UpdateTrimLeadAndTrail();
            UpdateChangeExtensions();
            UpdateChangeCase();
        }

        private void UpdateRemoveChars()
        {
            // Setting SelectedIndex raises SelectedIndexChanged, which re-enters this method once;
            // on that pass the index is 0, so the recursion stops.
            if (this.cmbRemoveAt.SelectedIndex == -1)
            {
                this.cmbRemoveAt.SelectedIndex = 0;
            }

            Boolean enabled = this.chkRemoveChars.Checked;
            this.cmbRemoveAt.Enabled = enabled;
            this.nudRemoveCharsCount.Enabled = enabled;
            this.nudRemoveAtPos.Enabled = enabled;
            this.lblRemoveChars.Enabled = enabled;

            this.UpdateAllowRename();
        }

        private void UpdateInsertText()
        {
            if (this.cmbInsertTextAt.SelectedIndex == -1)
            {
                this.cmbInsertTextAt.SelectedIndex = 0;
            }

            Boolean enabled = this.chkInsertText.Checked;
            this.txtInsertText.Enabled = enabled;
            this.cmbInsertTextAt.Enabled = enabled;
            this.lblInsertText.Enabled = enabled;
            this.nudInsertTextPos.Enabled = enabled;

            this.UpdateAllowRename();
        }

        private void UpdateReplaceText()
        {
            Boolean enabled = this.chkReplaceText.Checked;
            this.txtReplaceTextOld.Enabled = enabled;
            this.txtReplaceTextNew.Enabled = enabled;
            this.lblReplaceText.Enabled = enabled;

            this.UpdateAllowRename();
        }

        private void UpdatePrefixWith()
        {
            Boolean enabled = this.chkPrefixWith.Checked;
            this.txtPrefixWith.Enabled = enabled;

            this.UpdateAllowRename();
        }

        /// <summary>
        /// An OR over every option checkbox, so a rename is allowed as soon as any option is on;
        /// the event is raised on every call, including plain text edits, so listeners can refresh.
        /// </summary>
        private void UpdateAllowRename()
        {
            this.allowRename = chkRemoveChars.Checked;
            if (!this.allowRename) this.allowRename = this.chkInsertText.Checked;
            if (!this.allowRename) this.allowRename = this.chkReplaceText.Checked;
            if (!this.allowRename) this.allowRename = this.chkPrefixWith.Checked;
            if (!this.allowRename) this.allowRename = this.chkSuffixWith.Checked;
            if (!this.allowRename) this.allowRename = this.chkSuffixWith.Checked;
            if (!this.allowRename) this.allowRename = this.chkTrimLeadAndTrail.Checked;
            if (!this.allowRename) this.allowRename = this.chkChangeExtensions.Checked;
            if (!this.allowRename) this.allowRename = this.chkChangeCase.Checked;

            if (changedOptions != null) changedOptions(this, EventArgs.Empty);
        }

        public void UpdateSuffixWith()
        {
            Boolean enabled = this.chkSuffixWith.Checked;
            this.txtSuffixWith.Enabled = enabled;

            this.UpdateAllowRename();
        }

        public void UpdateTrimLeadAndTrail()
        {
            this.UpdateAllowRename();
        }

        public void UpdateChangeExtensions()
        {
            Boolean enabled = this.chkChangeExtensions.Checked;
            this.txtChangeExtensions.Enabled = enabled;

            this.UpdateAllowRename();
        }

        /// <summary>
        /// Ensures one case radio is always selected. Checking Upper raises CheckedChanged, which
        /// re-enters this method once; the condition is then false.
        /// </summary>
        public void UpdateChangeCase()
        {
            if (!this.rbChangeCaseUpper.Checked && !this.rbChangeCaseLower.Checked && !this.rbChangeCaseTitle.Checked)
            {
                this.rbChangeCaseUpper.Checked = true;
            }

            Boolean enabled = this.chkChangeCase.Checked;
            this.rbChangeCaseUpper.Enabled = enabled;
            this.rbChangeCaseLower.Enabled = enabled;
            this.rbChangeCaseTitle.Enabled = enabled;
            this.chkChangeIncludeExtensions.Enabled = enabled;

            this.UpdateAllowRename();
        }

        #region IBatchRenameControl implementation

        /// <summary>
        /// Explicit interface members are reachable only through an IBatchRenameControl reference.
        /// </summary>
        event EventHandler IBatchRenameControl.ChangedOptions
        {
            add { this.changedOptions += value; }
            remove { this.changedOptions -= value; }
        }

        bool IBatchRenameControl.AllowRename
        {
            get { return this.allowRename; }
        }

        string IBatchRenameControl.Description
        {
            get { return "Simple Rename"; }
        }

        bool IBatchRenameControl.AllowSort
        {
            get { return false; }
        }

        /// <summary>
        /// Works on the name without its extension; the extension is handled separately and both go
        /// to Rename at the end. Steps run in a fixed order: remove, insert, replace, prefix,
        /// suffix, trim, extension, case. Each file is added to previewFileInfos, and the method
        /// always returns true.
        /// </summary>
        bool IBatchRenameControl.RenameFiles(List<FileRenameInfo> fileInfos, List<FileRenameInfo> previewFileInfos)
        {
            foreach (FileRenameInfo fileInfo in fileInfos)
            {
                String name = Path.GetFileNameWithoutExtension(fileInfo.OriginalName);
                String extension = Path.GetExtension(fileInfo.OriginalName);

                if (this.chkRemoveChars.Checked)
                {
                    // The number box is 1-based, so it is converted to a 0-based index; both boxes
                    // range from 1 to 255.
                    Int32 removeAtPos = Convert.ToInt32(this.nudRemoveAtPos.Value) - 1;
                    Int32 removeCharsCount = Convert.ToInt32(this.nudRemoveCharsCount.Value);
                    Int32 start;
                    Int32 end;
                    // Index 0 ("after") removes forward from the position and index 1 ("before")
                    // removes the characters ahead of it. For "abcdef", position 3 and count 2:
                    // after gives start 2, end 4, so "abef"; before gives start 0, end 2, so
                    // "cdef".
                    if (this.cmbRemoveAt.SelectedIndex == 0)
                    {
                        start = Math.Max(0, removeAtPos);
                        end = Math.Min(removeAtPos + removeCharsCount, name.Length);
                    }
                    else
                    {
                        start = Math.Max(0, removeAtPos - removeCharsCount);
                        end = Math.Min(removeAtPos, name.Length);
                    }
                    // When the position is past the end of the name, end is clamped below start
                    // and nothing is removed. For example, "ab" at position 5 gives start 4 and
                    // end 2.
                    if (start >= 0 && start <= end && end <= name.Length)
                    {
                        name = name.Remove(start, end - start);
                    }
                }

                if (this.chkInsertText.Checked)
                {
                    String text = this.txtInsertText.Text;
                    Int32 position = Convert.ToInt32(this.nudInsertTextPos.Value);
                    // The position is used as a 0-based index for "after" and one less for
                    // "before". For "abc" with text "X": position 2 after gives "abXc", and
                    // position 2 before gives "aXbc". A position greater than the name length
                    // skips the insert.
                    if (position <= name.Length)
                    {
                        if (this.cmbInsertTextAt.SelectedIndex == 1)
                        {
                            position--;
                        }
                        name = name.Insert(position, text);
                    }
                }

                // An empty search string is skipped. Escaping makes the old text match literally,
                // and every occurrence is replaced regardless of case.
                if (this.chkReplaceText.Checked && this.txtReplaceTextOld.Text.Length > 0)
                {
                    name = Regex.Replace(name, Regex.Escape(txtReplaceTextOld.Text), txtReplaceTextNew.Text, RegexOptions.IgnoreCase);
                }

                if (this.chkPrefixWith.Checked)
                {
                    name = name.Insert(0, this.txtPrefixWith.Text);
                }

                if (this.chkSuffixWith.Checked)
                {
                    name += this.txtSuffixWith.Text;
                }

                // Trimming runs after the prefix and suffix are added, so spaces at the outer
                // edges of those texts are removed as well.
                if (this.chkTrimLeadAndTrail.Checked)
                {
                    name = name.Trim();
                }

                // Replaced verbatim. The Validating handler normally adds the leading dot, and an
                // empty box produces an empty extension.
                if (this.chkChangeExtensions.Checked)
                {
                    extension = this.txtChangeExtensions.Text;
                }

                // Case runs last, so a replaced extension is also cased when extensions are
                // included. Title mode lowercases the extension.
                if (this.chkChangeCase.Checked)
                {
                    if (this.rbChangeCaseUpper.Checked)
                    {
                        name = name.ToUpper();
                        if (this.chkChangeIncludeExtensions.Checked) extension = extension.ToUpper();
                    }
                    else if (this.rbChangeCaseLower.Checked)
                    {
                        name = name.ToLower();
                        if (this.chkChangeIncludeExtensions.Checked) extension = extension.ToLower();
                    }
                    else if (this.rbChangeCaseTitle.Checked)
                    {
                        name = StringUtilities.CapitalizeString(name);
                        if (this.chkChangeIncludeExtensions.Checked) extension = extension.ToLower();
                    }
                }

                fileInfo.Rename(name, extension);
                // The check runs before the add, so it compares this entry only with files already
                // in the preview list.
                previewFileInfos.CheckDuplicatedNames(fileInfo);
                previewFileInfos.Add(fileInfo);
            }
            return true;
        }

        /// <summary>
        /// Stores every control value. The combo indices are cast directly to Position, and the
        /// case mode falls back to Title when neither Lower nor Upper is checked.
        /// </summary>
        public void CommitSettings(BatchRenameInfo batchRenameInfo)
        {
            batchRenameInfo.RemoveChars = this.chkRemoveChars.Checked;
            batchRenameInfo.RemoveCharsCount = this.nudRemoveCharsCount.Value;
            batchRenameInfo.RemoveAt = (Position)this.cmbRemoveAt.SelectedIndex;
            batchRenameInfo.RemoveAtPos = this.nudRemoveAtPos.Value;
            batchRenameInfo.InsertText = this.chkInsertText.Checked;
            batchRenameInfo.InsertTextVal = this.txtInsertText.Text;
            batchRenameInfo.InsertTextAt = (Position)this.cmbInsertTextAt.SelectedIndex;
            batchRenameInfo.InsertTextPos = this.nudInsertTextPos.Value;
            batchRenameInfo.ReplaceText = this.chkReplaceText.Checked;
            batchRenameInfo.ReplaceTextOld = this.txtReplaceTextOld.Text;
            batchRenameInfo.ReplaceTextNew = this.txtReplaceTextNew.Text;
            batchRenameInfo.PrefixWith = this.chkPrefixWith.Checked;
            batchRenameInfo.PrefixWithVal = this.txtPrefixWith.Text;
            batchRenameInfo.SuffixWith = this.chkSuffixWith.Checked;
            batchRenameInfo.SuffixWithVal = this.txtSuffixWith.Text;
            batchRenameInfo.TrimLeadAndTrail = this.chkTrimLeadAndTrail.Checked;
            batchRenameInfo.ChangeExtensions = this.chkChangeExtensions.Checked;
            batchRenameInfo.ChangeExtensionsVal = this.txtChangeExtensions.Text;
            batchRenameInfo.ChangeCase = this.chkChangeCase.Checked;
            batchRenameInfo.ChangeIncludeExtensions = this.chkChangeIncludeExtensions.Checked;
            ChangeCaseMode changeCaseMode;
            if (this.rbChangeCaseLower.Checked) changeCaseMode = ChangeCaseMode.Lower;
            else if (this.rbChangeCaseUpper.Checked) changeCaseMode = ChangeCaseMode.Upper;
            else changeCaseMode = ChangeCaseMode.Title;
            batchRenameInfo.ChangeCaseMode = changeCaseMode;
        }

        /// <summary>
        /// Each assignment raises the control's change handler, so enabled states and
        /// ChangedOptions update as values are restored.
        /// </summary>
        public void RestoreSettings(BatchRenameInfo batchRenameInfo)
        {
            this.chkRemoveChars.Checked = batchRenameInfo.RemoveChars;
            // NumericUpDown.Value throws for values outside Minimum and Maximum, so stored numbers
            // are clamped first.
            this.nudRemoveCharsCount.Value = ValidateRange(nudRemoveCharsCount, batchRenameInfo.RemoveCharsCount);
            // The stored Position is used directly as the combo index, and ComboBox.SelectedIndex
            // throws for an index outside the item range.
            this.cmbRemoveAt.SelectedIndex = (Int32)batchRenameInfo.RemoveAt;
            this.nudRemoveAtPos.Value = ValidateRange(nudRemoveAtPos, batchRenameInfo.RemoveAtPos);
            this.chkInsertText.Checked = batchRenameInfo.InsertText;
            this.txtInsertText.Text = batchRenameInfo.InsertTextVal;
            this.cmbInsertTextAt.SelectedIndex = (Int32)batchRenameInfo.InsertTextAt;
            this.nudInsertTextPos.Value = ValidateRange(nudInsertTextPos, batchRenameInfo.InsertTextPos);
            this.chkReplaceText.Checked = batchRenameInfo.ReplaceText;
            this.txtReplaceTextOld.Text = batchRenameInfo.ReplaceTextOld;
            this.txtReplaceTextNew.Text = batchRenameInfo.ReplaceTextNew;
            this.chkPrefixWith.Checked = batchRenameInfo.PrefixWith;
            this.txtPrefixWith.Text = batchRenameInfo.PrefixWithVal;
            this.chkSuffixWith.Checked = batchRenameInfo.SuffixWith;
            this.txtSuffixWith.Text = batchRenameInfo.SuffixWithVal;
            this.chkTrimLeadAndTrail.Checked = batchRenameInfo.TrimLeadAndTrail;
            this.chkChangeExtensions.Checked = batchRenameInfo.ChangeExtensions;
            this.txtChangeExtensions.Text = batchRenameInfo.ChangeExtensionsVal;
            this.chkChangeCase.Checked = batchRenameInfo.ChangeCase;
            this.chkChangeIncludeExtensions.Checked = batchRenameInfo.ChangeIncludeExtensions;
            if (batchRenameInfo.ChangeCaseMode == ChangeCaseMode.Lower) this.rbChangeCaseLower.Checked = true;
            else if (batchRenameInfo.ChangeCaseMode == ChangeCaseMode.Upper) this.rbChangeCaseUpper.Checked = true;
            else this.rbChangeCaseTitle.Checked = true;
        }

        #endregion

        #region UI Elements event handlers

        /// <summary>
        /// The checkbox, both number boxes and the combo all route here, so any change to the
        /// remove options refreshes the same state.
        /// </summary>
        private void chkRemoveChars_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdateRemoveChars();
        }

        private void chkInsertText_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdateInsertText();
        }

        private void chkReplaceText_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdateReplaceText();
        }

        private void chkPrefixWith_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdatePrefixWith();
        }

        private void chkSuffixWith_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdateSuffixWith();
        }

        private void chkTrimLeadAndTrail_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdateTrimLeadAndTrail();
        }

        /// <summary>
        /// Also wired to the extension text box's TextChanged event, so typing raises
        /// ChangedOptions as well.
        /// </summary>
        private void chkChangeExtensions_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdateChangeExtensions();
        }

        /// <summary>
        /// Shared by the case checkbox, all three radio buttons and the include-extensions
        /// checkbox.
        /// </summary>
        private void chkChangeCase_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdateChangeCase();
        }

        /// <summary>
        /// Adds a leading dot when focus leaves the box, so "txt" becomes ".txt". Empty text and
        /// text already starting with a dot are left unchanged.
        /// </summary>
        private void txtChangeExtensions_Validating(object sender, CancelEventArgs e)
        {
            String ext = this.txtChangeExtensions.Text;
            if (ext.Length > 0 && ext[0] != '.')
            {
                this.txtChangeExtensions.Text = "." + ext;
            }
        }

        #endregion

        #region Utilities

        /// <summary>
        /// Clamps a restored value to the box's limits: 0 becomes 1 and 300 becomes 255 for the
        /// boxes here.
        /// </summary>
        private static decimal ValidateRange(NumericUpDown numericUpDown, decimal value)
        {
            if (value < numericUpDown.Minimum)
            {
                value = numericUpDown.Minimum;
            }
            else if (value > numericUpDown.Maximum)
            {
                value = numericUpDown.Maximum;
            }
            return value;
        }

        #endregion
    }
}
