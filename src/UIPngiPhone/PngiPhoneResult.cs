using System;
using System.Drawing;
using WellaFen.RennoVik.Controls;

namespace WellaFen.RennoVik.UIPngiPhone
{
    /// <summary>
    /// One converted file of the report: the path, drawn red (yellow when selected) with the
    /// error message in the tooltip when the conversion failed.
    /// </summary>
    class PngiPhoneResult : ColorListBoxLine
    {
        public PngiPhoneResult(string path)
        {
            this.Path = path;

            AddBlock(Color.Empty, Color.Empty, this.Path);
        }

        public PngiPhoneResult(string path, Exception ex)
        {
            this.Error = ex.Message;
            this.Path = path;

            AddBlock(Color.Red, Color.Yellow, this.Path);
        }

        public string Error
        {
            get;
            private set;
        }

        public string Path
        {
            get;
            private set;
        }

        public override string BuildFullText()
        {
            if (this.Error != null)
            {
                return string.Format("{0}\r\n{1}", base.BuildFullText(), this.Error);
            }

            return base.BuildFullText();
        }
    }
}
