using System;

namespace WellaFen.RennoVik.Utilities
{
    /// <summary>
    /// Asks what to do with a target that already exists; the handler sets Action.
    /// </summary>
    public class FileExistsArgs : EventArgs
    {
        public string TargetPath { get; set; }
        public bool IsDirectory { get; set; }
        public FileExistsAction Action { get; set; }
    }
}
