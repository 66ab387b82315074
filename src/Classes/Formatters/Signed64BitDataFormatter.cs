/*
 * Handles signed 64-bit integers as decimal text for display and input. Binary form is the eight
 * bytes from BitConverter, and the alternative view is a hex dump of those bytes.
 */
using System;
using System.Text;
namespace WellaFen.RennoVik.Classes.Formatters
{
    class Signed64BitDataFormatter : DataFormatter
    {
        public override DataFormatterType FormatterType { get { return DataFormatterType.Signed64Bit; } }

        public override string Format(object value)
        {
            return Convert.ToInt64(value).ToString();
        }

        protected override string FormatAlternative(object value)
        {
            // No spaces between bytes; on little-endian hardware the value 1 shows as
            // "0100000000000000".
            return FormatBinaryData(GetBinaryData(value), 0);
        }

        public override byte[] GetBinaryData(object value)
        {
            // The unboxing cast needs a boxed Int64; a boxed Int32 throws InvalidCastException,
            // while Format converts it.
            return BitConverter.GetBytes((Int64)value);
        }

        public override string AlternativeFormat
        {
            get { return "Hex"; }
        }
        
        public override int ByteCount
        {
            get { return sizeof(Int64); }
        }

        public override string TypeText
        {
            get { return "int64"; }
        }

        public override object DefaultValue
        {
            get { return (Int64)0; }
        }

        public override bool ParseData(byte[] data, out object value)
        {
            // Reads only the first eight bytes: shorter arrays give null and false, and longer
            // ones are cut off.
            if (data.Length >= ByteCount)
            {
                value = BitConverter.ToInt64(data, 0);
                return true;
            }
            value = null;
            return false;
        }

        public override ParseDataResult ParseData(string data, bool useExtendedMode, out object value)
        {
            Int64 result;
            // Uses the current culture's number rules, while the hex formatter uses
            // InvariantCulture.
            if (Int64.TryParse(data, out result))
            {
                value = result;
                return ParseDataResult.Valid;
            }
            value = null;
            return ParseDataResult.InvalidAndDiscard;
        }

        public override bool AcceptCharacter(string value, int index, ref char chr)
        {
            // The minus check comes first because '-' fails the digit test; a digit then also
            // needs value to parse as an Int64, so overflowing text is refused.
            if (IsValidNegativeSymbol(value, index, chr)) return true;
            Int64 result;
            if (chr >= '0' && chr <= '9' && Int64.TryParse(value, out result)) return true;
            
            return false;
        }
    }
}
