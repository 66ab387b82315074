/*
 * Holds one Region that starts empty and grows by union with each added rectangle. Dispose frees
 * it, after which the returned Region must not be used.
 */
using System;
using System.Drawing;

namespace WellaFen.RennoVik.Controls
{
    /// <summary>
    /// Collects the rectangles that need painting again.
    /// </summary>
    internal class RegionEx : IDisposable
    {
        private readonly Region region = new Region(Rectangle.Empty);

        public Region Region
        {
            get { return region; }
        }

        public void AddRectangle(Rectangle rect)
        {
            region.Union(rect);
        }

        public void Dispose()
        {
            region.Dispose();
        }
    }
}
