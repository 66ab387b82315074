using System;
using System.Drawing;
using System.Windows.Forms;
using WellaFen.RennoVik.Classes.Formatters;
using WellaFen.RennoVik.Controls;

namespace WellaFen.RennoVik.UIHexEdit
{
    /// <summary>
    /// Asks for the value to find with its data type and the direction and, for Replace, the value
    /// to put in its place.
    /// </summary>
    internal class FindForm : Form
    {
        private ComboBox cbType = new ComboBox();
        private FormatterTextBox txtFind = new FormatterTextBox();
        private FormatterTextBox txtReplace;
        private RadioButton rbForward = new RadioButton();
        private Button btnOk = new Button();

        public FindForm(bool replace)
        {
            Text = replace ? "Replace" : "Find";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;

            int y = 12;
            cbType.DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (DataFormatterType type in Enum.GetValues(typeof(DataFormatterType)))
                cbType.Items.Add(type);
            cbType.SelectedIndexChanged += (s, e) => UpdateControls();
            AddRow("Data &type:", cbType, ref y);
            txtFind.Name = "txtFind";
            AddRow("Fi&nd what:", txtFind, ref y);
            if (replace)
            {
                txtReplace = new FormatterTextBox();
                txtReplace.Name = "txtReplace";
                AddRow("Re&place with:", txtReplace, ref y);
            }

            rbForward.Text = "&Forward";
            rbForward.Checked = true;
            rbForward.Bounds = new Rectangle(100, y, 80, 20);
            Controls.Add(rbForward);
            Controls.Add(new RadioButton { Text = "&Backward", Bounds = new Rectangle(190, y, 90, 20) });

            btnOk.Text = "OK";
            btnOk.DialogResult = DialogResult.OK;
            btnOk.Bounds = new Rectangle(162, y + 32, 75, 23);
            Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(243, y + 32, 75, 23) };
            Controls.Add(btnOk);
            Controls.Add(btnCancel);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(330, y + 67);

            cbType.SelectedItem = DataFormatterType.Text;
        }

        /// <summary>
        /// The bytes of the value to find; null while the text does not parse.
        /// </summary>
        public byte[] FindData
        {
            get { return GetData(txtFind); }
        }

        /// <summary>
        /// The bytes to put in place of a match; null for Find or while the text does not parse.
        /// </summary>
        public byte[] ReplaceData
        {
            get { return txtReplace == null ? null : GetData(txtReplace); }
        }

        public bool Forward
        {
            get { return rbForward.Checked; }
        }

        private void AddRow(string label, Control control, ref int y)
        {
            Controls.Add(new Label { Text = label, AutoSize = true, Location = new Point(12, y + 3) });
            control.Bounds = new Rectangle(100, y, 218, 21);
            control.TextChanged += (s, e) => UpdateControls();
            Controls.Add(control);
            y += 27;
        }

        /// <summary>
        /// Gives the text boxes the chosen type and allows OK once the values parse.
        /// </summary>
        private void UpdateControls()
        {
            DataFormatterType type = (DataFormatterType)cbType.SelectedItem;
            txtFind.FormatterType = type;
            if (txtReplace != null)
                txtReplace.FormatterType = type;
            byte[] data = FindData;
            btnOk.Enabled = data != null && data.Length > 0 && (txtReplace == null || ReplaceData != null);
        }

        private static byte[] GetData(FormatterTextBox box)
        {
            object value = box.EditValue;
            return value == null ? null : DataFormatter.GetFormatter(box.FormatterType).GetBinaryData(value);
        }
    }
}
