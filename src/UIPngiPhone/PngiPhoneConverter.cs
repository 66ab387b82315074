using System;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip.Compression;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
using WellaFen.RennoVik.Classes;

namespace WellaFen.RennoVik.UIPngiPhone
{
    /// <summary>
    /// Turns an iPhone-optimised PNG (CgBI chunk first, raw deflate data, 8-bit BGRA pixels) into
    /// a standard PNG in place: zlib data, RGBA pixels, new CRCs. The alpha stays premultiplied.
    /// </summary>
    static class PngiPhoneConverter
    {
        private static readonly byte[] signature = { 137, 80, 78, 71, 13, 10, 26, 10 };

        public static PngiPhoneResult Convert(string path)
        {
            try
            {
                byte[] file = File.ReadAllBytes(path);

                for (int i = 0; i < signature.Length; i++)
                {
                    if (file.Length < signature.Length || file[i] != signature[i])
                    {
                        throw new InvalidDataException("The file is not a PNG image.");
                    }
                }

                if (file.Length < 16 || Encoding.ASCII.GetString(file, 12, 4) != "CgBI")
                {
                    throw new InvalidDataException("The file is not an iPhone PNG (it has no CgBI chunk).");
                }

                MemoryStream output = new MemoryStream();
                MemoryStream idat = new MemoryStream();
                output.Write(signature, 0, signature.Length);
                int width = 0;

                // Each chunk: big-endian length, type, data, CRC.
                for (int pos = signature.Length; pos + 8 <= file.Length; )
                {
                    int length = ByteOrderManager.EndianSwap(file, pos);
                    string type = Encoding.ASCII.GetString(file, pos + 4, 4);

                    switch (type)
                    {
                        case "CgBI":
                            break;

                        case "IDAT":
                            idat.Write(file, pos + 8, length);
                            break;

                        case "IEND":
                            byte[] data = RestoreImageData(idat.ToArray(), width);
                            WriteChunk(output, "IDAT", data, 0, data.Length);
                            WriteChunk(output, type, file, pos + 8, 0);
                            break;

                        case "IHDR":
                            width = ByteOrderManager.EndianSwap(file, pos + 8);
                            goto default;

                        default:
                            WriteChunk(output, type, file, pos + 8, length);
                            break;
                    }

                    pos += length + 12;
                }

                File.WriteAllBytes(path, output.ToArray());
                return new PngiPhoneResult(path);
            }
            catch (Exception ex)
            {
                return new PngiPhoneResult(path, ex);
            }
        }

        /// <summary>
        /// Inflates the raw deflate data, swaps blue and red of every pixel and deflates it again
        /// with the zlib header and Adler-32. PNG filters work on each channel alone, so the
        /// swap is done on the filtered rows, skipping each row's filter byte.
        /// </summary>
        private static byte[] RestoreImageData(byte[] rawDeflate, int width)
        {
            MemoryStream pixels = new MemoryStream();

            using (InflaterInputStream inflater = new InflaterInputStream(new MemoryStream(rawDeflate), new Inflater(true)))
            {
                inflater.CopyTo(pixels);
            }

            byte[] rows = pixels.ToArray();
            int rowLength = width * 4 + 1;

            for (int row = 0; row < rows.Length; row += rowLength)
            {
                for (int i = row + 1; i < row + rowLength; i += 4)
                {
                    byte blue = rows[i];
                    rows[i] = rows[i + 2];
                    rows[i + 2] = blue;
                }
            }

            MemoryStream zlib = new MemoryStream();

            using (DeflaterOutputStream deflater = new DeflaterOutputStream(zlib, new Deflater()))
            {
                deflater.Write(rows, 0, rows.Length);
            }

            return zlib.ToArray();
        }

        private static void WriteChunk(Stream output, string type, byte[] data, int offset, int length)
        {
            byte[] typeBytes = Encoding.ASCII.GetBytes(type);
            Crc32 crc = new Crc32();
            crc.Update(typeBytes);
            crc.Update(new ArraySegment<byte>(data, offset, length));

            output.Write(BitConverter.GetBytes(ByteOrderManager.EndianSwap(length)), 0, 4);
            output.Write(typeBytes, 0, 4);
            output.Write(data, offset, length);
            output.Write(BitConverter.GetBytes(ByteOrderManager.EndianSwap((int)crc.Value)), 0, 4);
        }
    }
}
