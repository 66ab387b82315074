/*
 * Sets up Windows Forms and checks for updates, then picks a tool by the first command-line word
 * and hands it the remaining arguments. The word is looked up without regard to case. A missing or
 * unknown word shows a warning that lists the tool words, and the program exits.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using WellaFen.RennoVik.Classes;
using WellaFen.RennoVik.CommonForms;
using WellaFen.RennoVik.Utilities;

namespace WellaFen.RennoVik
{
    /// <summary>
    /// Starts one tool: RennoVik.exe &lt;Tool&gt; [path ...]
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Tool word (the tool folder's name without "UI") and its entry.
        /// </summary>
        private static readonly Dictionary<string, Action<string[]>> tools = new Dictionary<string, Action<string[]>>(StringComparer.OrdinalIgnoreCase)
        {
            { "PackToFolder", UIPackToFolder.PackToFolderForm.MainEntry },
            { "ShortcutTarget", UIShortcutTarget.UrlTargetForm.MainEntry },
            { "VirtualDrive", UIVirtualDrive.VirtualDriveForm.MainEntry },
            { "RunWithArguments", UIRunWithArguments.RunWithArgumentsForm.MainEntry },
            { "BatchRename", UIBatchRename.BatchRenameForm.MainEntry },
            { "TextFX", UITextFX.TextFXEntry.MainEntry },
            { "Checksum", UIChecksum.ChecksumForm.MainEntry },
            { "PathOperation", UIPathOperation.PathOperationForm.MainEntry },
            { "PngiPhone", UIPngiPhone.PngiPhoneForm.MainEntry },
            { "SearchReplace", UISearchReplace.SearchForm.MainEntry },
            { "HexEdit", UIHexEdit.HexEditForm.MainEntry },
        };

        /// <summary>
        /// Read-only settings of the application.
        /// </summary>
        public static UserSettings UserSettings { get; } = UserSettings.Load();

        /// <summary>
        /// Windows Forms needs a single-threaded apartment for the clipboard, drag-and-drop and
        /// common dialogs.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Installs the Forms synchronization context before any form exists, so work posted
            // through the current context runs on this UI thread.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            UpdateForm.VerifyUpdates();

            Action<string[]> mainEntry;
            if (args.Length == 0 || !tools.TryGetValue(args[0], out mainEntry))
            {
                // The list of tool words is built from the dictionary keys, so it always matches
                // the tools that can actually start.
                UIMessages.ShowWarning("RennoVik", "Unknown tool. Start the program as: RennoVik.exe <Tool> [path ...]\r\nTools: " + String.Join(", ", tools.Keys));
                return;
            }
            // Example: "hexedit a.bin b.bin" gives the HexEdit entry the array {"a.bin", "b.bin"};
            // with only the tool word, the entry gets an empty array.
            string[] paths = new string[args.Length - 1];
            Array.Copy(args, 1, paths, 0, paths.Length);
            mainEntry(paths);
        }
    }
}
