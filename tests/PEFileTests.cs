/*
 * Tests PEFile against the assembly that holds PEFile and against a signed library next to it. A
 * file saved without changes must match byte for byte, and the RVA and file-offset mappings must
 * agree with the CLI header. Headers patched to be inconsistent must throw an Exception with a
 * matching message. Growing the comment block must shift every section by the same amount and keep
 * the certificate table intact.
 */
namespace WellaFen.RennoVik.Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Text;
    using WellaFen.RennoVik.Utilities.WinPEFile;
    using Xunit;

    public class PEFileTests
    {
        static readonly string ExePath = typeof(PEFile).Assembly.Location;

        static string TempCopy(byte[] bytes)
        {
            string path = Path.GetTempFileName();
            File.WriteAllBytes(path, bytes);
            return path;
        }

        [Fact]
        public void UnmodifiedFileSavesByteForByte()
        {
            var saved = new MemoryStream();
            new PEFile(ExePath).SaveToStream(saved);

            Assert.Equal(File.ReadAllBytes(ExePath), saved.ToArray());
        }

        [Fact]
        public void RvaAndOffsetMapThroughTheSections()
        {
            var pe = new PEFile(ExePath);
            byte[] bytes = File.ReadAllBytes(ExePath);
            // The COM descriptor directory points at the CLI header, whose first field is its
            // size, 72.
            var cliHeader = pe.NtHeader.PEHeader.ImageDataDirectories.First(d => d.Type == ImageDirectoryEntries.IMAGE_DIRECTORY_ENTRY_COM_DESCRIPTOR);

            // The CLI header starts with its own size, 72.
            int offset = pe.RvaToOffset(cliHeader.VirtualAddress);
            Assert.Equal(72, BitConverter.ToInt32(bytes, offset));
            Assert.Equal(cliHeader.VirtualAddress, pe.OffsetToRva(offset));
            // RVA 0 and offset 0 lie in no section, so both mappings must throw.
            Assert.Throws<Exception>(() => pe.RvaToOffset(0));
            Assert.Throws<Exception>(() => pe.OffsetToRva(0));
        }

        [Theory]
        [InlineData(1, 12, 0, "out of sequence")]
        [InlineData(0, 8, 0x10000000, "virtual address for section '.text' overlap")]
        [InlineData(1, 20, -1, "raw data for section '.text' overlap")]
        [InlineData(-1, 14 * 8 + 4, 0x1000000, "overrun the source section")]
        [InlineData(-1, 4 * 8, 0x7FFFFF00, "incomplete due EOF")]
        public void BrokenHeadersAreRejected(int section, int field, int value, string message)
        {
            // section -1 patches the data directory array; value -1 puts section 1's raw data on
            // section 0's.
            byte[] bytes = File.ReadAllBytes(ExePath);
            // 0x3C holds the offset of the PE signature. Skipping 4 bytes of signature and 20
            // bytes of file header gives the optional header, whose size is stored at ntOffset +
            // 20.
            int ntOffset = BitConverter.ToInt32(bytes, 0x3C);
            int sectionTable = ntOffset + 24 + BitConverter.ToUInt16(bytes, ntOffset + 20);
            // The data directories begin 96 bytes into a PE32 optional header and take 8 bytes
            // each. For example, 14 * 8 + 4 is the size field of entry 14, the CLI header. Section
            // headers are 40 bytes each, and field offsets 8, 12 and 20 are the virtual size,
            // virtual address and raw-data pointer.
            int position = section < 0 ? ntOffset + 24 + 96 + field : sectionTable + section * 40 + field;
            // For -1, section 0's raw-data pointer is copied into the field being patched.
            BitConverter.GetBytes(value != -1 ? value : BitConverter.ToInt32(bytes, sectionTable + 20)).CopyTo(bytes, position);

            var ex = Assert.Throws<Exception>(() => new PEFile(TempCopy(bytes)));
            Assert.Contains(message, ex.Message);
        }

        [Fact]
        public void GrownCommentMovesTheSectionsAndCertificatesAndLoadsAgain()
        {
            // An Authenticode-signed library the build copies beside the program.
            string signedPath = Path.Combine(Path.GetDirectoryName(ExePath), "System.Memory.dll");
            var pe = new PEFile(signedPath);
            int oldRawStart = pe.Sections[0].SectionHeader.PointerToRawData;
            var security = pe.NtHeader.PEHeader.ImageDataDirectories.First(d => d.Type == ImageDirectoryEntries.IMAGE_DIRECTORY_ENTRY_SECURITY);
            // The security directory's VirtualAddress is a file offset, so the certificates are
            // sliced straight from the file bytes.
            byte[] certificates = File.ReadAllBytes(signedPath).Skip(security.VirtualAddress).Take(security.Size).ToArray();
            byte[] comment = Encoding.ASCII.GetBytes(new string('c', 0x300));
            pe.CommentBlock.Data.Write(comment, 0, comment.Length);
            // The test expects the comment block to refuse a length of 4096.
            Assert.Throws<Exception>(() => pe.CommentBlock.Data.SetLength(4096));

            string path = Path.GetTempFileName();
            pe.SaveToFile(path);
            var reloaded = new PEFile(path);

            int newRawStart = reloaded.Sections[0].SectionHeader.PointerToRawData;
            Assert.Equal(comment, reloaded.CommentBlock.Data.ToArray().Take(comment.Length));
            // Everything from the first section's raw data onward must be unchanged, only shifted
            // to its new start.
            Assert.Equal(File.ReadAllBytes(signedPath).Skip(oldRawStart), File.ReadAllBytes(path).Skip(newRawStart));
            security = reloaded.NtHeader.PEHeader.ImageDataDirectories.First(d => d.Type == ImageDirectoryEntries.IMAGE_DIRECTORY_ENTRY_SECURITY);
            // The certificate bytes must still be found at the offset in the reloaded directory.
            Assert.Equal(certificates, File.ReadAllBytes(path).Skip(security.VirtualAddress).Take(security.Size));
        }
    }
}
