namespace WellaFen.RennoVik.CommonForms
{
    partial class DetailMessageBox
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DetailMessageBox));
            this.tlpPanel = new System.Windows.Forms.TableLayoutPanel();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.tsbCopy = new System.Windows.Forms.ToolStripButton();
            this.pnlButtonContainer = new System.Windows.Forms.Panel();
            this.pbxIcon = new System.Windows.Forms.PictureBox();
            this.chkDontShowAgain = new System.Windows.Forms.CheckBox();
            this.lblDetails = new WellaFen.RennoVik.Controls.DivLabel();
            this.pbxLine1 = new System.Windows.Forms.PictureBox();
            this.txtLine1 = new System.Windows.Forms.RichTextBox();
            this.pbxLine2 = new System.Windows.Forms.PictureBox();
            this.txtLine2 = new System.Windows.Forms.RichTextBox();
            this.pbxLine3 = new System.Windows.Forms.PictureBox();
            this.txtLine3 = new System.Windows.Forms.RichTextBox();
            this.pbxLine4 = new System.Windows.Forms.PictureBox();
            this.txtLine4 = new System.Windows.Forms.RichTextBox();
            this.pbxLine5 = new System.Windows.Forms.PictureBox();
            this.txtLine5 = new System.Windows.Forms.RichTextBox();
            this.lblMore = new System.Windows.Forms.Label();
            this.txtMessage = new System.Windows.Forms.RichTextBox();
            this.tlpPanel.SuspendLayout();
            this.toolStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxLine1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxLine2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxLine3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxLine4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxLine5)).BeginInit();
            this.SuspendLayout();
            // 
            // tlpPanel
            // 
            this.tlpPanel.AutoSize = true;
            this.tlpPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpPanel.BackColor = System.Drawing.SystemColors.Window;
            this.tlpPanel.ColumnCount = 8;
            this.tlpPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpPanel.Controls.Add(this.toolStrip, 0, 13);
            this.tlpPanel.Controls.Add(this.pnlButtonContainer, 1, 13);
            this.tlpPanel.Controls.Add(this.pbxIcon, 0, 0);
            this.tlpPanel.Controls.Add(this.chkDontShowAgain, 0, 11);
            this.tlpPanel.Controls.Add(this.lblDetails, 1, 3);
            this.tlpPanel.Controls.Add(this.pbxLine1, 1, 4);
            this.tlpPanel.Controls.Add(this.txtLine1, 2, 4);
            this.tlpPanel.Controls.Add(this.pbxLine2, 2, 5);
            this.tlpPanel.Controls.Add(this.txtLine2, 3, 5);
            this.tlpPanel.Controls.Add(this.pbxLine3, 3, 6);
            this.tlpPanel.Controls.Add(this.txtLine3, 4, 6);
            this.tlpPanel.Controls.Add(this.pbxLine4, 4, 7);
            this.tlpPanel.Controls.Add(this.txtLine4, 5, 7);
            this.tlpPanel.Controls.Add(this.pbxLine5, 5, 8);
            this.tlpPanel.Controls.Add(this.txtLine5, 6, 8);
            this.tlpPanel.Controls.Add(this.lblMore, 6, 9);
            this.tlpPanel.Controls.Add(this.txtMessage, 1, 0);
            this.tlpPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpPanel.Location = new System.Drawing.Point(5, 5);
            this.tlpPanel.Name = "tlpPanel";
            this.tlpPanel.RowCount = 14;
            this.tlpPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpPanel.Size = new System.Drawing.Size(567, 316);
            this.tlpPanel.TabIndex = 0;
            this.tlpPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.tlpPanel_Paint);
            // 
            // toolStrip
            // 
            this.toolStrip.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.toolStrip.BackColor = System.Drawing.Color.Transparent;
            this.toolStrip.CanOverflow = false;
            this.toolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbCopy});
            this.toolStrip.Location = new System.Drawing.Point(3, 281);
            this.toolStrip.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip.Size = new System.Drawing.Size(26, 25);
            this.toolStrip.TabIndex = 10;
            // 
            // tsbCopy
            // 
            this.tsbCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbCopy.Image = ((System.Drawing.Image)(resources.GetObject("tsbCopy.Image")));
            this.tsbCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbCopy.Name = "tsbCopy";
            this.tsbCopy.Size = new System.Drawing.Size(23, 22);
            this.tsbCopy.ToolTipText = "Copy to clipboard";
            this.tsbCopy.Click += new System.EventHandler(this.tsbCopy_Click);
            // 
            // pnlButtonContainer
            // 
            this.pnlButtonContainer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlButtonContainer.AutoSize = true;
            this.pnlButtonContainer.BackColor = System.Drawing.SystemColors.Control;
            this.tlpPanel.SetColumnSpan(this.pnlButtonContainer, 7);
            this.pnlButtonContainer.Location = new System.Drawing.Point(557, 266);
            this.pnlButtonContainer.Margin = new System.Windows.Forms.Padding(0);
            this.pnlButtonContainer.MinimumSize = new System.Drawing.Size(10, 50);
            this.pnlButtonContainer.Name = "pnlButtonContainer";
            this.pnlButtonContainer.Size = new System.Drawing.Size(10, 50);
            this.pnlButtonContainer.TabIndex = 11;
            this.pnlButtonContainer.SizeChanged += new System.EventHandler(this.pnlButtonContainer_SizeChanged);
            // 
            // pbxIcon
            // 
            this.pbxIcon.Location = new System.Drawing.Point(3, 10);
            this.pbxIcon.Margin = new System.Windows.Forms.Padding(3, 10, 6, 3);
            this.pbxIcon.MinimumSize = new System.Drawing.Size(32, 32);
            this.pbxIcon.Name = "pbxIcon";
            this.pbxIcon.Size = new System.Drawing.Size(32, 32);
            this.pbxIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbxIcon.TabIndex = 3;
            this.pbxIcon.TabStop = false;
            this.pbxIcon.Visible = false;
            // 
            // chkDontShowAgain
            // 
            this.chkDontShowAgain.AutoSize = true;
            this.tlpPanel.SetColumnSpan(this.chkDontShowAgain, 9);
            this.chkDontShowAgain.Location = new System.Drawing.Point(3, 246);
            this.chkDontShowAgain.Name = "chkDontShowAgain";
            this.chkDontShowAgain.Size = new System.Drawing.Size(182, 17);
            this.chkDontShowAgain.TabIndex = 8;
            this.chkDontShowAgain.Text = "Do not show this message again.";
            this.chkDontShowAgain.UseVisualStyleBackColor = true;
            this.chkDontShowAgain.Visible = false;
            // 
            // lblDetails
            // 
            this.lblDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDetails.BackColor = System.Drawing.SystemColors.Window;
            this.lblDetails.CaptionOffset = 0;
            this.tlpPanel.SetColumnSpan(this.lblDetails, 7);
            this.lblDetails.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDetails.Location = new System.Drawing.Point(44, 51);
            this.lblDetails.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.lblDetails.Name = "lblDetails";
            this.lblDetails.Size = new System.Drawing.Size(520, 13);
            this.lblDetails.TabIndex = 1;
            this.lblDetails.Text = "Additional Information";
            this.lblDetails.Visible = false;
            this.lblDetails.WhiteBack = true;
            // 
            // pbxLine1
            // 
            this.pbxLine1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbxLine1.Image = ((System.Drawing.Image)(resources.GetObject("pbxLine1.Image")));
            this.pbxLine1.Location = new System.Drawing.Point(56, 77);
            this.pbxLine1.Margin = new System.Windows.Forms.Padding(15, 7, 0, 0);
            this.pbxLine1.Name = "pbxLine1";
            this.pbxLine1.Size = new System.Drawing.Size(16, 16);
            this.pbxLine1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbxLine1.TabIndex = 6;
            this.pbxLine1.TabStop = false;
            this.pbxLine1.Visible = false;
            // 
            // txtLine1
            // 
            this.txtLine1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLine1.BackColor = System.Drawing.SystemColors.Window;
            this.txtLine1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tlpPanel.SetColumnSpan(this.txtLine1, 6);
            this.txtLine1.Location = new System.Drawing.Point(78, 76);
            this.txtLine1.Margin = new System.Windows.Forms.Padding(6);
            this.txtLine1.Name = "txtLine1";
            this.txtLine1.ReadOnly = true;
            this.txtLine1.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.txtLine1.Size = new System.Drawing.Size(483, 14);
            this.txtLine1.TabIndex = 2;
            this.txtLine1.Text = "";
            this.txtLine1.Visible = false;
            // 
            // pbxLine2
            // 
            this.pbxLine2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbxLine2.Image = ((System.Drawing.Image)(resources.GetObject("pbxLine2.Image")));
            this.pbxLine2.Location = new System.Drawing.Point(72, 103);
            this.pbxLine2.Margin = new System.Windows.Forms.Padding(0, 7, 0, 0);
            this.pbxLine2.Name = "pbxLine2";
            this.pbxLine2.Size = new System.Drawing.Size(16, 16);
            this.pbxLine2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbxLine2.TabIndex = 6;
            this.pbxLine2.TabStop = false;
            this.pbxLine2.Visible = false;
            // 
            // txtLine2
            // 
            this.txtLine2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLine2.BackColor = System.Drawing.SystemColors.Window;
            this.txtLine2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tlpPanel.SetColumnSpan(this.txtLine2, 5);
            this.txtLine2.Location = new System.Drawing.Point(94, 102);
            this.txtLine2.Margin = new System.Windows.Forms.Padding(6);
            this.txtLine2.Name = "txtLine2";
            this.txtLine2.ReadOnly = true;
            this.txtLine2.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.txtLine2.Size = new System.Drawing.Size(467, 14);
            this.txtLine2.TabIndex = 3;
            this.txtLine2.Text = "";
            this.txtLine2.Visible = false;
            // 
            // pbxLine3
            // 
            this.pbxLine3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbxLine3.Image = ((System.Drawing.Image)(resources.GetObject("pbxLine3.Image")));
            this.pbxLine3.Location = new System.Drawing.Point(88, 129);
            this.pbxLine3.Margin = new System.Windows.Forms.Padding(0, 7, 0, 0);
            this.pbxLine3.Name = "pbxLine3";
            this.pbxLine3.Size = new System.Drawing.Size(16, 16);
            this.pbxLine3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbxLine3.TabIndex = 6;
            this.pbxLine3.TabStop = false;
            this.pbxLine3.Visible = false;
            // 
            // txtLine3
            // 
            this.txtLine3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLine3.BackColor = System.Drawing.SystemColors.Window;
            this.txtLine3.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tlpPanel.SetColumnSpan(this.txtLine3, 4);
            this.txtLine3.Location = new System.Drawing.Point(110, 128);
            this.txtLine3.Margin = new System.Windows.Forms.Padding(6);
            this.txtLine3.Name = "txtLine3";
            this.txtLine3.ReadOnly = true;
            this.txtLine3.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.txtLine3.Size = new System.Drawing.Size(451, 14);
            this.txtLine3.TabIndex = 4;
            this.txtLine3.Text = "";
            this.txtLine3.Visible = false;
            // 
            // pbxLine4
            // 
            this.pbxLine4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbxLine4.Image = ((System.Drawing.Image)(resources.GetObject("pbxLine4.Image")));
            this.pbxLine4.Location = new System.Drawing.Point(104, 155);
            this.pbxLine4.Margin = new System.Windows.Forms.Padding(0, 7, 0, 0);
            this.pbxLine4.Name = "pbxLine4";
            this.pbxLine4.Size = new System.Drawing.Size(16, 16);
            this.pbxLine4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbxLine4.TabIndex = 6;
            this.pbxLine4.TabStop = false;
            this.pbxLine4.Visible = false;
            // 
            // txtLine4
            // 
            this.txtLine4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLine4.BackColor = System.Drawing.SystemColors.Window;
            this.txtLine4.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tlpPanel.SetColumnSpan(this.txtLine4, 3);
            this.txtLine4.Location = new System.Drawing.Point(126, 154);
            this.txtLine4.Margin = new System.Windows.Forms.Padding(6);
            this.txtLine4.Name = "txtLine4";
            this.txtLine4.ReadOnly = true;
            this.txtLine4.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.txtLine4.Size = new System.Drawing.Size(435, 14);
            this.txtLine4.TabIndex = 5;
            this.txtLine4.Text = "";
            this.txtLine4.Visible = false;
            // 
            // pbxLine5
            // 
            this.pbxLine5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbxLine5.Image = ((System.Drawing.Image)(resources.GetObject("pbxLine5.Image")));
            this.pbxLine5.Location = new System.Drawing.Point(120, 181);
            this.pbxLine5.Margin = new System.Windows.Forms.Padding(0, 7, 0, 0);
            this.pbxLine5.Name = "pbxLine5";
            this.pbxLine5.Size = new System.Drawing.Size(16, 16);
            this.pbxLine5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbxLine5.TabIndex = 6;
            this.pbxLine5.TabStop = false;
            this.pbxLine5.Visible = false;
            // 
            // txtLine5
            // 
            this.txtLine5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLine5.BackColor = System.Drawing.SystemColors.Window;
            this.txtLine5.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tlpPanel.SetColumnSpan(this.txtLine5, 2);
            this.txtLine5.Location = new System.Drawing.Point(142, 180);
            this.txtLine5.Margin = new System.Windows.Forms.Padding(6);
            this.txtLine5.Name = "txtLine5";
            this.txtLine5.ReadOnly = true;
            this.txtLine5.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.txtLine5.Size = new System.Drawing.Size(419, 14);
            this.txtLine5.TabIndex = 6;
            this.txtLine5.Text = "";
            this.txtLine5.Visible = false;
            // 
            // lblMore
            // 
            this.lblMore.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblMore.AutoSize = true;
            this.tlpPanel.SetColumnSpan(this.lblMore, 2);
            this.lblMore.Location = new System.Drawing.Point(139, 210);
            this.lblMore.Margin = new System.Windows.Forms.Padding(3, 10, 3, 0);
            this.lblMore.Name = "lblMore";
            this.lblMore.Size = new System.Drawing.Size(54, 13);
            this.lblMore.TabIndex = 7;
            this.lblMore.Text = "(...more...)";
            this.lblMore.Visible = false;
            // 
            // txtMessage
            // 
            this.txtMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMessage.BackColor = System.Drawing.SystemColors.Window;
            this.txtMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tlpPanel.SetColumnSpan(this.txtMessage, 7);
            this.txtMessage.Location = new System.Drawing.Point(44, 14);
            this.txtMessage.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.txtMessage.Name = "txtMessage";
            this.txtMessage.ReadOnly = true;
            this.txtMessage.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.txtMessage.Size = new System.Drawing.Size(520, 17);
            this.txtMessage.TabIndex = 0;
            this.txtMessage.Text = "";
            this.txtMessage.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.txtMessage_LinkClicked);
            // 
            // DetailMessageBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(577, 345);
            this.Controls.Add(this.tlpPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DetailMessageBox";
            this.Padding = new System.Windows.Forms.Padding(5, 5, 5, 0);
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.DetailMessageBox_Paint);
            this.tlpPanel.ResumeLayout(false);
            this.tlpPanel.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxLine1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxLine2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxLine3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxLine4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxLine5)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TableLayoutPanel tlpPanel;
        public System.Windows.Forms.PictureBox pbxIcon;
        private System.Windows.Forms.RichTextBox txtMessage;
        private WellaFen.RennoVik.Controls.DivLabel lblDetails;
        private System.Windows.Forms.RichTextBox txtLine5;
        private System.Windows.Forms.PictureBox pbxLine1;
        private System.Windows.Forms.RichTextBox txtLine1;
        private System.Windows.Forms.PictureBox pbxLine2;
        private System.Windows.Forms.RichTextBox txtLine2;
        private System.Windows.Forms.PictureBox pbxLine3;
        private System.Windows.Forms.RichTextBox txtLine3;
        private System.Windows.Forms.PictureBox pbxLine4;
        private System.Windows.Forms.RichTextBox txtLine4;
        private System.Windows.Forms.PictureBox pbxLine5;
        private System.Windows.Forms.Label lblMore;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton tsbCopy;
        private System.Windows.Forms.Panel pnlButtonContainer;
        private System.Windows.Forms.CheckBox chkDontShowAgain;
    }
}
