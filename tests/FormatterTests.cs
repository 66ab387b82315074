/*
 * Tests the data formatters for each DataFormatterType. For each type, text must parse to a value,
 * the value must turn into exact little-endian bytes, and those bytes must format back to the same
 * text. Out-of-range or malformed text must be rejected, and AcceptCharacter decides which typed
 * characters are let through. The helpers F, Accept and Parse wrap the GetFormatter lookup, and
 * RoundTrip chains Parse, GetBinaryData, ParseData and Format. The last test drives a
 * FormatterTextBox with WM_CHAR messages to check that typing is filtered and that the text is
 * parsed into EditValue.
 */
using System;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using WellaFen.RennoVik.Classes.Formatters;
using WellaFen.RennoVik.Controls;
using Xunit;

namespace WellaFen.RennoVik.Tests
{
    public class FormatterTests
    {
        static DataFormatter F(DataFormatterType type)
        {
            return DataFormatter.GetFormatter(type);
        }

        /// <summary>
        /// AcceptCharacter takes the character by ref so it can rewrite it. This wrapper keeps only
        /// the yes/no answer, so the hex tests that check the rewritten character call
        /// AcceptCharacter directly.
        /// </summary>
        static bool Accept(DataFormatterType type, string value, int index, char chr)
        {
            return F(type).AcceptCharacter(value, index, ref chr);
        }

        /// <summary>
        /// Asserts the ParseDataResult and still returns the out value, so callers that only check
        /// a rejection can ignore it.
        /// </summary>
        static object Parse(DataFormatterType type, string text, ParseDataResult expected)
        {
            object value;
            Assert.Equal(expected, F(type).ParseData(text, false, out value));
            return value;
        }

        /// <summary>
        /// Text to value to bytes, and bytes back to value to the same text.
        /// </summary>
        static void RoundTrip(DataFormatterType type, string text, byte[] bytes)
        {
            DataFormatter formatter = F(type);
            // The parse must be Valid, and the byte array must match exactly, which checks both
            // the width and the byte order.
            Assert.Equal(bytes, formatter.GetBinaryData(Parse(type, text, ParseDataResult.Valid)));
            object value;
            Assert.True(formatter.ParseData(bytes, out value));
            // Format must give back the input text exactly; for hex this means uppercase digits
            // with no prefix.
            Assert.Equal(text, formatter.Format(value));
        }

        [Fact]
        public void EveryTypeHasItsFormatterWhichTakesItsDefaultValue()
        {
            // Walks every enum member, so a type added without a matching formatter, or with a
            // default value that cannot be formatted or turned into bytes, fails here.
            foreach (DataFormatterType type in Enum.GetValues(typeof(DataFormatterType)))
            {
                Assert.Equal(type, F(type).FormatterType);
                F(type).Format(F(type).DefaultValue);
                F(type).GetBinaryData(F(type).DefaultValue);
            }
        }

        [Theory]
        [InlineData((int)DataFormatterType.Signed8Bit, "-2", new byte[] { 0xFE }, "-129")]
        [InlineData((int)DataFormatterType.Signed16Bit, "-2", new byte[] { 0xFE, 0xFF }, "32768")]
        public void SignedNumbers(int typeNumber, string text, byte[] bytes, string outOfRange)
        {
            DataFormatterType type = (DataFormatterType)typeNumber;
            RoundTrip(type, text, bytes);
            // outOfRange lies one step past the range: -129 is below the 8-bit minimum of -128,
            // and 32768 is above the 16-bit maximum of 32767.
            Parse(type, outOfRange, ParseDataResult.InvalidAndDiscard);
            Parse(type, "1-", ParseDataResult.InvalidAndDiscard);
            Assert.True(Accept(type, "-", 0, '-'));
            // A minus is accepted only as the first character, and not in front of an existing
            // one.
            Assert.False(Accept(type, "--2", 0, '-'));
            Assert.True(Accept(type, "-12", 3, '2'));
            // Typing the last digit of the out-of-range text is refused, so the box cannot reach a
            // value that Parse would discard.
            Assert.False(Accept(type, outOfRange, outOfRange.Length - 1, outOfRange[outOfRange.Length - 1]));
            Assert.False(Accept(type, "1x", 1, 'x'));
        }

