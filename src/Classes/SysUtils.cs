/*
 * Shell helpers: choosing a dialog title from an owner window, starting a file or URL through the
 * shell (with URLs sent to xdg-open on Unix), opening Explorer on a path, spotting URL-shaped
 * strings and testing for Windows Vista or later. The ShellExec overload that takes an owner
 * catches any failure and shows it in an error box; the two-argument overload lets exceptions
 * reach the caller.
 */
namespace WellaFen.RennoVik.Classes
{
    using System;
    using System.IO;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using WellaFen.RennoVik.Utilities;

    internal static class SysUtils
    {
        /// <summary>
        /// Group 1 holds the word characters before "://"; the pattern is unanchored, so the scheme
        /// may appear anywhere in the string.
        /// </summary>
        private static Regex regxIsUrl = new Regex(@"(\w+)://.*");

        public static string DetectTitle(IWin32Window owner, string defaultTitle)
        {
            var control = owner as Control;
            // A Control owner yields its form's caption; any other IWin32Window falls back to
            // defaultTitle.
            return (control != null) ? control.FindForm().Text : defaultTitle;

        }

        public static bool ShellExec(IWin32Window owner, string fileName, string args)
        {
            try
            {
                ShellExec(fileName, args);
                return true;
            }
            catch (Exception ex)
            {
                // Any exception from starting the process is reported here and turned into a false
                // result.
                string message = string.Format("Failed to run the program:\r\nPath: {0}\r\nArgs: {1}\r\nDetails: {2}", fileName, args, ex.Message);
                UIMessages.ShowError(owner, message);
                return false;
            }
        }

        /// <summary>
        /// Starts fileName as ShellExec(owner, ...) does, leaving a failure to the caller.
        /// </summary>
        public static void ShellExec(string fileName, string args)
        {
            // Disposing the Process object after Start releases its handle only; the started
            // program keeps running.
            using (System.Diagnostics.Process proc = new System.Diagnostics.Process())
            {
                proc.StartInfo.FileName = fileName;
                proc.StartInfo.Arguments = args;
                proc.StartInfo.UseShellExecute = true;
                // Mono's shell execute starts programs only; there URLs go to the desktop's opener.
                string protocol;
                if (Environment.OSVersion.Platform == PlatformID.Unix && IsUrl(fileName, out protocol))
                {
                    proc.StartInfo.FileName = "xdg-open";
                    proc.StartInfo.Arguments = "\"" + fileName + "\" " + args;
                }
                proc.Start();
            }
        }

        /// <summary>
        /// /n opens a new window and /e the tree view; for a file, /select opens its folder with
        /// the file highlighted, while for a folder the folder itself is opened.
        /// </summary>
        public static bool SpawnExplorerAndSelectFiles(IWin32Window owner, string path, bool isFolder)
        {
            //http://support.microsoft.com/kb/314853
            string args;
            if (isFolder == false)
            {
                string item = Path.GetDirectoryName(path);
                args = string.Format(@"/n,/e,/select,""{0}""", path);
            }
            else
            {
                args = string.Format(@"/n,/e,""{0}""", path);
            }

            return ShellExec(owner, "explorer.exe", args);
        }

        public static bool IsUrl(string fileName, out string protocol)
        {
            Match m = regxIsUrl.Match(fileName);
            if (m.Success)
            {
                protocol = m.Result("$1");
            }
            else
            {
                // On no match the protocol is the empty string and the result is false.
                protocol = "";
            }

            return m.Success;
        }

        public static bool IsWindowsVistaOrLater
        {
            get
            {
                // Vista is NT 6.0 build 6000, so the whole version is compared, build included.
                return (Environment.OSVersion.Platform == PlatformID.Win32NT) && Environment.OSVersion.Version >= new Version(6, 0, 6000);
            } 
        }
    }
}
