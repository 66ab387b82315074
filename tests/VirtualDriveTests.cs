using System;
using System.IO;
using System.Windows.Forms;
using WellaFen.RennoVik.CommonForms;
using WellaFen.RennoVik.UIVirtualDrive;
using Xunit;

namespace WellaFen.RennoVik.Tests
{
    public class VirtualDriveTests
    {
        // Where the stand-in keeps its mappings.
        private static readonly string DosDevices = Environment.GetEnvironmentVariable("RENNOVIK_DOSDEVICES") ?? "/tmp/rennovik-dosdevices";

        [Fact]
        public void MapsFolderToChosenLetter()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            bool pressed = false;
            Ui.Run(() => VirtualDriveForm.MainEntry(new[] { folder }), () =>
            {
                VirtualDriveForm form = Ui.Find<VirtualDriveForm>();
                if (form != null && form.Visible && !pressed)
                {
                    Ui.Control<ComboBox>(form).SelectedItem = 'Y';
                    pressed = true;
                    // Pressed after the tick returns, so an error dialog cannot stop the ticks.
                    form.BeginInvoke((Action)(() => Ui.Click<VirtualDriveForm>("OK")));
                }
            });
            Assert.Equal(Path.Combine(folder, "a.txt"), VirtualDriveForm.GetRealPath(@"Y:\a.txt"));
        }

        [Fact]
        public void FailedMappingShowsErrorAndKeepsDialogOpen()
        {
            // A folder in the link's place makes the mapping fail.
            string blocker = Path.Combine(DosDevices, "X:");
            Directory.CreateDirectory(Path.Combine(blocker, "keep"));
            string message = null;
            bool? openAfterError = null;
            VirtualDriveForm dialog = null;
            try
            {
                Ui.Run(() => VirtualDriveForm.MainEntry(new[] { "/tmp" }), () =>
                {
                    VirtualDriveForm form = Ui.Find<VirtualDriveForm>();
                    DetailMessageBox box = Ui.Find<DetailMessageBox>();
                    if (box != null)
                    {
                        message = box.Message;
                        Ui.Click<DetailMessageBox>("OK");
                    }
                    else if (message != null)
                    {
                        // Recorded once: later ticks, while MainEntry returns, see the dialog closed by Cancel.
                        if (openAfterError == null)
                            openAfterError = form != null && form.Visible;
                        Ui.Click<VirtualDriveForm>("Cancel");
                    }
                    else if (form != null && form.Visible && dialog == null)
                    {
                        Ui.Control<ComboBox>(form).SelectedItem = 'X';
                        dialog = form;
                        // Pressed after the tick returns: a dialog opened inside a tick stops the ticks.
                        form.BeginInvoke((Action)(() => Ui.Click<VirtualDriveForm>("OK")));
                    }
                });
            }
            finally
            {
                Directory.Delete(blocker, true);
            }
            Assert.Equal("Unable to mount drive X: to path \\??\\/tmp.\r\nDetails: " + new System.ComponentModel.Win32Exception(5).Message, message);
            Assert.True(openAfterError);
            // A tick may see the dialog before the OK handler returns: only Cancel may close it.
            Assert.Equal(DialogResult.Cancel, dialog.DialogResult);
            Assert.Throws<ApplicationException>(() => VirtualDriveForm.GetVolumeName("/tmp/no-such-mount-point"));
        }
    }
}
