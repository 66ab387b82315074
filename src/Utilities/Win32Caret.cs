/*
 * Wraps the Win32 caret calls for one window. Create makes a caret for the window's handle, Show,
 * Hide and SetPosition act on it, and Dispose destroys it.
 */
using System;
using System.Windows.Forms;
namespace WellaFen.RennoVik.Utilities
{
    class Win32Caret : IDisposable
    {
        private IWin32Window window;

        public Win32Caret(IWin32Window window)
        {
            this.window = window;
        }

        public bool Create(int width, int height)
        {
            return Win32.User32.CreateCaret(window.Handle, 0, width, height);
        }

        public void Hide()
        {
            Win32.User32.HideCaret(window.Handle);
        }

        public void Show()
        {
            Win32.User32.ShowCaret(window.Handle);
        }

        public bool SetPosition(int x, int y)
        {
            // No handle is passed because the Win32 caret belongs to the calling thread, not to a
            // window.
            return Win32.User32.SetCaretPos(x, y);
        }

        public void Dispose()
        {
            Win32.User32.DestroyCaret();
        }
    }
}
