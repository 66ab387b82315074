/*
 * Static helpers that show modal error, warning, information, question and exception dialogs
 * through DetailMessageBox, and turn the pressed button into a bool or a CancelBoolean. Each
 * family of overloads funnels into one full overload that takes owner, title, message and extended
 * text; the shorter ones fill in a null owner, a default title such as "Error" or "Question", and
 * empty extended text. The full overloads choose the caption with DetectTitle (the explicit title,
 * else the owner's form caption, else the default) and the parent window with GetCurrentWindow
 * (the given owner, else the handle from WindowHandle.GetBestParkingWindow, restored if
 * minimized). Non-empty extended text is wrapped in a plain Exception and assigned to the dialog's
 * Exception property. Every DetailMessageBox is created in a using block, so it is disposed after
 * ShowDialog returns and its result has been read.
 */
using System;
using System.Windows.Forms;
using WellaFen.RennoVik.CommonForms;
using System.Drawing;
using WellaFen.RennoVik.Classes;

namespace WellaFen.RennoVik.Utilities
{


    /// <summary>
    /// Ui
    /// </summary>
    internal static class UIMessages
    {

        /// <summary>
        /// Shows the technical details.
        /// </summary>
        public static bool ShowTechnicalDetails = false;

        #region private static string DetectTitle(IWin32Window owner, string userText, string defaultTitle)
        /// <summary>
        /// Detects the title.
        /// </summary>
        private static string DetectTitle(IWin32Window owner, string userText, string defaultTitle)
        {
            // A non-empty caller title wins outright. A null or "" title falls through to the
            // owner-based lookup, which ends at defaultTitle.
            if (!string.IsNullOrEmpty(userText))
                return userText;
            // An example with title "" and owner null: this call cannot find a form, so the result
            // is defaultTitle, such as "Error".
            return DetectTitle(owner, defaultTitle);
        }

        #endregion

        #region private static string DetectTitle(IWin32Window owner, string defaultTitle)
        /// <summary>
        /// Detects the title.
        /// </summary>
        private static string DetectTitle(IWin32Window owner, string defaultTitle)
        {
            // Only a Control owner can lead to a form. For a plain IWin32Window or a null owner,
            // the "as" cast yields null and the default title is used.
            Control c = owner as Control;
            string sOut = string.Empty;
            if (c != null)
            {
                // FindForm looks up from the control to its containing form. A button inside a
                // form captioned "Checksums" therefore yields "Checksums" as the dialog title.
                Form f = c.FindForm();
                if (f != null)
                    sOut = f.Text;
            }
            // This also covers a form whose caption is empty, and a control that is not on any
            // form. In both cases the default, such as "Warning", is returned.
            if (string.IsNullOrEmpty(sOut))
                sOut = defaultTitle;
            return sOut;
        }
        #endregion

        #region private static IWin32Window GetCurrentWindow(IWin32Window other)
        /// <summary>
        /// Gets the current window.
        /// </summary>
        private static IWin32Window GetCurrentWindow(IWin32Window other)
        {
            // A non-null owner is returned as is. It skips the validity and minimized checks that
            // are applied only to the fallback window.
            if (other != null)
                return other;
            return GetCurrentWindow();
        }
        #endregion

        #region private static WindowHandle GetCurrentWindow()
        /// <summary>
        /// Gets the current window.
        /// </summary>
        private static WindowHandle GetCurrentWindow()
        {
            WindowHandle w = WindowHandle.GetBestParkingWindow();
            // An invalid fallback handle gives null. The callers then pass that null straight to
            // ShowDialog as the owner.
            if (!w.IsValid())
                return null;
            // A minimized fallback window is restored before it is returned, so the dialog is not
            // parented to a window that is minimized.
            if (w.IsMinimized())
                w.Restore();
            return w;
        }
        #endregion

        #region public static void ShowException(System.Exception e)
        /// <summary>
        /// Shows the exception.
        /// </summary>
        public static void ShowException(Exception e)
        {
            // Chains to the four-argument overload with no owner, the fixed title "Error", and an
            // empty message. The exception is therefore shown without being wrapped.
            UIMessages.ShowException(null, e, "Error", string.Empty);
        }
        #endregion

        #region public static void ShowException(System.Exception e, string title)
        /// <summary>
        /// Shows the exception.
        /// </summary>
        public static void ShowException(Exception e, string title)
        {
            // There is no owner, so a null or empty title falls back to "Error" inside the full
            // overload, because there is no form to read a caption from.
            UIMessages.ShowException(null, e, title, string.Empty);
        }
        #endregion

