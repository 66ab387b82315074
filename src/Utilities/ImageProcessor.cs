/*
 * Image filters over System.Drawing bitmaps that read only the red channel of each pixel through
 * GetPixel and write opaque grey pixels with SetPixel, so colour input is treated as grayscale.
 * The methods are independent static functions with no shared state. Most build a new bitmap of
 * the same size and leave the pixels they do not visit, usually a border, as created; ThinMean
 * instead rewrites its argument. Wiener and Normalize first compute a global mean and variance and
 * then use them pixel by pixel, while Sobel and ThinMean combine two passes held in intermediate
 * buffers.
 */
using System;
using System.Drawing;

namespace WellaFen.RennoVik.Utilities
{
    //Clase encargada del procesamiento de imágenes
    class ImageProcessor
    {
        //Método que procesa la imagen mediante el filtro de Wiener
        public static Bitmap Wiener(Bitmap use)
        {
            // Adaptive smoothing: each interior pixel becomes localMean + B * (pixel - localMean),
            // with B = (localVar - globalVar) / localVar, or 0 where the local variance is not above
            // the global one. Only the R channel is read, so the input is taken as grayscale.
            Bitmap bitMap = new Bitmap(use.Width, use.Height);
            int i, j, TAM;
            // Running sum, first of red values, then of squared deviations, then reused for each
            // window.
            long promedio = 0;
            for (i = 0; i < use.Width; i++)
            {
                for (j = 0; j < use.Height; j++)
                {
                    Color pixel = use.GetPixel(i, j);
                    promedio += Convert.ToUInt32(pixel.R);
                }
            }

            TAM = use.Height * use.Width;
            // Global mean, truncated by the long division; four pixels of 10, 11, 12 and 13 sum to
            // 46 and give 11.
            uint medPond = Convert.ToUInt32(Math.Abs(promedio / TAM));
            promedio = 0;

            for (i = 0; i < use.Width; i++)
            {
                for (j = 0; j < use.Height; j++)
                {
                    Color pixel = use.GetPixel(i, j);
                    // In C#'s default unchecked context the uint subtraction wraps when the pixel
                    // is below the mean, but the product wraps back to the true square, which is
                    // at most 65025.
                    uint aux = ((Convert.ToUInt32(pixel.R) - medPond) * (Convert.ToUInt32(pixel.R) - medPond));
                    promedio += aux;
                }
            }
            // Global variance, also truncated; the local variance must exceed it before any detail
            // around the local mean is kept.
            uint varMuestral = Convert.ToUInt32(Math.Abs(promedio / TAM));

            // Caches the red channel so the window loops below avoid repeated GetPixel calls.
            uint[,] Matriz = new uint[use.Width, use.Height];

            for (i = 0; i < use.Width; i++)
            {
                for (j = 0; j < use.Height; j++)
                {
                    Matriz[i, j] = Convert.ToUInt32(use.GetPixel(i, j).R);
                }
            }

            // Only pixels at least radio from each edge are filtered, so a 5-pixel frame stays as
            // created. The window runs from i-5 to i+4 and from j-5 to j+4, 10 by 10 samples,
            // which is why TAMW is 100; changing radio needs a matching TAMW.
            int radio = 5;
            int TAMW = 100;
            for (i = radio; i < use.Width - radio; i++)
            {
                for (j = radio; j < use.Height - radio; j++)
                {
                    promedio = 0;
                    for (int x = i - radio; x < i + radio; x++)
                    {
                        for (int y = j - radio; y < j + radio; y++)
                        {
                            promedio += Matriz[x, y];
                        }
                    }
                    // Local mean over the window, truncated.
                    int medLoc = Convert.ToInt32(Math.Abs(promedio / TAMW));
                    promedio = 0;
                    uint aux;
                    for (int k = i - radio; k < radio + i; k++)
                    {
                        for (int q = j - radio; q < radio + j; q++)
                        {
                            aux = (Matriz[k, q] - Convert.ToUInt32(medLoc)) * (Matriz[k, q] - Convert.ToUInt32(medLoc));
                            promedio += aux;
                        }
                    }

                    int varMuestLoc = Convert.ToInt32(Math.Abs(promedio / TAMW));
                    // The int minus uint difference is computed as long, so a local variance below
                    // the global one gives a negative value that Max turns into 0.
                    float A = Math.Max(varMuestLoc - varMuestral, 0);
                    // Max with 1 keeps a flat window from dividing by zero. Worked example: global
                    // variance 100, local variance 400, local mean 120 and pixel 140 give A = 300,
                    // B = 0.75, fin = 15 and an output of 135. With a local variance of 80, B is 0
                    // and the output is the mean, 120.
                    float B = A / Math.Max(varMuestLoc, 1);
                    // Matriz[i, j] - medLoc is computed as long, so a pixel below the local mean
                    // gives a negative correction.
                    float fin = (B * (Matriz[i, j] - medLoc));
                    int ajustado = medLoc + Convert.ToInt32(fin);
                    // With B between 0 and 1 the result lies between the local mean and the pixel.
                    if (ajustado <= 255)
                    {
                        bitMap.SetPixel(i, j, Color.FromArgb(255, ajustado, ajustado, ajustado));
                    }
                }
            }
            return bitMap;
        }

