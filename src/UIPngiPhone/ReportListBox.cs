/*
 * Report list for PngiPhoneResult items, where each path is treated as a file and the tooltip
 * shows the result's full text. Tooltips appear only when the base rules call for one, except that
 * a result with an error always gets one.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WellaFen.RennoVik.Utilities;
using WellaFen.RennoVik.Classes;
using WellaFen.RennoVik.Controls;

namespace WellaFen.RennoVik.UIPngiPhone
{
    [ToolboxItem(true)]
    class ReportListBox : SystemIconListBox
    {
        public ReportListBox()
        {
            this.ShowTooltips = ShowTooltipMode.Auto;
        }

        protected override string GetFilePath(object renderItem, out bool isDirectory)
        {
            // Every item must be a PngiPhoneResult; any other type throws InvalidCastException
            // here and in the tooltip overrides.
            PngiPhoneResult result = (PngiPhoneResult)renderItem;
            isDirectory = false;
            return result.Path;
        }

        protected override string GetTooltipText(object renderItem, ListBoxItemInfo info)
        {
            PngiPhoneResult result = (PngiPhoneResult)renderItem;
            return result.BuildFullText();
        }

        protected override bool NeedToolTip(Graphics graphics, string showInfo, object renderItem, ListBoxItemInfo info)
        {
            PngiPhoneResult result = (PngiPhoneResult)renderItem;
            if (result.Error != null)
            {
                return true;
            }

            return base.NeedToolTip(graphics, showInfo, renderItem, info);
        }
    }
}
