using System;
using System.Windows.Forms;
using WellaFen.RennoVik.Classes.Formatters;

namespace WellaFen.RennoVik.Controls
{
    /// <summary>
    /// A text box that lets through only the typed characters its DataFormatter accepts and gives
    /// the parsed text as EditValue.
    /// </summary>
    internal class FormatterTextBox : TextBox
    {
        private DataFormatterType formatterType;
        private DataFormatter formatter = DataFormatter.GetFormatter(DataFormatterType.Text);

        public DataFormatterType FormatterType
        {
            get { return formatterType; }
            set
            {
                formatterType = value;
                formatter = DataFormatter.GetFormatter(value);
            }
        }

        /// <summary>
        /// The value of the text, or null when the text does not parse.
        /// </summary>
        public object EditValue
        {
            get
            {
                object value;
                if (formatter.ParseData(Text, false, out value) == ParseDataResult.Valid) return value;
                return null;
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Control characters (Backspace, Ctrl+C ...) are editing keys and always pass.
            if (!char.IsControl(e.KeyChar))
            {
                // The formatter judges the text as it would be with the character typed in.
                string text = Text.Remove(SelectionStart, SelectionLength).Insert(SelectionStart, e.KeyChar.ToString());
                char chr = e.KeyChar;
                if (!formatter.AcceptCharacter(text, SelectionStart, ref chr))
                {
                    e.Handled = true;
                }
                else if (chr != e.KeyChar)
                {
                    // The formatter changed the character (hex digits to upper case).
                    SelectedText = chr.ToString();
                    e.Handled = true;
                }
            }
            base.OnKeyPress(e);
        }
    }
}
