/*
 * Warns listeners before each length change. SetLength, Write and WriteByte work out the length
 * the call would leave and raise SizeChanging before calling the base stream, so a handler that
 * throws stops the change.
 */
namespace WellaFen.RennoVik.Utilities.WinPEFile
{
    using System;
    using System.IO;

    /// <summary>
    /// Memory stream that raises SizeChanging before its length changes by SetLength or by a write
    /// past its end.
    /// </summary>
    public class NotifyingMemoryStream : MemoryStream
    {
        public event EventHandler<StreamSizeChangingEventArgs> SizeChanging;

        public override void SetLength(long value)
        {
            this.OnSizeChanging(value);
            base.SetLength(value);
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            // A write that ends inside the data keeps the length. For example, Length 10, Position
            // 8 and count 4 give 12.
            this.OnSizeChanging(Math.Max(this.Length, this.Position + count));
            base.Write(buffer, offset, count);
        }

        public override void WriteByte(byte value)
        {
            this.OnSizeChanging(Math.Max(this.Length, this.Position + 1));
            base.WriteByte(value);
        }

        void OnSizeChanging(long newSize)
        {
            if (newSize != this.Length && this.SizeChanging != null)
            {
                this.SizeChanging(this, new StreamSizeChangingEventArgs((int)newSize));
            }
        }
    }
}
