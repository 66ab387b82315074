using System;

namespace WellaFen.RennoVik.Utilities
{
    /// <summary>
    /// Asks what to do after an error on a path; the handler sets Action.
    /// </summary>
    public class PathOperationErrorArgs : EventArgs
    {
        public string Path { get; set; }
        public bool IsDirectory { get; set; }
        public Exception Error { get; set; }
        public PathOperationAction Action { get; set; }
    }
}