        [Theory]
        [InlineData((int)DataFormatterType.Unsigned8Bit, "255", new byte[] { 0xFF }, "256")]
        [InlineData((int)DataFormatterType.Unsigned32Bit, "305419896", new byte[] { 0x78, 0x56, 0x34, 0x12 }, "4294967296")]
        [InlineData((int)DataFormatterType.Unsigned64Bit, "18446744073709551615", new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF }, "18446744073709551616")]
        public void UnsignedNumbers(int typeNumber, string text, byte[] bytes, string outOfRange)
        {
            DataFormatterType type = (DataFormatterType)typeNumber;
            // 305419896 is 0x12345678, which is stored low byte first as 78 56 34 12.
            RoundTrip(type, text, bytes);
            Parse(type, outOfRange, ParseDataResult.InvalidAndDiscard);
            Parse(type, "-1", ParseDataResult.InvalidAndDiscard);
            Assert.False(Accept(type, "-", 0, '-'));
            Assert.True(Accept(type, "12", 1, '2'));
            Assert.False(Accept(type, outOfRange, outOfRange.Length - 1, outOfRange[outOfRange.Length - 1]));
        }

        [Theory]
        [InlineData((int)DataFormatterType.Hex8Bit, "AB", new byte[] { 0xAB }, "100")]
        [InlineData((int)DataFormatterType.Hex32Bit, "12345678", new byte[] { 0x78, 0x56, 0x34, 0x12 }, "100000000")]
        [InlineData((int)DataFormatterType.Hex64Bit, "1234567890ABCDEF", new byte[] { 0xEF, 0xCD, 0xAB, 0x90, 0x78, 0x56, 0x34, 0x12 }, "10000000000000000")]
        public void HexNumbers(int typeNumber, string text, byte[] bytes, string outOfRange)
        {
            DataFormatterType type = (DataFormatterType)typeNumber;
            RoundTrip(type, text, bytes);
            Parse(type, outOfRange, ParseDataResult.InvalidAndDiscard);
            // Hex text takes no 0x prefix.
            Parse(type, "0x1", ParseDataResult.InvalidAndDiscard);
            char chr = 'c';
            // A lowercase digit is accepted and rewritten to uppercase through the ref argument.
            Assert.True(F(type).AcceptCharacter("c", 0, ref chr));
            Assert.Equal('C', chr);
            Assert.False(Accept(type, "G", 0, 'G'));
            // Appending one more digit to a value already at full width is refused.
            Assert.False(Accept(type, outOfRange, outOfRange.Length - 1, '0'));
        }

        [Theory]
        [InlineData((int)DataFormatterType.Float, new byte[] { 0x00, 0x00, 0xC0, 0xBF }, "1e39")]
        [InlineData((int)DataFormatterType.Double, new byte[] { 0, 0, 0, 0, 0, 0, 0xF8, 0xBF }, "1e309")]
        public void FloatingPointNumbers(int typeNumber, byte[] bytes, string outOfRange)
        {
            DataFormatterType type = (DataFormatterType)typeNumber;
            // -1.5 is 0xBFC00000 as a float and 0xBFF8000000000000 as a double; the expected
            // arrays are those values low byte first.
            RoundTrip(type, "-1.5", bytes);
            // 1e39 is beyond the largest float and 1e309 is beyond the largest double, so neither
            // can be parsed.
            Parse(type, outOfRange, ParseDataResult.InvalidAndDiscard);
            Parse(type, "1.2.3", ParseDataResult.InvalidAndDiscard);
            Assert.True(Accept(type, "-", 0, '-'));
            // A point may follow a leading minus, and digits may follow that point, but a point
            // typed as the very first character is refused.
            Assert.True(Accept(type, "-.", 1, '.'));
            Assert.True(Accept(type, "-.5", 2, '5'));
            Assert.False(Accept(type, ".", 0, '.'));
            Assert.False(Accept(type, "1..", 2, '.'));
            // A comma is refused as a decimal separator.
            Assert.False(Accept(type, "1,", 1, ','));
        }

