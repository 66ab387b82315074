using WellaFen.RennoVik.Controls;

namespace WellaFen.RennoVik.UIPathOperation
{
    /// <summary>
    /// List of PathOperationResult items; the tooltip holds the error of a failed path.
    /// </summary>
    internal class PathOperationListBox : SystemIconListBox
    {
        protected override string GetFilePath(object renderItem, out bool isDirectory)
        {
            PathOperationResult result = (PathOperationResult)renderItem;
            isDirectory = result.IsDirectory;
            return result.Path;
        }

        protected override string GetTooltipText(object renderItem, ListBoxItemInfo info)
        {
            return ((PathOperationResult)renderItem).BuildFullText();
        }
    }
}
