/*
 * A list line for one path, kept together with its directory flag. The second constructor also
 * keeps the message of an exception, so ex must not be null. Error lines are drawn red, or yellow
 * when selected, and their full text adds the message on a second line.
 */
using System;
using System.IO;
using WellaFen.RennoVik.Controls;
using System.Drawing;

namespace WellaFen.RennoVik.UIPathOperation
{
    class PathOperationResult : ColorListBoxLine
    {
        public PathOperationResult(string path, bool isDirectory)
        {
            this.Path = path;
            this.IsDirectory = isDirectory;

            AddBlock(Color.Empty, Color.Empty, this.Path);
        }

        public PathOperationResult(string path, bool isDirectory, Exception ex)
        {
            this.Error = ex.Message;
            this.Path = path;
            this.IsDirectory = isDirectory;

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

        public bool IsDirectory
        {
            get;
            private set;
        }

        public override string BuildFullText()
        {
            if (this.Error != null)
            {
                // For example, path 'C:\a.txt' with the error 'Access denied' gives 'C:\a.txt', a
                // CRLF, then 'Access denied'.
                return string.Format("{0}\r\n{1}", base.BuildFullText(), this.Error);
            }

            return base.BuildFullText();
        }
    }
}
