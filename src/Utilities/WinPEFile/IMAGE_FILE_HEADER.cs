namespace WellaFen.RennoVik.Utilities.WinPEFile
{
    using System;

    /// <summary>
    /// The COFF file header (20 bytes) that follows the PE signature.
    /// </summary>
    public struct IMAGE_FILE_HEADER
    {
        public UInt16 Machine;
        public UInt16 NumberOfSections;
        public UInt32 TimeDateStamp;
        public UInt32 PointerToSymbolTable;
        public UInt32 NumberOfSymbols;
        public UInt16 SizeOfOptionalHeader;
        public UInt16 Characteristics;
    }
}
