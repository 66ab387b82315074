/*
 * Holds the choices that PathOperationForm.Matches reads as its filter and Process applies as new
 * attributes; each value takes effect only while its bool switch is on.
 */
using System;

namespace WellaFen.RennoVik.UIPathOperation
{
    /// <summary>
    /// Settings of a path operation: the filter of AttributesForm and the new attributes of
    /// NewAttributesForm. Sizes are in kb.
    /// </summary>
    internal class PathOperationInfo
    {
        #region Filter

        public bool FilterFlags { get; set; }

        /// <summary>
        /// Every flag set here must also be set on the file; other flags of the file do not matter.
        /// </summary>
        public FileMatchFlags Flags { get; set; }

        public bool FilterChangedAfterDate { get; set; }

        public DateTime ChangedAfterDate { get; set; }

        public bool FilterChangedBeforeDate { get; set; }

        public DateTime ChangedBeforeDate { get; set; }

        public bool FilterSizeBigger { get; set; }

        /// <summary>
        /// Matches tests file.Length &gt; SizeBigger * 1024, so 1 passes a 1025-byte file but not a
        /// 1024-byte one.
        /// </summary>
        public long SizeBigger { get; set; }

        public bool FilterSizeSmaller { get; set; }

        public long SizeSmaller { get; set; }

        #endregion

        #region New attributes

        public bool ChangeNewFlags { get; set; }

        /// <summary>
        /// Replaces all four flags of the file and keeps its other attributes.
        /// </summary>
        public FileMatchFlags NewFlags { get; set; }

        public bool ChangeCreatedDate { get; set; }

        public DateTime NewCreatedDate { get; set; }

        public bool ChangeModifiedDate { get; set; }

        public DateTime NewModifiedDate { get; set; }

        public bool ChangeAccessedDate { get; set; }

        public DateTime NewAccessedDate { get; set; }

        #endregion
    }
}
