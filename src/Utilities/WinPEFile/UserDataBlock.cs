namespace WellaFen.RennoVik.Utilities.WinPEFile
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// A named run of raw file bytes (DOS stub, comment area, trailing data) held in a stream
    /// that reports size changes.
    /// </summary>
    public class UserDataBlock
    {
        string name;
        int startOffset;
        NotifyingMemoryStream data = new NotifyingMemoryStream();
        List<ImageDataDirectory> imageDirectories = new List<ImageDataDirectory>();

        public UserDataBlock(string name, BinaryReader reader, int size)
        {
            this.name = name;
            this.startOffset = (int)reader.BaseStream.Position;
            this.data.Write(reader.ReadBytes(size), 0, size);
            this.data.Position = 0;
        }

        public NotifyingMemoryStream Data
        {
            get
            {
                return this.data;
            }
        }

        public int StartOffset
        {
            get
            {
                return this.startOffset;
            }
        }

        public int EndOffset
        {
            get
            {
                return this.startOffset + (int)this.data.Length;
            }
        }

        public bool ContainsOffset(int offset)
        {
            return offset >= this.startOffset && offset < this.EndOffset;
        }

        /// <summary>
        /// The directory's address is a file offset inside this block and moves with it.
        /// </summary>
        public void AssociateImageDirectory(ImageDataDirectory dir)
        {
            this.imageDirectories.Add(dir);
        }

        /// <summary>
        /// Sets the length to newSize, but never below the end of the last non-zero byte or of an
        /// associated directory.
        /// </summary>
        public void TryShrink(int newSize)
        {
            byte[] content = this.data.ToArray();
            int usedSize = content.Length;
            while (usedSize > 0 && content[usedSize - 1] == 0)
            {
                usedSize--;
            }

            foreach (var dir in this.imageDirectories)
            {
                usedSize = Math.Max(usedSize, dir.VirtualAddress + dir.Size - this.startOffset);
            }

            this.data.SetLength(Math.Max(newSize, usedSize));
        }

        /// <summary>
        /// Moves the block to a new file offset, and its associated directories with it.
        /// </summary>
        public void Encode(int startOffset)
        {
            foreach (var dir in this.imageDirectories)
            {
                dir.VirtualAddress += startOffset - this.startOffset;
            }

            this.startOffset = startOffset;
        }

        public void Save(BinaryWriter writer)
        {
            writer.Write(this.data.ToArray());
        }

        public override string ToString()
        {
            return this.name;
        }
    }
}
