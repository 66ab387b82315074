namespace WellaFen.RennoVik.Utilities.WinPEFile
{
    using System;
    using System.IO;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The PE signature, the COFF file header and the optional header.
    /// </summary>
    public class NTHeader
    {
        UInt32 signature;
        IMAGE_FILE_HEADER coffHeader;
        PEHeader peHeader;

        internal NTHeader(BinaryReader reader, DOSHeader dosHeader)
        {
            reader.BaseStream.Position = dosHeader.COFFOffset;
            this.signature = reader.ReadUInt32();
            this.coffHeader = WinPEUtilities.ReadStruct<IMAGE_FILE_HEADER>(reader);
            this.peHeader = new PEHeader(reader, this.coffHeader.SizeOfOptionalHeader);
        }

        public IMAGE_FILE_HEADER COFFHeader
        {
            get
            {
                return this.coffHeader;
            }
        }

        public PEHeader PEHeader
        {
            get
            {
                return this.peHeader;
            }
        }

        /// <summary>
        /// Sets the section count, places the comment after the section table, ends the headers on
        /// the file alignment and lays the sections' raw data out one after another from there.
        /// </summary>
        internal void Encode(int coffOffset, SectionDataCollection sections, UserDataBlock commentBlock)
        {
            this.coffHeader.NumberOfSections = (ushort)sections.Count;

            int headerEnd = coffOffset + Marshal.SizeOf(typeof(uint)) + Marshal.SizeOf(typeof(IMAGE_FILE_HEADER)) + this.coffHeader.SizeOfOptionalHeader + sections.Count * Marshal.SizeOf(typeof(IMAGE_SECTION_HEADER));
            commentBlock.Encode(headerEnd);
            this.peHeader.SizeOfHeaders = WinPEUtilities.AlignValue(commentBlock.EndOffset, this.peHeader.FileAlignment);

            int rawOffset = this.peHeader.SizeOfHeaders;
            foreach (var section in sections)
            {
                if (section.SectionHeader.PointerToRawData != 0)
                {
                    section.SectionHeader.PointerToRawData = rawOffset;
                    rawOffset += section.RawDataLength;
                }
            }
        }

        internal void Save(BinaryWriter writer)
        {
            writer.Write(this.signature);
            WinPEUtilities.WriteStruct(writer, this.coffHeader);
            this.peHeader.Save(writer);
        }
    }
}
