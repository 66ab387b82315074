/*
 * UI tests for the hex viewer, each run inside Ui.Run. RunViewer writes the bytes to a temporary
 * file, opens it with an initial selection through FileOpener, and then on every tick calls answer
 * to fill any dialog that is open. When the form is idle it runs the next step, and it closes the
 * form after the last step. The steps issue Goto, Find, Find Next, Find Previous, Replace and
 * Cancel commands and record the selection and bytes afterwards. Other tests check HexDataSource's
 * index-to-row mapping and HexEdit hit testing directly, as well as the message shown for a
 * missing file or a value that is not found.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using WellaFen.RennoVik.Classes;
using WellaFen.RennoVik.CommonForms;
using WellaFen.RennoVik.Controls;
using WellaFen.RennoVik.UIHexEdit;
using Xunit;

namespace WellaFen.RennoVik.Tests
{
    public class HexEditTests
    {
        /// <summary>
        /// Opens the file in the hex viewer and runs the steps on it one by one, each once the
        /// form has no task running; answer is called on every tick to fill and close the dialogs
        /// they open.
        /// </summary>
        private static void RunViewer(byte[] data, int offset, int length, Action answer, params Action<HexEditForm>[] steps)
        {
            string path = Path.GetTempFileName();
            File.WriteAllBytes(path, data);
            // next and busy live in the tick closure and so persist across ticks; next is the
            // index of the step to run.
            int next = 0;
            bool busy = false;
            Ui.Run(() => FileOpener.OpenInternalHexViewer(null, path, offset, length), () =>
            {
                answer();
                HexEditForm form = Ui.Find<HexEditForm>();
                // A step that shows a dialog is still running when the tick fires again, so busy
                // stops a second step from starting while answer still fills the dialog. A wait
                // cursor means the form has a task running.
                if (form == null || busy || form.Cursor == Cursors.WaitCursor)
                    return;
                if (next == steps.Length)
                {
                    form.Close();
                    return;
                }
                // next is advanced before the step runs, so a step is never repeated.
                Action<HexEditForm> step = steps[next++];
                busy = true;
                step(form);
                busy = false;
            });
        }

        /// <summary>
        /// Fills the open Find/Replace dialog (Text, forward by default) and presses OK.
        /// </summary>
        private static void AnswerFind(string find, string replace)
        {
            FindForm form = Ui.Find<FindForm>();
            // Does nothing unless the dialog is open and visible, so it can be called on every
            // tick.
            if (form != null && form.Visible)
            {
                form.Controls["txtFind"].Text = find;
                if (replace != null)
                    form.Controls["txtReplace"].Text = replace;
                Ui.Click<FindForm>("OK");
            }
        }

        private static string Bytes(HexEditForm form)
        {
            HexDataSource data = form.CurrentHexEdit.DataSource;
            bool edited;
            // Each byte is read as one char, so ASCII test data reads back as a plain string; the
            // edited flag is ignored.
            return new string(Enumerable.Range(0, (int)data.DataLength).Select(i => (char)data.GetCellData(i, out edited)).ToArray());
        }

        private static Point Center(Rectangle r)
        {
            return new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
        }

        [Fact]
        public void OpensFileWithRangeSelectedAndGoesToOffsetFromEachOrigin()
        {
            // Origin, number kind and offset of each Goto, one after the other.
            string[][] gotos = { new[] { "Beginning of File", "&Dec", "100" }, new[] { "Current Position", "&Dec", "-20" }, new[] { "End of File (Backwards)", "He&x", "10" } };
            // Indexes the gotos row that answer fills into the dialog, and advances after each
            // Goto command returns.
            int current = 0;
            List<long> found = new List<long>();
            bool edited;
            Action<HexEditForm> goTo = form =>
            {
                form.CommandManager.ExecuteCommandByName("Edit.Goto");
                found.Add(form.CurrentHexEdit.FocusIndex);
                current++;
            };
            // The bytes are 0..999 cast to byte, so byte 5 holds 5. Offset 10 and length 4 become
            // the initial selection.
            RunViewer(Enumerable.Range(0, 1000).Select(i => (byte)i).ToArray(), 10, 4, () =>
            {
                GotoForm gotoForm = Ui.Find<GotoForm>();
                if (gotoForm != null && gotoForm.Visible)
                {
                    Ui.Control<RadioButton>(gotoForm, gotos[current][0]).Checked = true;
                    Ui.Control<RadioButton>(gotoForm, gotos[current][1]).Checked = true;
                    Ui.Control<FormatterTextBox>(gotoForm).Text = gotos[current][2];
                    Ui.Click<GotoForm>("OK");
                }
            }, form =>
            {
                HexEdit hexEdit = form.CurrentHexEdit;
                found.AddRange(new[] { hexEdit.DataSource.DataLength, hexEdit.DataSource.GetCellData(5, out edited), hexEdit.SelectionStart, hexEdit.SelectionCount });
            }, goTo, goTo, goTo);
            // The Goto results are 100 from the beginning, then 80 (100 - 20) from the current
            // position, then 0x10 = 16 back from the end, giving 984.
            Assert.Equal(new long[] { 1000, 5, 10, 4, 100, 80, 1000 - 16 }, found);
            // After the last Goto used End of File (Backwards), the setting stored under
            // HexEdit\Goto is expected to be 2.
            Assert.Equal(2, (int)AppSettings.GetRegistryValue("HexEdit\\Goto", "Mode", 0));
        }

        [Fact]
        public void MissingFileIsReportedAndNoViewerOpens()
        {
            string missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bin");
            List<DetailMessageBox> boxes = new List<DetailMessageBox>();
            bool viewerSeen = false;
            Ui.Run(() => HexEditForm.MainEntry(new[] { missing }), () =>
            {
                // The |= keeps a record of whether the viewer appeared on any tick.
                viewerSeen |= Ui.Find<HexEditForm>() != null;
                DetailMessageBox box = Ui.Find<DetailMessageBox>();
                // The list stops the same box from being clicked twice and counts the boxes shown.
                if (box != null && !boxes.Contains(box))
                {
                    boxes.Add(box);
                    Ui.Click<DetailMessageBox>("OK");
                }
            });
            // Exactly one box must appear, and it must carry the FileNotFoundException.
            Assert.IsType<FileNotFoundException>(Assert.Single(boxes).Exception);
            Assert.False(viewerSeen);
        }

        [Fact]
        public void DataSourceMapsIndexesToRowsColumnsAndGroups()
        {
            HexDataSource dataSource = new HexDataSource(new byte[32]);
            // With 16 cells per row, index 35 = 2 * 16 + 3, which is row 2, column 3. Row 2 lies
            // past the 32 bytes, in the row that holds the end position.
            HexEditCellInfo cell = dataSource.GetVisiblePointFromDataCellIndex(35);
            Assert.Equal(new long[] { 2, 3 }, new[] { cell.Row, cell.Column });
            Assert.Equal(35, dataSource.GetDataCellIndexFromVisiblePoint(2, 3));
            // The row after the last byte holds the end position.
            Assert.Equal(3, dataSource.RecordCount);
            // The index after the last column starts a group: the text pane is placed there.
            Assert.True(dataSource.IsColumnIndexMultipleGroup(16));
            Assert.False(dataSource.IsColumnIndexMultipleGroup(5));
            Assert.Equal(1, dataSource.GetGroupColumnFromVisibleColumn(7));
        }

        [Fact]
        public void HitTestFindsCellsOfBothPanesAndStopsAtTheEnd()
        {
            // The tick does nothing; Ui.Run only supplies the UI context in which the control is
            // built.
            Ui.Run(() =>
            {
                using (HexEdit hexEdit = new HexEdit { Size = new Size(600, 300) })
                {
                    hexEdit.DataSource = new HexDataSource(new byte[40]);
                    // Creating the control gives ViewInfo the layout needed for the cell bounds.
                    hexEdit.CreateControl();
                    HexEditViewInfo viewInfo = hexEdit.ViewInfo;
                    // GetCellBoundsRect takes the column, then the row, then the pane, so this is
                    // column 5 of row 1 in the hex pane.
                    Point hex = Center(viewInfo.GetCellBoundsRect(5, 1, true));
                    HexEditHitInfo hit = viewInfo.CalcHitInfo(hexEdit.DataSource, hexEdit.ClientRectangle, hex.X, hex.Y);
                    Assert.Equal(new object[] { 1L, 5, true }, new object[] { hit.Row, hit.Column, hit.IsHex });
                    // Row 2, the last, holds bytes 32..39; past them the column falls back to the
                    // end position.
                    Point text = Center(viewInfo.GetCellBoundsRect(12, 2, false));
                    hit = viewInfo.CalcHitInfo(hexEdit.DataSource, hexEdit.ClientRectangle, text.X, text.Y);
                    // A column past byte 39 comes back as 8, the end position 40 = 2 * 16 + 8.
                    Assert.Equal(new object[] { 2L, 8, false }, new object[] { hit.Row, hit.Column, hit.IsHex });
                }
            }, () => { });
        }

        [Fact]
        public void FindsForwardAndBackward()
        {
            List<long> starts = new List<long>();
            // "AB" occurs at offsets 2 and 6. Find selects the first, Find Next moves to 6 and
            // Find Previous returns to 2.
            RunViewer(Encoding.ASCII.GetBytes("..AB..AB.."), 0, 0, () => AnswerFind("AB", null), form =>
            {
                form.CommandManager.ExecuteCommandByName("Edit.Find");
            }, form =>
            {
                starts.Add(form.CurrentHexEdit.SelectionStart);
                form.CommandManager.ExecuteCommandByName("Edit.FindNext");
            }, form =>
            {
                starts.Add(form.CurrentHexEdit.SelectionStart);
                form.CommandManager.ExecuteCommandByName("Edit.FindPrevious");
            }, form => starts.Add(form.CurrentHexEdit.SelectionStart));
            Assert.Equal(new long[] { 2, 6, 2 }, starts);
        }

        [Fact]
        public void ReplacesOneThenAll()
        {
            List<string> texts = new List<string>();
            bool edited = false;
            RunViewer(Encoding.ASCII.GetBytes("AB-AB-AB"), 0, 0, () => AnswerFind("AB", "xyz"), form =>
            {
                // Opens the find dialog, which answer fills with "xyz" as the replacement; a
                // ReplaceConfirmForm then asks about each match.
                form.CommandManager.ExecuteCommandByName("Edit.Replace");
            }, form => Ui.Click<ReplaceConfirmForm>("Replace"), form =>
            {
                // After one replacement the text is "xyz-AB-AB", and the next match, now at 4, is
                // selected.
                texts.Add(Bytes(form) + " " + form.CurrentHexEdit.SelectionStart);
                Ui.Click<ReplaceConfirmForm>("Replace All");
            }, form =>
            {
                texts.Add(Bytes(form) + " " + (Ui.Find<ReplaceConfirmForm>() == null));
                // Byte 8 lies in the last replaced "xyz" and must report edited.
                form.CurrentHexEdit.DataSource.GetCellData(8, out edited);
            });
            Assert.Equal(new[] { "xyz-AB-AB 4", "xyz-xyz-xyz True" }, texts);
            Assert.True(edited);
        }

        [Fact]
        public void ValueNotFoundSaysSo()
        {
            string message = null;
            RunViewer(Encoding.ASCII.GetBytes("AB-AB"), 1, 2, () =>
            {
                AnswerFind("ZZ", null);
                DetailMessageBox box = Ui.Find<DetailMessageBox>();
                // The message is captured only when the OK click succeeds.
                if (box != null && Ui.Click<DetailMessageBox>("OK"))
                    message = box.Message;
            }, form => form.CommandManager.ExecuteCommandByName("Edit.Find"), form => message += " " + form.CurrentHexEdit.SelectionStart);
            // The box text must be followed by 1, meaning the selection opened at offset 1 did not
            // move.
            Assert.Equal("The value was not found. 1", message);
        }

        [Fact]
        public void CancelledTaskLeavesSelectionAndClosesReplaceBar()
        {
            string result = null;
            RunViewer(Encoding.ASCII.GetBytes("AB-AB"), 0, 0, () => AnswerFind("AB", "CD"), form =>
            {
                form.CommandManager.ExecuteCommandByName("Edit.Replace");
            }, form =>
            {
                // Both buttons are pressed within one step, before the form is idle again. The
                // selection is expected to stay at 0 and the confirm form to be closed.
                Ui.Click<ReplaceConfirmForm>("Find Next");
                Ui.Click<ReplaceConfirmForm>("Cancel");
            }, form => result = form.CurrentHexEdit.SelectionStart + " " + (Ui.Find<ReplaceConfirmForm>() == null));
            Assert.Equal("0 True", result);
        }
    }
}
