namespace WellaFen.RennoVik.UISearchReplace.SearchEngine
{
    /// <summary>
    /// Where one match was found. The matches of a file link back to the one before them and to the
    /// file's own details, which link back to the previous file's.
    /// </summary>
    internal class FoundDetails
    {
        /// <param name="line">0-based line; -1 when the file was searched by bytes.</param>
        /// <param name="byteCount">Bytes taken by the match in the file.</param>
        /// <param name="matchLength">Length of the searched text.</param>
        public FoundDetails(string fileName, bool binaryMode, int line, int column, long fileOffset, int byteCount, int matchLength, FoundDetails previous, FoundDetails parent)
        {
            this.FileName = fileName;
            this.BinaryMode = binaryMode;
            this.Line = line;
            this.Column = column;
            this.FileOffset = fileOffset;
            this.ByteCount = byteCount;
            this.MatchLength = matchLength;
            this.Previous = previous;
            this.Parent = parent;
        }

        public string FileName { get; private set; }

        public bool BinaryMode { get; private set; }

        public int Line { get; private set; }

        public int Column { get; private set; }

        public long FileOffset { get; private set; }

        public int ByteCount { get; private set; }

        public int MatchLength { get; private set; }

        public FoundDetails Previous { get; private set; }

        public FoundDetails Parent { get; private set; }

        /// <summary>
        /// Drops these details from the chain. Only the later report would link to them, so the
        /// chain goes on from the previous one, which is returned.
        /// </summary>
        public FoundDetails Discard()
        {
            return this.Previous;
        }
    }
}
