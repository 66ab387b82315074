/*
 * Converts byte arrays to and from an escaped single-line text form. Format writes backslash,
 * newline, carriage return, tab and NUL as two-character escapes and other control bytes as \xHH,
 * and the string ParseData turns those escapes back into bytes. The byte-array ParseData and
 * GetBinaryData pass the array through unchanged, and the "Hex" alternative view hands the bytes
 * to FormatBinaryData.
 */
using System;
using System.Globalization;
using System.Text;

namespace WellaFen.RennoVik.Classes.Formatters
{
	class ASCIIDataFormatter : DataFormatter
	{
		public override DataFormatterType FormatterType
		{
			get { return DataFormatterType.ASCIIText; }
		}

		public override string Format(object value)
		{
			byte[] bytes = (byte[])value;
			StringBuilder str = new StringBuilder();
			foreach (byte chr in bytes)
			{
				// The backslash is doubled so that ParseData can tell a literal backslash from the
				// start of an escape.
				if (chr == (byte)'\\')
				{
					str.Append(@"\\");
				}
				else if (chr == (byte)'\n')
				{
					str.Append(@"\n");
				}
				else if (chr == (byte)'\r')
				{
					str.Append(@"\r");
				}
				else if (chr == (byte)'\t')
				{
					str.Append(@"\t");
				}
				else if (chr == (byte)'\0')
				{
					str.Append(@"\0");
				}
				else if (char.IsControl((char)chr))
				{
					str.AppendFormat(@"\x{0:X2}", (int)chr);
				}
				else
				{
					str.Append((char)chr);
				}
			}
			return str.ToString();
		}

		protected override string FormatAlternative(object value)
		{
			return FormatBinaryData((byte[])value, 1);
		}

		public override byte[] GetBinaryData(object value)
		{
			return (byte[])value;
		}

		public override string AlternativeFormat
		{
			get { return "Hex"; }
		}

		public override int ByteCount
		{
			// Escaped text has no fixed width, so there is no byte count to report.
			get { throw new InvalidOperationException("ASCII data formater is variable and byte count cannot be determined."); }
		}

		public override string TypeText
		{
			get { return "ASCII"; }
		}

		public override object DefaultValue
		{
			get { return new byte[0]; }
		}

		public override bool ParseData(byte[] data, out object value)
		{
			value = data;
			return true; // raw
		}

		public override ParseDataResult ParseData(string data, bool useExtendedMode, out object value)
		{
			value = null;
			string strData = data;
			int i = 0;
			// Escapes only shrink the text, so a buffer as long as the input cannot overflow. It
			// is trimmed to i bytes at the end.
			byte[] chars = new byte[strData.Length];
			for (int n = 0; n < strData.Length; n++)
			{
				if (strData[n] > 255)
				{
					return ParseDataResult.InvalidAndDiscard; // the char cannot fit in byte
				}
				if (strData[n] == '\\') // escape
				{
					if (n >= strData.Length - 1)
					{
						return ParseDataResult.InvalidButKeep; // surpassing the end of the string
					}
					if (strData[n + 1] == '\\')
					{
						chars[i++] = (byte)'\\';
					}
					else if (strData[n + 1] == 'r')
					{
						chars[i++] = (byte)'\r';
					}
					else if (strData[n + 1] == 'n')
					{
						chars[i++] = (byte)'\n';
					}
					else if (strData[n + 1] == 't')
					{
						chars[i++] = (byte)'\t';
					}
					else if (strData[n + 1] == '0')
					{
						chars[i++] = (byte)'\0';
					}
					else if (strData[n + 1] == 'x')
					{
						// For "\x41", n is 0 and n + 3 is 3, which is below the length 4, so "41"
						// parses to 65. Then n moves by 2 here, 1 below and 1 in the loop, which
						// lands just past the escape.
						if (n + 3 >= strData.Length)
						{
							return ParseDataResult.InvalidButKeep; // surpassing the end of the string
						}
						string hex = strData.Substring(n + 2, 2);
						int val;
						if (!int.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out val))
						{
							return ParseDataResult.InvalidButKeep; // incorrect hex number
						}
						chars[i++] = (byte)val;
						n += 2;
					}
					else
					{
						return ParseDataResult.InvalidButKeep; // invalid escape sequence
					}
					n++;
					continue;
				}
				chars[i++] = (byte)strData[n];
			}
			byte[] result = new byte[i];
			Array.Copy(chars, result, i);
			value = result;
			return ParseDataResult.Valid;
		}

		public override bool AcceptCharacter(string value, int index, ref char chr)
		{
			// This rejects NUL and any character above 255, so each typed character fits in one
			// byte.
			if (chr >= 1 && chr <= 255)
			{
				return true;
			}
			else { return false; }
		}
	}
}
