using System;
using System.IO;
using ICSharpCode.SharpZipLib.Core;
namespace WellaFen.RennoVik.Utilities.SharpZipLib.Core
{
    /// <summary>
    /// This static class provides simple Stream utility functions.
    /// </summary>
    public sealed class StreamUtils
    {
        #region Stream functions

        /// <summary>
        /// Read from a <see cref="Stream"></see> ensuring all the required data is read.
        /// </summary>
        /// <param name="stream">The stream to read.</param>
        /// <param name="buffer">The buffer to fill.</param>
        static public void ReadFully(Stream stream, byte[] buffer)
        {
            ReadFully(stream, buffer, 0, buffer.Length);
        }

        /// <summary>
        /// Read from a <see cref="Stream"></see>  ensuring that all the
        /// required data is read.
        /// </summary>
        /// <param name="stream">The stream to read.</param>
        /// <param name="buffer">The buffer to store read data in.</param>
        /// <param name="offset">The offset to start storing data at.</param>
        /// <param name="count">The maximum number of bytes to read.</param>
        /// <exception cref="System.ArgumentNullException">Thrown if either buffer or stream is null.</exception>
        static public void ReadFully(Stream stream, byte[] buffer, int offset, int count)
        {
            if (stream == null)
                throw new System.ArgumentNullException("stream");

            if (buffer == null)
                throw new System.ArgumentNullException("buffer");

            // Offset can equal length when buffer and count are 0.
            if ((offset < 0) || (offset > buffer.Length))
            {
                throw new System.ArgumentOutOfRangeException("offset");
            }

            if ((count < 0) || ((offset + count) > buffer.Length))
            {
                throw new System.ArgumentOutOfRangeException("count");
            }

            // Stream.Read may return fewer bytes than asked, so the loop runs until count reaches
            // zero.
            while (count > 0)
            {
                int readCount = stream.Read(buffer, offset, count);
                // A return of 0 means the stream ended before the buffer was full. The bytes read
                // so far stay in the buffer.
                if (readCount <= 0)
                {
                    throw new EndOfStreamException();
                }

                offset += readCount;
                count -= readCount;
            }
        }

        /// <summary>
        /// Copy the contents of one <see cref="Stream"/> to another.
        /// </summary>
        /// <param name="source">The stream to source data from.</param>
        /// <param name="destination">The stream to write data to.</param>
        /// <param name="buffer">The buffer to use during copying.</param>
        static public void Copy(Stream source, Stream destination, byte[] buffer)
        {
            if (source == null)
            {
                throw new System.ArgumentNullException("source");
            }

            if (destination == null)
            {
                throw new System.ArgumentNullException("destination");
            }

            if (buffer == null)
            {
                throw new System.ArgumentNullException("buffer");
            }

            // Ensure a reasonable size of buffer is used without being prohibitive.
            if (buffer.Length < 128)
            {
                throw new System.ArgumentException("Buffer is too small", "buffer");
            }

            bool copying = true;

            while (copying)
            {
                // The loop stops only when Read returns 0. The destination is flushed once, at the
                // end.
                int bytesRead = source.Read(buffer, 0, buffer.Length);
                if (bytesRead > 0)
                {
                    destination.Write(buffer, 0, bytesRead);
                }
                else
                {
                    destination.Flush();
                    copying = false;
                }
            }
        }

        static public void Copy(Stream source, Stream destination, byte[] buffer, ProgressHandler progressHandler, TimeSpan updateInterval, object sender, string name)
        {
            Copy(source, destination, buffer, progressHandler, updateInterval, sender, name, -1);
        }

        /// <summary>
        /// A fixedTarget of 0 or more sets the total. With -1, a seekable source gives the bytes
        /// left from its position, and an unseekable source leaves the target at 0, meaning
        /// unknown.
        /// </summary>
        static public void Copy(Stream source, Stream destination, byte[] buffer, ProgressHandler progressHandler, TimeSpan updateInterval, object sender, string name, long fixedTarget)
        {
            if (source == null)
            {
                throw new System.ArgumentNullException("source");
            }

            if (destination == null)
            {
                throw new System.ArgumentNullException("destination");
            }

            if (buffer == null)
            {
                throw new System.ArgumentNullException("buffer");
            }

            // Ensure a reasonable size of buffer is used without being prohibitive.
            if (buffer.Length < 128)
            {
                throw new System.ArgumentException("Buffer is too small", "buffer");
            }

            if (progressHandler == null)
            {
                throw new System.ArgumentNullException("progressHandler");
            }

            bool copying = true;

            DateTime marker = DateTime.Now;
            long processed = 0;
            long target = 0;
            if (fixedTarget >= 0)
            {
                target = fixedTarget;
            }
            else if (source.CanSeek)
            {
                target = source.Length - source.Position;
            }


            // Always fire 0% progress..
            ProgressEventArgs args = new ProgressEventArgs(name, processed, target);
            // ContinueRunning is not read from this first event.
            progressHandler(sender, args);

            // This starts as true, so an empty source sends no second event after the 0% one.
            bool progressFired = true;
    
            while (copying) {
                int bytesRead = source.Read(buffer, 0, buffer.Length);
                if (bytesRead > 0) {
                    processed += bytesRead;
                    progressFired = false;
                    destination.Write(buffer, 0, bytesRead);
                }
                else
                {
                    destination.Flush();
                    copying = false;
                }

                // The interval is checked after every read, including the last zero-length read. A
                // handler that clears ContinueRunning ends the copy early, and the destination is
                // not flushed in that case.
                if (DateTime.Now - marker > updateInterval)
                {
                    progressFired = true;
                    marker = DateTime.Now;
                    args = new ProgressEventArgs(name, processed, target);
                    progressHandler(sender, args);
                    copying = args.ContinueRunning;
                }
            }

            // A closing event is sent only when bytes were copied since the last event, so the
            // handler sees the final count.
            if (!progressFired)
            {
                args = new ProgressEventArgs(name, processed, target);
                progressHandler(sender, args);
            }
        }
        #endregion

        /// <summary>
        /// Only static members are used, so no instance is created.
        /// </summary>
        private StreamUtils()
        {
        }
    }
}
