/*
 * Reads one IMAGE_SECTION_HEADER from the reader's current position and exposes its fields. Only
 * PointerToRawData can change, and Save writes the struct back as it then stands.
 */
namespace WellaFen.RennoVik.Utilities.WinPEFile
{
    using System.IO;
    using System.Text;

    /// <summary>
    /// One entry of the section table.
    /// </summary>
    public class SectionHeader
    {
        IMAGE_SECTION_HEADER header;

        public SectionHeader(BinaryReader reader)
        {
            this.header = WinPEUtilities.ReadStruct<IMAGE_SECTION_HEADER>(reader);
        }

        public string Name
        {
            get
            {
                // The name is zero-padded to 8 bytes, so ".text" followed by three zero bytes
                // reads as ".text". An 8-character name has no zero byte at all.
                return Encoding.UTF8.GetString(this.header.Name).TrimEnd('\0');
            }
        }

        public int VirtualAddress
        {
            get
            {
                return this.header.VirtualAddress;
            }
        }

        public int VirtualSize
        {
            get
            {
                return this.header.VirtualSize;
            }
        }

        public int PointerToRawData
        {
            get
            {
                return this.header.PointerToRawData;
            }

            // NTHeader.Encode sets this when it lays the raw data out one section after another.
            internal set
            {
                this.header.PointerToRawData = value;
            }
        }

        public int SizeOfRawData
        {
            get
            {
                return this.header.SizeOfRawData;
            }
        }

        internal void Save(BinaryWriter writer)
        {
            WinPEUtilities.WriteStruct(writer, this.header);
        }
    }
}
