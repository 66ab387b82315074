using System.Drawing;
using System.Windows.Forms;

namespace WellaFen.RennoVik.Controls
{
    /// <summary>
    /// Base form of the tools.
    /// </summary>
    internal class FormEx : Form
    {
        /// <summary>
        /// Id of the tool's image; 0 when the tool has none.
        /// </summary>
        public virtual int ImageID
        {
            get { return 0; }
        }

        /// <summary>
        /// Gets the image with the given id at the given size. The tool images are not part of
        /// this program, so every id gives a blank, transparent placeholder of that size.
        /// </summary>
        protected Image GetImage(int size, int imageId, bool transparent)
        {
            return new Bitmap(size, size);
        }
    }
}