        #region public static void ShowException(IWin32Window owner, Exception e)
        /// <summary>
        /// Shows the exception.
        /// </summary>
        public static void ShowException(IWin32Window owner, Exception e)
        {
            // The title comes from the owner's form caption, else "Error". The full overload then
            // runs DetectTitle again on this non-empty value and keeps it unchanged.
            UIMessages.ShowException(owner, e, DetectTitle(owner, "Error"), string.Empty);
        }
        #endregion

        #region public static void ShowException(IWin32Window owner, Exception e, string msg)
        /// <summary>
        /// Shows the exception.
        /// </summary>
        public static void ShowException(IWin32Window owner, Exception e, string msg)
        {
            // Same as the owner-only overload, but a non-empty msg makes the full overload wrap
            // the exception before it is shown.
            UIMessages.ShowException(owner, e, DetectTitle(owner, "Error"), msg);
        }
        #endregion

        #region public static void ShowException(Exception e, string title, string msg)
        /// <summary>
        /// Shows the exception.
        /// </summary>
        public static void ShowException(Exception e, string title, string msg)
        {
            // Chains with a null owner. The window used comes from GetCurrentWindow's fallback,
            // and the title falls back to "Error" if it is empty.
            UIMessages.ShowException(null, e, title, msg);
        }
        #endregion

        #region public static void ShowException(IWin32Window owner, Exception e, string title, string msg)
        /// <summary>
        /// Shows the exception.
        /// </summary>
        public static void ShowException(IWin32Window owner, Exception e, string title, string msg)
        {
            // A ThreadAbortException returns here without showing any dialog. Every other
            // exception type reaches the dialog.
            if (e is System.Threading.ThreadAbortException)
                return;
            // With a message, the given exception becomes the InnerException of a new
            // ApplicationException, and both its Message and Source are msg. Example: msg "Saving
            // failed" over an IOException shows "Saving failed" with the IOException nested inside
            // it.
            if (!string.IsNullOrEmpty(msg))
            {
                e = new ApplicationException(msg, e);
                e.Source = msg;
            }
            using (DetailMessageBox dlg = new DetailMessageBox())
            {
                // The caption is the caller's title if non-empty, else the owner's form caption,
                // else "Error".
                dlg.Text = DetectTitle(owner, title, "Error");
                dlg.Exception = e;
                dlg.Symbol = ExceptionMessageBoxSymbol.Error;
                // There is a single "OK" button, and it is set as both the cancel and the default
                // button.
                dlg.SetButtonText("OK");
                dlg.CancelButton = ExceptionMessageBoxButton.Button1;
                dlg.DefaultButton = ExceptionMessageBoxButton.Button1;
                // The dialog result is never read, so this overload returns nothing about how the
                // dialog was closed.
                dlg.ShowDialog(UIMessages.GetCurrentWindow(owner));
            }
        }
        #endregion

        #region public static void ShowError(string msg)
        /// <summary>
        /// Shows the error.
        /// </summary>
        public static void ShowError(string msg)
        {
            // Chains through the three-argument overload to the full one, with owner null, title
            // "Error" and no extended text.
            UIMessages.ShowError("Error", msg, string.Empty);
        }
        #endregion

        #region public static void ShowError(string title, string msg)
        /// <summary>
        /// Shows the error.
        /// </summary>
        public static void ShowError(string title, string msg)
        {
            // Adds empty extended text, so no detail exception is attached to the dialog.
            UIMessages.ShowError(title, msg, string.Empty);
        }
        #endregion

        #region public static void ShowError(IWin32Window owner, string msg)
        /// <summary>
        /// Shows the error.
        /// </summary>
        public static void ShowError(IWin32Window owner, string msg)
        {
            // The title is taken from the owner's form caption, else "Error", before the call
            // reaches the full overload.
            UIMessages.ShowError(owner, DetectTitle(owner, "Error"), msg, string.Empty);
        }
        #endregion

        #region public static void ShowError(string title, string msg, string extendedMsg)
        /// <summary>
        /// Shows the error.
        /// </summary>
        public static void ShowError(string title, string msg, string extendedMsg)
        {
            // Passes a null owner, so GetCurrentWindow picks the fallback window as the dialog's
            // parent.
            UIMessages.ShowError(null, title, msg, extendedMsg);
        }
        #endregion

        #region public static void ShowError(IWin32Window owner, string title, string msg)
        /// <summary>
        /// Shows the error.
        /// </summary>
        public static void ShowError(IWin32Window owner, string title, string msg)
        {
            // Fills in empty extended text and forwards the owner and title unchanged.
            UIMessages.ShowError(owner, title, msg, string.Empty);
        }
        #endregion

