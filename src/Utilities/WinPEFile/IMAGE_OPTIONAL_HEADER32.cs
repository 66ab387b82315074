/*
 * Holds the fixed part of a PE32 optional header, with fields in on-disk order and no data
 * directories.
 */
using System;
namespace WellaFen.RennoVik.Utilities.WinPEFile
{
    struct IMAGE_OPTIONAL_HEADER32
    {
        /// <summary>
        /// The fields laid end to end give 96 bytes: nineteen 4-byte fields, nine 2-byte fields and
        /// two single bytes.
        /// </summary>
        public const int RealSizeOf = 96;
        
        public Int16 Magic;
        public Byte MajorLinkerVersion;
        public Byte MinorLinkerVersion;
        public UInt32 SizeOfCode;
        public UInt32 SizeOfInitializedData;
        public UInt32 SizeOfUninitializedData;
        public Int32 AddressOfEntryPoint;
        public Int32 BaseOfCode;
        public Int32 BaseOfData;
        public Int32 ImageBase;
        public UInt32 SectionAlignment;
        public UInt32 FileAlignment;
        public Int16 MajorOperatingSystemVersion;
        public Int16 MinorOperatingSystemVersion;
        public Int16 MajorImageVersion;
        public Int16 MinorImageVersion;
        public Int16 MajorSubsystemVersion;
        public Int16 MinorSubsystemVersion;
        public UInt32 Win32VersionValue;
        public UInt32 SizeOfImage;
        public UInt32 SizeOfHeaders;
        public Int32 CheckSum;
        public Int16 Subsystem;
        public UInt16 DllCharacteristics;
        public UInt32 SizeOfStackReserve;
        public UInt32 SizeOfStackCommit;
        public UInt32 SizeOfHeapReserve;
        public UInt32 SizeOfHeapCommit;
        public UInt32 LoaderFlags;
        public UInt32 NumberOfRvaAndSizes;
        /// <summary>
        /// A default instance with every field zero.
        /// </summary>
        public static IMAGE_OPTIONAL_HEADER32 Empty = new IMAGE_OPTIONAL_HEADER32();
    }
}
