using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using WellaFen.RennoVik.Utilities;
using WellaFen.RennoVik.Utilities.SharpZipLib.Core;
using Xunit;

namespace WellaFen.RennoVik.Tests
{
    public class HelpersTests
    {
        static Bitmap Gray(int size, Func<int, int, int> value)
        {
            return Gray(size, size, value);
        }

        static Bitmap Gray(int width, int height, Func<int, int, int> value)
        {
            var bitmap = new Bitmap(width, height);
            for (int x = 0; x < width; x++)
            {
                for (int y = 0; y < height; y++)
                {
                    int v = value(x, y);
                    bitmap.SetPixel(x, y, Color.FromArgb(255, v, v, v));
                }
            }
            return bitmap;
        }

        [Fact]
        public void ImageFiltersGiveTheirFormulaForAKnownPixel()
        {
            // Box mean, truncated: eight 100s and one 99 sum to 899.
            Assert.Equal(99, ImageProcessor.LowPass(Gray(3, (x, y) => x + y == 0 ? 99 : 100)).GetPixel(1, 1).R);

            // |Gx| + |Gy| on a ramp 10 per step along y and 5 along x: 4 * 20 + 4 * 10.
            Assert.Equal(120, ImageProcessor.Sobel(Gray(3, (x, y) => 10 * y + 5 * x)).GetPixel(1, 1).R);

            // Values 0, 0, 128, 255: 128 maps to 255 * 3 / 4.
            Assert.Equal(191, ImageProcessor.Histogram(Gray(2, (x, y) => new[] { 0, 0, 128, 255 }[2 * x + y])).GetPixel(1, 0).R);

            // The block's threshold lies between 0 and 200; brighter pixels turn black.
            Bitmap thresh = ImageProcessor.ThreshMean(Gray(15, (x, y) => x + y == 0 ? 0 : 200));
            Assert.Equal(255, thresh.GetPixel(0, 0).R);
            Assert.Equal(0, thresh.GetPixel(7, 7).R);

            // Mean 50, variance (150 * 150 + 3 * 50 * 50) / 4 = 7500, so 200 maps to
            // 100 + sqrt(100 * 22500 / 7500) = 117 and the last pixel, 0, to 100 - sqrt(33) = 94.
            Bitmap normalized = ImageProcessor.Normalize(Gray(2, (x, y) => x + y == 0 ? 200 : 0));
            Assert.Equal(new[] { 117, 94 }, new int[] { normalized.GetPixel(0, 0).R, normalized.GetPixel(1, 1).R });

            // Checkerboard 100 +- 22 under the 10 x 10 window of (5, 5), 100 on the outer row and
            // column: local mean 100, local variance 484, global variance 48400 / 121 = 400;
            // 122 maps to 100 + 22 * (484 - 400) / 484 = 103.8.
            Bitmap wiener = Gray(11, (x, y) => x == 10 || y == 10 ? 100 : (x + y) % 2 == 0 ? 122 : 78);
            Assert.Equal(104, ImageProcessor.Wiener(wiener).GetPixel(5, 5).R);

            // A bar three pixels thick thins to its middle line.
            Bitmap thin = ImageProcessor.ThinMean(Gray(300, (x, y) => x >= 100 && x <= 200 && y >= 149 && y <= 151 ? 255 : 0));
            Assert.Equal(new[] { 0, 255, 0 }, new int[] { thin.GetPixel(150, 149).R, thin.GetPixel(150, 150).R, thin.GetPixel(150, 151).R });
        }