        #region public static void ShowError(IWin32Window owner, string title, string msg, string extendedMsg)
        /// <summary>
        /// Shows the error.
        /// </summary>
        public static void ShowError(IWin32Window owner, string title, string msg, string extendedMsg)
        {
            // This is the full error overload that every ShowError overload ends in. It shows the
            // message text with an Error symbol and a single "OK" button.
            using (DetailMessageBox dlg = new DetailMessageBox())
            {
                dlg.Message = msg;
                dlg.SetButtonText("OK");
                dlg.CancelButton = ExceptionMessageBoxButton.Button1;
                dlg.DefaultButton = ExceptionMessageBoxButton.Button1;
                dlg.Symbol = ExceptionMessageBoxSymbol.Error;
                dlg.Text = DetectTitle(owner, title, "Error");
                // Non-empty extended text is carried as the Message of a new plain Exception. Null
                // or "" leaves the dialog's Exception property unset.
                if (!string.IsNullOrEmpty(extendedMsg))
                    dlg.Exception = new Exception(extendedMsg);
                // The parent is the given owner, else the restored fallback window, else null. The
                // result is not read.
                dlg.ShowDialog(GetCurrentWindow(owner));
            }
        }
        #endregion

        #region public static void ShowWarning(string msg)
        /// <summary>
        /// Shows the warning.
        /// </summary>
        public static void ShowWarning(string msg)
        {
            // Defaults to the title "Warning", no owner and no extended text.
            UIMessages.ShowWarning("Warning", msg, string.Empty);
        }
        #endregion

        #region public static void ShowWarning(string title, string msg)
        /// <summary>
        /// Shows the warning.
        /// </summary>
        public static void ShowWarning(string title, string msg)
        {
            // Adds empty extended text and chains on to the owner-less four-argument overload.
            UIMessages.ShowWarning(title, msg, string.Empty);
        }
        #endregion

        #region public static void ShowWarning(IWin32Window owner, string msg)
        /// <summary>
        /// Shows the warning.
        /// </summary>
        public static void ShowWarning(IWin32Window owner, string msg)
        {
            // The title comes from the owner's form caption, else "Warning".
            UIMessages.ShowWarning(owner, DetectTitle(owner, "Warning"), msg, string.Empty);
        }
        #endregion

        #region public static void ShowWarning(string title, string msg, string extendedMsg)
        /// <summary>
        /// Shows the warning.
        /// </summary>
        public static void ShowWarning(string title, string msg, string extendedMsg)
        {
            // Uses a null owner, so the fallback window becomes the dialog's parent.
            UIMessages.ShowWarning(null, title, msg, extendedMsg);
        }
        #endregion

        #region public static void ShowWarning(IWin32Window owner, string title, string msg)
        /// <summary>
        /// Shows the warning.
        /// </summary>
        public static void ShowWarning(IWin32Window owner, string title, string msg)
        {
            // Fills in empty extended text and keeps the owner and title.
            UIMessages.ShowWarning(owner, title, msg, string.Empty);
        }
        #endregion

        #region public static void ShowWarning(IWin32Window owner, string title, string msg, string extendedMsg)
        /// <summary>
        /// Shows the warning.
        /// </summary>
        public static void ShowWarning(IWin32Window owner, string title, string msg, string extendedMsg)
        {
            // Passes an empty details label. This is the only warning chain that sets
            // DetailsLabel, and here it gets "".
            UIMessages.ShowWarning(owner, title, msg, extendedMsg, string.Empty);
        }
        #endregion

        #region public static void ShowWarning(IWin32Window owner, string title, string msg, string extendedMsg, string detailLabel)
        /// <summary>
        /// Shows the warning.
        /// </summary>
        public static void ShowWarning(IWin32Window owner, string title, string msg, string extendedMsg, string detailLabel)
        {
            // This is the full warning overload. It is the same as ShowError except that it uses
            // the Warning symbol and also sets DetailsLabel.
            using (DetailMessageBox dlg = new DetailMessageBox())
            {
                dlg.Message = msg;
                dlg.SetButtonText("OK");
                dlg.CancelButton = ExceptionMessageBoxButton.Button1;
                dlg.DefaultButton = ExceptionMessageBoxButton.Button1;
                dlg.Symbol = ExceptionMessageBoxSymbol.Warning;
                // DetailsLabel is assigned whatever is passed in, including null or "". It is not
                // checked for emptiness the way extendedMsg is.
                dlg.DetailsLabel = detailLabel;
                // If the title is empty, the caption falls back to the owner's form caption, else
                // "Warning".
                dlg.Text = DetectTitle(owner, title, "Warning");
                // A detail exception is attached only when extendedMsg is non-empty.
                if (!string.IsNullOrEmpty(extendedMsg))
                    dlg.Exception = new Exception(extendedMsg);
                dlg.ShowDialog(GetCurrentWindow(owner));
            }
        }
        #endregion

