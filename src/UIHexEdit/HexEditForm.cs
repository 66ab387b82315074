using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using WellaFen.RennoVik.Classes;
using WellaFen.RennoVik.Controls;
using WellaFen.RennoVik.Utilities;

namespace WellaFen.RennoVik.UIHexEdit
{
    /// <summary>
    /// The internal hex viewer: one file in a HexEdit, with Find, Replace and Goto on the Edit
    /// menu. A search runs on a worker as the current task; its observers (the replace bar) are
    /// told when it ends or is cancelled.
    /// </summary>
    internal class HexEditForm : Form
    {
        private readonly DocumentInfo currentDocument = new DocumentInfo(new HexEdit());
        private readonly CommandManager commandManager = new CommandManager();
        private readonly List<ITaskObserver> taskObservers = new List<ITaskObserver>();
        private BackgroundWorker currentTask;
        private byte[] findData;
        private byte[] replaceData;
        private bool findForward;

        public HexEditForm()
        {
            MenuStrip menu = new MenuStrip();
            ToolStripMenuItem edit = new ToolStripMenuItem("&Edit");
            menu.Items.Add(edit);
            AddCommand(edit, "Edit.Find", "&Find...", Keys.Control | Keys.F, () => ShowFindForm(false));
            AddCommand(edit, "Edit.FindNext", "Find &Next", Keys.F3, () => Find(true, FindDone));
            AddCommand(edit, "Edit.FindPrevious", "Find &Previous", Keys.Shift | Keys.F3, () => Find(false, FindDone));
            AddCommand(edit, "Edit.Replace", "&Replace...", Keys.Control | Keys.H, () => ShowFindForm(true));
            AddCommand(edit, "Edit.Goto", "&Goto...", Keys.Control | Keys.G, Goto);
            commandManager.AddCommand("Edit.ReplaceAll", () => RunTask(ReplaceAllWork, 0L, ReplaceAllDone));

            CurrentHexEdit.Dock = DockStyle.Fill;
            Controls.Add(CurrentHexEdit);
            Controls.Add(menu);
            MainMenuStrip = menu;
            ClientSize = new Size(720, 420);
            StartPosition = FormStartPosition.CenterScreen;
        }

        /// <summary>
        /// RennoVik.exe HexEdit &lt;file&gt;
        /// </summary>
        public static void MainEntry(string[] paths)
        {
            FileOpener.OpenInternalHexViewer(null, paths[0], 0, 0);
        }

        public DocumentInfo CurrentDocument
        {
            get { return currentDocument; }
        }

        public HexEdit CurrentHexEdit
        {
            get { return currentDocument.HexEdit; }
        }

        public CommandManager CommandManager
        {
            get { return commandManager; }
        }

        /// <summary>
        /// Shows the file; a file that cannot be read is reported and false returned.
        /// </summary>
        public bool OpenFile(string path)
        {
            try
            {
                CurrentHexEdit.DataSource = new HexDataSource(File.ReadAllBytes(path));
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                UIMessages.ShowException(e, "Hex Viewer");
                return false;
            }
            Text = Path.GetFileName(path) + " - Hex Viewer";
            return true;
        }

        /// <summary>
        /// Stops the current task, whose result is then dropped, and closes its observers.
        /// </summary>
        public void CancelCurrentTask()
        {
            if (currentTask != null)
                currentTask.CancelAsync();
            currentTask = null;
            Cursor = Cursors.Default;
            foreach (ITaskObserver observer in taskObservers.ToArray())
                observer.Close();
        }

        private void AddCommand(ToolStripMenuItem menu, string name, string text, Keys keys, Action execute)
        {
            commandManager.AddCommand(name, execute);
            ToolStripMenuItem item = new ToolStripMenuItem(text, null, (s, e) => commandManager.ExecuteCommandByName(name));
            item.ShortcutKeys = keys;
            menu.DropDownItems.Add(item);
        }

        private void Goto()
        {
            using (GotoForm form = new GotoForm())
            {
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    long index = form.Offset;
                    if (form.Origin == SeekOrigin.Current)
                        index += CurrentHexEdit.FocusIndex;
                    else if (form.Origin == SeekOrigin.End)
                        index = CurrentHexEdit.DataSource.DataLength - index;
                    CurrentHexEdit.FocusIndex = index;
                }
            }
        }