        //Método que procesa la imagen mediante un Low Pass
        public static Bitmap LowPass(Bitmap use)
        {
            int ANCHO = use.Width;
            int ALTO = use.Height;
            int promedio = 0;
            Bitmap bitmap = new Bitmap(use.Width, use.Height);
            // Box blur: each interior pixel becomes the truncated mean of the red values in its 3
            // by 3 neighbourhood, read from the unfiltered input, so nine values summing to 905
            // give 100. The one-pixel frame stays as created.
            for (int i = 1; i < ANCHO - 1; i++)
            {
                for (int j = 1; j < ALTO - 1; j++)
                {
                    Color PixelA = use.GetPixel(i - 1, j - 1);
                    Color PixelB = use.GetPixel(i - 1, j);
                    Color PixelC = use.GetPixel(i - 1, j + 1);
                    Color PixelD = use.GetPixel(i, j - 1);
                    Color PixelE = use.GetPixel(i, j);
                    Color PixelF = use.GetPixel(i, j + 1);
                    Color PixelG = use.GetPixel(i + 1, j - 1);
                    Color PixelH = use.GetPixel(i + 1, j);
                    Color PixelI = use.GetPixel(i + 1, j + 1);
                    promedio = (Convert.ToInt32(PixelC.R) + Convert.ToInt32(PixelA.R) + Convert.ToInt32(PixelF.R) + Convert.ToInt32(PixelD.R) + Convert.ToInt32(PixelI.R)
                        + Convert.ToInt32(PixelG.R) + Convert.ToInt32(PixelB.R) + Convert.ToInt32(PixelE.R) + Convert.ToInt32(PixelH.R));
                    promedio = promedio / 9;
                    bitmap.SetPixel(i, j, Color.FromArgb(255, promedio, promedio, promedio));
                }
            }
            return bitmap;
        }

        //Método que procesa la imagen mediante un Thresh Mean
        public static Bitmap ThreshMean(Bitmap use)
        {
            // Local thresholding in 15 x 15 blocks; the blocks at the right and bottom edges are
            // cut to the image.
            Bitmap newBitmap = new Bitmap(use.Width, use.Height);
            int anchoBloque = 15;
            int altoBloque = 15;
            int j;

            // Each 15 by 15 block gets its own threshold, so neighbouring blocks can split the
            // same grey level differently. Every block holds at least one pixel, so q is never 0
            // at the division.
            for (int k = 0; k < use.Width; k += anchoBloque)
            {
                for (int i = 0; i < use.Height; i += altoBloque)
                {
                    int promedio = 0;
                    // Buffer for one block's red values; a full block fills 225 of its 255 slots
                    // and the rest stay 0, so summing all 255 below gives the block sum.
                    int[] arreglo = new int[255];
                    int q = 0;
                    // Math.Min cuts edge blocks, so on an image 100 pixels wide the last column
                    // block spans x = 90 to 99.
                    for (int x = k; x < Math.Min(anchoBloque + k, use.Width); x++)
                    {
                        for (j = i; j < Math.Min(altoBloque + i, use.Height); j++)
                        {
                            Color pixel = use.GetPixel(x, j);
                            arreglo[q] = Convert.ToInt32(pixel.R);
                            q++;
                        }
                    }
                    for (int l = 0; l < 255; l++)
                    {
                        promedio += arreglo[l];
                    }
                    // Only the first q slots (225 for a full 15 x 15 block) are filled, so the sum
                    // is divided by q. A block entirely at 200 gets a threshold of 200.
                    promedio = promedio / q;

                    for (int x = k; x < Math.Min(anchoBloque + k, use.Width); x++)
                    {
                        for (j = i; j < Math.Min(altoBloque + i, use.Height); j++)
                        {
                            Color pixel = use.GetPixel(x, j);
                            // Pixels brighter than the block mean become black and the rest white,
                            // so the output is inverted: with a mean of 120, a pixel of 130 turns
                            // black and one of 120 turns white.
                            if (promedio < Convert.ToInt32(pixel.R))
                            {
                                newBitmap.SetPixel(x, j, Color.FromArgb(255, 0, 0, 0));
                            }
                            else
                            {
                                newBitmap.SetPixel(x, j, Color.FromArgb(255, 255, 255, 255));
                            }
                        }
                    }
                }
            }
            return newBitmap;
        }

