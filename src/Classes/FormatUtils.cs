using System.Text;

namespace WellaFen.RennoVik.Classes
{
    /// <summary>
    /// Texts for sizes and encodings shown to the user.
    /// </summary>
    internal static class FormatUtils
    {
        private static readonly string[] units = { "KB", "MB", "GB", "TB" };

        /// <summary>
        /// "512 bytes", or from 1 KB on "1.5 KB", followed by " (1,536 bytes)" when withBytes.
        /// </summary>
        public static string FormatSizeBytes(long size, bool withBytes)
        {
            string bytes = size.ToString("N0") + " bytes";
            if (size < 1024)
                return bytes;
            double value = size / 1024.0;
            int unit = 0;
            for (; value >= 1024 && unit < units.Length - 1; unit++)
                value /= 1024;
            string text = value.ToString("0.##") + " " + units[unit];
            return withBytes ? text + " (" + bytes + ")" : text;
        }

        /// <summary>
        /// "UTF-8", "UTF-16 BOM" (the file starts with a byte order mark) ...; null is a binary file.
        /// </summary>
        public static string EncodingName(Encoding encoding)
        {
            if (encoding == null)
                return "binary";
            return encoding.WebName.ToUpperInvariant() + (encoding.GetPreamble().Length > 0 ? " BOM" : "");
        }
    }
}
