/*
 * Tests the checksum window's file list and its context menu. Each test makes two files in its own
 * temp folder and opens ChecksumForm on them. It then selects an item, opens the menu as a right
 * click would and clicks items through reflection. Viewer paths go into the user settings for a
 * test and are deleted from the registry afterwards.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using WellaFen.RennoVik.Classes;
using WellaFen.RennoVik.UIChecksum;
using Xunit;

namespace WellaFen.RennoVik.Tests
{
    public class ChecksumTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own folder.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        private string[] MakeFiles()
        {
            Directory.CreateDirectory(dir);
            // The space in "b c.bin" checks that a viewer gets the path as one argument.
            string[] files = { Path.Combine(dir, "a.txt"), Path.Combine(dir, "b c.bin") };
            foreach (string file in files)
                File.WriteAllText(file, "x");
            return files;
        }

        private static void SetViewers(string text, string hex)
        {
            UserSettings settings = Program.UserSettings.CreateWriteInstance();
            settings.ExternTextEditor = text;
            settings.ExternHexEditor = hex;
            settings.Save();
        }

        /// <summary>
        /// Removes the values again, so the config file's settings apply.
        /// </summary>
        private static void ClearViewers()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\WellaFen\RennoVik", true))
            {
                key.DeleteValue("ExternTextEditor", false);
                key.DeleteValue("ExternHexEditor", false);
            }
        }

        /// <summary>
        /// Runs the Checksum start on files; act gets the list's context menu, opened on the list
        /// with the given item selected, once the window shows.
        /// </summary>
        private static void WithMenu(string[] files, int selectedIndex, Action<ContextMenuStrip> act)
        {
            bool done = false;
            Ui.Run(() => ChecksumForm.MainEntry(files), () =>
            {
                ChecksumForm form = Ui.Find<ChecksumForm>();
                // Waits until the form shows; done keeps the body to a single run.
                if (done || form == null || !form.Visible)
                    return;
                done = true;
                FileChecksumListBox box = Ui.Control<FileChecksumListBox>(form);
                // The list must keep the files in the order they were passed.
                Assert.Equal(files, box.Items.Cast<CheckSumInputFile>().Select(f => f.FileName));
                box.SelectedIndex = selectedIndex;
                // As a right click: WM_CONTEXTMENU opens the menu with the list as its SourceControl.
                Message contextMenu = Message.Create(box.Handle, 0x7B, box.Handle, new IntPtr(-1));
                // WndProc is protected, so it is invoked by reflection.
                typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { contextMenu });
                act(box.ContextMenuStrip);
                box.ContextMenuStrip.Close();
                form.Close();
            });
        }

        /// <summary>
        /// As a mouse click on the item (Mono's PerformClick does not raise ItemClicked).
        /// </summary>
        private static void Click(ContextMenuStrip menu, int index)
        {
            // A disabled item fails the test here instead of the click silently doing nothing.
            Assert.True(menu.Items[index].Enabled, "item " + index);
            typeof(ToolStrip).GetMethod("OnItemClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(menu, new object[] { new ToolStripItemClickedEventArgs(menu.Items[index]) });
        }

        [Fact]
        public void ListsFilesAndCopiesAllPaths()
        {
            string[] files = MakeFiles();
            string copied = null;
            WithMenu(files, 0, menu =>
            {
                Click(menu, 1);
                copied = Clipboard.GetText();
            });
            // Item 1 copies every listed path, each followed by a newline.
            Assert.Equal(string.Join(Environment.NewLine, files) + Environment.NewLine, copied);
        }

        [Fact]
        public void MenuNeedsSelectionAndConfiguredViewer()
        {
            bool[] unselected = null, selected = null;
            // A text viewer but no hex viewer, so item 5 is the only one off in the menu with a
            // selection.
            SetViewers("/bin/true", "");
            try
            {
                string[] files = MakeFiles();
                WithMenu(files, -1, menu => unselected = menu.Items.Cast<ToolStripItem>().Select(i => i.Enabled).ToArray());
                WithMenu(files, 0, menu => selected = menu.Items.Cast<ToolStripItem>().Select(i => i.Enabled).ToArray());
            }
            finally
            {
                ClearViewers();
            }
            Assert.All(unselected, Assert.False);
            Assert.Equal(new[] { true, true, true, true, true, false, true }, selected);
        }

        [Fact]
        public void ExternalViewersGetTheFile()
        {
            string[] files = MakeFiles();
            string viewer = Path.Combine(dir, "viewer");
            // The script appends its first argument to "<script>.log", one line per call.
            File.WriteAllText(viewer, "#!/bin/sh\necho \"$1\" >> \"$0.log\"\n");
            Process.Start("chmod", "+x \"" + viewer + "\"").WaitForExit();
            SetViewers(viewer, viewer);
            try
            {
                WithMenu(files, 1, menu =>
                {
                    Click(menu, 4);
                    // Items 4 and 5 each hand the selected file to a configured viewer.
                    Click(menu, 5);
                });
            }
            finally
            {
                ClearViewers();
            }
            // Polls up to 100 times at 50 ms, 5 seconds in all, until both viewer calls have
            // logged.
            for (int i = 0; i < 100 && (!File.Exists(viewer + ".log") || File.ReadAllLines(viewer + ".log").Length < 2); i++)
                System.Threading.Thread.Sleep(50);
            // Both lines are the second file, the one selected.
            Assert.Equal(new[] { files[1], files[1] }, File.ReadAllLines(viewer + ".log"));
        }
    }
}
