namespace WellaFen.RennoVik.Utilities.WinPEFile
{
    using System;

    /// <summary>
    /// Raised before a stream changes its length; a handler throws to refuse the change.
    /// </summary>
    public class StreamSizeChangingEventArgs : EventArgs
    {
        int newSize;

        public StreamSizeChangingEventArgs(int newSize)
        {
            this.newSize = newSize;
        }

        public int NewSize
        {
            get
            {
                return this.newSize;
            }
        }
    }
}
