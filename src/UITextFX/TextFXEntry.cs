using System;
using System.IO;
using System.Text;
using WellaFen.RennoVik.Utilities;

namespace WellaFen.RennoVik.UITextFX
{
    /// <summary>
    /// Applies the Upper Case effect to the given text files.
    /// </summary>
    internal static class TextFXEntry
    {
        public static void MainEntry(string[] paths)
        {
            ITextFX textFX = new FXUpperCase();
            foreach (string path in paths)
            {
                try
                {
                    // The encoding comes from the byte order mark; a file without one is read as
                    // UTF-8 and written back without a mark; one that is not UTF-8 is reported and
                    // left as it is.
                    string text;
                    Encoding encoding;
                    using (StreamReader reader = new StreamReader(path, new UTF8Encoding(false, true), true))
                    {
                        text = reader.ReadToEnd();
                        encoding = reader.CurrentEncoding;
                    }
                    File.WriteAllText(path, textFX.ProcessTextFile(text), encoding);
                }
                catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is DecoderFallbackException)
                {
                    UIMessages.ShowException(e, "Text FX");
                }
            }
        }
    }
}
