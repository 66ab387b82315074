/*
 * Tests that the TextFX entry point upper-cases each file it is given and writes the file back in
 * the encoding it was read with. They also test that a file which cannot be written or decoded is
 * reported in a DetailMessageBox while the other files are still processed. The second test
 * answers each new box once from Ui.Run ticks and keeps the boxes so they can be inspected
 * afterwards.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using WellaFen.RennoVik.CommonForms;
using WellaFen.RennoVik.UITextFX;
using Xunit;

namespace WellaFen.RennoVik.Tests
{
    public class TextFXTests
    {
        [Fact]
        public void UpperCasesFilesInTheirOwnEncoding()
        {
            string utf16 = Path.GetTempFileName(), utf8 = Path.GetTempFileName();
            File.WriteAllText(utf16, "grün\r\nok", Encoding.Unicode);
            File.WriteAllText(utf8, "abc é", new UTF8Encoding(false));
            TextFXEntry.MainEntry(new[] { utf16, utf8 });
            // Encoding.Unicode writes a byte order mark, and the expected bytes start with that
            // preamble, so the mark must be kept on rewrite.
            Assert.Equal(Encoding.Unicode.GetPreamble().Concat(Encoding.Unicode.GetBytes("GRÜN\r\nOK")), File.ReadAllBytes(utf16));
            // Encoding.UTF8.GetBytes emits no preamble, so a file read without a mark must also be
            // written without one.
            Assert.Equal(Encoding.UTF8.GetBytes("ABC É"), File.ReadAllBytes(utf8));
        }

        [Fact]
        public void FilesThatCannotBeWrittenOrDecodedAreReportedAndOthersRun()
        {
            // Readable, but not writable even by root.
            const string locked = "/proc/version";
            // Windows-1252 without a byte order mark: "café naïve".
            byte[] ansiBytes = { 0x63, 0x61, 0x66, 0xE9, 0x20, 0x6E, 0x61, 0xEF, 0x76, 0x65 };
            string ansi = Path.GetTempFileName(), other = Path.GetTempFileName();
            File.WriteAllBytes(ansi, ansiBytes);
            File.WriteAllText(other, "other");
            List<DetailMessageBox> boxes = new List<DetailMessageBox>();
            Ui.Run(() => TextFXEntry.MainEntry(new[] { locked, ansi, other }), () =>
            {
                DetailMessageBox box = Ui.Find<DetailMessageBox>();
                // Find returns the same box on every tick until it closes; the list stops one box
                // from being counted twice.
                if (box != null && !boxes.Contains(box))
                {
                    boxes.Add(box);
                    Ui.Click<DetailMessageBox>("OK");
                }
            });
            // Boxes appear in argument order: the unwritable file first, then the undecodable one.
            // That file is left untouched, while the last file is still upper-cased.
            Assert.Equal(2, boxes.Count);
            Assert.Contains(locked, boxes[0].Exception.Message);
            Assert.IsType<DecoderFallbackException>(boxes[1].Exception);
            Assert.Equal(ansiBytes, File.ReadAllBytes(ansi));
            Assert.Equal("OTHER", File.ReadAllText(other));
        }
    }
}
