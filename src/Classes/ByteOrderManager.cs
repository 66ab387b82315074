/*
 * Reads four bytes as a big-endian int; the int overload reorders a value's own bytes through
 * BitConverter.
 */
namespace WellaFen.RennoVik.Classes
{
    using System;
    using System.Text;

    class ByteOrderManager
    {
        public static int EndianSwap(byte[] block)
        {
            return EndianSwap(block, 0);
        }

        public static int EndianSwap(byte[] block, int index)
        {
            // The first byte becomes the highest, so {0x01,0x02,0x03,0x04} gives 0x01020304.
            return (block[index] << 24) | (block[index + 1] << 16) | (block[index + 2] << 8) | (block[index + 3]);
        }

        public static int EndianSwap(int value)
        {
            // On a little-endian host, 0x01020304 becomes 0x04030201.
            return EndianSwap(BitConverter.GetBytes(value), 0);
        }
    }
}
