/*
 * Converts single signed bytes between a boxed SByte, decimal text and one raw byte.
 * AcceptCharacter screens each typed character before the string ParseData turns the text into a
 * value.
 */
using System;
namespace WellaFen.RennoVik.Classes.Formatters
{
    class Signed8BitDataFormatter : DataFormatter
    {
        public override DataFormatterType FormatterType { get { return DataFormatterType.Signed8Bit; } }

        public override string Format(object value)
        {
            return Convert.ToSByte(value).ToString();
        }

        protected override string FormatAlternative(object value)
        {
            return FormatBinaryData(GetBinaryData(value), 0);
        }

        /// <summary>
        /// The value is unboxed to SByte, and its bits are then read as one byte, so -1 becomes
        /// 0xFF; a boxed int or byte throws InvalidCastException.
        /// </summary>
        public override byte[] GetBinaryData(object value)
        {
            // BitConverter has no single-byte overloads.
            return new byte[] { (byte)(SByte)value };
        }

        public override string AlternativeFormat
        {
            get { return "Hex"; }
        }

        public override int ByteCount
        {
            get { return sizeof(SByte); }
        }

        public override string TypeText
        {
            get { return "int8"; }
        }

        public override object DefaultValue
        {
            get { return (SByte)0; }
        }

        public override bool ParseData(byte[] data, out object value)
        {
            if (data.Length >= ByteCount)
            {
                // This reverses the bit reading: 0xFF becomes -1 and 0x80 becomes -128; only the
                // first byte counts.
                value = (SByte)data[0];
                return true;
            }
            value = null;
            return false;
        }

        public override ParseDataResult ParseData(string data, bool useExtendedMode, out object value)
        {
            SByte result;
            // Parsing uses the current culture. The range is -128..127, so "128" gives
            // InvalidAndDiscard.
            if (SByte.TryParse(data, out result))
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
            SByte result;
            // A digit is accepted only when value, as passed in, already parses as an SByte.
            if (chr >= '0' && chr <= '9' && SByte.TryParse(value, out result)) return true;

            return false;
        }
    }
}