        #region public static void ShowInformation(string msg)
        /// <summary>
        /// Shows the info.
        /// </summary>
        public static void ShowInformation(string msg)
        {
            // Defaults to the title "Information", no owner and no extended text.
            UIMessages.ShowInformation("Information", msg, string.Empty);
        }
        #endregion

        #region public static void ShowInformation(string title, string msg)
        /// <summary>
        /// Shows the info.
        /// </summary>
        public static void ShowInformation(string title, string msg)
        {
            // Adds empty extended text and chains to the owner-less overload.
            UIMessages.ShowInformation(title, msg, string.Empty);
        }
        #endregion

        #region public static void ShowInformation(IWin32Window owner, string msg)
        /// <summary>
        /// Shows the info.
        /// </summary>
        public static void ShowInformation(IWin32Window owner, string msg)
        {
            // The title comes from the owner's form caption, else "Information".
            UIMessages.ShowInformation(owner, DetectTitle(owner, "Information"), msg, string.Empty);
        }
        #endregion

        #region public static void ShowInformation(string title, string msg, string extendedMsg)
        /// <summary>
        /// Shows the info.
        /// </summary>
        public static void ShowInformation(string title, string msg, string extendedMsg)
        {
            // Uses a null owner, so the parent comes from GetCurrentWindow's fallback.
            UIMessages.ShowInformation(null, title, msg, extendedMsg);
        }
        #endregion

        #region public static void ShowInformation(IWin32Window owner, string title, string msg)
        /// <summary>
        /// Shows the info.
        /// </summary>
        public static void ShowInformation(IWin32Window owner, string title, string msg)
        {
            // Fills in empty extended text and keeps the owner and title.
            UIMessages.ShowInformation(owner, title, msg, string.Empty);
        }
        #endregion

        #region public static void ShowInformation(IWin32Window owner, string title, string msg, string extendedMsg)
        /// <summary>
        /// Shows the info.
        /// </summary>
        public static void ShowInformation(IWin32Window owner, string title, string msg, string extendedMsg)
        {
            // This is the full information overload. It shows a single "OK" button with the
            // Information symbol and ignores the result.
            using (DetailMessageBox dlg = new DetailMessageBox())
            {
                dlg.Message = msg;
                dlg.SetButtonText("OK");
                dlg.CancelButton = ExceptionMessageBoxButton.Button1;
                dlg.DefaultButton = ExceptionMessageBoxButton.Button1;
                dlg.Symbol = ExceptionMessageBoxSymbol.Information;
                dlg.Text = DetectTitle(owner, title, "Information");
                if (!string.IsNullOrEmpty(extendedMsg))
                    dlg.Exception = new Exception(extendedMsg);
                dlg.ShowDialog(GetCurrentWindow(owner));
            }
        }
        #endregion

        #region public static bool ShowYesNoQuestion(string msg)
        /// <summary>
        /// Shows the question.
        /// </summary>
        public static bool ShowYesNoQuestion(string msg)
        {
            // Defaults to the title "Question". The returned bool is true only for "Yes".
            return UIMessages.ShowYesNoQuestion("Question", msg, string.Empty);
        }
        #endregion

        #region public static bool ShowYesNoQuestion(string title, string msg)
        /// <summary>
        /// Shows the question.
        /// </summary>
        public static bool ShowYesNoQuestion(string title, string msg)
        {
            // Adds empty extended text and chains to the owner-less overload.
            return UIMessages.ShowYesNoQuestion(title, msg, string.Empty);
        }
        #endregion

        #region public static bool ShowYesNoQuestion(IWin32Window owner, string msg)
        /// <summary>
        /// Shows the question.
        /// </summary>
        public static bool ShowYesNoQuestion(IWin32Window owner, string msg)
        {
            // The title comes from the owner's form caption, else "Question".
            return UIMessages.ShowYesNoQuestion(owner, DetectTitle(owner, "Question"), msg, string.Empty);
        }
        #endregion

        #region public static bool ShowYesNoQuestion(string title, string msg, string extendedMsg)
        /// <summary>
        /// Shows the question.
        /// </summary>
        public static bool ShowYesNoQuestion(string title, string msg, string extendedMsg)
        {
            // Uses a null owner, so the parent comes from GetCurrentWindow's fallback.
            return UIMessages.ShowYesNoQuestion(null, title, msg, extendedMsg);
        }
        #endregion

        #region public static bool ShowYesNoQuestion(IWin32Window owner, string title, string msg)
        /// <summary>
        /// Shows the question.
        /// </summary>
        public static bool ShowYesNoQuestion(IWin32Window owner, string title, string msg)
        {
            // Fills in empty extended text and keeps the owner and title.
            return UIMessages.ShowYesNoQuestion(owner, title, msg, string.Empty);
        }
        #endregion

