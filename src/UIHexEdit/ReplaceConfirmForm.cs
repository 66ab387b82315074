using System;
using System.Drawing;
using System.Windows.Forms;
using WellaFen.RennoVik.Controls;

namespace WellaFen.RennoVik.UIHexEdit
{
    /// <summary>
    /// A confirmation bar for replacing one match at a time. As an ITaskObserver it is told through
    /// RefreshContents when a find finishes, and through Close when to close.
    /// </summary>
    internal class ReplaceConfirmForm : Form, ITaskObserver
    {
        private HexEditForm mainForm;
        private CommandManager commandManager;
        private byte[] replaceData;
        private Control lastFocus;

        #region Windows Form Designer generated code
        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnFindNext = new System.Windows.Forms.Button();
            this.btnFindPrevious = new System.Windows.Forms.Button();
            this.btnReplace = new System.Windows.Forms.Button();
            this.btnReplaceAll = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnFindNext
            // 
            this.btnFindNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnFindNext.Location = new System.Drawing.Point(12, 16);
            this.btnFindNext.Name = "btnFindNext";
            this.btnFindNext.Size = new System.Drawing.Size(80, 23);
            this.btnFindNext.TabIndex = 0;
            this.btnFindNext.Text = "Find Next";
            this.btnFindNext.UseVisualStyleBackColor = true;
            this.btnFindNext.Click += new System.EventHandler(this.btnFindNext_Click);
            // 
            // btnFindPrevious
            // 
            this.btnFindPrevious.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnFindPrevious.Location = new System.Drawing.Point(101, 16);
            this.btnFindPrevious.Name = "btnFindPrevious";
            this.btnFindPrevious.Size = new System.Drawing.Size(80, 23);
            this.btnFindPrevious.TabIndex = 1;
            this.btnFindPrevious.Text = "Find Previous";
            this.btnFindPrevious.UseVisualStyleBackColor = true;
            this.btnFindPrevious.Click += new System.EventHandler(this.btnFindPrevious_Click);
            // 
            // btnReplace
            // 
            this.btnReplace.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnReplace.Location = new System.Drawing.Point(190, 16);
            this.btnReplace.Name = "btnReplace";
            this.btnReplace.Size = new System.Drawing.Size(80, 23);
            this.btnReplace.TabIndex = 2;
            this.btnReplace.Text = "Replace";
            this.btnReplace.UseVisualStyleBackColor = true;
            this.btnReplace.Click += new System.EventHandler(this.btnReplace_Click);
            // 
            // btnReplaceAll
            // 
            this.btnReplaceAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnReplaceAll.Location = new System.Drawing.Point(279, 16);
            this.btnReplaceAll.Name = "btnReplaceAll";
            this.btnReplaceAll.Size = new System.Drawing.Size(80, 23);
            this.btnReplaceAll.TabIndex = 3;
            this.btnReplaceAll.Text = "Replace All";
            this.btnReplaceAll.UseVisualStyleBackColor = true;
            this.btnReplaceAll.Click += new System.EventHandler(this.btnReplaceAll_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(368, 16);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // ReplaceConfirmForm
            // 
            this.AcceptButton = this.btnFindNext;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(461, 54);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnReplaceAll);
            this.Controls.Add(this.btnReplace);
            this.Controls.Add(this.btnFindPrevious);
            this.Controls.Add(this.btnFindNext);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReplaceConfirmForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Replace Confirmation";
            this.ResumeLayout(false);

        }

        #endregion
        
        private System.ComponentModel.IContainer components;
        private Button btnFindNext;
        private Button btnFindPrevious;
        private Button btnReplace;
        private Button btnReplaceAll;
        private Button btnCancel;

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



        /// <summary>
        /// Initializes a new instance of the <see cref="ReplaceConfirmForm"/> class.
        /// </summary>
        /// <param name="commandManager">The command manager.</param>
        /// <param name="mainForm">The main form.</param>
        /// <param name="replaceData">The replace data.</param>
        /// <param name="forward">if set to <c>true</c> [forward].</param>
        public ReplaceConfirmForm(CommandManager commandManager, HexEditForm mainForm, byte[] replaceData, bool forward)
        {
            InitializeComponent();
            this.replaceData = replaceData;
            this.commandManager = commandManager;
            this.mainForm = mainForm;
            this.ActiveControl = this.btnFindNext;
            // For a backward search, Enter and the initial focus go to Find Previous instead of
            // Find Next.
            if (!forward)
            {
                AcceptButton = btnFindPrevious;
                this.ActiveControl = this.btnFindPrevious;
            }
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Form.Load"></see> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"></see> that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            // Centres the bar on its owner, then moves it off the selection, before it is first
            // shown.
            MoveAwayFromSelection(true);
            base.OnLoad(e);
        }

