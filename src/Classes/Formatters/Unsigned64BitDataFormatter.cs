/*
 * Converts 8-byte unsigned integers between a boxed UInt64, decimal text and raw bytes in machine
 * byte order. Hex64BitDataFormatter derives from it and reuses its byte handling, size and
 * default.
 */
using System;
namespace WellaFen.RennoVik.Classes.Formatters
{
    class Unsigned64BitDataFormatter : DataFormatter
    {
        public override DataFormatterType FormatterType { get { return DataFormatterType.Unsigned64Bit; } }

        public override string Format(object value)
        {
            return Convert.ToUInt64(value).ToString();
        }

        protected override string FormatAlternative(object value)
        {
            return FormatBinaryData(GetBinaryData(value), 0);
        }

        public override byte[] GetBinaryData(object value)
        {
            // The cast unboxes, so value must be a boxed UInt64. Example on little-endian
            // machines: 1 gives 01 followed by seven 00 bytes.
            return BitConverter.GetBytes((UInt64)value);
        }

        public override string AlternativeFormat
        {
            get { return "Hex"; }
        }

        public override int ByteCount
        {
            get { return sizeof(UInt64); }
        }

        public override string TypeText
        {
            get { return "uint64"; }
        }

        public override object DefaultValue
        {
            get { return (UInt64)0; }
        }

        public override bool ParseData(byte[] data, out object value)
        {
            // Only the first eight bytes are read; a shorter array gives false and a null value.
            if (data.Length >= ByteCount)
            {
                value = BitConverter.ToUInt64(data, 0);
                return true;
            }
            value = null;
            return false;
        }

        public override ParseDataResult ParseData(string data, bool useExtendedMode, out object value)
        {
            UInt64 result;
            // Parsing uses the current culture. The range is 0..18446744073709551615, and one more
            // overflows and gives InvalidAndDiscard.
            if (UInt64.TryParse(data, out result))
            {
                value = result;
                return ParseDataResult.Valid;
            }
            value = null;
            return ParseDataResult.InvalidAndDiscard;
        }

        public override bool AcceptCharacter(string value, int index, ref char chr)
        {
            UInt64 result;
            // There is no negative-symbol check, so '-' is refused. A digit passes only when
            // value, as passed in, already parses as a UInt64.
            if (chr >= '0' && chr <= '9' && UInt64.TryParse(value, out result)) return true;

            return false;
        }
    }
}
