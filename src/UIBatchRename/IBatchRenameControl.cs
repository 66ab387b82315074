using System;
using System.Collections.Generic;

namespace WellaFen.RennoVik.UIBatchRename
{
    /// <summary>
    /// A set of rename options hosted by the Batch Rename form.
    /// </summary>
    internal interface IBatchRenameControl
    {
        event EventHandler ChangedOptions;

        bool AllowRename { get; }

        string Description { get; }

        bool AllowSort { get; }

        /// <summary>
        /// Renames each of fileInfos (in memory) and adds it to previewFileInfos.
        /// </summary>
        bool RenameFiles(List<FileRenameInfo> fileInfos, List<FileRenameInfo> previewFileInfos);

        void CommitSettings(BatchRenameInfo batchRenameInfo);

        void RestoreSettings(BatchRenameInfo batchRenameInfo);
    }
}
