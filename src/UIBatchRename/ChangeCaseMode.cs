/*
 * The case change a Batch Rename option can apply to names.
 */
namespace WellaFen.RennoVik.UIBatchRename
{
    internal enum ChangeCaseMode
    {
        Upper,
        Lower,
        Title
    }
}
