namespace WellaFen.RennoVik.Utilities.WinPEFile
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// The optional header: its fixed fields, the data directories and any bytes after them.
    /// </summary>
    public class PEHeader
    {
        const short PE32PlusMagic = 0x20B;
        IMAGE_OPTIONAL_HEADER32 header;
        byte[] pe32PlusTail;
        ImageDataDirectory[] imageDataDirectories;
        byte[] extraData;

        internal PEHeader(BinaryReader reader, int sizeOfOptionalHeader)
        {
            // The alignments and SizeOfHeaders sit at the same offsets in PE32 and PE32+. PE32+
            // widens the stack and heap sizes, so 16 more bytes come before the directories and
            // their count is in the last 4 of them.
            this.header = WinPEUtilities.ReadStruct<IMAGE_OPTIONAL_HEADER32>(reader);
            this.pe32PlusTail = reader.ReadBytes(this.header.Magic == PE32PlusMagic ? 16 : 0);
            int count = this.pe32PlusTail.Length == 0 ? (int)this.header.NumberOfRvaAndSizes : BitConverter.ToInt32(this.pe32PlusTail, 12);

            this.imageDataDirectories = new ImageDataDirectory[count];
            for (int i = 0; i < count; i++)
            {
                this.imageDataDirectories[i] = new ImageDataDirectory((ImageDirectoryEntries)i, reader);
            }

            this.extraData = reader.ReadBytes(sizeOfOptionalHeader - IMAGE_OPTIONAL_HEADER32.RealSizeOf - this.pe32PlusTail.Length - count * 8);
        }

        public int SectionAlignment
        {
            get
            {
                return (int)this.header.SectionAlignment;
            }
        }

        public int FileAlignment
        {
            get
            {
                return (int)this.header.FileAlignment;
            }
        }

        public int SizeOfHeaders
        {
            get
            {
                return (int)this.header.SizeOfHeaders;
            }

            internal set
            {
                this.header.SizeOfHeaders = (uint)value;
            }
        }

        public IEnumerable<ImageDataDirectory> ImageDataDirectories
        {
            get
            {
                return this.imageDataDirectories;
            }
        }

        internal void Save(BinaryWriter writer)
        {
            WinPEUtilities.WriteStruct(writer, this.header);
            writer.Write(this.pe32PlusTail);
            foreach (var dir in this.imageDataDirectories)
            {
                dir.Save(writer);
            }

            writer.Write(this.extraData);
        }
    }
}
