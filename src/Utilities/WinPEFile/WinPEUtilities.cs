/*
 * Rounds offsets up to an alignment, and copies header structs to and from a BinaryReader or
 * BinaryWriter through a pinned byte buffer sized by Marshal.SizeOf.
 */
namespace WellaFen.RennoVik.Utilities.WinPEFile
{
    using System;
    using System.IO;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Alignment and raw structure reading/writing for the PE blocks.
    /// </summary>
    public static class WinPEUtilities
    {
        /// <summary>
        /// Rounds the value up to the next multiple of the alignment.
        /// </summary>
        public static int AlignValue(int value, int alignment)
        {
            // Integer division drops the remainder. For example, 928 with 512 gives (928 + 511) /
            // 512 = 2, so 1024. An aligned 1024 stays 1024, and an alignment of 0 throws.
            return (value + alignment - 1) / alignment * alignment;
        }

        internal static T ReadStruct<T>(BinaryReader reader) where T : struct
        {
            byte[] buffer = reader.ReadBytes(Marshal.SizeOf(typeof(T)));
            // Pinned so the garbage collector cannot move the buffer while its address is in use.
            // The finally block frees the handle even if marshaling throws.
            GCHandle handle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            try
            {
                return (T)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(T));
            }
            finally
            {
                handle.Free();
            }
        }

        internal static void WriteStruct<T>(BinaryWriter writer, T value) where T : struct
        {
            byte[] buffer = new byte[Marshal.SizeOf(typeof(T))];
            GCHandle handle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            try
            {
                Marshal.StructureToPtr(value, handle.AddrOfPinnedObject(), false);
            }
            finally
            {
                handle.Free();
            }

            writer.Write(buffer);
        }
    }
}
