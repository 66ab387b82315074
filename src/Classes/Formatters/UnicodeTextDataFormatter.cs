/*
 * Treats data as UTF-16 text: raw bytes decode to a char array. The display form escapes
 * backslash, newline, carriage return, tab, NUL and other control characters so they can be edited
 * as plain text. ParseData(string) reverses those escapes, and the alternative view is a hex dump
 * of the UTF-16 bytes in 2-byte groups. Length varies, so ByteCount throws instead of giving a
 * size.
 */
using System;
using System.Globalization;
using System.Text;
namespace WellaFen.RennoVik.Classes.Formatters
{
    class UnicodeTextDataFormatter : DataFormatter
    {
        public override DataFormatterType FormatterType { get { return DataFormatterType.UnicodeText; } }

        public override string Format(object value)
        {
            StringBuilder sb = new StringBuilder();
            // value must be a char[]; any other type throws InvalidCastException.
            foreach (char c in (char[])value)
            {
                // Other control characters become \x and four uppercase hex digits, so char 7
                // gives \x0007, which is the form ParseData reads back.
                if (c == '\\') sb.Append(@"\\");
                else if (c == '\n') sb.Append(@"\n");
                else if (c == '\r') sb.Append(@"\r");
                else if (c == '\t') sb.Append(@"\t");
                else if (c == '\0') sb.Append(@"\0");
                else if (char.IsControl(c)) sb.AppendFormat(@"\x{0:X4}", (int)c);
                else sb.Append(c);
            }
            return sb.ToString();
        }

        protected override string FormatAlternative(object value)
        {
            // One group per UTF-16 code unit, so "AB" shows as "4100 4200".
            return FormatBinaryData(GetBinaryData(value), 2);
        }

        public override byte[] GetBinaryData(object value)
        {
            return Encoding.Unicode.GetBytes((char[])value);
        }

        public override string AlternativeFormat
        {
            get { return "Hex"; }
        }

        public override int ByteCount
        {
            get { throw new InvalidOperationException("Unicode text data formater is variable and length cannot be determined."); }
        }

        public override string TypeText
        {
            get { return "Unicode Text"; }
        }

        public override object DefaultValue
        {
            get { return new char[0]; }
        }

        public override bool ParseData(byte[] data, out object value)
        {
            // No length check is made, so the result is true for any array that decodes.
            value = Encoding.Unicode.GetChars(data);
            return true;
        }

        public override ParseDataResult ParseData(string data, bool useExtendedMode, out object value)
        {
            value = null;
            string s = data;
            int i = 0;
            // Each escape of two or six characters yields one char, so the output never exceeds
            // s.Length.
            char[] chrs = new char[s.Length];

            for (int c = 0; c < s.Length; c++)
            {
                if (s[c] == '\\')
                {
                    // A backslash as the last character is an unfinished escape, reported as
                    // InvalidButKeep.
                    if (c >= s.Length - 1) return ParseDataResult.InvalidButKeep;
                    if (s[c + 1] == '\\') chrs[i++] = '\\';
                    else if (s[c + 1] == 'r') chrs[i++] = '\r';
                    else if (s[c + 1] == 'n') chrs[i++] = '\n';
                    else if (s[c + 1] == 't') chrs[i++] = '\t';
                    else if (s[c + 1] == '0') chrs[i++] = '\0';
                    else if (s[c + 1] == 'x')
                    {
                        // \x needs four hex digits at c+2 through c+5; "\x004" (length 5) fails
                        // here.
                        if (c + 5 >= s.Length) return ParseDataResult.InvalidButKeep;
                        string valueStr = s.Substring(c + 2, 4);
                        int output;
                        if (!int.TryParse(valueStr, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out output))
                            return ParseDataResult.InvalidButKeep;
                        chrs[i++] = (char)output;
                        // Together with the c++ below and the loop's own increment, c moves six
                        // places past "\xHHHH".
                        c += 4;
                    }
                    else return ParseDataResult.InvalidButKeep;
                    c++;
                }
                else chrs[i++] = s[c];
            }
            // Trims the buffer to the i characters actually produced.
            char[] final = new char[i];
            Array.Copy(chrs, final, i);
            value = final;

            return ParseDataResult.Valid;
        }

        public override bool AcceptCharacter(string value, int index, ref char chr)
        {
            // Only characters 1 through 255 can be typed directly, so NUL and higher characters
            // must be entered as escapes.
            if (chr >= 1 && chr <= 255) return true;
            return false;
        }
    }
}
