using System.Drawing;
using WellaFen.RennoVik.Controls;

namespace WellaFen.RennoVik.UIChecksum
{
    /// <summary>
    /// One file queued for checksum; the list shows its path.
    /// </summary>
    internal class CheckSumInputFile : ColorListBoxLine
    {
        public CheckSumInputFile(string fileName)
        {
            this.FileName = fileName;
            AddBlock(Color.Empty, Color.Empty, fileName);
        }

        public string FileName { get; private set; }
    }
}
