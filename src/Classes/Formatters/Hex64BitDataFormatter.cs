/*
 * Shows and edits a 64-bit unsigned value as hex digits; its byte layout, size and default come
 * from the unsigned 64-bit formatter it derives from.
 */
using System;
using System.Globalization;
namespace WellaFen.RennoVik.Classes.Formatters
{
    class Hex64BitDataFormatter : Unsigned64BitDataFormatter
    {
        public override DataFormatterType FormatterType { get { return DataFormatterType.Hex64Bit; } }

        public override string Format(object value)
        {
            // No padding and no prefix: 10 gives "A" and 4096 gives "1000".
            return Convert.ToUInt64(value).ToString("X");
        }

        public override string TypeText
        {
            get { return "uint64(hex)"; }
        }

        public override ParseDataResult ParseData(string data, bool useExtendedMode, out object value)
        {
            UInt64 result;
            // HexNumber allows no sign and no 0x prefix. Sixteen F digits is the largest valid
            // text; seventeen significant digits overflow and give InvalidAndDiscard.
            if (UInt64.TryParse(data, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out result))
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
                UInt64 result;
                if (UInt64.TryParse(value, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out result)) return true;
            }

            return false;
        }
    }
}
