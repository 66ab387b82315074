namespace WellaFen.RennoVik.Utilities.WinPEFile
{
    using System.IO;

    /// <summary>
    /// One entry of the optional header's data directory array: an address and a size.
    /// </summary>
    public class ImageDataDirectory
    {
        ImageDirectoryEntries type;
        int virtualAddress;
        int size;

        internal ImageDataDirectory(ImageDirectoryEntries type, BinaryReader reader)
        {
            this.type = type;
            this.virtualAddress = reader.ReadInt32();
            this.size = reader.ReadInt32();
        }

        public ImageDirectoryEntries Type
        {
            get
            {
                return this.type;
            }
        }

        /// <summary>
        /// An RVA, except for the security directory where it is a file offset.
        /// </summary>
        public int VirtualAddress
        {
            get
            {
                return this.virtualAddress;
            }

            internal set
            {
                this.virtualAddress = value;
            }
        }

        public int Size
        {
            get
            {
                return this.size;
            }
        }

        public string Description
        {
            get
            {
                return this.type.ToString();
            }
        }

        internal void Save(BinaryWriter writer)
        {
            writer.Write(this.virtualAddress);
            writer.Write(this.size);
        }
    }
}
