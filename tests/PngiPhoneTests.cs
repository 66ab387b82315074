/*
 * Builds by hand a small PNG with a CgBI chunk and a raw deflate stream. The converter window runs
 * over it, an ordinary PNG and a text file, and the test checks the result for each file. The
 * converted file is then loaded with System.Drawing and compared pixel by pixel.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using ICSharpCode.SharpZipLib.Zip.Compression;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
using WellaFen.RennoVik.UIPngiPhone;
using Xunit;

namespace WellaFen.RennoVik.Tests
{
    public class PngiPhoneTests
    {
        /// <summary>
        /// The folder is made only inside the test and deleted at its end.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Writes a chunk shorter than 256 bytes; the converter does not check the CRCs it reads.
        /// </summary>
        private static void Chunk(Stream s, string type, byte[] data)
        {
            // Length is big-endian with only the low byte set, hence the 256-byte limit; the four
            // trailing zero bytes fill the CRC field.
            s.Write(new byte[] { 0, 0, 0, (byte)data.Length }, 0, 4);
            s.Write(Encoding.ASCII.GetBytes(type), 0, 4);
            s.Write(data, 0, data.Length);
            s.Write(new byte[4], 0, 4);
        }

        [Fact]
        public void StartConvertsIPhonePngAndReportsOtherFilesAsErrors()
        {
            Directory.CreateDirectory(dir);
            string iphone = Path.Combine(dir, "icon.png"), plain = Path.Combine(dir, "plain.png"), text = Path.Combine(dir, "text.png");
            // Two rows of three premultiplied BGRA pixels, in raw deflate. Row 1, Sub filter: opaque
            // (R 200, G 100, B 50), red at half opacity (B 0, G 0, R 128, A 128), transparent.
            // Row 2, Paeth filter: opaque (10, 20, 30), green at quarter opacity, opaque black.
            byte[] filtered =
            {
                1, 50, 100, 200, 255, 206, 156, 184, 129, 0, 0, 128, 128,
                4, 236, 176, 66, 0, 0, 64, 246, 192, 0, 192, 0, 255,
            };
            MemoryStream deflated = new MemoryStream();
            // Level 9 with the header flag true gives raw deflate without zlib framing; leaving
            // the using block finishes the stream before deflated is read.
            using (DeflaterOutputStream deflater = new DeflaterOutputStream(deflated, new Deflater(9, true)))
                deflater.Write(filtered, 0, filtered.Length);
            using (FileStream s = File.Create(iphone))
            {
                // Signature first, then the chunks CgBI, IHDR, IDAT and IEND in that order.
                s.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
                Chunk(s, "CgBI", new byte[] { 0x50, 0, 0x20, 2 });
                Chunk(s, "IHDR", new byte[] { 0, 0, 0, 3, 0, 0, 0, 2, 8, 6, 0, 0, 0 });
                Chunk(s, "IDAT", deflated.ToArray());
                Chunk(s, "IEND", new byte[0]);
            }
            // A one-pixel PNG saved by System.Drawing has no CgBI chunk, so the tool must report
            // it instead of converting it.
            using (Bitmap bitmap = new Bitmap(1, 1))
                bitmap.Save(plain, ImageFormat.Png);
            File.WriteAllText(text, "no png");
            string[] files = { iphone, plain, text };

            PngiPhoneResult[] results = null;
            Ui.Run(() => PngiPhoneForm.MainEntry(files), () =>
            {
                PngiPhoneForm form = Ui.Find<PngiPhoneForm>();
                // Nothing is read until the window is visible.
                if (form == null || !form.Visible)
                    return;
                results = Ui.Control<ReportListBox>(form).Items.Cast<PngiPhoneResult>().ToArray();
                form.Close();
            });

            // One result per file, in the order the files were given.
            Assert.Equal(files, results.Select(r => r.Path));
            Assert.Null(results[0].Error);
            Assert.Contains("CgBI", results[1].Error);
            Assert.Contains("not a PNG", results[2].Error);
            // System.Drawing checks the CRCs and the zlib stream.
            using (Bitmap bitmap = new Bitmap(iphone))
            {
                Color[] expected =
                {
                    Color.FromArgb(200, 100, 50), Color.FromArgb(128, 255, 0, 0), Color.FromArgb(0, 0, 0, 0),
                    Color.FromArgb(10, 20, 30), Color.FromArgb(64, 0, 255, 0), Color.FromArgb(0, 0, 0),
                };
                // Index i maps to column i % 3 and row i / 3; ToArgb compares packed values. The
                // half-opaque red stored as 128 reads back as 255 at alpha 128, so the output is
                // no longer premultiplied.
                Assert.Equal(expected.Select(c => c.ToArgb()), Enumerable.Range(0, 6).Select(i => bitmap.GetPixel(i % 3, i / 3).ToArgb()));
            }
            Directory.Delete(dir, true);
        }
    }
}
