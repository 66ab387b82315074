/*
 * Converts 4-byte floats between a boxed Single, invariant-culture text and raw bytes in machine
 * byte order. AcceptCharacter screens each typed character, and the string ParseData then turns
 * the text into a value. The byte-array ParseData reads bytes from data, and GetBinaryData writes
 * them back.
 */
using System;
using System.Globalization;
namespace WellaFen.RennoVik.Classes.Formatters
{
    /// <summary>
    /// The text uses the invariant culture, so the separator is always the '.' that
    /// IsValidSeparatorSymbol accepts.
    /// </summary>
    class FloatDataFormatter : DataFormatter
    {
        public override DataFormatterType FormatterType { get { return DataFormatterType.Float; } }

        public override string Format(object value)
        {
            // "R" gives text that parses back to the same bits.
            return Convert.ToSingle(value).ToString("R", CultureInfo.InvariantCulture);
        }

        protected override string FormatAlternative(object value)
        {
            return FormatBinaryData(GetBinaryData(value), 0);
        }

        public override byte[] GetBinaryData(object value)
        {
            // The cast unboxes, so value must be a boxed Single; a double or int box throws
            // InvalidCastException, unlike Format, which goes through Convert. Example on
            // little-endian machines: 1.0f gives 00 00 80 3F.
            return BitConverter.GetBytes((Single)value);
        }

        public override string AlternativeFormat
        {
            get { return "Hex"; }
        }

        public override int ByteCount
        {
            get { return sizeof(Single); }
        }

        public override string TypeText
        {
            get { return "float"; }
        }

        public override object DefaultValue
        {
            get { return (Single)0; }
        }

        public override bool ParseData(byte[] data, out object value)
        {
            // Only the first 4 bytes are read and any extra ones are ignored; a shorter array
            // gives false and a null value.
            if (data.Length >= ByteCount)
            {
                value = BitConverter.ToSingle(data, 0);
                return true;
            }
            value = null;
            return false;
        }

        public override ParseDataResult ParseData(string data, bool useExtendedMode, out object value)
        {
            Single result;
            if (Single.TryParse(data, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
            {
                value = result;
                return ParseDataResult.Valid;
            }
            value = null;
            return ParseDataResult.InvalidAndDiscard;
        }

        public override bool AcceptCharacter(string value, int index, ref char chr)
        {
            if (IsValidNegativeSymbol(value, index, chr) || IsValidSeparatorSymbol(value, index, chr)) return true;
            Single result;
            // A digit is accepted only when value, as passed in, already parses as a float.
            if (chr >= '0' && chr <= '9' && Single.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result)) return true;

            return false;
        }
    }
}
