using System.IO;
using System.Windows.Forms;
using WellaFen.RennoVik.CommonForms;
using WellaFen.RennoVik.Controls;
using WellaFen.RennoVik.UIShortcutTarget;
using Xunit;

namespace WellaFen.RennoVik.Tests
{
    public class ShortcutTargetTests
    {
        [Fact]
        public void ShowsUrlAndCopiesItToClipboard()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "[InternetShortcut]\r\nURL=https://example.org/a?b=1\r\n");
            string shown = null, copied = null;
            Ui.Run(() => UrlTargetForm.MainEntry(new[] { path }), () =>
            {
                UrlTargetForm form = Ui.Find<UrlTargetForm>();
                if (form != null && Ui.Control<Button>(form, "&Copy URL").Enabled)
                {
                    shown = Ui.Control<FilePathControl>(form).FileName;
                    Ui.Click<UrlTargetForm>("&Copy URL");
                    copied = Clipboard.GetText();
                }
            });
            Assert.Equal("https://example.org/a?b=1", shown);
            Assert.Equal(shown, copied);
        }

        [Fact]
        public void FileWithoutUrlShowsErrorAndCloses()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "[Other]\r\nName=x\r\n");
            string message = null;
            Ui.Run(() => UrlTargetForm.MainEntry(new[] { path }), () =>
            {
                DetailMessageBox box = Ui.Find<DetailMessageBox>();
                if (box != null && message == null)
                {
                    message = box.Exception.Message;
                    Ui.Click<DetailMessageBox>("OK");
                }
            });
            Assert.Equal("The input file is not a valid url.", message);
        }
    }
}