        [Fact]
        public void TextKinds()
        {
            // Text keeps the backslash and the n as two characters, so its bytes are just the
            // encoding of the typed string.
            RoundTrip(DataFormatterType.Text, "Ab\\n", Encoding.Default.GetBytes("Ab\\n"));
            // ASCIIText turns the \n escape into the single byte 0x0A.
            RoundTrip(DataFormatterType.ASCIIText, "Ab\\n", new byte[] { 0x41, 0x62, 0x0A });
            // An unfinished \x escape is InvalidButKeep, so the text stays in the box for more
            // typing.
            Parse(DataFormatterType.ASCIIText, "\\x4", ParseDataResult.InvalidButKeep);
            // UnicodeText parses to a char array, and \x0062 takes four hex digits to give 'b'.
            Assert.Equal("Ab\n".ToCharArray(), Parse(DataFormatterType.UnicodeText, "A\\x0062\\n", ParseDataResult.Valid));

            // Hex bytes are written as digit pairs separated by spaces.
            RoundTrip(DataFormatterType.Hex, "41 0A", new byte[] { 0x41, 0x0A });
            Assert.Equal("A\\n", F(DataFormatterType.Hex).FormatAlternative("410A"));
            // A lone trailing digit is InvalidButKeep, whereas a non-hex character is
            // InvalidAndDiscard.
            Parse(DataFormatterType.Hex, "41 0", ParseDataResult.InvalidButKeep);
            Parse(DataFormatterType.Hex, "4G", ParseDataResult.InvalidAndDiscard);
            char chr = 'f';
            Assert.True(F(DataFormatterType.Hex).AcceptCharacter("41 f", 3, ref chr));
            Assert.Equal('F', chr);
            Assert.True(Accept(DataFormatterType.Hex, "41 ", 2, ' '));
            Assert.False(Accept(DataFormatterType.Hex, "4g", 1, 'g'));
        }

        /// <summary>
        /// Types the characters as WM_CHAR messages, the way the window sends keys to the box.
        /// </summary>
        static void Type(FormatterTextBox box, string chars)
        {
            // WndProc is protected, so it is reached through reflection on TextBox.
            MethodInfo wndProc = typeof(TextBox).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
            // 0x102 is WM_CHAR, and reading box.Handle creates the window handle before the
            // message is sent.
            foreach (char chr in chars) wndProc.Invoke(box, new object[] { Message.Create(box.Handle, 0x102, (IntPtr)chr, IntPtr.Zero) });
        }

        [Fact]
        public void FormatterTextBoxFiltersTypingAndParses()
        {
            using (FormatterTextBox box = new FormatterTextBox())
            {
                box.FormatterType = DataFormatterType.Signed32Bit;
                // x is refused, the second minus is refused because it is not first, and 2 is
                // accepted and then removed by the backspace, leaving "-1" before the 3.
                Type(box, "-1x-2\b3");
                Assert.Equal("-13", box.Text);
                Assert.Equal(-13, box.EditValue);

                box.FormatterType = DataFormatterType.Hex32Bit;
                // After the switch, the box still holds "-13", which is not valid hex, and
                // EditValue is expected to be null.
                Assert.Null(box.EditValue);
                box.Text = string.Empty;
                // f is uppercased while the minus and z are refused, so the value is 0x1F = 31
                // held as a uint.
                Type(box, "1f-z");
                Assert.Equal("1F", box.Text);
                Assert.Equal((uint)31, box.EditValue);
            }
        }
    }
}
