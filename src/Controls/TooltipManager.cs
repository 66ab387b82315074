using System;
using System.Drawing;
using System.Reflection;
using WellaFen.RennoVik.Utilities.Win32;
using S = System.Diagnostics;
using W = System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace WellaFen.RennoVik.Controls
{
    /// <summary>
    /// Shares one ToolTip across the program. Its window is subclassed so that it ignores mouse
    /// hit-testing.
    /// </summary>
    [ToolboxItem(false), ComVisible(false)]
    internal static class TooltipManager
    {
        private static W.ToolTip toolTipControl;
        private static IntPtr oldWndProc;
        private static User32.WndProc newWndProc;

        /// <summary>
        /// Initializes the <see cref="TooltipManager"/> class.
        /// </summary>
        static TooltipManager()
        {
            toolTipControl = new System.Windows.Forms.ToolTip();
        }

        /// <summary>
        /// Subclasses this instance.
        /// </summary>
        private static void SubClass()
        {
            // Subclassing happens only once. The window handle is taken from ToolTip's non-public
            // Handle property through reflection; Mono's ToolTip has none, so there it is skipped.
            if (oldWndProc == IntPtr.Zero && typeof(System.Windows.Forms.ToolTip).GetProperty("Handle", BindingFlags.NonPublic | BindingFlags.Instance) != null)
            {
                IntPtr hWndToolTip = (IntPtr)typeof(System.Windows.Forms.ToolTip).InvokeMember("Handle", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetProperty, null, toolTipControl, null);
                // The delegate is kept in a static field so the garbage collector does not reclaim
                // it while native code still calls it.
                newWndProc = new User32.WndProc(Callback);
                oldWndProc = User32.ChangeWindowProc(hWndToolTip, newWndProc);
            }
        }

        /// <summary>
        /// Unsubclasses the specified object address.
        /// </summary>
        /// <param name="hWnd">Handle to controls window.</param>
        private static void UnsubClass(IntPtr hWnd)
        {
            if (oldWndProc != IntPtr.Zero)
            {
                User32.RestoreWindowProc(hWnd, oldWndProc);
                // Clearing the stored procedure lets SubClass hook the tooltip again if its window
                // is recreated.
                oldWndProc = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Callback implementation.
        /// </summary>
        /// <param name="hWnd">Handle to controls window.</param>
        /// <param name="msg">Window message.</param>
        /// <param name="wParam">W param.</param>
        /// <param name="lParam">L param.</param>
        /// <returns>Pointer to result structure.</returns>
        private static IntPtr Callback(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            try
            {
                switch (msg)
                {
                    // When the window is destroyed, the original window procedure is put back and
                    // handles the message.
                    case (int)WM.NCDESTROY:
                        IntPtr originalWndProc = oldWndProc;
                        UnsubClass(hWnd);
                        return User32.CallWindowProc(originalWndProc, hWnd, msg, wParam, lParam);
                    case (int)WM.NCHITTEST:
                        // Returning HTTRANSPARENT (-1) passes mouse input to the window
                        // underneath, so the tooltip never takes the mouse.
                        return (IntPtr)(-1);
                    default:
                        if (oldWndProc != IntPtr.Zero)
                            return User32.CallWindowProc(oldWndProc, hWnd, msg, wParam, lParam);
                        else
                            return User32.DefWindowProc(hWnd, msg, wParam, lParam);
                }

            }
            catch (Exception ex)
            {
                // Exceptions must not escape into native code. They go to the application's
                // thread-exception handler, and zero is returned.
                W.Application.OnThreadException(ex);
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// Shows the specified tooltip.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <param name="position">The position.</param>
        /// <param name="tooltipText">The tooltip text.</param>
        public static void Show(W.Control control, Point position, string tooltipText)
        {
            SubClass();
            toolTipControl.Show(tooltipText, control, position);
        }

        /// <summary>
        /// Shows the specified tooltip.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <param name="tooltipText">The tooltip text.</param>
        public static void Show(W.Control control, string tooltipText)
        {
            SubClass();
            toolTipControl.SetToolTip(control, tooltipText);
        }

        /// <summary>
        /// Hides the specified tooltip.
        /// </summary>
        /// <param name="control">The control.</param>
        public static void Hide(W.Control control)
        {
            // The text is cleared before hiding so a tooltip set with SetToolTip does not show
            // again on the next hover.
            toolTipControl.SetToolTip(control, string.Empty);
            toolTipControl.Hide(control);
        }
    }
}
