/*
 * Shows a message box that sizes itself to its content: a main message, up to five nested
 * exception messages, an optional icon, and caller-labelled buttons whose clicked value is
 * returned through CustomDialogResult. Callers set the properties and call one SetButtonText
 * overload before the form loads; OnLoad then reads that state to pick the icon and beep, fill the
 * detail lines by walking InnerException, measure each visible text box and compute the form's
 * minimum width. The buttons dictionary and totalButtonWidth are shared between AddButton and
 * OnLoad, and visibleDetailsCount carries the detail count from OnLoad to the painting code.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using WellaFen.RennoVik.Utilities;
using WellaFen.RennoVik.Utilities.Win32;
using WellaFen.RennoVik.Utilities.IO;
using WellaFen.RennoVik.Controls;

namespace WellaFen.RennoVik.CommonForms
{
    internal partial class DetailMessageBox : Form
    {
        /// <summary>
        /// Maps each button value to the Button created for it; ExceptionMessageBoxButton.None maps
        /// to null, so looking up an unset default or cancel button returns null instead of
        /// throwing.
        /// </summary>
        private Dictionary<ExceptionMessageBoxButton, Button> buttons;
        /// <summary>
        /// Number of visible rich text boxes minus one for txtMessage, set in OnLoad and read by
        /// tlpPanel_Paint to decide whether detail borders are drawn.
        /// </summary>
        private int visibleDetailsCount;
        /// <summary>
        /// Running x offset for the next button inside pnlButtonContainer; each button adds its
        /// width plus a 2-pixel gap, and OnLoad reuses the total as the buttons' share of the form
        /// width.
        /// </summary>
        private int totalButtonWidth;

        private Exception exception;
        private string message;
        private string detailsLabel;
        private ExceptionMessageBoxSymbol symbol;
        /// <summary>
        /// Set only by OnButton_Click from the clicked button's Tag; if the form closes any other
        /// way it keeps its prior value.
        /// </summary>
        private ExceptionMessageBoxButton customDialogResult;
        private ExceptionMessageBoxButton defaultButton;
        private ExceptionMessageBoxButton cancelButton;
        private Bitmap customSymbol;

        /// <summary>
        /// Registers None with no control, so the dictionary always holds a null entry for "no
        /// button" before any SetButtonText call adds real ones.
        /// </summary>
        public DetailMessageBox()
        {
            InitializeComponent();

            buttons = new Dictionary<ExceptionMessageBoxButton, Button>(7);
            // AddButton also assigns defaultButton, so at this point the default is None.
            AddButton(null, -1, ExceptionMessageBoxButton.None, null);
            // Custom renderer for the strip holding the copy button.
            toolStrip.Renderer = new CleanRenderer();
        }

        public bool ShowCheckBox
        {
            get { return chkDontShowAgain.Visible; }
            set { chkDontShowAgain.Visible = value; }
        }

        public Exception Exception
        {
            get { return exception; }
            set { exception = value; }
        }

        public string Message
        {
            get { return message; }
            set { message = value; }
        }

        public string DetailsLabel
        {
            get { return detailsLabel; }
            set { detailsLabel = value; }
        }

        public ExceptionMessageBoxSymbol Symbol
        {
            get { return symbol; }
            set { symbol = value; }
        }

        public ExceptionMessageBoxButton CustomDialogResult
        {
            get { return customDialogResult; }
        }

        public ExceptionMessageBoxButton DefaultButton
        {
            get { return defaultButton; }
            set { defaultButton = value; }
        }

        public ExceptionMessageBoxButton CancelButton
        {
            get { return cancelButton; }
            set { cancelButton = value; }
        }

        public Bitmap CustomSymbol
        {
            get { return customSymbol; }
            set { customSymbol = value; }
        }

        // Mono's AutoSize ignores MinimumSize and shrinks the form to a sliver; keep the width.
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            base.SetBoundsCore(x, y, Math.Max(width, MinimumSize.Width), height, specified);
        }

        /// <summary>
        /// Only None, Information, Warning, Security and Error beep; Question, Custom and any other
        /// symbol load silently.
        /// </summary>
        private void Beep()
        {
            switch (symbol)
            {
                case ExceptionMessageBoxSymbol.None:
                case ExceptionMessageBoxSymbol.Information: User32.MessageBeep(User32.BeepType.Asterisk); break;
                case ExceptionMessageBoxSymbol.Warning:
                case ExceptionMessageBoxSymbol.Security: User32.MessageBeep(User32.BeepType.Exclamation); break;
                case ExceptionMessageBoxSymbol.Error: User32.MessageBeep(User32.BeepType.Hand); break;
            }
        }

        /// <summary>
        /// Creates one button, sized to its text and placed right of the previous ones, and records
        /// it under its value; a None value records only a null entry.
        /// </summary>
        private void AddButton(Graphics gr, int maxWidth, ExceptionMessageBoxButton button, string text)
        {
            Button newButton = null;

            if (button!=ExceptionMessageBoxButton.None)
            {
                newButton = new Button();
                newButton.Height = 26;

                // With no Graphics or text the button keeps the default Button width.
                if (gr!=null && text!=null)
                {
                    Size textSize = TextRenderer.MeasureText(
                        gr, text, newButton.Font, newButton.ClientSize, TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);

                    // Width is text width plus 12 pixels of padding, at least 80 and at most
                    // maxWidth; for example, a 50-pixel caption gives max(62, 80) = 80, then
                    // capped by maxWidth.
                    newButton.Width = Math.Min(Math.Max(textSize.Width + 12, 80), maxWidth);
                }

                // posicion izquierda
                newButton.Left = totalButtonWidth;
                // posicion arriba
                newButton.Top = (pnlButtonContainer.Height + Padding.Bottom) / 2 - newButton.Height / 2;

                // anclar arriba y izquierda
                newButton.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                
                // Top centres the 26-pixel button in the container; with the designer height of 50
                // and zero bottom padding that is 50 / 2 - 26 / 2 = 12.
                pnlButtonContainer.Controls.Add(newButton);

                totalButtonWidth += newButton.Width + 2;

                newButton.Text = text;
                newButton.Tag = button;
                newButton.Click += new EventHandler(OnButton_Click);
            }

            // Each call overwrites the default, so after a SetButtonText call the last button
            // added is the default unless DefaultButton is set afterwards.
            defaultButton = button;
            // Dictionary.Add throws for a key already present and the dictionary is never cleared,
            // so each button value can be added only once per instance.
            buttons.Add(button, newButton);
        }

        /// <summary>
        /// Each overload clears the container, resets the x offset and adds Button1 through
        /// ButtonN, splitting a third of the screen width among them as the per-button cap.
        /// </summary>
        public void SetButtonText(string textButton1)
        {
            using (Graphics grButton = CreateGraphics())
            {
                pnlButtonContainer.Controls.Clear();
                totalButtonWidth = 0;
                // One button may take the whole third; on a 1920-pixel-wide screen that cap is 640
                // pixels.
                int maxWidth = Screen.GetBounds(this).Width / 3;
                AddButton(grButton, maxWidth, ExceptionMessageBoxButton.Button1, textButton1);
            }
        }

        public void SetButtonText(string textButton1, string textButton2)
        {
            using (Graphics grButton = CreateGraphics())
            {
                pnlButtonContainer.Controls.Clear();
                totalButtonWidth = 0;
                // Two buttons share the third; on a 1920-pixel screen each is capped at 320
                // pixels.
                int maxWidth = Screen.GetBounds(this).Width / 3 / 2;
                AddButton(grButton, maxWidth, ExceptionMessageBoxButton.Button1, textButton1);
                AddButton(grButton, maxWidth, ExceptionMessageBoxButton.Button2, textButton2);
            }
        }

        public void SetButtonText(string textButton1, string textButton2, string textButton3)
        {
            using (Graphics grButton = CreateGraphics())
            {
                pnlButtonContainer.Controls.Clear();
                totalButtonWidth = 0;
                int maxWidth = Screen.GetBounds(this).Width / 3 / 3;
                AddButton(grButton, maxWidth, ExceptionMessageBoxButton.Button1, textButton1);
                AddButton(grButton, maxWidth, ExceptionMessageBoxButton.Button2, textButton2);
                AddButton(grButton, maxWidth, ExceptionMessageBoxButton.Button3, textButton3);
            }
        }

        public void SetButtonText(string textButton1, string textButton2, string textButton3, string textButton4)
        {
            using (Graphics grButton = CreateGraphics())
            {
                pnlButtonContainer.Controls.Clear();
                totalButtonWidth = 0;
                // Integer division truncates at each step: 1920 / 3 / 4 gives 160 pixels per
                // button.
                int maxWidth = Screen.GetBounds(this).Width / 3 / 4;
                AddButton(grButton, maxWidth, ExceptionMessageBoxButton.Button1, textButton1);
                AddButton(grButton, maxWidth, ExceptionMessageBoxButton.Button2, textButton2);
                AddButton(grButton, maxWidth, ExceptionMessageBoxButton.Button3, textButton3);
                AddButton(grButton, maxWidth, ExceptionMessageBoxButton.Button4, textButton4);
            }
        }

        public void SetButtonText(string textButton1, string textButton2, string textButton3, string textButton4, string textButton5)
        {
            using (Graphics grButton = CreateGraphics())
            {
                pnlButtonContainer.Controls.Clear();
                totalButtonWidth = 0;
                // 1920 / 3 / 5 gives 128 pixels per button on a 1920-pixel screen.
                int maxWidth = Screen.GetBounds(this).Width / 3 / 5;
                AddButton(grButton, maxWidth, ExceptionMessageBoxButton.Button1, textButton1);
                AddButton(grButton, maxWidth, ExceptionMessageBoxButton.Button2, textButton2);
                AddButton(grButton, maxWidth, ExceptionMessageBoxButton.Button3, textButton3);
                AddButton(grButton, maxWidth, ExceptionMessageBoxButton.Button4, textButton4);
                AddButton(grButton, maxWidth, ExceptionMessageBoxButton.Button5, textButton5);
            }
        }

        public void SetButtonText(string textButton1, string textButton2, string textButton3, string textButton4, string textButton5, string textButton6)
        {
            using (Graphics grButton = CreateGraphics())
            {
                pnlButtonContainer.Controls.Clear();
                totalButtonWidth = 0;
                // With six buttons the cap on a 1920-pixel screen is 106 pixels, so long captions
                // are cut to that width.
                int maxWidth = Screen.GetBounds(this).Width / 3 / 6;
                AddButton(grButton, maxWidth, ExceptionMessageBoxButton.Button1, textButton1);
                AddButton(grButton, maxWidth, ExceptionMessageBoxButton.Button2, textButton2);
                AddButton(grButton, maxWidth, ExceptionMessageBoxButton.Button3, textButton3);
                AddButton(grButton, maxWidth, ExceptionMessageBoxButton.Button4, textButton4);
                AddButton(grButton, maxWidth, ExceptionMessageBoxButton.Button5, textButton5);
                AddButton(grButton, maxWidth, ExceptionMessageBoxButton.Button6, textButton6);
            }
        }

        /// <summary>
        /// Everything here depends on properties and buttons set before Show or ShowDialog, because
        /// the layout is computed once at load.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            Beep();

            switch (symbol)
            {
                case ExceptionMessageBoxSymbol.Information: pbxIcon.Image = SystemIcons.Information.ToBitmap(); break;
                case ExceptionMessageBoxSymbol.Question: pbxIcon.Image = SystemIcons.Question.ToBitmap(); break;
                case ExceptionMessageBoxSymbol.Error: pbxIcon.Image = SystemIcons.Error.ToBitmap(); break;
                case ExceptionMessageBoxSymbol.Warning: pbxIcon.Image = SystemIcons.Warning.ToBitmap(); break;
                case ExceptionMessageBoxSymbol.Security: pbxIcon.Image = SystemIcons.Shield.ToBitmap(); break;
                // A Custom symbol with no CustomSymbol bitmap leaves the image null, so the icon
                // stays hidden.
                case ExceptionMessageBoxSymbol.Custom: pbxIcon.Image = customSymbol; break;
            }

            if (pbxIcon.Image!=null) { pbxIcon.Visible = true; }

            Rectangle screenRect = Screen.GetBounds(this);
            
            // bloqueado
            tlpPanel.SuspendLayout();
            
            // An empty label keeps the designer text of lblDetails.
            if (!string.IsNullOrEmpty(detailsLabel)) { lblDetails.Text = detailsLabel; }
            
            txtMessage.Text = message;
            Exception currException = exception;

            // When only an exception is given, its own message becomes the main text and the
            // details start from its inner exception, so the same message is not shown twice.
            if (currException!=null && string.IsNullOrEmpty(message))
            {
                txtMessage.Text = currException.Message;
                currException = currException.InnerException;
            }

            // ShowLine1 walks the inner-exception chain, filling as many of the five detail lines
            // as there are levels.
            if (currException!=null) { lblDetails.Visible = true; ShowLine1(currException); }
            
            // All detail boxes together may take at most three quarters of the screen height, for
            // example 810 pixels on a 1080-pixel screen.
            int detailsMaxHeight = screenRect.Height * 3 / 4;
            int maxTextWidth = 0;
            int visibleTextBoxCount = 0;
            int currentTextWidth;

            using (Graphics gr = this.CreateGraphics())
            {
                foreach (Control ctrl in tlpPanel.Controls)
                {
                    if (ctrl.Visible && ctrl is RichTextBox)
                    {
                        RichTextBox txtDetails = (RichTextBox)ctrl;

                        // averiguo cuanto espacio necesito para este text box

                        Size clientSize = txtDetails.ClientSize;

                        // Measuring with the box's width and zero height makes word-wrap report
                        // the wrapped text height, which becomes the box's client height rounded
                        // to whole pixels.
                        SizeF textSize = TextRenderer.MeasureText(
                            gr,
                            ctrl.Text,
                            ctrl.Font,
                            new Size(clientSize.Width, 0), TextFormatFlags.TextBoxControl | TextFormatFlags.ExpandTabs | TextFormatFlags.WordBreak
                        );

                        txtDetails.ClientSize = new Size(clientSize.Width, (int)(textSize.Height + 0.5));
                        visibleTextBoxCount += 1;

                        // The widest text edge, measured from the panel's left, drives the form
                        // width later.
                        currentTextWidth = ctrl.Left + (int)Math.Round(textSize.Width);
                        maxTextWidth = Math.Max(maxTextWidth, currentTextWidth);
                    }
                }
            }

            // Subtracting one removes txtMessage from the count, leaving only detail lines.
            this.visibleDetailsCount = visibleTextBoxCount - 1;

            // redimensiono todos los detailstext boxes para que todos tengan el mismo tamaño
            int availableHeightEachTextBox = detailsMaxHeight / visibleTextBoxCount;

            // Every box taller than its equal share is cut down; its vertical scroll bar then
            // carries the rest. With an 810-pixel budget and three visible boxes each gets at most
            // 270.
            foreach (Control ctrl in tlpPanel.Controls)
            {
                if (ctrl.Visible && ctrl is RichTextBox && ctrl.Height > availableHeightEachTextBox)
                {
                    ctrl.Height = availableHeightEachTextBox;
                }
            }

            // desbloqueado
            tlpPanel.ResumeLayout();

            // ajusto ancho

            int totalWidth = totalButtonWidth;

            // Left column width, the wider of the copy strip and the icon including their margins,
            // for example 32 + 9 = 41 for the icon against 26 + 6 = 32 for the strip.
            int parentMargin = 0;

            if (toolStrip.Visible)
            {
                parentMargin = toolStrip.Width + toolStrip.Margin.Horizontal;
            }

            if (pbxIcon.Visible)
            {
                parentMargin = Math.Max(parentMargin, pbxIcon.Width + pbxIcon.Margin.Horizontal);
            }

            // Example: two 80-pixel buttons give 164 and adding the 41-pixel column gives 205; a
            // text edge at 400 then wins, and on a 1920-pixel screen the result stays between 384
            // and 960.
            totalWidth += parentMargin;

            // hacia la izquierda tiene prioridad para estirarse
            // por encima del ancho de los botones tiene prioridad para ponerse grande el formulario
            totalWidth = Math.Max(totalWidth, maxTextWidth);
            
            // ¡PERO! Debe respetar un mínimo de 1/5 del ancho de la pantalla, para que quede bonito
            totalWidth = Math.Max(totalWidth, screenRect.Width / 5);
            
            // y también un máximo del mitad de la pantalla!
            totalWidth = Math.Min(totalWidth, screenRect.Width / 2);

            // pero tiene que respetar el ancho mínimo del textbox de don't show againt, si está visible
            if (chkDontShowAgain.Visible)
            {
                // The check box width is applied after the half-screen cap, so it can push the
                // form wider than half the screen.
                totalWidth = Math.Max(totalWidth, chkDontShowAgain.Width);
            }
            
            // Outer width minus the display area, so the minimum size covers the form's border as
            // well as the content width.
            int calculatedWidthPadding = Width - DisplayRectangle.Width;

            // Only the width is fixed; a zero minimum height lets AutoSize pick the height from
            // the content.
            MinimumSize = new Size(this.Padding.Horizontal + totalWidth + calculatedWidthPadding, 0);

            // Load handlers run here, after the minimum width is in place but before auto-sizing
            // takes effect.
            base.OnLoad(e);
            
            AutoSize = true;
            ResumeLayout(true);

            // Centring comes after the auto-size pass so the final size is used; StartPosition is
            // Manual in the designer.
            CenterToScreen();

            // Resolves to null when DefaultButton is None, in which case focus is left as is.
            Button defaultBtn = buttons[defaultButton];

            if (defaultBtn != null)
            {
                defaultBtn.Focus();

                ActiveControl = defaultBtn;
            }

            // Assigning the form's CancelButton lets Escape click that button; with no cancel
            // button the title-bar close box is removed so the dialog closes only through a
            // button.
            Button cancelBtn = buttons[cancelButton];

            if (cancelBtn != null)
            {
                base.CancelButton = cancelBtn;
            }
            else
            {
                ControlBox = false;
            }
        }

        /// <summary>
        /// Fills the first detail line; its arrow picture appears only when a second line exists,
        /// set in ShowLine2.
        /// </summary>
        private void ShowLine1(Exception detailsException)
        {
            if (detailsException != null)
            {
                txtLine1.Text = detailsException.Message;
                txtLine1.Visible = true;
                ShowLine2(detailsException.InnerException);
            }
        }

        /// <summary>
        /// Each ShowLine step shows its text and arrow and passes the next inner exception down,
        /// stopping at the first null.
        /// </summary>
        private void ShowLine2(Exception detailsException)
        {
            if (detailsException != null)
            {
                pbxLine1.Visible = true;
                txtLine2.Text = detailsException.Message;
                pbxLine2.Visible = true;
                txtLine2.Visible = true;
                ShowLine3(detailsException.InnerException);
            }
        }

        private void ShowLine3(Exception detailsException)
        {
            if (detailsException != null)
            {
                txtLine3.Text = detailsException.Message;
                pbxLine3.Visible = true;
                txtLine3.Visible = true;
                ShowLine4(detailsException.InnerException);
            }
        }

        private void ShowLine4(Exception detailsException)
        {
            if (detailsException != null)
            {
                txtLine4.Text = detailsException.Message;
                pbxLine4.Visible = true;
                txtLine4.Visible = true;
                ShowLine5(detailsException.InnerException);
            }
        }

        private void ShowLine5(Exception detailsException)
        {
            if (detailsException != null)
            {
                txtLine5.Text = detailsException.Message;
                pbxLine5.Visible = true;
                txtLine5.Visible = true;
                ShowMoreLine(detailsException.InnerException);
            }
        }

        /// <summary>
        /// Reached only with a sixth-level inner exception, which is not shown; the label just
        /// signals that more levels exist.
        /// </summary>
        private void ShowMoreLine(Exception exception)
        {
            if (exception != null)
            {
                lblMore.Visible = true;
            }
        }

        /// <summary>
        /// Records the clicked button's value from its Tag before closing, so CustomDialogResult is
        /// set before ShowDialog returns.
        /// </summary>
        void OnButton_Click(object sender, EventArgs e)
        {
            Button button = (Button)sender;
            customDialogResult = (ExceptionMessageBoxButton)button.Tag;

            Close();
        }

        /// <summary>
        /// Fills a full-width band behind the button container in the control colour, then outlines
        /// detail boxes only when there are at least two detail lines.
        /// </summary>
        private void tlpPanel_Paint(object sender, PaintEventArgs e)
        {
            Rectangle buttonContainerBorderRect = pnlButtonContainer.Bounds;

            // quito la parte izquierda y dejo en white el background del buttoncontainer
            buttonContainerBorderRect.X = 0;
            buttonContainerBorderRect.Width = tlpPanel.Width;

            e.Graphics.FillRectangle(SystemBrushes.Control, buttonContainerBorderRect);

            if (visibleDetailsCount > 1)
            {
                foreach (Control ctrl in tlpPanel.Controls)
                {
                    if (ctrl.Visible && ctrl is RichTextBox && ctrl != txtMessage)
                    {
                        Rectangle roundRect = ctrl.Bounds;
                        // Growing the bounds by 2 pixels on every side puts the rounded border
                        // just outside the text box.
                        roundRect.Inflate(2, 2);

                        using (GraphicsPath borderPath = GraphicUtils.CreateRoundRectangle(roundRect, 2))
                        {
                            e.Graphics.DrawPath(SystemPens.ControlLight, borderPath);
                        }
                    }
                }
            }
        }

        private void pnlButtonContainer_SizeChanged(object sender, EventArgs e)
        {
            Console.WriteLine(pnlButtonContainer.Width);
        }

        /// <summary>
        /// Builds a plain-text copy of the dialog: title, main message, each visible detail line
        /// with the details label before the first, and the captions of the buttons in the
        /// container.
        /// </summary>
        private void tsbCopy_Click(object sender, EventArgs e)
        {
            StringBuilder text = new StringBuilder();

            text.AppendFormat("TITLE: {0}", Text);
            text.AppendLine();

            text.AppendLine("------------------------------");
            text.AppendLine();

            text.AppendLine(txtMessage.Text);

            if(txtLine1.Visible)
            {
                text.AppendLine();
                text.AppendLine("------------------------------");
                text.AppendLine(string.Format("{0}:", lblDetails.Text));
                text.AppendLine();
                text.AppendLine(txtLine1.Text);
            }

            if(txtLine2.Visible)
            {
                text.AppendLine();
                text.AppendLine("------------------------------");
                text.AppendLine();
                text.AppendLine(txtLine2.Text);
            }

            if(txtLine3.Visible)
            {
                text.AppendLine();
                text.AppendLine("------------------------------");
                text.AppendLine();
                text.AppendLine(txtLine3.Text);
                text.AppendLine();
            }
            
            if(txtLine4.Visible)
            {
                text.AppendLine("------------------------------");
                text.AppendLine();
                text.AppendLine(txtLine4.Text);
                text.AppendLine();
            }

            if(txtLine5.Visible)
            {
                text.AppendLine();
                text.AppendLine("------------------------------");
                text.AppendLine();
                text.AppendLine(txtLine5.Text);
                text.AppendLine();
            }

            text.AppendLine();
            text.AppendLine("------------------------------");
            text.AppendLine("BUTTONS:");
            text.AppendLine();

            // Each control in the container is cast to Button, so only buttons may be added there.
            foreach (Button btn in pnlButtonContainer.Controls)
            {
                text.AppendLine( btn.Text );
            }

            text.AppendLine("------------------------------");

            Clipboard.SetText(text.ToString());
        }

        /// <summary>
        /// Ctrl+C copies the whole dialog unless the focused control has a text selection, in which
        /// case the normal copy already handled by the base call is kept.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            bool processed = base.ProcessCmdKey(ref msg, keyData);

            switch (keyData)
            {
                case Keys.Control | Keys.C:
                    
                    if ( !ControlCanCopy(ActiveControl) )
                    {
                        tsbCopy.PerformClick();
                        processed = true;
                    }

                break;
            }

            return processed;
        }

        /// <summary>
        /// True only for a text box or combo box with a non-empty selection; null or any other
        /// control returns false.
        /// </summary>
        bool ControlCanCopy(Control control)
        {
            if (control==null) { return false; }
            TextBoxBase textBoxBase = control as TextBoxBase;

            if (textBoxBase!=null && textBoxBase.SelectionLength>0)
            {
                return true;
            }

            ComboBox cmb = control as ComboBox;

            if (cmb!=null && cmb.SelectionLength>0)
            {
                return true;
            }

            return false;
        }

        private void txtMessage_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            try
            {
                // Any failure opening the link is swallowed so it never escapes the dialog.
                Classes.SysUtils.ShellExec(e.LinkText, string.Empty);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Fills from the top of the button container to the bottom of the form, so the area below
        /// the table panel shares the button band's colour.
        /// </summary>
        private void DetailMessageBox_Paint(object sender, PaintEventArgs e)
        {
            // Converting through screen coordinates gives the container's top in the form's client
            // coordinates even though the container sits inside the table panel.
            Point toolStripLocation = pnlButtonContainer.PointToScreen(Point.Empty);

            Rectangle backgroundRect = new Rectangle();
            backgroundRect.X = 0;
            backgroundRect.Width = Width;
            backgroundRect.Y = PointToClient(toolStripLocation).Y;
            backgroundRect.Height = Height - backgroundRect.Y;

            e.Graphics.FillRectangle(SystemBrushes.Control, backgroundRect);
        }
    }
}
