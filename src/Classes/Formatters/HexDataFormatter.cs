/*
 * Converts a byte array of any length to and from hex text and offers an ASCII rendering as its
 * other view. Each typed character is filtered first. The string ParseData then rebuilds the bytes
 * and tells the editor whether to keep an unfinished entry or throw it away.
 */
using System;
using System.Globalization;
namespace WellaFen.RennoVik.Classes.Formatters
{
    /// <summary>
    /// The value is a byte[] written as hex digit pairs; spaces between them are ignored.
    /// </summary>
    class HexDataFormatter : DataFormatter
    {
        public override DataFormatterType FormatterType { get { return DataFormatterType.Hex; } }

        public override string Format(object value)
        {
            return FormatBinaryData((byte[])value, 1);
        }

        protected override string FormatAlternative(object value)
        {
            // The byte[] goes unchanged to the ASCIIText formatter's Format.
            return GetFormatter(DataFormatterType.ASCIIText).Format(value);
        }

        public override byte[] GetBinaryData(object value)
        {
            return (byte[])value;
        }

        public override string AlternativeFormat
        {
            get { return "ASCII"; }
        }

        public override int ByteCount
        {
            // The size depends on the data, so no caller may ask this formatter for one.
            get { throw new InvalidOperationException("Hex data formatter is variable and byte count cannot be determined."); }
        }

        public override string TypeText
        {
            get { return "Hex"; }
        }

        public override object DefaultValue
        {
            get { return new byte[0]; }
        }

        public override bool ParseData(byte[] data, out object value)
        {
            // The value is the caller's own array, not a copy.
            value = data;
            return true;
        }

        public override ParseDataResult ParseData(string data, bool useExtendedMode, out object value)
        {
            value = null;
            // Example: "0A 1b" becomes "0A1b", four digits and two bytes {0x0A, 0x1B}. "0A1" is
            // odd and kept, "ZZ" is discarded, and an empty text is a valid empty array.
            string digits = data.Replace(" ", string.Empty);
            // An odd count means the last byte is still being typed.
            if (digits.Length % 2 != 0) return ParseDataResult.InvalidButKeep;
            byte[] bytes = new byte[digits.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                if (!byte.TryParse(digits.Substring(i * 2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out bytes[i])) return ParseDataResult.InvalidAndDiscard;
            }
            value = bytes;
            return ParseDataResult.Valid;
        }

        public override bool AcceptCharacter(string value, int index, ref char chr)
        {
            if (chr >= 'a' && chr <= 'f') chr = char.ToUpper(chr);
            // Spaces are allowed anywhere, because ParseData removes them before pairing digits.
            return (chr >= '0' && chr <= '9') || (chr >= 'A' && chr <= 'F') || chr == ' ';
        }
    }
}
