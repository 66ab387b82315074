namespace WellaFen.RennoVik.Utilities.WinPEFile
{
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// The raw data of one section, with any gap up to the next section's raw data.
    /// </summary>
    public class SectionData
    {
        SectionHeader sectionHeader;
        byte[] rawData;
        List<ImageDataDirectory> imageDirectories = new List<ImageDataDirectory>();

        public SectionData(SectionHeader sectionHeader, PEFile owner, int virtualBoundSize, int rawBoundStart, BinaryReader reader)
        {
            this.sectionHeader = sectionHeader;

            int size = 0;
            if (sectionHeader.PointerToRawData != 0)
            {
                size = rawBoundStart != 0 ? rawBoundStart - sectionHeader.PointerToRawData : sectionHeader.SizeOfRawData;
            }

            this.rawData = reader.ReadBytes(size);
        }

        public SectionHeader SectionHeader
        {
            get
            {
                return this.sectionHeader;
            }
        }

        internal int RawDataLength
        {
            get
            {
                return this.rawData.Length;
            }
        }

        /// <summary>
        /// Records a data directory whose RVA lies in this section.
        /// </summary>
        public void AssociateImageDirectory(ImageDataDirectory dir)
        {
            this.imageDirectories.Add(dir);
        }

        public void Save(BinaryWriter writer)
        {
            writer.Write(this.rawData);
        }
    }
}