        /// <summary>
        /// Handles the Click event of the btnReplace control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnReplace_Click(object sender, EventArgs e)
        {
            // Replaces the current selection with replaceData, then looks for the next match. The
            // buttons stay disabled until RefreshContents runs.
            mainForm.CurrentHexEdit.Replace(mainForm.CurrentHexEdit.SelectionStart, mainForm.CurrentHexEdit.SelectionCount, replaceData, true);
            EnableControls(false);
            commandManager.ExecuteCommandByName("Edit.FindNext");
        }

        /// <summary>
        /// Enables or disables the buttons.
        /// </summary>
        /// <param name="enable">if set to <c>true</c> [enable].</param>
        private void EnableControls(bool enable)
        {
            // A disabled button cannot keep focus, so the focused control is stored when disabling
            // and given focus again when enabling.
            if (!enable) lastFocus = ActiveControl;
            btnFindNext.Enabled = enable;
            btnFindPrevious.Enabled = enable;
            btnReplace.Enabled = enable;
            btnReplaceAll.Enabled = enable;
            if (enable) ActiveControl = lastFocus;
        }

        /// <summary>
        /// Handles the Click event of the btnFindNext control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnFindNext_Click(object sender, EventArgs e)
        {
            commandManager.ExecuteCommandByName("Edit.FindNext");
            EnableControls(false);
        }

        /// <summary>
        /// Handles the Click event of the btnFindPrevious control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnFindPrevious_Click(object sender, EventArgs e)
        {
            commandManager.ExecuteCommandByName("Edit.FindPrevious");
            EnableControls(false);
        }

        /// <summary>
        /// Handles the Click event of the btnReplaceAll control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnReplaceAll_Click(object sender, EventArgs e)
        {
            // The bar closes right after Replace All is started, so it does not wait for per-match
            // confirmation.
            commandManager.ExecuteCommandByName("Edit.ReplaceAll");
            Close();
        }

        /// <summary>
        /// Handles the Click event of the btnCancel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Stops the main form's current task.
            mainForm.CancelCurrentTask();
        }

        #region ITaskObserver Members
        /// <summary>
        /// Refreshes the contents.
        /// </summary>
        public void RefreshContents()
        {
            // Called when a search step finishes. It re-enables the buttons and moves the bar away
            // from the new selection.
            EnableControls(true);
            MoveAwayFromSelection(false);
        }

        /// <summary>
        /// Moves the way from selection.
        /// </summary>
        /// <param name="centerParent">if set to <c>true</c> [center parent].</param>
        private void MoveAwayFromSelection(bool centerParent)
        {
            Point location = Location;
            if (centerParent && this.Owner != null)
            {
                Rectangle ownerBounds = Owner.Bounds;
                // Example: with an owner at X 100 and width 800, and a bar 461 wide, the bar's X
                // is 100 + 400 - 230 = 270.
                location = new Point(ownerBounds.X + (ownerBounds.Width / 2 - Width / 2), ownerBounds.Y + (ownerBounds.Height / 2) - Height / 2);
            }
            DocumentInfo di = mainForm.CurrentDocument;
            // The selection rectangle is in the hex editor's client coordinates. It is converted
            // to screen coordinates so it can be compared with this form's Location.
            Rectangle bufferRectangle = di.HexEdit.GetBufferRectangle(di.HexEdit.SelectionStart, di.HexEdit.SelectionEnd);
            Rectangle selectionRectangle = di.HexEdit.RectangleToScreen(bufferRectangle);
            Rectangle rect = new Rectangle(location, this.Size);
            // If the bar would cover the selection, only Y changes, so the bar sits above the
            // selection with a 25-pixel gap. Example: a selection top of 500 and a bar height of
            // 90 give Y = 385.
            if (selectionRectangle.IntersectsWith(rect))
            {
                location.Y = selectionRectangle.Top - (Height + 25);
            }
            Location = location;
        }

        /// <summary>
        /// Closes this instance.
        /// </summary>
        void ITaskObserver.Close()
        {
            Close();
        }
        #endregion
    }
}