        //Método que procesa la imagen mediante la ecualización de histograma
        public static Bitmap Histogram(Bitmap use)
        {
            int i, j;
            int intensidad = 0;
            // acuRel first holds a count per red value and then the share of pixels with that
            // value; valsEsp holds the running total of those shares, scaled to 0 to 255.
            float[] acuRel = new float[256];
            float[] valsEsp = new float[256];
            for (i = 0; i < use.Width; i++)
            {
                for (j = 0; j < use.Height; j++)
                {
                    Color pixel = use.GetPixel(i, j);
                    intensidad = Convert.ToInt32(pixel.R);
                    acuRel[intensidad] = acuRel[intensidad] + 1;
                }
            }
            int TAM = use.Height * use.Width;
            for (i = 0; i < 256; i++)
            {
                if (acuRel[i] != 0)
                {
                    acuRel[i] = acuRel[i] / TAM;
                }
            }
            // The running share reaches 1 at index 255, up to float rounding, so the brightest
            // value present maps to about 255.
            valsEsp[0] = acuRel[0];
            for (i = 1; i < 256; i++)
            {
                valsEsp[i] = valsEsp[i - 1] + acuRel[i];
            }
            for (i = 0; i < 256; i++)
            {
                valsEsp[i] = valsEsp[i] * 255;
            }
            Bitmap aMapear = new Bitmap(use.Width, use.Height);
            for (i = 0; i < use.Width; i++)
            {
                for (j = 0; j < use.Height; j++)
                {
                    intensidad = Convert.ToInt32(use.GetPixel(i, j).R);
                    // Each pixel is replaced by the scaled running share of its value. Worked
                    // example: four pixels of 0, 0, 100 and 200 give shares 0.5, 0.25 and 0.25,
                    // running totals 0.5, 0.75 and 1, and outputs 128, 191 and 255, since
                    // Convert.ToInt32 rounds 127.5 to the even 128 and 191.25 to 191.
                    aMapear.SetPixel(i, j, Color.FromArgb(255, Convert.ToInt32(valsEsp[intensidad]), Convert.ToInt32(valsEsp[intensidad]), Convert.ToInt32(valsEsp[intensidad])));
                }
            }
            return aMapear;
        }

