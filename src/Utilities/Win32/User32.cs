/*
 * Declares the user32 calls the program makes through platform invoke: message beeps, child
 * windows and messages, subclassing a window by swapping its window procedure, freeing icons and
 * managing the caret. ChangeWindowProc and RestoreWindowProc wrap SetWindowLong so callers pass a
 * managed delegate in and get back the old procedure pointer to forward to and later put back.
 */
namespace WellaFen.RennoVik.Utilities.Win32
{
    using System;
    using System.Runtime.InteropServices;

    internal static class User32
    {
        #region Constants
        /// <summary>
        /// GetWindow with GW_CHILD returns the first child at the top of the Z order, or zero when
        /// there is none.
        /// </summary>
        public const uint GW_CHILD = 5;
        public const uint EM_REPLACESEL = 0x00C2;
        public const int WM_PASTE = 0x0302;
        private const int GWL_WNDPROC = -4;
        #endregion

        public enum BeepType : uint
        {
            Hand = 0x00000010,
            Exclamation = 0x00000030,
            Asterisk = 0x00000040
        }

        public delegate IntPtr WndProc(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern bool MessageBeep(BeepType uType);

        [DllImport("user32.dll")]
        public static extern IntPtr GetWindow(IntPtr hWnd, uint uCmd);

        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, uint msg, int wParam, IntPtr lParam);

        /// <summary>
        /// The int overload suits messages whose lParam is a plain number; the IntPtr one suits a
        /// pointer or handle.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, uint msg, int wParam, int lParam);

        #region Window procedure
        [DllImport("user32.dll")]
        private static extern IntPtr SetWindowLong(IntPtr hWnd, int nIndex, WndProc newProc);

        [DllImport("user32.dll")]
        private static extern IntPtr SetWindowLong(IntPtr hWnd, int nIndex, IntPtr newProc);

        /// <summary>
        /// Returns the previous window procedure. The caller keeps <paramref name="newProc"/> alive
        /// while the window uses it.
        /// </summary>
        public static IntPtr ChangeWindowProc(IntPtr hWnd, WndProc newProc)
        {
            // Messages the new procedure does not handle go on through CallWindowProc with the
            // pointer returned here, and the same pointer is what RestoreWindowProc takes.
            return SetWindowLong(hWnd, GWL_WNDPROC, newProc);
        }

        public static void RestoreWindowProc(IntPtr hWnd, IntPtr oldProc)
        {
            // Restoring must come before the delegate from ChangeWindowProc may be collected,
            // since the window calls it until then.
            SetWindowLong(hWnd, GWL_WNDPROC, oldProc);
        }

        [DllImport("user32.dll")]
        public static extern IntPtr CallWindowProc(IntPtr prevProc, IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern IntPtr DefWindowProc(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
        #endregion

        [DllImport("user32.dll")]
        public static extern bool DestroyIcon(IntPtr hIcon);

        #region Caret
        /// <summary>
        /// A zero <paramref name="hBitmap"/> gives a solid caret.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool CreateCaret(IntPtr hWnd, int hBitmap, int nWidth, int nHeight);

        [DllImport("user32.dll")]
        public static extern bool HideCaret(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern bool ShowCaret(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern bool SetCaretPos(int x, int y);

        [DllImport("user32.dll")]
        public static extern bool DestroyCaret();
        #endregion
    }
}
