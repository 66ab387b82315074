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
            Assert.Equal(Encoding.Unicode.GetPreamble().Concat(Encoding.Unicode.GetBytes("GRÜN\r\nOK")), File.ReadAllBytes(utf16));
            Assert.Equal(Encoding.UTF8.GetBytes("ABC É"), File.ReadAllBytes(utf8));
        }

        [Fact]
        public void FileThatCannotBeWrittenIsReportedAndOthersRun()
        {
            // Readable, but not writable even by root.
            const string locked = "/proc/version";
            string other = Path.GetTempFileName();
            File.WriteAllText(other, "other");
            string message = null;
            Ui.Run(() => TextFXEntry.MainEntry(new[] { locked, other }), () =>
            {
                DetailMessageBox box = Ui.Find<DetailMessageBox>();
                if (box != null && message == null)
                {
                    message = box.Exception.Message;
                    Ui.Click<DetailMessageBox>("OK");
                }
            });
            Assert.Contains(locked, message);
            Assert.Equal("OTHER", File.ReadAllText(other));
        }
    }
}