        //Método que procesa la imagen normalizándola
        public static Bitmap Normalize(Bitmap use)
        {
            Bitmap bitMap = new Bitmap(use.Width, use.Height);
            int i, j, TAM;
            long promedio = 0;
            for (i = 0; i < use.Width; i++)
            {
                for (j = 0; j < use.Height; j++)
                {
                    Color pixel = use.GetPixel(i, j);
                    promedio += Convert.ToUInt32(pixel.R);
                }
            }
            TAM = use.Height * use.Width;
            // Global mean of the red channel, truncated as in Wiener; the variance below is
            // computed the same way, including the wrap-around squaring.
            uint medPond = Convert.ToUInt32(Math.Abs(promedio / TAM));
            promedio = 0;
            for (i = 0; i < use.Width; i++)
            {
                for (j = 0; j < use.Height; j++)
                {
                    Color pixel = use.GetPixel(i, j);
                    uint aux = ((Convert.ToUInt32(pixel.R) - medPond) * (Convert.ToUInt32(pixel.R) - medPond));
                    promedio += aux;
                }
            }
            // A uniform image gives a variance of 0; it is taken as 1 so the division in the mapping
            // below maps every pixel to A.
            uint varMuestral = Math.Max(Convert.ToUInt32(Math.Abs(promedio / TAM)), 1);
            // A is the output level for pixels at the mean, and the output moves away from it by
            // the square root of B * d * d / variance, which is 10 levels per standard deviation
            // for B = 100. The product and division are done in uint before the square root.
            uint A = 100;
            uint B = 100;
            for (i = 0; i < use.Width; i++)
            {
                for (j = 0; j < use.Height; j++)
                {
                    Color pixel = use.GetPixel(i, j);
                    // Worked example: mean 100, variance 400 and pixel 140 give d = 40, 100 * 1600
                    // / 400 = 400, a square root of 20 and an output of 120, while a pixel of 60
                    // gives 80. Brighter results are capped at 255, and darker ones stop at 0
                    // because at most A is taken off.
                    if (Convert.ToUInt32(pixel.R) > medPond)
                    {
                        uint ajustado = Math.Min(A + Convert.ToUInt32(Math.Sqrt(B * ((Convert.ToUInt32(pixel.R) - medPond) * (Convert.ToUInt32(pixel.R) - medPond)) / varMuestral)), 255);
                        bitMap.SetPixel(i, j, Color.FromArgb(255, Convert.ToInt32(ajustado), Convert.ToInt32(ajustado), Convert.ToInt32(ajustado)));
                    }
                    else
                    {
                        uint ajustado = A - Math.Min(A, Convert.ToUInt32(Math.Sqrt(B * ((Convert.ToUInt32(pixel.R) - medPond) * (Convert.ToUInt32(pixel.R) - medPond)) / varMuestral)));
                        bitMap.SetPixel(i, j, Color.FromArgb(255, Convert.ToInt32(ajustado), Convert.ToInt32(ajustado), Convert.ToInt32(ajustado)));

                    }
                }
            }
            return bitMap;
        }

