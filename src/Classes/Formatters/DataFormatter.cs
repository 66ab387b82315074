/*
 * Defines formatters that move one value type between its typed object, display text, an
 * alternative hex view and raw bytes, and that check each typed character. The static constructor
 * builds a table that maps each of eighteen DataFormatterType values to one shared instance, and
 * GetFormatter returns that instance. Subclasses supply the parsing and formatting. The base class
 * adds helpers for minus signs, decimal points and hex byte dumps. The public
 * FormatAlternative(string) parses text first and then calls the subclass's protected
 * FormatAlternative(object).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
namespace WellaFen.RennoVik.Classes.Formatters
{
    /// <summary>
    /// Result of parsing text: the numeric formatters return InvalidAndDiscard on failure, while
    /// the Unicode text formatter returns InvalidButKeep for an unfinished or unknown escape.
    /// </summary>
    enum ParseDataResult { Valid, InvalidButKeep, InvalidAndDiscard }

    abstract class DataFormatter
    {
        /// <summary>
        /// Filled once by the static constructor and only read afterwards, so every caller shares
        /// the same formatter instance.
        /// </summary>
        static Dictionary<DataFormatterType, DataFormatter> formatters;

        public abstract DataFormatterType FormatterType { get; }
        public abstract int ByteCount { get; }
        public abstract object DefaultValue { get; }
        public abstract string AlternativeFormat { get; }
        public abstract string TypeText { get; }

        public abstract bool AcceptCharacter(string value, int index, ref char chr);
        public abstract bool ParseData(byte[] data, out object value);
        public abstract ParseDataResult ParseData(string data, bool useExtendedMode, out object value);
        protected abstract string FormatAlternative(object value);

        public abstract string Format(object value);
        public abstract byte[] GetBinaryData(object value);

        static DataFormatter()
        {
            formatters = new Dictionary<DataFormatterType, DataFormatter>();
            formatters.Add(DataFormatterType.Text, new TextDataFormatter());
            formatters.Add(DataFormatterType.Hex, new HexDataFormatter());
            formatters.Add(DataFormatterType.UnicodeText, new UnicodeTextDataFormatter());
            formatters.Add(DataFormatterType.ASCIIText, new ASCIIDataFormatter());
            formatters.Add(DataFormatterType.Signed8Bit, new Signed8BitDataFormatter());
            formatters.Add(DataFormatterType.Unsigned8Bit, new Unsigned8BitDataFormatter());
            formatters.Add(DataFormatterType.Hex8Bit, new Hex8BitDataFormatter());
            formatters.Add(DataFormatterType.Signed16Bit, new Signed16BitDataFormatter());
            formatters.Add(DataFormatterType.Unsigned16Bit, new Unsigned16BitDataFormatter());
            formatters.Add(DataFormatterType.Hex16Bit, new Hex16BitDataFormatter());
            formatters.Add(DataFormatterType.Signed32Bit, new Signed32BitDataFormatter());
            formatters.Add(DataFormatterType.Unsigned32Bit, new Unsigned32BitDataFormatter());
            formatters.Add(DataFormatterType.Hex32Bit, new Hex32BitDataFormatter());
            formatters.Add(DataFormatterType.Signed64Bit, new Signed64BitDataFormatter());
            formatters.Add(DataFormatterType.Unsigned64Bit, new Unsigned64BitDataFormatter());
            formatters.Add(DataFormatterType.Hex64Bit, new Hex64BitDataFormatter());
            formatters.Add(DataFormatterType.Float, new FloatDataFormatter());
            formatters.Add(DataFormatterType.Double, new DoubleDataFormatter());
        }

        public static DataFormatter GetFormatter(DataFormatterType type)
        {
            DataFormatter formatter;
            // TryGetValue leaves formatter null for a type not added in the static constructor, so
            // callers get null rather than an exception.
            formatters.TryGetValue(type, out formatter);

            return formatter;
        }

        protected bool IsValidNegativeSymbol(string value, int index, char chr)
        {
            // A minus sign is accepted only at index 0, and refused when value already starts with
            // "--".
            if (index == 0 && chr == '-' && !value.StartsWith("--")) return true;
            return false;
        }

        protected string FormatBinaryData(byte[] array, int addSpaces)
        {
            if (array == null) return string.Empty;

            StringBuilder builder = new StringBuilder((array.Length * 2));

            for (int i = 0; i < array.Length; i++)
            {
                // With addSpaces = 2 and four bytes, (i - 1) % 2 == 1 holds only at i = 2, giving
                // "AABBCCDD" as "AABB CCDD"; addSpaces 0 adds no spaces.
                if (addSpaces > 0 && i > 0 && (((i - 1) % addSpaces) == (addSpaces - 1))) builder.Append(" ");
                builder.AppendFormat("{0:X2}", array[i]);
            }
            return builder.ToString();
        }

        protected bool IsValidSeparatorSymbol(string value, int index, char chr)
        {
            // Accpted characters are on the format:
            // -<Numbers>.<Numbers>
            if (index > 0 && chr == '.')
            {
                // A period at index 0 is never accepted; otherwise value must contain exactly one
                // '.' in total.
                int symbols = 0;
                for (int i = 0; i < value.Length; i++)
                {
                    if (value[i] == '.') symbols++;
                }
                if (symbols == 1) return true;
            }
            return false;
        }

        public string FormatAlternative(string value)
        {
            object result;
            // Uses non-extended mode; any result other than Valid, including InvalidButKeep, gives
            // an empty string.
            if (ParseData(value, false, out result) == ParseDataResult.Valid) return FormatAlternative(result);

            return string.Empty;
        }
    }
}
