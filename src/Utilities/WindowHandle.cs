/*
 * Wraps a window handle as an IWin32Window. GetBestParkingWindow picks an owner from the program's
 * forms, and the other members look the handle up again as a Form on each call.
 */
using System;
using System.Windows.Forms;

namespace WellaFen.RennoVik.Utilities
{
    /// <summary>
    /// Top-level window used as the owner of a dialog.
    /// </summary>
    internal class WindowHandle : IWin32Window
    {
        private readonly IntPtr handle;

        public WindowHandle(IntPtr handle)
        {
            this.handle = handle;
        }

        public IntPtr Handle
        {
            get { return handle; }
        }

        /// <summary>
        /// The active form of this program, else its last visible open form, else no window.
        /// </summary>
        public static WindowHandle GetBestParkingWindow()
        {
            Form form = Form.ActiveForm;
            // Only runs while no form is active, going from the most recently opened form back to
            // the first.
            for (int i = Application.OpenForms.Count - 1; form == null && i >= 0; i--)
            {
                if (Application.OpenForms[i].Visible)
                    form = Application.OpenForms[i];
            }
            // When no form is found the handle is IntPtr.Zero, which IsValid reports as false.
            return new WindowHandle(form != null ? form.Handle : IntPtr.Zero);
        }

        public bool IsValid()
        {
            return handle != IntPtr.Zero && Control.FromHandle(handle) is Form;
        }

        public bool IsMinimized()
        {
            Form form = Control.FromHandle(handle) as Form;
            return form != null && form.WindowState == FormWindowState.Minimized;
        }

        public void Restore()
        {
            Form form = Control.FromHandle(handle) as Form;
            // Only a minimized form is touched; a maximized one stays maximized.
            if (form != null && form.WindowState == FormWindowState.Minimized)
                form.WindowState = FormWindowState.Normal;
        }
    }
}
