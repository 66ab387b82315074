/*
 * Converts 32-bit signed integers to and from text and bytes for the formatter framework: decimal
 * text for display, hex of the four BitConverter bytes as the alternative, and parsing from bytes,
 * from text and from typed characters.
 */
namespace WellaFen.RennoVik.Classes.Formatters
{
    using System;

    class Signed32BitDataFormatter : DataFormatter
    {
        public override DataFormatterType FormatterType
        {
            get
            {
                return DataFormatterType.Signed32Bit;
            }
        }

        public override string Format(object value)
        {
            // Convert.ToInt32 takes any convertible value, so a boxed short or numeric string also
            // formats here.
            return Convert.ToInt32(value).ToString();
        }

        protected override string FormatAlternative(object value)
        {
            // The alternative (Hex) form is built from the same bytes that GetBinaryData returns.
            return this.FormatBinaryData(this.GetBinaryData(value), 0);
        }

        public override byte[] GetBinaryData(object value)
        {
            // The unboxing cast needs a boxed Int32 exactly; a boxed long or short throws
            // InvalidCastException.
            return BitConverter.GetBytes((Int32)value);
        }

        public override string AlternativeFormat
        {
            get
            {
                return "Hex";
            }
        }

        public override int ByteCount
        {
            get
            {
                return sizeof(Int32);
            }
        }

        public override string TypeText
        {
            get
            {
                return "int32" ;
            }
        }

        public override object DefaultValue
        {
            get
            {
                return 0;
            }
        }

        public override bool ParseData(byte[] data, out object value)
        {
            // Only the first four bytes are read and any extra are ignored; fewer than four gives
            // false and a null value.
            if (data.Length >= this.ByteCount)
            {
                value = BitConverter.ToInt32(data, 0);
                return true;
            }
            else
            {
                value = null;
                return false;
            }
        }

        public override ParseDataResult ParseData(string data, bool useExtendedMode, out object value)
        {
            Int32 temp;
            // Out-of-range text such as "2147483648" fails TryParse and is discarded like any
            // other bad text.
            if (Int32.TryParse(data, out temp))
            {
                value = temp;
                return ParseDataResult.Valid;
            }
            else
            {
                value = null;
                return ParseDataResult.InvalidAndDiscard;
            }
        }

        public override bool AcceptCharacter(string value, int index, ref char chr)
        {
            if (this.IsValidNegativeSymbol(value, index, chr))
            {
                return true;
            }

            int dummy;
            // A digit is accepted only while the value string, as passed, still parses as an
            // Int32, so text past 2147483647 is refused.
            if (chr >= '0' && chr <= '9' && Int32.TryParse(value, out dummy))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
