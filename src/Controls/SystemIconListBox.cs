/*
 * List box that draws each item with its shell icon, shows the item's path as a tooltip, and
 * offers a context menu to copy paths, show a file in Explorer, or open it in a text or hex
 * viewer. Subclasses supply GetFilePath, and every icon, tooltip and menu action goes through it.
 * The base version returns null, so nothing is drawn or copied. A single static menu is shared by
 * all instances, and its handlers find the box that opened it through SourceControl.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using WellaFen.RennoVik.Classes;
using WellaFen.RennoVik.Utilities;
using Win32 = WellaFen.RennoVik.Utilities.Win32;

namespace WellaFen.RennoVik.Controls
{
    [ToolboxItem(true)]
    [ComVisible(false)]
    internal abstract class SystemIconListBox : IconListBox
    {
        /// <summary>
        /// Created once in the static constructor and given to every instance, so the handlers are
        /// static and must look up the box that was clicked instead of using this.
        /// </summary>
        private static ContextMenuStrip contextMenu;

        static SystemIconListBox()
        {
            contextMenu = new ContextMenuStrip();
            contextMenu.ItemClicked += new ToolStripItemClickedEventHandler(ContextMenu_ItemClicked);
            contextMenu.Opening += new CancelEventHandler(ContextMenu_Opening);
            // The handlers refer to these entries by position: 0 to 2 are the copy and browse
            // actions, 3 is the separator, and 4 to 6 are the viewers. Reordering the entries
            // breaks both handlers.
            contextMenu.Items.Add("Copy Selected Path");
            contextMenu.Items.Add("Copy All Paths");
            contextMenu.Items.Add("Show Selected File in Explorer");
            contextMenu.Items.Add("-");
            contextMenu.Items.Add("Open in external Text Viewer");
            contextMenu.Items.Add("Open in external Hex Viewer");
            contextMenu.Items.Add("Open in internal Hex Viewer");
        }

        private static void ContextMenu_Opening(object sender, CancelEventArgs e)
        {
            // box is null when the menu was opened from a control that is not a SystemIconListBox,
            // and then every entry is disabled.
            SystemIconListBox box = contextMenu.SourceControl as SystemIconListBox;
            bool hasSelectedItem = box != null && box.SelectedIndex != -1;

            foreach (ToolStripItem item in contextMenu.Items)
            {
                item.Enabled = hasSelectedItem;
            }

            // The two external viewer entries also need a program path in the user settings. The
            // internal hex viewer needs only a selected row.
            contextMenu.Items[4].Enabled = hasSelectedItem && !string.IsNullOrEmpty(Program.UserSettings.ExternTextEditor);
            contextMenu.Items[5].Enabled = hasSelectedItem && !string.IsNullOrEmpty(Program.UserSettings.ExternHexEditor);
            contextMenu.Renderer = new WindowsVistaRenderer();
        }

        private static void ContextMenu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            SystemIconListBox box = contextMenu.SourceControl as SystemIconListBox;

            // The position of the clicked entry picks the action. The Opening handler has already
            // disabled every entry unless a row is selected.
            switch (contextMenu.Items.IndexOf(e.ClickedItem))
            {
                case 0: box.ExecuteCopySelected(); break;
                case 1: box.ExecuteCopyAll(); break;
                case 2: box.ExecuteBrowse(); break;

                case 4:
                    // All three viewer actions work the same way: a file path is opened, and a
                    // folder path only gets a warning.
                    string path4 = box.GetFilePath(box.Items[box.SelectedIndex], out bool isDirectory4);

                    if (!isDirectory4)
                    {
                        FileOpener.OpenExternalTextViewer(path4, 2, 0, 0);
                    }
                    else
                    {
                        UIMessages.ShowWarning("The selected item is a folder and cannot be opened.");
                    }

                    break;

                case 5:
                    string path5 = box.GetFilePath(box.Items[box.SelectedIndex], out bool isDirectory5);

                    if (!isDirectory5)
                    {
                        FileOpener.OpenExternalHexViewer(path5, 0, 0);
                    }
                    else
                    {
                        UIMessages.ShowWarning("The selected item is a folder and cannot be opened.");
                    }

                    break;

                case 6:
                    string path6 = box.GetFilePath(box.Items[box.SelectedIndex], out bool isDirectory6);

                    if (!isDirectory6)
                    {
                        FileOpener.OpenInternalHexViewer(box, path6, 0, 0);
                    }
                    else
                    {
                        UIMessages.ShowWarning("The selected item is a folder and cannot be opened.");
                    }

                    break;

                default:
                    throw new ApplicationException("Invalid option.");
            }
        }

        public SystemIconListBox()
        {
            this.ContextMenuStrip = contextMenu;
            this.ShowTooltips = ShowTooltipMode.Always;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        protected override Icon OnGetItemImage(object renderItem)
        {
            bool isDirectory;
            string path = this.GetFilePath(renderItem, out isDirectory);

            // Items without a path get no icon.
            if (string.IsNullOrEmpty(path)) return null;

            // Extract the system icon for the file.
            Icon result = null;
            Win32.SHFILEINFO shfi = new Win32.SHFILEINFO();
            uint flags = 0x100 | 0x1; // SHGFI_ICON | SHGFI_SMALLICON
            // For files, this flag makes the shell choose the icon from the name and the zero
            // attributes instead of reading the file. Folders are looked up on disk.
            if (!isDirectory) flags |= 0x10; // SHGFI_USEFILEATTRIBUTES

            Win32.Shell32.SHGetFileInfo(path, 0, ref shfi, (uint)Marshal.SizeOf(shfi), flags);

            if (shfi.hIcon != IntPtr.Zero)
            {
                try
                {
                    // Icon.FromHandle does not take ownership of the handle, so the clone keeps
                    // its own usable copy. The finally block then releases the shell's handle even
                    // if cloning throws.
                    result = (Icon)System.Drawing.Icon.FromHandle(shfi.hIcon).Clone();
                }
                finally
                {
                    Win32.User32.DestroyIcon(shfi.hIcon);
                }
            }

            return result;
        }

        protected virtual string GetFilePath(object renderItem, out bool isDirectory)
        {
            // Default for boxes whose items have no path; every caller treats null as nothing to
            // show or copy.
            isDirectory = false;
            return null;
        }

        protected override string GetTooltipText(object renderItem, ListBoxItemInfo info)
        {
            return this.GetFilePath(renderItem, out bool dummy);
        }

        protected virtual void ExecuteBrowse()
        {
            // Relies on SelectedIndex not being -1; the menu enables this action only while a row
            // is selected.
            object item = this.Items[this.SelectedIndex];

            bool isDirectory;
            string path = this.GetFilePath(item, out isDirectory);

            if (!string.IsNullOrEmpty(path))
            {
                SysUtils.SpawnExplorerAndSelectFiles(this, path, isDirectory);
            }
        }

        protected virtual void ExecuteCopyAll()
        {
            StringBuilder text = new StringBuilder();

            // Writes one path per line, including a trailing line break, and skips items without a
            // path.
            foreach (object item in this.Items)
            {
                string path = this.GetFilePath(item, out bool isDirectory);

                if (!string.IsNullOrEmpty(path)) text.AppendLine(path);
            }

            // SetText throws on an empty string, so the clipboard is left untouched when no item
            // has a path.
            if (text.Length > 0)
            {
                Clipboard.SetText(text.ToString());
            }
        }

        protected virtual void ExecuteCopySelected()
        {
            object item = this.Items[this.SelectedIndex];

            string path = this.GetFilePath(item, out bool isDirectory);

            if (!string.IsNullOrEmpty(path))
            {
                Clipboard.SetText(path);
            }
        }
    }
}
