/*
 * Shows and reads unsigned 16-bit values in hexadecimal. It keeps the byte conversion, size and
 * default of its decimal base class and replaces display, parsing and the keystroke check.
 */
using System;
using System.Globalization;
namespace WellaFen.RennoVik.Classes.Formatters
{
    class Hex16BitDataFormatter : Unsigned16BitDataFormatter
    {
        public override DataFormatterType FormatterType { get { return DataFormatterType.Hex16Bit; } }

        public override string Format(object value)
        {
            // Uppercase hex with no padding or prefix, so 255 becomes "FF".
            return Convert.ToUInt16(value).ToString("X");
        }

        public override string TypeText
        {
            get { return "uint16(hex)"; }
        }

        public override ParseDataResult ParseData(string data, bool useExtendedMode, out object value)
        {
            UInt16 result;
            if (UInt16.TryParse(data, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out result))
            {
                value = result;
                return ParseDataResult.Valid;
            }
            value = null;
            return ParseDataResult.InvalidAndDiscard;
        }

        public override bool AcceptCharacter(string value, int index, ref char chr)
        {
            // Lowercase hex letters are upper-cased through the ref parameter, so the caller
            // inserts the normalised character.
            if (chr >= 'a' && chr <= 'f') chr = char.ToUpper(chr);
            if ((chr >= '0' && chr <= '9') || (chr >= 'A' && chr <= 'F'))
            {
                UInt16 result;
                // A hex digit is accepted only while value parses as a hex UInt16, which rules out
                // anything above FFFF.
                if (UInt16.TryParse(value, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out result)) return true;
            }

            return false;
        }
    }
}
