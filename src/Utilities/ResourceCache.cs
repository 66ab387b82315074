/*
 * Makes solid brushes and pens once per color for one paint pass, returning the same object on
 * later requests, and tells whether a rectangle meets the area being repainted. Dispose frees only
 * the brushes and pens it made, not the Graphics, so callers dispose the Graphics themselves and
 * never dispose a returned brush or pen.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace WellaFen.RennoVik.Utilities
{
    /// <summary>
    /// GDI+ objects of one paint pass, made once per color, and the area that needs painting.
    /// </summary>
    internal class ResourceCache : IDisposable
    {
        private readonly Graphics graphics;
        private readonly Rectangle invalidRect;
        /// <summary>
        /// Keyed by color, and Color equality also compares names, so Color.Red and
        /// Color.FromArgb(255, 0, 0) each get their own brush.
        /// </summary>
        private readonly Dictionary<Color, SolidBrush> brushes = new Dictionary<Color, SolidBrush>();
        private readonly Dictionary<Color, Pen> pens = new Dictionary<Color, Pen>();

        public ResourceCache(Graphics graphics, Rectangle invalidRect)
        {
            this.graphics = graphics;
            this.invalidRect = invalidRect;
        }

        public Graphics Graphics
        {
            get { return graphics; }
        }

        public Brush GetSolidBrush(Color color)
        {
            SolidBrush brush;
            if (!brushes.TryGetValue(color, out brush))
            {
                brush = new SolidBrush(color);
                brushes.Add(color, brush);
            }
            return brush;
        }

        public Pen GetPen(Color color)
        {
            Pen pen;
            if (!pens.TryGetValue(color, out pen))
            {
                pen = new Pen(color);
                pens.Add(color, pen);
            }
            return pen;
        }

        public void SetClip(Rectangle rect)
        {
            graphics.SetClip(rect);
        }

        public void ResetClip()
        {
            graphics.ResetClip();
        }

        /// <summary>
        /// True when the rectangle meets the area being painted.
        /// </summary>
        public bool IsNeedDrawRect(Rectangle rect)
        {
            // Shared edges do not count: with invalidRect at (0, 0, 100, 20), a rectangle at (0,
            // 20, 100, 20) gives false and its drawing can be skipped.
            return invalidRect.IntersectsWith(rect);
        }

        public void Dispose()
        {
            foreach (SolidBrush brush in brushes.Values)
                brush.Dispose();
            foreach (Pen pen in pens.Values)
                pen.Dispose();
        }
    }
}