        private void ShowFindForm(bool replace)
        {
            using (FindForm form = new FindForm(replace))
            {
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    findData = form.FindData;
                    replaceData = form.ReplaceData;
                    Find(form.Forward, replace ? (TaskWaitCallback)ReplaceFound : FindDone);
                }
            }
        }

        /// <summary>
        /// Looks for findData after the selection (forward) or before it (backward).
        /// </summary>
        private void Find(bool forward, TaskWaitCallback processResult)
        {
            if (findData != null)
            {
                findForward = forward;
                RunTask(FindWork, forward ? CurrentHexEdit.SelectionEnd : CurrentHexEdit.SelectionStart, processResult);
            }
        }

        /// <summary>
        /// Runs work on a worker as the current task; processResult gets its result on this
        /// thread, then the observers are refreshed.
        /// </summary>
        private void RunTask(DoWorkEventHandler work, object workerParam, TaskWaitCallback processResult)
        {
            if (currentTask != null)
                currentTask.CancelAsync();
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerSupportsCancellation = true;
            worker.DoWork += work;
            TaskCallbackEventArgs args = new TaskCallbackEventArgs(workerParam, processResult);
            worker.RunWorkerCompleted += (s, e) =>
            {
                // A cancelled or superseded task leaves nothing behind.
                if (worker != currentTask)
                    return;
                currentTask = null;
                Cursor = Cursors.Default;
                // Observers added while the result is processed (a new replace bar) start fresh.
                ITaskObserver[] observers = taskObservers.ToArray();
                args.Execute(e.Result);
                foreach (ITaskObserver observer in observers)
                    observer.RefreshContents();
            };
            currentTask = worker;
            Cursor = Cursors.WaitCursor;
            worker.RunWorkerAsync(args);
        }

        private void FindWork(object sender, DoWorkEventArgs e)
        {
            long from = (long)((TaskCallbackEventArgs)e.Argument).WorkerParam;
            e.Result = FindData(from, findForward, (BackgroundWorker)sender);
        }

        private void ReplaceAllWork(object sender, DoWorkEventArgs e)
        {
            List<long> found = new List<long>();
            long at = FindData((long)((TaskCallbackEventArgs)e.Argument).WorkerParam, true, (BackgroundWorker)sender);
            while (at >= 0)
            {
                found.Add(at);
                at = FindData(at + findData.Length, true, (BackgroundWorker)sender);
            }
            e.Result = found;
        }

        /// <summary>
        /// The first match starting at or after from (forward) or the last one starting before
        /// from (backward); -1 when there is none or the task is cancelled.
        /// </summary>
        private long FindData(long from, bool forward, BackgroundWorker worker)
        {
            HexDataSource data = CurrentHexEdit.DataSource;
            long last = data.DataLength - findData.Length;
            for (long at = forward ? from : Math.Min(from - 1, last); at >= 0 && at <= last && !worker.CancellationPending; at += forward ? 1 : -1)
            {
                int i = 0;
                bool edited;
                while (i < findData.Length && data.GetCellData(at + i, out edited) == findData[i])
                    i++;
                if (i == findData.Length)
                    return at;
            }
            return -1;
        }

        private void FindDone(object result)
        {
            long at = (long)result;
            if (at < 0)
                UIMessages.ShowInformation(this, "The value was not found.");
            else
                CurrentHexEdit.Select(at, findData.Length);
        }

        /// <summary>
        /// The first match of a Replace opens the bar that confirms each replacement.
        /// </summary>
        private void ReplaceFound(object result)
        {
            FindDone(result);
            if ((long)result >= 0)
            {
                ReplaceConfirmForm bar = new ReplaceConfirmForm(commandManager, this, replaceData, findForward);
                taskObservers.Add(bar);
                bar.FormClosed += (s, e) => taskObservers.Remove(bar);
                bar.Show(this);
            }
        }

        private void ReplaceAllDone(object result)
        {
            List<long> found = (List<long>)result;
            if (found.Count == 0)
                UIMessages.ShowInformation(this, "The value was not found.");
            // From the last match back, so replacements of another length keep the earlier
            // offsets in place.
            for (int i = found.Count - 1; i >= 0; i--)
                CurrentHexEdit.Replace(found[i], findData.Length, replaceData, false);
        }
    }
}