        #region public static bool ShowYesNoQuestion(IWin32Window owner, string title, string msg, string extendedMsg)
        /// <summary>
        /// Shows the question.
        /// </summary>
        public static bool ShowYesNoQuestion(IWin32Window owner, string title, string msg, string extendedMsg)
        {
            // This is the full Yes/No question overload. Button1 is "Yes" and Button2 is "No".
            using (DetailMessageBox dlg = new DetailMessageBox())
            {
                dlg.Message = msg;
                dlg.Symbol = ExceptionMessageBoxSymbol.Question;
                dlg.Text = DetectTitle(owner, title, "Question");
                // No CancelButton is assigned here, unlike the single-button and three-button
                // dialogs. Only the default button is set.
                dlg.SetButtonText("Yes", "No");
                dlg.DefaultButton = ExceptionMessageBoxButton.Button1;
                if (!string.IsNullOrEmpty(extendedMsg))
                    dlg.Exception = new Exception(extendedMsg);
                dlg.ShowDialog(GetCurrentWindow(owner));
                // The result is true only when CustomDialogResult is Button1 ("Yes"). "No" or any
                // other result gives false.
                return dlg.CustomDialogResult == ExceptionMessageBoxButton.Button1;
            }
        }
        #endregion

        #region public static bool ShowYesNoWarning(string msg)
        /// <summary>
        /// Shows the question.
        /// </summary>
        public static bool ShowYesNoWarning(string msg)
        {
            // Same as ShowYesNoQuestion, but the default title is "Important Question" and the
            // full overload uses the Warning symbol.
            return UIMessages.ShowYesNoWarning("Important Question", msg, string.Empty);
        }
        #endregion

        #region public static bool ShowYesNoWarning(string title, string msg)
        /// <summary>
        /// Shows the question.
        /// </summary>
        public static bool ShowYesNoWarning(string title, string msg)
        {
            // Adds empty extended text and chains to the owner-less overload.
            return UIMessages.ShowYesNoWarning(title, msg, string.Empty);
        }
        #endregion

        #region public static bool ShowYesNoWarning(IWin32Window owner, string msg)
        /// <summary>
        /// Shows the question.
        /// </summary>
        public static bool ShowYesNoWarning(IWin32Window owner, string msg)
        {
            // The title comes from the owner's form caption, else "Important Question".
            return UIMessages.ShowYesNoWarning(owner, DetectTitle(owner, "Important Question"), msg, string.Empty);
        }
        #endregion

        #region public static bool ShowYesNoWarning(string title, string msg, string extendedMsg)
        /// <summary>
        /// Shows the question.
        /// </summary>
        public static bool ShowYesNoWarning(string title, string msg, string extendedMsg)
        {
            // Uses a null owner, so the parent comes from GetCurrentWindow's fallback.
            return UIMessages.ShowYesNoWarning(null, title, msg, extendedMsg);
        }
        #endregion

        #region public static bool ShowYesNoWarning(IWin32Window owner, string title, string msg)
        /// <summary>
        /// Shows the question.
        /// </summary>
        public static bool ShowYesNoWarning(IWin32Window owner, string title, string msg)
        {
            // Fills in empty extended text and keeps the owner and title.
            return UIMessages.ShowYesNoWarning(owner, title, msg, string.Empty);
        }
        #endregion

        #region public static bool ShowYesNoWarning(IWin32Window owner, string title, string msg, string extendedMsg)
        /// <summary>
        /// Shows the question.
        /// </summary>
        public static bool ShowYesNoWarning(IWin32Window owner, string title, string msg, string extendedMsg)
        {
            // This is the full Yes/No warning overload. It uses the Warning symbol, makes "Yes"
            // the default, and assigns no cancel button.
            using (DetailMessageBox dlg = new DetailMessageBox())
            {
                dlg.Message = msg;
                dlg.Symbol = ExceptionMessageBoxSymbol.Warning;
                dlg.SetButtonText("Yes", "No");
                dlg.DefaultButton = ExceptionMessageBoxButton.Button1;
                dlg.Text = DetectTitle(owner, title, "Important Question");
                if (!string.IsNullOrEmpty(extendedMsg))
                    dlg.Exception = new Exception(extendedMsg);
                dlg.ShowDialog(GetCurrentWindow(owner));
                // Any result other than Button1 ("Yes") maps to false. A caller therefore cannot
                // tell "No" apart from any other way of closing the dialog.
                return dlg.CustomDialogResult == ExceptionMessageBoxButton.Button1;
            }
        }
        #endregion

