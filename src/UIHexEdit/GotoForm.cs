/*
 * Dialog that asks for a seek position in the hex editor: an offset typed in decimal or hex, and
 * one of three origins. The constructor builds the controls and then restores the last mode,
 * offset kind and offset text from the "HexEdit\Goto" settings key. OnClosed writes the same three
 * values back, so each opening starts where the last one ended. Callers read the result through
 * Origin and Offset after the dialog closes. OK is enabled only while the offset box holds text.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using WellaFen.RennoVik.Classes;
using WellaFen.RennoVik.Classes.Formatters;

namespace WellaFen.RennoVik.UIHexEdit
{
    public class GotoForm : Form
    {
        private System.ComponentModel.IContainer components;
        private WellaFen.RennoVik.Controls.FormatterTextBox txtOffset;
        private System.Windows.Forms.RadioButton rbBegin;
        private System.Windows.Forms.RadioButton rbCurrent;
        private System.Windows.Forms.RadioButton rbEndOfFile;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.RadioButton rbDecimal;
        private System.Windows.Forms.RadioButton rbHex;
        private System.Windows.Forms.GroupBox gbOffset;
        private System.Windows.Forms.GroupBox gbMode;

        public GotoForm()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because restoring settings checks radio buttons
            // and fills the text box created there. The values set here override the designer
            // defaults, Beginning of File and Dec.
            LoadSettings();
        }

        /// <summary>
        /// Handles the <see cref="E:System.Windows.Forms.Form.Closed"></see> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"></see> containing the event data.</param>
        protected override void OnClosed(EventArgs e)
        {
            // Runs however the dialog closes, including Cancel, so a discarded offset is still
            // remembered for the next opening.
            SaveSettings();
            base.OnClosed(e);
        }

        /// <summary>
        /// Saves the settings.
        /// </summary>
        private void SaveSettings()
        {
            // Mode is stored as 0 for Beginning, 1 for Current and 2 for End, the same numbering
            // LoadSettings reads back.
            int mode = 0;
            if (this.rbCurrent.Checked) mode = 1;
            else if (this.rbEndOfFile.Checked) mode = 2;
            AppSettings.SetRegistryValue("HexEdit\\Goto", "Mode", mode);
            int offsetKind = 0;
            if (this.rbHex.Checked) offsetKind = 1;
            // The raw text is stored, not the converted value, so it is shown again under the
            // offset kind restored with it.
            AppSettings.SetRegistryValue("HexEdit\\Goto", "Offset", txtOffset.Text);
            AppSettings.SetRegistryValue("HexEdit\\Goto", "OffsetKind", offsetKind);
        }

        /// <summary>
        /// Loads the settings.
        /// </summary>
        private void LoadSettings()
        {
            // The stored value is unboxed to int. Any mode other than 1 or 2, including the
            // default 0, leaves the designer's Beginning of File choice.
            int mode = (int)AppSettings.GetRegistryValue("HexEdit\\Goto", "Mode", 0);
            if (mode == 1) rbCurrent.Checked = true;
            else if (mode == 2) rbEndOfFile.Checked = true;
            int offsetKind = (int)AppSettings.GetRegistryValue("HexEdit\\Goto", "OffsetKind", 0);
            // The offset kind is restored before the offset text, so the formatter set through the
            // radio button handlers is already in place when the text is assigned.
            if (offsetKind == 1) rbHex.Checked = true;
            txtOffset.Text = (string)AppSettings.GetRegistryValue("HexEdit\\Goto", "Offset", string.Empty);
        }

        /// <summary>
        /// Handles the TextChanged event of the txtOffset control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void txtOffset_TextChanged(object sender, EventArgs e)
        {
            // Assigning saved text in LoadSettings raises this handler too, so OK starts enabled
            // when a non-empty offset was restored. Otherwise it stays disabled, as set in the
            // designer.
            btnOk.Enabled = txtOffset.Text.Length > 0;
        }

        /// <summary>
        /// Handles the CheckedChanged event of the rbDecimal control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void rbDecimal_CheckedChanged(object sender, EventArgs e)
        {
            txtOffset.FormatterType = DataFormatterType.Signed32Bit;
        }

        /// <summary>
        /// Handles the CheckedChanged event of the rbHex control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void rbHex_CheckedChanged(object sender, EventArgs e)
        {
            txtOffset.FormatterType = DataFormatterType.Hex32Bit;
        }

        /// <summary>
        /// Gets the origin.
        /// </summary>
        /// <value>The origin.</value>
        public SeekOrigin Origin
        {
            get
            {
                // Anything that is neither Beginning nor Current falls through to End, which
                // covers rbEndOfFile.
                if (rbBegin.Checked) return SeekOrigin.Begin;
                else if (rbCurrent.Checked) return SeekOrigin.Current;
                else return SeekOrigin.End;
            }
        }

        /// <summary>
        /// Gets the offset.
        /// </summary>
        /// <value>The offset.</value>
        public long Offset
        {
            // Reads the text box's EditValue rather than its raw Text, so the decimal or hex
            // reading comes from the text box's formatter. Convert.ToInt64 then widens the value
            // to long.
            get { return Convert.ToInt64(txtOffset.EditValue); }
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.Control"></see> and its child controls and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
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
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            this.rbBegin = new System.Windows.Forms.RadioButton();
            this.rbCurrent = new System.Windows.Forms.RadioButton();
            this.rbEndOfFile = new System.Windows.Forms.RadioButton();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.rbDecimal = new System.Windows.Forms.RadioButton();
            this.rbHex = new System.Windows.Forms.RadioButton();
            this.gbOffset = new System.Windows.Forms.GroupBox();
            this.txtOffset = new WellaFen.RennoVik.Controls.FormatterTextBox();
            this.gbMode = new System.Windows.Forms.GroupBox();
            this.gbOffset.SuspendLayout();
            this.gbMode.SuspendLayout();
            this.SuspendLayout();
            // 
            // rbBegin
            // 
            this.rbBegin.AutoSize = true;
            this.rbBegin.Checked = true;
            this.rbBegin.Location = new System.Drawing.Point(20, 19);
            this.rbBegin.Name = "rbBegin";
            this.rbBegin.Size = new System.Drawing.Size(103, 17);
            this.rbBegin.TabIndex = 0;
            this.rbBegin.TabStop = true;
            this.rbBegin.Text = "Beginning of File";
            this.rbBegin.UseVisualStyleBackColor = true;
            // 
            // rbCurrent
            // 
            this.rbCurrent.AutoSize = true;
            this.rbCurrent.Location = new System.Drawing.Point(20, 42);
            this.rbCurrent.Name = "rbCurrent";
            this.rbCurrent.Size = new System.Drawing.Size(99, 17);
            this.rbCurrent.TabIndex = 1;
            this.rbCurrent.Text = "Current Position";
            this.rbCurrent.UseVisualStyleBackColor = true;
            // 
            // rbEndOfFile
            // 
            this.rbEndOfFile.AutoSize = true;
            this.rbEndOfFile.Location = new System.Drawing.Point(20, 65);
            this.rbEndOfFile.Name = "rbEndOfFile";
            this.rbEndOfFile.Size = new System.Drawing.Size(137, 17);
            this.rbEndOfFile.TabIndex = 2;
            this.rbEndOfFile.Text = "End of File (Backwards)";
            this.rbEndOfFile.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Enabled = false;
            this.btnOk.Location = new System.Drawing.Point(188, 134);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(269, 134);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // rbDecimal
            // 
            this.rbDecimal.AutoSize = true;
            this.rbDecimal.Checked = true;
            this.rbDecimal.Location = new System.Drawing.Point(17, 44);
            this.rbDecimal.Name = "rbDecimal";
            this.rbDecimal.Size = new System.Drawing.Size(45, 17);
            this.rbDecimal.TabIndex = 1;
            this.rbDecimal.TabStop = true;
            this.rbDecimal.Text = "&Dec";
            this.rbDecimal.UseVisualStyleBackColor = true;
            this.rbDecimal.CheckedChanged += new System.EventHandler(this.rbDecimal_CheckedChanged);
            // 
            // rbHex
            // 
            this.rbHex.AutoSize = true;
            this.rbHex.Location = new System.Drawing.Point(18, 67);
            this.rbHex.Name = "rbHex";
            this.rbHex.Size = new System.Drawing.Size(44, 17);
            this.rbHex.TabIndex = 2;
            this.rbHex.Text = "He&x";
            this.rbHex.UseVisualStyleBackColor = true;
            this.rbHex.CheckedChanged += new System.EventHandler(this.rbHex_CheckedChanged);
            // 
            // gbOffset
            // 
            this.gbOffset.Controls.Add(this.rbDecimal);
            this.gbOffset.Controls.Add(this.rbHex);
            this.gbOffset.Controls.Add(this.txtOffset);
            this.gbOffset.Location = new System.Drawing.Point(12, 19);
            this.gbOffset.Name = "gbOffset";
            this.gbOffset.Size = new System.Drawing.Size(167, 100);
            this.gbOffset.TabIndex = 0;
            this.gbOffset.TabStop = false;
            this.gbOffset.Text = "&Offset:";
            // 
            // txtOffset
            // 
            this.txtOffset.Location = new System.Drawing.Point(17, 19);
            this.txtOffset.Name = "txtOffset";
            this.txtOffset.FormatterType = WellaFen.RennoVik.Classes.Formatters.DataFormatterType.Signed32Bit;
            this.txtOffset.Size = new System.Drawing.Size(135, 20);
            this.txtOffset.TabIndex = 0;
            this.txtOffset.TextChanged += new System.EventHandler(this.txtOffset_TextChanged);
            // 
            // gbMode
            // 
            this.gbMode.Controls.Add(this.rbBegin);
            this.gbMode.Controls.Add(this.rbCurrent);
            this.gbMode.Controls.Add(this.rbEndOfFile);
            this.gbMode.Location = new System.Drawing.Point(185, 19);
            this.gbMode.Name = "gbMode";
            this.gbMode.Size = new System.Drawing.Size(168, 100);
            this.gbMode.TabIndex = 1;
            this.gbMode.TabStop = false;
            this.gbMode.Text = "Mode";
            // 
            // GotoForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(363, 169);
            this.Controls.Add(this.gbMode);
            this.Controls.Add(this.gbOffset);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GotoForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Goto";
            this.gbOffset.ResumeLayout(false);
            this.gbOffset.PerformLayout();
            this.gbMode.ResumeLayout(false);
            this.gbMode.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
