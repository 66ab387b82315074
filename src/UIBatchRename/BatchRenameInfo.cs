/*
 * Plain set of options that BatchRenameForm saves and loads by reflecting over its public
 * properties. Each property name becomes a registry value name, so adding a property adds a saved
 * setting.
 */
namespace WellaFen.RennoVik.UIBatchRename
{
    /// <summary>
    /// The saved Simple Rename options. The defaults are those of a new SimpleRenameControl.
    /// </summary>
    internal class BatchRenameInfo
    {
        public bool RemoveChars { get; set; }
        /// <summary>
        /// Count and position defaults start at 1, not 0.
        /// </summary>
        public decimal RemoveCharsCount { get; set; } = 1;
        public Position RemoveAt { get; set; }
        public decimal RemoveAtPos { get; set; } = 1;
        public bool InsertText { get; set; }
        public string InsertTextVal { get; set; } = "";
        public Position InsertTextAt { get; set; }
        public decimal InsertTextPos { get; set; } = 1;
        public bool ReplaceText { get; set; }
        public string ReplaceTextOld { get; set; } = "";
        public string ReplaceTextNew { get; set; } = "";
        public bool PrefixWith { get; set; }
        public string PrefixWithVal { get; set; } = "";
        public bool SuffixWith { get; set; }
        public string SuffixWithVal { get; set; } = "";
        public bool TrimLeadAndTrail { get; set; }
        public bool ChangeExtensions { get; set; }
        public string ChangeExtensionsVal { get; set; } = "";
        public bool ChangeCase { get; set; }
        public bool ChangeIncludeExtensions { get; set; }
        /// <summary>
        /// Enum values are saved by name, because Convert.ToString writes an enum as its name.
        /// </summary>
        public ChangeCaseMode ChangeCaseMode { get; set; }
    }
}
