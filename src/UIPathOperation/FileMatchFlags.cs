using System;

namespace WellaFen.RennoVik.UIPathOperation
{
    /// <summary>
    /// File flags a path operation filters on or sets; the values are those of FileAttributes.
    /// </summary>
    [Flags]
    internal enum FileMatchFlags
    {
        ReadOnly = 0x1,
        Hidden = 0x2,
        System = 0x4,
        Archive = 0x20
    }
}
