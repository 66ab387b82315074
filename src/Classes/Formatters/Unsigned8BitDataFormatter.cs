/*
 * Converts single unsigned bytes between a boxed Byte, decimal text and one raw byte.
 * Hex8BitDataFormatter derives from it and reuses its byte handling, size and default.
 */
using System;
namespace WellaFen.RennoVik.Classes.Formatters
{
    class Unsigned8BitDataFormatter : DataFormatter
    {
        public override DataFormatterType FormatterType { get { return DataFormatterType.Unsigned8Bit; } }

        public override string Format(object value)
        {
            return Convert.ToByte(value).ToString();
        }

        protected override string FormatAlternative(object value)
        {
            return FormatBinaryData(GetBinaryData(value), 0);
        }

        /// <summary>
        /// The cast unboxes, so value must be a boxed Byte; a boxed int or sbyte throws
        /// InvalidCastException.
        /// </summary>
        public override byte[] GetBinaryData(object value)
        {
            // BitConverter has no single-byte overloads.
            return new byte[] { (Byte)value };
        }

        public override string AlternativeFormat
        {
            get { return "Hex"; }
        }

        public override int ByteCount
        {
            get { return sizeof(Byte); }
        }

        public override string TypeText
        {
            get { return "uint8"; }
        }

        public override object DefaultValue
        {
            get { return (Byte)0; }
        }

        public override bool ParseData(byte[] data, out object value)
        {
            // Only the first byte is read; an empty array gives false and a null value.
            if (data.Length >= ByteCount)
            {
                value = data[0];
                return true;
            }
            value = null;
            return false;
        }

        public override ParseDataResult ParseData(string data, bool useExtendedMode, out object value)
        {
            Byte result;
            // Parsing uses the current culture. The range is 0..255, so "256" gives
            // InvalidAndDiscard.
            if (Byte.TryParse(data, out result))
            {
                value = result;
                return ParseDataResult.Valid;
            }
            value = null;
            return ParseDataResult.InvalidAndDiscard;
        }

        public override bool AcceptCharacter(string value, int index, ref char chr)
        {
            Byte result;
            // There is no negative-symbol check, so '-' is refused. A digit passes only when
            // value, as passed in, already parses as a Byte.
            if (chr >= '0' && chr <= '9' && Byte.TryParse(value, out result)) return true;

            return false;
        }
    }
}
