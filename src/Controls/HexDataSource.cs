using System;

namespace WellaFen.RennoVik.Controls
{
    /// <summary>
    /// The bytes behind a HexEdit and its selection. Byte index i is shown in row i / 16, column
    /// i % 16; columns form groups of four. Replaced bytes are marked as edited.
    /// </summary>
    internal class HexDataSource
    {
        /// <summary>
        /// Columns per group. DataColumnCount is a multiple of it, so the index one past the last
        /// column starts a group, which is where HexEditViewInfo puts the text pane.
        /// </summary>
        private const int GroupSize = 4;

        private byte[] data;
        private bool[] edited;

        public HexDataSource(byte[] data)
        {
            this.data = data;
            this.edited = new bool[data.Length];
        }

        public long SelectionStart { get; set; }

        public long SelectionCount { get; set; }

        public int DataColumnCount
        {
            get { return 16; }
        }

        public long DataLength
        {
            get { return data.Length; }
        }

        /// <summary>
        /// Rows down to the one holding index DataLength, the position after the last byte.
        /// </summary>
        public long RecordCount
        {
            get { return DataLength / DataColumnCount + 1; }
        }

        public HexEditCellInfo GetVisiblePointFromDataCellIndex(long index)
        {
            HexEditCellInfo cell = new HexEditCellInfo();
            cell.Row = index / DataColumnCount;
            cell.Column = (int)(index % DataColumnCount);
            return cell;
        }

        public long GetDataCellIndexFromVisiblePoint(long row, int col)
        {
            return row * DataColumnCount + col;
        }

        public int GetGroupColumnFromVisibleColumn(int col)
        {
            return col / GroupSize;
        }

        public bool IsColumnIndexMultipleGroup(int col)
        {
            return col % GroupSize == 0;
        }

        public bool IsSelectionEmpty()
        {
            return SelectionCount == 0;
        }

        public byte GetCellData(long offset, out bool edited)
        {
            edited = this.edited[offset];
            return data[offset];
        }

        /// <summary>
        /// Puts newData in place of count bytes from start; the data grows or shrinks when the
        /// lengths differ.
        /// </summary>
        public void Replace(long start, long count, byte[] newData)
        {
            long tail = data.Length - start - count;
            byte[] newBytes = new byte[start + newData.Length + tail];
            bool[] newEdited = new bool[newBytes.Length];
            Array.Copy(data, newBytes, start);
            Array.Copy(edited, newEdited, start);
            Array.Copy(newData, 0, newBytes, start, newData.Length);
            for (long i = start; i < start + newData.Length; i++)
                newEdited[i] = true;
            Array.Copy(data, start + count, newBytes, start + newData.Length, tail);
            Array.Copy(edited, start + count, newEdited, start + newData.Length, tail);
            data = newBytes;
            edited = newEdited;
        }
    }
}
