using System.Windows.Forms;

namespace WellaFen.RennoVik.UIPngiPhone
{
    /// <summary>
    /// Window of the PNG iPhone tool: converts the given files and lists each in a ReportListBox.
    /// </summary>
    internal class PngiPhoneForm : Form
    {
        private ReportListBox lbxReport;

        public static void MainEntry(string[] paths)
        {
            using (PngiPhoneForm form = new PngiPhoneForm())
            {
                foreach (string path in paths)
                {
                    form.lbxReport.Items.Add(PngiPhoneConverter.Convert(path));
                }
                form.ShowDialog();
            }
        }

        public PngiPhoneForm()
        {
            this.lbxReport = new ReportListBox();
            this.lbxReport.Dock = DockStyle.Fill;
            this.Controls.Add(this.lbxReport);
            this.ClientSize = new System.Drawing.Size(500, 300);
            this.Text = "PNG iPhone";
        }
    }
}
