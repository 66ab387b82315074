using System;
using System.IO;
using WellaFen.RennoVik.Classes;

namespace WellaFen.RennoVik.Utilities
{
    /// <summary>
    /// File and folder moves that ask through callbacks when a target exists or a move fails.
    /// They return True when the item was moved or skipped, Cancel when the user cancelled.
    /// </summary>
    internal static class IOUtils
    {
        #region public static bool NameIsValid(string name)
        /// <summary>
        /// True when the name holds no character that is invalid in a file name.
        /// </summary>
        public static bool NameIsValid(string name)
        {
            return name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }
        #endregion

        #region public static CancelBoolean MoveFile(...)
        /// <summary>
        /// Moves a file, creating the target's folder. <paramref name="action"/> keeps the last
        /// answer to an existing target; OverwriteAll and SkipAll are applied without asking.
        /// </summary>
        public static CancelBoolean MoveFile(string source, string target, PathOperationProgressDelegate progress,
            FileExistsDelegate onExists, PathOperationErrorDelegate onError, ref FileExistsAction action)
        {
            // A target that is the source itself (a folder named ".") leaves the file where it is.
            if (Path.GetFullPath(source) == Path.GetFullPath(target))
                return CancelBoolean.True;
            bool overwrite = false;
            if (File.Exists(target))
            {
                FileExistsAction answer = AskExists(target, false, onExists, ref action);
                if (answer == FileExistsAction.Cancel)
                    return CancelBoolean.Cancel;
                if (answer == FileExistsAction.Skip || answer == FileExistsAction.SkipAll)
                    return CancelBoolean.True;
                overwrite = true;
            }

            return Attempt(source, false, progress, onError, delegate
            {
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                if (overwrite)
                    File.Delete(target);
                File.Move(source, target);
            });
        }
        #endregion

        #region public static CancelBoolean MoveFolder(...)
        /// <summary>
        /// Moves a folder, creating the target's parent folder. With <paramref name="merge"/> an
        /// existing target is asked about and, when overwritten, the source's contents are moved
        /// into it replacing files of the same name; the emptied source is removed.
        /// </summary>
        public static CancelBoolean MoveFolder(string source, string target, bool merge, PathOperationProgressDelegate progress,
            FileExistsDelegate onExists, PathOperationErrorDelegate onError, ref FileExistsAction action)
        {
            if (Path.GetFullPath(source) == Path.GetFullPath(target))
                return CancelBoolean.True;
            if (!merge || !Directory.Exists(target))
            {
                return Attempt(source, true, progress, onError, delegate
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    Directory.Move(source, target);
                });
            }

            FileExistsAction answer = AskExists(target, true, onExists, ref action);
            if (answer == FileExistsAction.Cancel)
                return CancelBoolean.Cancel;
            if (answer == FileExistsAction.Skip || answer == FileExistsAction.SkipAll)
                return CancelBoolean.True;

            // Overwriting the folder covers everything in it.
            FileExistsAction inner = FileExistsAction.OverwriteAll;
            foreach (string folder in Directory.GetDirectories(source))
            {
                if (MoveFolder(folder, Path.Combine(target, Path.GetFileName(folder)), true, progress, onExists, onError, ref inner) != CancelBoolean.True)
                    return CancelBoolean.Cancel;
            }
            foreach (string file in Directory.GetFiles(source))
            {
                if (MoveFile(file, Path.Combine(target, Path.GetFileName(file)), progress, onExists, onError, ref inner) != CancelBoolean.True)
                    return CancelBoolean.Cancel;
            }

            return Attempt(source, true, progress, onError, delegate { Directory.Delete(source); });
        }
        #endregion

        #region private static FileExistsAction AskExists(...)
        /// <summary>
        /// The kept "All" answer, else the handler's answer (kept in action).
        /// </summary>
        private static FileExistsAction AskExists(string target, bool isDirectory, FileExistsDelegate onExists, ref FileExistsAction action)
        {
            if (action != FileExistsAction.OverwriteAll && action != FileExistsAction.SkipAll)
            {
                FileExistsArgs args = new FileExistsArgs { TargetPath = target, IsDirectory = isDirectory, Action = FileExistsAction.Cancel };
                onExists(args);
                action = args.Action;
            }
            return action;
        }
        #endregion

        #region private static CancelBoolean Attempt(...)
        /// <summary>
        /// Runs the operation until it succeeds or the error handler answers Skip or Cancel.
        /// </summary>
        private static CancelBoolean Attempt(string path, bool isDirectory, PathOperationProgressDelegate progress,
            PathOperationErrorDelegate onError, Action operation)
        {
            while (true)
            {
                try
                {
                    operation();
                    if (progress != null)
                        progress(path);
                    return CancelBoolean.True;
                }
                catch (Exception ex)
                {
                    PathOperationErrorArgs args = new PathOperationErrorArgs { Path = path, IsDirectory = isDirectory, Error = ex, Action = PathOperationAction.Cancel };
                    onError(args);
                    if (args.Action == PathOperationAction.Skip)
                        return CancelBoolean.True;
                    if (args.Action == PathOperationAction.Cancel)
                        return CancelBoolean.Cancel;
                }
            }
        }
        #endregion
    }
}
