/*
 * Section-table entry laid out field by field, so ReadStruct and WriteStruct can copy it in one
 * block.
 */
namespace WellaFen.RennoVik.Utilities.WinPEFile
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// One 40-byte entry of the section table.
    /// </summary>
    struct IMAGE_SECTION_HEADER
    {
        /// <summary>
        /// Marshals the name inline as 8 bytes, which keeps the entry at 40 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public Byte[] Name;
        public Int32 VirtualSize;
        public Int32 VirtualAddress;
        public Int32 SizeOfRawData;
        public Int32 PointerToRawData;
        public UInt32 PointerToRelocations;
        public UInt32 PointerToLinenumbers;
        public UInt16 NumberOfRelocations;
        public UInt16 NumberOfLinenumbers;
        public UInt32 Characteristics;
    }
}
