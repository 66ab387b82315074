/*
 * Converts 2-byte signed integers between a boxed Int16, decimal text and raw bytes in machine
 * byte order. AcceptCharacter screens each typed character before the string ParseData turns the
 * text into a value.
 */
using System;
namespace WellaFen.RennoVik.Classes.Formatters
{
    class Signed16BitDataFormatter : DataFormatter
    {
        public override DataFormatterType FormatterType { get { return DataFormatterType.Signed16Bit; } }

        public override string Format(object value)
        {
            return Convert.ToInt16(value).ToString();
        }

        protected override string FormatAlternative(object value)
        {
            return FormatBinaryData(GetBinaryData(value), 0);
        }

        public override byte[] GetBinaryData(object value)
        {
            // The cast unboxes, so value must be a boxed Int16. Example on little-endian machines:
            // -2 gives FE FF.
            return BitConverter.GetBytes((Int16)value);
        }

        public override string AlternativeFormat
        {
            get { return "Hex"; }
        }

        public override int ByteCount
        {
            get { return sizeof(Int16); }
        }

        public override string TypeText
        {
            get { return "int16"; }
        }

        public override object DefaultValue
        {
            get { return (Int16)0; }
        }

        public override bool ParseData(byte[] data, out object value)
        {
            // Only the first two bytes are read; a shorter array gives false and a null value.
            if (data.Length >= ByteCount)
            {
                value = BitConverter.ToInt16(data, 0);
                return true;
            }
            value = null;
            return false;
        }

        public override ParseDataResult ParseData(string data, bool useExtendedMode, out object value)
        {
            Int16 result;
            // Parsing uses the current culture and the integer style, so surrounding spaces and a
            // leading sign pass. Text outside -32768..32767, such as "40000", gives
            // InvalidAndDiscard.
            if (Int16.TryParse(data, out result))
            {
                value = result;
                return ParseDataResult.Valid;
            }
            value = null;
            return ParseDataResult.InvalidAndDiscard;
        }

        public override bool AcceptCharacter(string value, int index, ref char chr)
        {
            if (IsValidNegativeSymbol(value, index, chr)) return true;
            Int16 result;
            // A digit is accepted only when value, as passed in, already parses as an Int16.
            if (chr >= '0' && chr <= '9' && Int16.TryParse(value, out result)) return true;

            return false;
        }
    }
}
