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
    /// a standard PNG in place: zlib data, RGBA pixels that are not multiplied by alpha, new CRCs.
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
        /// Inflates the raw deflate data, undoes each row's filter (the rows are written back
        /// with filter 0), swaps blue and red of every pixel, divides the premultiplied colours
        /// by alpha and deflates it again with the zlib header and Adler-32.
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

            // Filters predict each byte from the unfiltered bytes of the pixel to the left (a),
            // above (b) and above left (c), so every row is unfiltered before any pixel changes.
            for (int row = 0; row < rows.Length; row += rowLength)
            {
                byte filter = rows[row];
                rows[row] = 0;
                for (int i = row + 1; i < row + rowLength; i++)
                {
                    int a = i - row > 4 ? rows[i - 4] : 0;
                    int b = row > 0 ? rows[i - rowLength] : 0;
                    int c = row > 0 && i - row > 4 ? rows[i - rowLength - 4] : 0;
                    switch (filter)
                    {
                        case 1: rows[i] += (byte)a; break;
                        case 2: rows[i] += (byte)b; break;
                        case 3: rows[i] += (byte)((a + b) / 2); break;
                        case 4: rows[i] += (byte)Paeth(a, b, c); break;
                    }
                }
            }

            for (int row = 0; row < rows.Length; row += rowLength)
            {
                for (int i = row + 1; i < row + rowLength; i += 4)
                {
                    byte blue = rows[i];
                    rows[i] = rows[i + 2];
                    rows[i + 2] = blue;

                    int alpha = rows[i + 3];
                    if (alpha > 0 && alpha < 255)
                    {
                        for (int channel = i; channel < i + 3; channel++)
                        {
                            rows[channel] = (byte)Math.Min(255, (rows[channel] * 255 + alpha / 2) / alpha);
                        }
                    }
                }
            }

            MemoryStream zlib = new MemoryStream();

            using (DeflaterOutputStream deflater = new DeflaterOutputStream(zlib, new Deflater()))
            {
                deflater.Write(rows, 0, rows.Length);
            }

            return zlib.ToArray();
        }

        /// <summary>
        /// The PNG Paeth predictor: whichever of a, b and c is nearest to a + b - c, in that order on ties.
        /// </summary>
        private static int Paeth(int a, int b, int c)
        {
            int pa = Math.Abs(b - c), pb = Math.Abs(a - c), pc = Math.Abs(a + b - 2 * c);
            if (pa <= pb && pa <= pc) return a;
            return pb <= pc ? b : c;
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