        //Método que procesa la imagen mediante un filtro de ThinMean
        public static Bitmap ThinMean(Bitmap use)
        {
            // Iterative thinning of the whole image, done in place. The caller's bitmap is
            // overwritten every round, and the same instance is returned.
            bool needsChanging = true;
            // Each round reads use into bitmap, runs two sub-passes that remove boundary pixels,
            // writes the result back into use and repeats. Removal only turns 255 into 0, so the
            // number of set pixels shrinks every round that changes something, and the loop ends.
            while (needsChanging)
            {
                bool changed = false;
                bool changed2 = false;
                // A pixel counts as foreground only when its value is exactly 255; 0 is
                // background.
                int[,] bitmap = new int[use.Width, use.Height];
                int[,] bitmapTemp = new int[use.Width, use.Height];
                int[,] bitmapTemp2 = new int[use.Width, use.Height];
                int vecinosTotales;
                int Ap; //Cantidad de transiciones de 0 a 1 que hay

                //Se asigna la imagen seleccionada a un bitmap[Width, Height]
                for (int i = 0; i < use.Width; i++)
                {
                    for (int j = 0; j < use.Height; j++)
                    {
                        bitmap[i, j] = Convert.ToInt32(use.GetPixel(i, j).R);
                    }
                }
                // This sub-pass skips the outer frame, so bitmapTemp keeps 0 there. That lets the
                // second sub-pass span the whole image without reading outside the array, since a
                // 0 pixel never looks at its neighbours. Decisions read from bitmap while results go to
                // bitmapTemp, so a removal never affects neighbouring tests within the same
                // sub-pass.
                for (int i = 1; i < use.Width - 1; i++)
                {
                    for (int j = 1; j < use.Height - 1; j++)
                    {
                        int vecTemp1 = 0;
                        int Ap2 = 0;
                        if (bitmap[i, j] == 255) //Mirar lo que va a p1
                        {
                            if (bitmap[i - 1, j - 1] != 0) //p2 (i-1 ; j-1)
                            {
                                vecTemp1++;
                            }
                            if (bitmap[i, j - 1] != 0) //p3 (i ; j-1)
                            {
                                vecTemp1++;
                            }
                            if (bitmap[i + 1, j - 1] != 0) //p4 (i+1 ; j-1)
                            {
                                vecTemp1++;
                            }
                            if (bitmap[i + 1, j] != 0) //p5 (i+1 ; j)
                            {
                                vecTemp1++;
                            }
                            if (bitmap[i - 1, j] != 0) //p6 (i-1 ; j)
                            {
                                vecTemp1++;
                            }
                            if (bitmap[i + 1, j + 1] != 0) //p7 (i+1 ; j+1)
                            {
                                vecTemp1++;
                            }
                            if (bitmap[i, j + 1] != 0) //p8 (i ; j+1)
                            {
                                vecTemp1++;
                            }
                            if (bitmap[i - 1, j + 1] != 0) //p9 (i-1 ; j+1)
                            {
                                vecTemp1++;
                            }
                            // A pixel is kept when all eight neighbours are set, or when fewer
                            // than two or more than six are, so a pixel with a single set
                            // neighbour survives.
                            if (vecTemp1 != 8)
                            {
                                if (vecTemp1 >= 2 && vecTemp1 <= 6)
                                {
                                    // Ap2 counts 0-to-255 steps going round the neighbours in the
                                    // order (i-1,j), (i-1,j+1), (i,j+1), (i+1,j+1), (i+1,j),
                                    // (i+1,j-1), (i,j-1), (i-1,j-1) and back to the start. Removal
                                    // needs exactly one step, so the set neighbours must form a
                                    // single run.
                                    if (bitmap[i - 1, j] == 0 && bitmap[i - 1, j + 1] == 255)
                                    {
                                        Ap2++;
                                    }
                                    if (bitmap[i - 1, j + 1] == 0 && bitmap[i, j + 1] == 255)
                                    {
                                        Ap2++;
                                    }
                                    if (bitmap[i, j + 1] == 0 && bitmap[i + 1, j + 1] == 255)
                                    {
                                        Ap2++;
                                    }
                                    if (bitmap[i + 1, j + 1] == 0 && bitmap[i + 1, j] == 255)
                                    {
                                        Ap2++;
                                    }
                                    if (bitmap[i + 1, j] == 0 && bitmap[i + 1, j - 1] == 255)
                                    {
                                        Ap2++;
                                    }
                                    if (bitmap[i + 1, j - 1] == 0 && bitmap[i, j - 1] == 255)
                                    {
                                        Ap2++;
                                    }
                                    if (bitmap[i, j - 1] == 0 && bitmap[i - 1, j - 1] == 255)
                                    {
                                        Ap2++;
                                    }
                                    if (bitmap[i - 1, j - 1] == 0 && bitmap[i - 1, j] == 255)
                                    {
                                        Ap2++;
                                    }
                                    if (Ap2 == 1)
                                    {
                                        // Removal in the first sub-pass also needs a background
                                        // pixel among (i-1,j), (i,j+1) and (i+1,j), and another
                                        // among (i,j+1), (i+1,j) and (i,j-1). A pixel whose only
                                        // background neighbour is (i,j+1) satisfies both.
                                        if (bitmap[i - 1, j] == 0 || bitmap[i, j + 1] == 0 || bitmap[i + 1, j] == 0)
                                        {
                                            if (bitmap[i, j + 1] == 0 || bitmap[i + 1, j] == 0 || bitmap[i, j - 1] == 0)
                                            {
                                                bitmapTemp[i, j] = 0;
                                                changed = true;
                                            }
                                            else
                                            {
                                                bitmapTemp[i, j] = 255;
                                            }
                                        }
                                        else
                                        {
                                            bitmapTemp[i, j] = 255;
                                        }
                                    }
                                    else
                                    {
                                        bitmapTemp[i, j] = 255;
                                    }
                                }
                                else
                                {
                                    bitmapTemp[i, j] = 255;
                                }
                            }
                            else
                            {
                                bitmapTemp[i, j] = 255;
                            }
                        }
                        else
                        {
                            // Any value other than 255, including grey levels from a non-binary
                            // input, becomes background here.
                            bitmapTemp[i, j] = 0;
                        }
                    }
                }
                // Copies the first sub-pass result so the second sub-pass tests against it, while
                // bitmapTemp2 receives the new results.
                for (int i = 0; i < use.Width; i++)
                {
                    for (int j = 0; j < use.Height; j++)
                    {
                        bitmap[i, j] = bitmapTemp[i, j];
                    }
                }
                for (int i = 0; i < use.Width; i++)
                {
                    for (int j = 0; j < use.Height; j++)
                    {
                        vecinosTotales = 0;
                        Ap = 0;
                        if (bitmap[i, j] == 255) //Mirar lo que va a p1
                        {
                            if (bitmap[i - 1, j - 1] != 0) //p2 (i-1 ; j-1)
                            {
                                vecinosTotales++;
                            }
                            if (bitmap[i, j - 1] != 0) //p3 (i ; j-1)
                            {
                                vecinosTotales++;
                            }
                            if (bitmap[i + 1, j - 1] != 0) //p4 (i+1 ; j-1)
                            {
                                vecinosTotales++;
                            }
                            if (bitmap[i + 1, j] != 0) //p5 (i+1 ; j)
                            {
                                vecinosTotales++;
                            }
                            if (bitmap[i - 1, j] != 0) //p6 (i-1 ; j)
                            {
                                vecinosTotales++;
                            }
                            if (bitmap[i + 1, j + 1] != 0) //p7 (i+1 ; j+1)
                            {
                                vecinosTotales++;
                            }
                            if (bitmap[i, j + 1] != 0) //p8 (i ; j+1)
                            {
                                vecinosTotales++;
                            }
                            if (bitmap[i - 1, j + 1] != 0) //p9 (i-1 ; j+1)
                            {
                                vecinosTotales++;
                            }
                            if (vecinosTotales != 8)
                            {
                                if (vecinosTotales >= 2 && vecinosTotales <= 6)
                                {
                                    if (bitmap[i - 1, j] == 0 && bitmap[i - 1, j + 1] == 255)
                                    {
                                        Ap++;
                                    }
                                    if (bitmap[i - 1, j + 1] == 0 && bitmap[i, j + 1] == 255)
                                    {
                                        Ap++;
                                    }
                                    if (bitmap[i, j + 1] == 0 && bitmap[i + 1, j + 1] == 255)
                                    {
                                        Ap++;
                                    }
                                    if (bitmap[i + 1, j + 1] == 0 && bitmap[i + 1, j] == 255)
                                    {
                                        Ap++;
                                    }
                                    if (bitmap[i + 1, j] == 0 && bitmap[i + 1, j - 1] == 255)
                                    {
                                        Ap++;
                                    }
                                    if (bitmap[i + 1, j - 1] == 0 && bitmap[i, j - 1] == 255)
                                    {
                                        Ap++;
                                    }
                                    if (bitmap[i, j - 1] == 0 && bitmap[i - 1, j - 1] == 255)
                                    {
                                        Ap++;
                                    }
                                    if (bitmap[i - 1, j - 1] == 0 && bitmap[i - 1, j] == 255)
                                    {
                                        Ap++;
                                    }
                                    if (Ap == 1)
                                    {
                                        // The second sub-pass uses a different pair of tests: a
                                        // background pixel among (i-1,j), (i,j+1) and (i,j-1), and
                                        // another among (i-1,j), (i+1,j) and (i,j-1), so the two
                                        // sub-passes remove pixels under different conditions.
                                        if (bitmap[i - 1, j] == 0 || bitmap[i, j + 1] == 0 || bitmap[i, j - 1] == 0)
                                        {
                                            if (bitmap[i - 1, j] == 0 || bitmap[i + 1, j] == 0 || bitmap[i, j - 1] == 0)
                                            {
                                                bitmapTemp2[i, j] = 0;
                                                changed2 = true;
                                            }
                                            else
                                            {
                                                bitmapTemp2[i, j] = 255;
                                            }
                                        }
                                        else
                                        {
                                            bitmapTemp2[i, j] = 255;
                                        }
                                    }
                                    else
                                    {
                                        bitmapTemp2[i, j] = 255;
                                    }
                                }
                                else
                                {
                                    bitmapTemp2[i, j] = 255;
                                }
                            }
                            else
                            {
                                bitmapTemp2[i, j] = 255;
                            }
                        }
                        else
                        {
                            bitmapTemp2[i, j] = 0;
                        }
                    }
                }
                // Writes the round's result into the caller's bitmap, which the next round reads
                // again; from the first round on, the one-pixel frame is written as 0.
                for (int i = 0; i < use.Width; i++)
                {
                    for (int j = 0; j < use.Height; j++)
                    {
                        int ultimo = bitmapTemp2[i, j];
                        use.SetPixel(i, j, Color.FromArgb(255, ultimo, ultimo, ultimo));
                    }
                }
                // Stops only after a round in which neither sub-pass removed a pixel.
                if (changed || changed2) //Se debe seguir cambiando
                {
                    needsChanging = true;
                }
                else //No se debe seguir cambiando
                {
                    needsChanging = false;
                }
            }
            return use;
        }

