/*
 * Shows and edits a 32-bit unsigned value as hex digits; its byte layout, size and default come
 * from the unsigned 32-bit formatter it derives from.
 */
using System;
using System.Globalization;
namespace WellaFen.RennoVik.Classes.Formatters
{
    class Hex32BitDataFormatter : Unsigned32BitDataFormatter
    {
        public override DataFormatterType FormatterType { get { return DataFormatterType.Hex32Bit; } }

        public override string Format(object value)
        {
            // No padding and no prefix: 10 gives "A" and 255 gives "FF".
            return Convert.ToUInt32(value).ToString("X");
        }

        public override string TypeText
        {
            get { return "uint32(hex)"; }
        }

        public override ParseDataResult ParseData(string data, bool useExtendedMode, out object value)
        {
            UInt32 result;
            // HexNumber allows no sign and no 0x prefix. "FFFFFFFF" is the largest valid text;
            // "100000000" overflows and gives InvalidAndDiscard.
            if (UInt32.TryParse(data, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out result))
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
                UInt32 result;
                if (UInt32.TryParse(value, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out result)) return true;
            }

            return false;
        }
    }
}
