using System;
using System.Collections.Generic;
using System.IO;

namespace WellaFen.RennoVik.UIBatchRename
{
    internal static class FileRenameInfoListExtensions
    {
        /// <summary>
        /// Marks fileInfo and every file of the list that would get the same path (case is
        /// ignored, as by the file system of Windows).
        /// </summary>
        public static void CheckDuplicatedNames(this List<FileRenameInfo> fileInfos, FileRenameInfo fileInfo)
        {
            string newPath = Path.Combine(Path.GetDirectoryName(fileInfo.OriginalName), fileInfo.NewName);
            foreach (FileRenameInfo other in fileInfos)
            {
                if (String.Equals(newPath, Path.Combine(Path.GetDirectoryName(other.OriginalName), other.NewName), StringComparison.OrdinalIgnoreCase))
                {
                    other.Duplicated = true;
                    fileInfo.Duplicated = true;
                }
            }
        }
    }
}