        //Método que procesa la imagen mediante el filtro de Sobel
        public static Bitmap Sobel(Bitmap use)
        {
            int ANCHO = use.Width;
            int ALTO = use.Height;
            int magnitud;
            int i, j;
            // aux1 and aux2 hold the two directional magnitudes, and aux receives their sum; only
            // aux is returned.
            Bitmap aux = new Bitmap(ANCHO, ALTO);
            Bitmap aux1 = new Bitmap(ANCHO, ALTO);
            Bitmap aux2 = new Bitmap(ANCHO, ALTO);
            magnitud = 0;
            for (i = 1; i < ANCHO - 1; i++)
            {
                for (j = 1; j < ALTO - 1; j++)
                {
                    // Ops1 is indexed 1 to 9 as the 3 by 3 neighbourhood read row by row in i.
                    // Only the six cells the kernel weights are filled: the difference is taken
                    // along j, the second index, weighted 1, 2, 1 over rows i-1, i and i+1.
                    int[] Ops1 = new int[10];
                    Ops1[1] = Convert.ToInt32(use.GetPixel(i - 1, j - 1).R);
                    Ops1[3] = Convert.ToInt32(use.GetPixel(i - 1, j + 1).R);
                    Ops1[4] = Convert.ToInt32(use.GetPixel(i, j - 1).R);
                    Ops1[6] = Convert.ToInt32(use.GetPixel(i, j + 1).R);
                    Ops1[7] = Convert.ToInt32(use.GetPixel(i + 1, j - 1).R);
                    Ops1[9] = Convert.ToInt32(use.GetPixel(i + 1, j + 1).R);
                    magnitud = Ops1[3] - Ops1[1] + 2 * Ops1[6] - 2 * Ops1[4] + Ops1[9] - Ops1[7];
                    // Worked example: a left column of 0 and a right column of 100 give 100 + 200
                    // + 100 = 400. Magnitudes above 255 are written as 255.
                    magnitud = Math.Min(Math.Abs(magnitud), 255);
                    if (magnitud <= 255)
                    {
                        aux1.SetPixel(i, j, Color.FromArgb(255, magnitud, magnitud, magnitud));
                    }
                }
            }
            magnitud = 0;
            for (i = 1; i < ANCHO - 1; i++)
            {
                for (j = 1; j < ALTO - 1; j++)
                {
                    int[] Ops2 = new int[10];
                    Ops2[1] = Convert.ToInt32(use.GetPixel(i - 1, j - 1).R);
                    Ops2[3] = Convert.ToInt32(use.GetPixel(i - 1, j + 1).R);
                    Ops2[2] = Convert.ToInt32(use.GetPixel(i - 1, j).R);
                    Ops2[8] = Convert.ToInt32(use.GetPixel(i + 1, j).R);
                    Ops2[7] = Convert.ToInt32(use.GetPixel(i + 1, j - 1).R);
                    Ops2[9] = Convert.ToInt32(use.GetPixel(i + 1, j + 1).R);
                    // The second kernel takes the difference along i, row i+1 minus row i-1,
                    // weighted 1, 2, 1 across j.
                    magnitud = Ops2[7] - Ops2[1] + 2 * Ops2[8] - 2 * Ops2[2] + Ops2[9] - Ops2[3];
                    magnitud = Math.Min(Math.Abs(magnitud), 255);
                    if (magnitud <= 255)
                    {
                        aux2.SetPixel(i, j, Color.FromArgb(255, magnitud, magnitud, magnitud));
                    }
                }
            }
            magnitud = 0;
            for (i = 0; i < ANCHO; i++)
            {
                for (j = 0; j < ALTO; j++)
                {
                    Color pixel2 = aux2.GetPixel(i, j);
                    Color pixel1 = aux1.GetPixel(i, j);
                    // Pixels left unwritten in aux1 or aux2, the one-pixel frame, contribute 0 here.
                    // Sums above 255 are written as 255.
                    magnitud = Math.Min(Convert.ToInt32(pixel2.R) + Convert.ToInt32(pixel1.R), 255);
                    if (magnitud <= 255)
                    {
                        aux.SetPixel(i, j, Color.FromArgb(255, magnitud, magnitud, magnitud));
                    }
                }
            }
            // Only the intermediate bitmaps are disposed; the returned aux and the input stay with
            // the caller.
            aux1.Dispose();
            aux2.Dispose();
            return aux;
        }
    }
}
