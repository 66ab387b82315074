namespace WellaFen.RennoVik.Utilities.WinPEFile
{
    using System;
    using System.IO;

    /// <summary>
    /// The 64-byte MS-DOS header, kept as raw bytes; e_lfanew at 0x3C holds the COFF offset.
    /// </summary>
    class DOSHeader
    {
        const int LfanewOffset = 0x3C;
        byte[] data;

        public DOSHeader(BinaryReader reader)
        {
            this.data = reader.ReadBytes(this.BlockSize);
        }

        public int BlockSize
        {
            get
            {
                return 64;
            }
        }

        public int COFFOffset
        {
            get
            {
                return BitConverter.ToInt32(this.data, LfanewOffset);
            }
        }

        /// <summary>
        /// The NT headers follow the stub directly.
        /// </summary>
        public void Encode(int dosStubLength)
        {
            BitConverter.GetBytes(this.BlockSize + dosStubLength).CopyTo(this.data, LfanewOffset);
        }

        public void Save(BinaryWriter writer)
        {
            writer.Write(this.data);
        }
    }
}