        #region public static CancelBoolean ShowYesNoCancelQuestion(string msg)
        /// <summary>
        /// Shows the question.
        /// </summary>
        public static CancelBoolean ShowYesNoCancelQuestion(string msg)
        {
            // Defaults to the title "Question" and returns a three-way CancelBoolean.
            return UIMessages.ShowYesNoCancelQuestion("Question", msg, string.Empty);
        }
        #endregion

        #region public static CancelBoolean ShowYesNoCancelQuestion(string title, string msg)
        /// <summary>
        /// Shows the question.
        /// </summary>
        public static CancelBoolean ShowYesNoCancelQuestion(string title, string msg)
        {
            // Adds empty extended text and chains to the owner-less overload.
            return UIMessages.ShowYesNoCancelQuestion(title, msg, string.Empty);
        }
        #endregion

        #region public static CancelBoolean ShowYesNoCancelQuestion(IWin32Window owner, string msg)
        /// <summary>
        /// Shows the question.
        /// </summary>
        public static CancelBoolean ShowYesNoCancelQuestion(IWin32Window owner, string msg)
        {
            // The title comes from the owner's form caption, else "Question".
            return UIMessages.ShowYesNoCancelQuestion(owner, DetectTitle(owner, "Question"), msg, string.Empty);
        }
        #endregion

        #region public static CancelBoolean ShowYesNoCancelQuestion(string title, string msg, string extendedMsg)
        /// <summary>
        /// Shows the question.
        /// </summary>
        public static CancelBoolean ShowYesNoCancelQuestion(string title, string msg, string extendedMsg)
        {
            // Uses a null owner, so the parent comes from GetCurrentWindow's fallback.
            return UIMessages.ShowYesNoCancelQuestion(null, title, msg, extendedMsg);
        }
        #endregion

        #region public static CancelBoolean ShowYesNoCancelQuestion(IWin32Window owner, string title, string msg)
        /// <summary>
        /// Shows the question.
        /// </summary>
        public static CancelBoolean ShowYesNoCancelQuestion(IWin32Window owner, string title, string msg)
        {
            // Fills in empty extended text and keeps the owner and title.
            return UIMessages.ShowYesNoCancelQuestion(owner, title, msg, string.Empty);
        }
        #endregion

        #region public static CancelBoolean ShowYesNoCancelQuestion(IWin32Window owner, string title, string msg, string extendedMsg)
        /// <summary>
        /// Shows the question.
        /// </summary>
        public static CancelBoolean ShowYesNoCancelQuestion(IWin32Window owner, string title, string msg, string extendedMsg)
        {
            // This is the full Yes/No/Cancel question overload. Button1, Button2 and Button3 are
            // "Yes", "No" and "Cancel".
            using (DetailMessageBox dlg = new DetailMessageBox())
            {
                dlg.Message = msg;
                dlg.Symbol = ExceptionMessageBoxSymbol.Question;
                dlg.Text = DetectTitle(owner, title, "Question");
                dlg.SetButtonText("Yes", "No", "Cancel");
                // "Cancel" is the dialog's cancel button, while "Yes" stays the default button.
                dlg.CancelButton = ExceptionMessageBoxButton.Button3;
                dlg.DefaultButton = ExceptionMessageBoxButton.Button1;
                if (!string.IsNullOrEmpty(extendedMsg))
                    dlg.Exception = new Exception(extendedMsg);
                dlg.ShowDialog(GetCurrentWindow(owner));
                // Button1 maps to True and Button2 maps to False. Every other result, including
                // Button3, falls through to Cancel.
                if (dlg.CustomDialogResult == ExceptionMessageBoxButton.Button1)
                    return CancelBoolean.True;
                else if (dlg.CustomDialogResult == ExceptionMessageBoxButton.Button2)
                    return CancelBoolean.False;
                return CancelBoolean.Cancel;
            }
        }
        #endregion

        #region public static CancelBoolean ShowYesNoCancelWarning(string msg)
        /// <summary>
        /// Shows the question.
        /// </summary>
        public static CancelBoolean ShowYesNoCancelWarning(string msg)
        {
            // Same as the Yes/No/Cancel question, but the default title is "Important Question"
            // and the full overload uses the Warning symbol.
            return UIMessages.ShowYesNoCancelWarning("Important Question", msg, string.Empty);
        }
        #endregion

        #region public static CancelBoolean ShowYesNoCancelWarning(string title, string msg)
        /// <summary>
        /// Shows the question.
        /// </summary>
        public static CancelBoolean ShowYesNoCancelWarning(string title, string msg)
        {
            // Adds empty extended text and chains to the owner-less overload.
            return UIMessages.ShowYesNoCancelWarning(title, msg, string.Empty);
        }
        #endregion

