/*
 * Handles unsigned 16-bit integers as decimal text. Binary form is two BitConverter bytes, and the
 * alternative view is their hex dump; the hex formatter derives from this class and reuses the
 * byte handling.
 */
using System;
using System.Text;
namespace WellaFen.RennoVik.Classes.Formatters
{
    class Unsigned16BitDataFormatter : DataFormatter
    {
        public override DataFormatterType FormatterType { get { return DataFormatterType.Unsigned16Bit; } }

        public override string Format(object value)
        {
            // Convert.ToUInt16 converts any convertible value but throws OverflowException outside
            // 0 to 65535.
            return Convert.ToUInt16(value).ToString();
        }

        protected override string FormatAlternative(object value)
        {
            return FormatBinaryData(GetBinaryData(value), 0);
        }

        public override byte[] GetBinaryData(object value)
        {
            // Needs a boxed UInt16; unlike Format it does not convert, so a boxed int throws.
            return BitConverter.GetBytes((UInt16)value);
        }

        public override string AlternativeFormat
        {
            get { return "Hex"; }
        }

        public override int ByteCount
        {
            get { return sizeof(UInt16); }
        }

        public override string TypeText
        {
            get { return "uint16"; }
        }

        public override object DefaultValue
        {
            get { return (UInt16)0; }
        }

        public override bool ParseData(byte[] data, out object value)
        {
            // Needs at least two bytes and reads only the first two.
            if (data.Length >= ByteCount)
            {
                value = BitConverter.ToUInt16(data, 0);
                return true;
            }
            value = null;
            return false;
        }

        public override ParseDataResult ParseData(string data, bool useExtendedMode, out object value)
        {
            UInt16 result;
            if (UInt16.TryParse(data, out result))
            {
                value = result;
                return ParseDataResult.Valid;
            }
            value = null;
            return ParseDataResult.InvalidAndDiscard;
        }

        public override bool AcceptCharacter(string value, int index, ref char chr)
        {
            UInt16 result;
            // There is no minus check, so '-' is never accepted; a digit is accepted only while
            // value parses as a UInt16, so text beyond 65535 fails.
            if (chr >= '0' && chr <= '9' && UInt16.TryParse(value, out result)) return true;
            
            return false;
        }

    }
}
