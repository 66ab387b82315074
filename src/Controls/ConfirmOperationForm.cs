/*
 * Builds a fixed-size overwrite prompt with an icon, question, destination and source labels, and
 * a row of five buttons whose DialogResult closes it. Yes is both the accept button and the first
 * focused control. The fields are internal so the icon and texts can be set from outside before
 * showing.
 */
using System.Drawing;
using System.Windows.Forms;

namespace WellaFen.RennoVik.Controls
{
    /// <summary>
    /// Asks whether to overwrite a target. Results: OK = overwrite all, Yes = overwrite,
    /// No = skip, Ignore = skip all, Cancel.
    /// </summary>
    internal class ConfirmOperationForm : Form
    {
        internal PictureBox pbxIcon;
        internal Label lblQuestion;
        internal Label lblDestination;
        internal Label lblSourceTitle;
        internal Label lblSource;

        public ConfirmOperationForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Every button sits at y 121 and is 80 wide; lefts 12, 98, 184, 270 and 356 space them 86
        /// apart, so the last ends at 436, inside the 448-pixel client width.
        /// </summary>
        private Button AddButton(string text, DialogResult result, int left)
        {
            Button button = new Button();
            button.Text = text;
            button.DialogResult = result;
            button.Location = new Point(left, 121);
            button.Size = new Size(80, 23);
            this.Controls.Add(button);
            return button;
        }

        private void InitializeComponent()
        {
            this.pbxIcon = new PictureBox();
            this.lblQuestion = new Label();
            this.lblDestination = new Label();
            this.lblSourceTitle = new Label();
            this.lblSource = new Label();
            this.SuspendLayout();
            this.pbxIcon.Location = new Point(12, 12);
            this.pbxIcon.Size = new Size(32, 32);
            this.pbxIcon.SizeMode = PictureBoxSizeMode.CenterImage;
            this.lblQuestion.Location = new Point(56, 12);
            this.lblQuestion.Size = new Size(380, 20);
            this.lblDestination.AutoEllipsis = true;
            this.lblDestination.Location = new Point(56, 36);
            this.lblDestination.Size = new Size(380, 20);
            this.lblSourceTitle.Location = new Point(56, 64);
            this.lblSourceTitle.Size = new Size(380, 16);
            this.lblSourceTitle.Text = "Source:";
            this.lblSource.AutoEllipsis = true;
            this.lblSource.Location = new Point(56, 82);
            this.lblSource.Size = new Size(380, 20);
            this.Controls.Add(this.pbxIcon);
            this.Controls.Add(this.lblQuestion);
            this.Controls.Add(this.lblDestination);
            this.Controls.Add(this.lblSourceTitle);
            this.Controls.Add(this.lblSource);
            AddButton("Yes to &All", DialogResult.OK, 12);
            Button yes = AddButton("&Yes", DialogResult.Yes, 98);
            this.AcceptButton = yes;
            this.ActiveControl = yes;
            AddButton("&No", DialogResult.No, 184);
            AddButton("N&o to All", DialogResult.Ignore, 270);
            this.CancelButton = AddButton("Cancel", DialogResult.Cancel, 356);
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(448, 156);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
