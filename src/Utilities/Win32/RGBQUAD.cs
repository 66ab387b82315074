/*
 * Windows RGBQUAD colour entry, with fields in blue, green, red, reserved order to match the
 * native four-byte layout.
 */
using System.Drawing;
namespace WellaFen.RennoVik.Utilities.Win32
{
    struct RGBQUAD
    {
        public byte rgbBlue;
        public byte rgbGreen;
        public byte rgbRed;
        public byte rgbReserved;

        /// <summary>
        /// Parameters come in r, g, b order while fields are stored b, g, r; the fourth byte holds
        /// alpha.
        /// </summary>
        public RGBQUAD(byte r, byte g, byte b, byte alpha)
        {
            this.rgbBlue = b;
            this.rgbGreen = g;
            this.rgbRed = r;
            this.rgbReserved = alpha;
        }

        public RGBQUAD(Color c)
        {
            this.rgbBlue = c.B;
            this.rgbGreen = c.G;
            this.rgbRed = c.R;
            this.rgbReserved = c.A;
        }
    }
}