        #region public static CancelBoolean ShowYesNoCancelWarning(IWin32Window owner, string msg)
        /// <summary>
        /// Shows the question.
        /// </summary>
        public static CancelBoolean ShowYesNoCancelWarning(IWin32Window owner, string msg)
        {
            // The title comes from the owner's form caption, else "Important Question".
            return UIMessages.ShowYesNoCancelWarning(owner, DetectTitle(owner, "Important Question"), msg, string.Empty);
        }
        #endregion

        #region public static CancelBoolean ShowYesNoCancelWarning(string title, string msg, string extendedMsg)
        /// <summary>
        /// Shows the question.
        /// </summary>
        public static CancelBoolean ShowYesNoCancelWarning(string title, string msg, string extendedMsg)
        {
            // Uses a null owner, so the parent comes from GetCurrentWindow's fallback.
            return UIMessages.ShowYesNoCancelWarning(null, title, msg, extendedMsg);
        }
        #endregion

        #region public static CancelBoolean ShowYesNoCancelWarning(IWin32Window owner, string title, string msg)
        /// <summary>
        /// Shows the question.
        /// </summary>
        public static CancelBoolean ShowYesNoCancelWarning(IWin32Window owner, string title, string msg)
        {
            // Fills in empty extended text and keeps the owner and title.
            return UIMessages.ShowYesNoCancelWarning(owner, title, msg, string.Empty);
        }
        #endregion

        #region public static CancelBoolean ShowYesNoCancelWarning(IWin32Window owner, string title, string msg, string extendedMsg)
        /// <summary>
        /// Shows the question.
        /// </summary>
        public static CancelBoolean ShowYesNoCancelWarning(IWin32Window owner, string title, string msg, string extendedMsg)
        {
            // This is the full Yes/No/Cancel warning overload. Its only difference from the
            // question form is the Warning symbol and the default caption.
            using (DetailMessageBox dlg = new DetailMessageBox())
            {
                dlg.Message = msg;
                dlg.Symbol = ExceptionMessageBoxSymbol.Warning;
                dlg.Text = DetectTitle(owner, title, "Important Question");
                dlg.SetButtonText("Yes", "No", "Cancel");
                dlg.CancelButton = ExceptionMessageBoxButton.Button3;
                dlg.DefaultButton = ExceptionMessageBoxButton.Button1;
                if (!string.IsNullOrEmpty(extendedMsg))
                    dlg.Exception = new Exception(extendedMsg);
                dlg.ShowDialog(GetCurrentWindow(owner));
                // The mapping is Yes → True and No → False. Anything else, including "Cancel",
                // returns Cancel.
                if (dlg.CustomDialogResult == ExceptionMessageBoxButton.Button1)
                    return CancelBoolean.True;
                else if (dlg.CustomDialogResult == ExceptionMessageBoxButton.Button2)
                    return CancelBoolean.False;
                return CancelBoolean.Cancel;
            }
        }
        #endregion

        #region public static CancelBoolean ShowYesNoLaterQuestion(string msg)
        /// <summary>
        /// Shows the question.
        /// </summary>
        public static CancelBoolean ShowYesNoLaterQuestion(string msg)
        {
            // Defaults to the title "Question". The third answer, "Ask me later", is reported as
            // CancelBoolean.Cancel.
            return UIMessages.ShowYesNoLaterQuestion("Question", msg, string.Empty);
        }
        #endregion

        #region public static CancelBoolean ShowYesNoLaterQuestion(string title, string msg)
        /// <summary>
        /// Shows the question.
        /// </summary>
        public static CancelBoolean ShowYesNoLaterQuestion(string title, string msg)
        {
            // Adds empty extended text and chains to the owner-less overload.
            return UIMessages.ShowYesNoLaterQuestion(title, msg, string.Empty);
        }
        #endregion

        #region public static CancelBoolean ShowYesNoLaterQuestion(IWin32Window owner, string msg)
        /// <summary>
        /// Shows the question.
        /// </summary>
        public static CancelBoolean ShowYesNoLaterQuestion(IWin32Window owner, string msg)
        {
            // The title comes from the owner's form caption, else "Question".
            return UIMessages.ShowYesNoLaterQuestion(owner, DetectTitle(owner, "Question"), msg, string.Empty);
        }
        #endregion

        #region public static CancelBoolean ShowYesNoLaterQuestion(string title, string msg, string extendedMsg)
        /// <summary>
        /// Shows the question.
        /// </summary>
        public static CancelBoolean ShowYesNoLaterQuestion(string title, string msg, string extendedMsg)
        {
            // Uses a null owner, so the parent comes from GetCurrentWindow's fallback.
            return UIMessages.ShowYesNoLaterQuestion(null, title, msg, extendedMsg);
        }
        #endregion

