/*
 * Shows and edits a single unsigned byte as hex digits; its byte layout, size and default come
 * from the unsigned 8-bit formatter it derives from.
 */
using System;
using System.Globalization;
namespace WellaFen.RennoVik.Classes.Formatters
{
    class Hex8BitDataFormatter : Unsigned8BitDataFormatter
    {
        public override DataFormatterType FormatterType { get { return DataFormatterType.Hex8Bit; } }

        public override string Format(object value)
        {
            // No padding and no prefix: 10 gives "A" and 255 gives "FF".
            return Convert.ToByte(value).ToString("X");
        }

        public override string TypeText
        {
            get { return "uint8(hex)"; }
        }

        public override ParseDataResult ParseData(string data, bool useExtendedMode, out object value)
        {
            Byte result;
            // HexNumber allows no sign and no 0x prefix. "FF" is the largest valid text; "100"
            // overflows and gives InvalidAndDiscard.
            if (Byte.TryParse(data, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out result))
            {
                value = result;
                return ParseDataResult.Valid;
            }
            value = null;
            return ParseDataResult.InvalidAndDiscard;
        }

        public override bool AcceptCharacter(string value, int index, ref char chr)
        {
            // Lower-case digits are upper-cased through the ref parameter, so the caller receives
            // the changed character.
            if (chr >= 'a' && chr <= 'f') chr = char.ToUpper(chr);
            if ((chr >= '0' && chr <= '9') || (chr >= 'A' && chr <= 'F'))
            {
                Byte result;
                if (Byte.TryParse(value, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out result)) return true;
            }

            return false;
        }
    }
}
