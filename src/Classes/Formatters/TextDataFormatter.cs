/*
 * Treats the value as a plain string of any length. Text passes through unchanged, and bytes are
 * written and read with Encoding.Default. Its other view is the hex of those encoded bytes.
 */
using System;
using System.Text;
namespace WellaFen.RennoVik.Classes.Formatters
{
    /// <summary>
    /// The value is a string, taken as typed and stored in the system's default encoding.
    /// </summary>
    class TextDataFormatter : DataFormatter
    {
        public override DataFormatterType FormatterType { get { return DataFormatterType.Text; } }

        public override string Format(object value)
        {
            return (string)value;
        }

        protected override string FormatAlternative(object value)
        {
            return FormatBinaryData(GetBinaryData(value), 1);
        }

        public override byte[] GetBinaryData(object value)
        {
            // The bytes follow Encoding.Default of the running system and runtime, so the same
            // text can give different bytes on another setup.
            return Encoding.Default.GetBytes((string)value);
        }

        public override string AlternativeFormat
        {
            get { return "Hex"; }
        }

        public override int ByteCount
        {
            // The size depends on the text, so no caller may ask this formatter for one.
            get { throw new InvalidOperationException("Text data formatter is variable and byte count cannot be determined."); }
        }

        public override string TypeText
        {
            get { return "Text"; }
        }

        public override object DefaultValue
        {
            get { return string.Empty; }
        }

        public override bool ParseData(byte[] data, out object value)
        {
            // Every byte is decoded, and an empty array gives an empty string.
            value = Encoding.Default.GetString(data);
            return true;
        }

        public override ParseDataResult ParseData(string data, bool useExtendedMode, out object value)
        {
            value = data;
            // Any text is valid, so no entry is ever discarded.
            return ParseDataResult.Valid;
        }

        public override bool AcceptCharacter(string value, int index, ref char chr)
        {
            return true;
        }
    }
}