        #region public static CancelBoolean ShowYesNoLaterQuestion(IWin32Window owner, string title, string msg)
        /// <summary>
        /// Shows the question.
        /// </summary>
        public static CancelBoolean ShowYesNoLaterQuestion(IWin32Window owner, string title, string msg)
        {
            // Fills in empty extended text and keeps the owner and title.
            return UIMessages.ShowYesNoLaterQuestion(owner, title, msg, string.Empty);
        }
        #endregion

        #region public static CancelBoolean ShowYesNoLaterQuestion(IWin32Window owner, string title, string msg, string extendedMsg)
        /// <summary>
        /// Shows the question.
        /// </summary>
        public static CancelBoolean ShowYesNoLaterQuestion(IWin32Window owner, string title, string msg, string extendedMsg)
        {
            // This is the full Yes/No/"Ask me later" overload. Unlike the Cancel variants, it
            // assigns no CancelButton.
            using (DetailMessageBox dlg = new DetailMessageBox())
            {
                dlg.Message = msg;
                dlg.Symbol = ExceptionMessageBoxSymbol.Question;
                dlg.SetButtonText("Yes", "No", "Ask me later");
                dlg.DefaultButton = ExceptionMessageBoxButton.Button1;
                dlg.Text = DetectTitle(owner, title, "Question");
                if (!string.IsNullOrEmpty(extendedMsg))
                    dlg.Exception = new Exception(extendedMsg);
                dlg.ShowDialog(GetCurrentWindow(owner));
                // Button1 maps to True and Button2 maps to False. "Ask me later" (Button3), or any
                // other result, returns Cancel.
                if (dlg.CustomDialogResult == ExceptionMessageBoxButton.Button1)
                    return CancelBoolean.True;
                else if (dlg.CustomDialogResult == ExceptionMessageBoxButton.Button2)
                    return CancelBoolean.False;
                return CancelBoolean.Cancel;
            }
        }
        #endregion

        #region public static DialogResult ShowDialog(Form form)
        /// <summary>
        /// Shows the dialog.
        /// </summary>
        public static DialogResult ShowDialog(Form form)
        {
            // A null form is rejected before any window lookup or restore takes place.
            if (form == null)
                throw new ArgumentNullException("form");
            // Always uses the fallback window, because this method takes no owner. The result may
            // be null when the fallback handle is invalid.
            WindowHandle h = GetCurrentWindow();
            DialogResult dret = form.ShowDialog(h);
            // When a fallback window was found, it is restored once more after the modal form
            // closes. The form's DialogResult is then returned unchanged.
            if (h != null)
                h.Restore();
            return dret;
        }
        #endregion

        #region internal static CancelBoolean ShowRetrySkipCancelQuestion(IWin32Window owner, string title, string msg, string extendedMsg, Bitmap bitmap)
        /// <summary>
        /// Shows the question.
        /// </summary>
        internal static CancelBoolean ShowRetrySkipCancelQuestion(IWin32Window owner, string title,
            string msg, string extendedMsg, Bitmap bitmap)
        {
            // This is the Retry/Skip/Cancel prompt. It works like the Yes/No/Cancel question, but
            // can also show a caller-supplied image.
            using (DetailMessageBox dlg = new DetailMessageBox())
            {
                dlg.Message = msg;
                dlg.Symbol = ExceptionMessageBoxSymbol.Question;
                dlg.SetButtonText("Retry", "Skip", "Cancel");
                // "Cancel" is the dialog's cancel button, and "Retry" is the default button.
                dlg.CancelButton = ExceptionMessageBoxButton.Button3;
                dlg.DefaultButton = ExceptionMessageBoxButton.Button1;
                // CustomSymbol is assigned only when a bitmap is given. A null bitmap leaves
                // CustomSymbol untouched.
                if (bitmap != null)
                    dlg.CustomSymbol = bitmap;
                // If the title is empty, the caption falls back to the owner's form caption, else
                // "Question".
                dlg.Text = DetectTitle(owner, title, "Question");
                if (!string.IsNullOrEmpty(extendedMsg))
                    dlg.Exception = new Exception(extendedMsg);
                dlg.ShowDialog(GetCurrentWindow(owner));
                // Retry maps to True and Skip maps to False. "Cancel", or any other result, falls
                // through to CancelBoolean.Cancel.
                if (dlg.CustomDialogResult == ExceptionMessageBoxButton.Button1)
                    return CancelBoolean.True;
                else if (dlg.CustomDialogResult == ExceptionMessageBoxButton.Button2)
                    return CancelBoolean.False;
                return CancelBoolean.Cancel;
            }
        }
        #endregion

    }
}