        [Fact]
        public void ImageFiltersTakeAnySizeFlatAreasAndStrongEdges()
        {
            Bitmap wide = Gray(20, 16, (x, y) => 10 * x + y);
            foreach (Func<Bitmap, Bitmap> filter in new Func<Bitmap, Bitmap>[] { ImageProcessor.LowPass, ImageProcessor.Sobel,
                ImageProcessor.Histogram, ImageProcessor.ThreshMean, ImageProcessor.Normalize, ImageProcessor.Wiener })
            {
                Assert.Equal(wide.Size, filter(wide).Size);
            }

            // The blocks' thresholds are their means, the edge blocks cut to the image: a block at
            // 200 is not brighter than its threshold and turns white.
            Assert.Equal(255, ImageProcessor.ThreshMean(Gray(20, 16, (x, y) => 200)).GetPixel(19, 15).R);

            // A step of 255 saturates the gradient instead of leaving it black.
            Assert.Equal(255, ImageProcessor.Sobel(Gray(3, (x, y) => y == 2 ? 255 : 0)).GetPixel(1, 1).R);

            // A uniform image maps to the target mean; a dark speck on it is held at 0.
            Assert.Equal(100, ImageProcessor.Normalize(Gray(3, (x, y) => 200)).GetPixel(2, 2).R);
            Assert.Equal(0, ImageProcessor.Normalize(Gray(40, (x, y) => x + y == 0 ? 0 : 200)).GetPixel(0, 0).R);
            // 900 x 400 pixels half at 0 and half at 255: the squared deviations sum past 2^32,
            // the variance is 16256, and 255 maps to 100 + sqrt(1638400 / 16256) = 110.
            Assert.Equal(110, ImageProcessor.Normalize(Gray(900, 400, (x, y) => x < 450 ? 0 : 255)).GetPixel(899, 399).R);

            // 310 x 12: a flat window (x < 20) and one of variance 4 (100 +- 2) beside columns of
            // 0 and 200 keep their local mean of 100.
            Bitmap wiener = ImageProcessor.Wiener(Gray(310, 12, (x, y) => x < 20 ? 100 : x < 150 ? 100 + ((x + y) % 2 == 0 ? 2 : -2) : x % 2 * 200));
            Assert.Equal(new[] { 100, 100 }, new int[] { wiener.GetPixel(5, 5).R, wiener.GetPixel(30, 5).R });

            // A bar three pixels thick in an image smaller than 300 x 300 thins to its middle line.
            Bitmap thin = ImageProcessor.ThinMean(Gray(40, 20, (x, y) => x >= 10 && x <= 30 && y >= 9 && y <= 11 ? 255 : 0));
            Assert.Equal(new[] { 0, 255, 0 }, new int[] { thin.GetPixel(20, 9).R, thin.GetPixel(20, 10).R, thin.GetPixel(20, 11).R });
        }

        [Fact]
        public void BottomRoundRectangleHasSquareTopCorners()
        {
            PointF[] points = GraphicUtils.CreateBottomRoundRectangle(new Rectangle(0, 0, 20, 10), 3).PathPoints;
            Assert.Contains(new PointF(0, 0), points);
            Assert.Contains(new PointF(19, 0), points);
        }

        [Fact]
        public void UnQuotingALoneQuoteGivesAnEmptyString()
        {
            Assert.Equal("", StringUtilities.UnQuoteStr("\""));
        }

        [Fact]
        public void ReadFullyFillsTheBufferOrThrowsAtTheEnd()
        {
            var buffer = new byte[4];
            StreamUtils.ReadFully(new MemoryStream(new byte[] { 1, 2, 3, 4, 5 }), buffer);
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, buffer);

            Assert.Throws<EndOfStreamException>(() => StreamUtils.ReadFully(new MemoryStream(new byte[3]), buffer));
        }

        [Fact]
        public void CopyReportsProgressAndStopsWhenTheHandlerSaysSo()
        {
            var events = new List<long>();
            var destination = new MemoryStream();
            StreamUtils.Copy(new MemoryStream(new byte[1000]), destination, new byte[128],
                (s, e) => events.Add(e.Processed), TimeSpan.FromDays(1), this, "data");
            Assert.Equal(new long[] { 0, 1000 }, events);
            Assert.Equal(1000, destination.Length);

            // With a negative interval every read reports; the handler stops after the first.
            destination = new MemoryStream();
            StreamUtils.Copy(new MemoryStream(new byte[1000]), destination, new byte[128],
                (s, e) => e.ContinueRunning = e.Processed == 0, TimeSpan.FromTicks(-1), this, "data");
            Assert.Equal(128, destination.Length);
        }
    }
}
