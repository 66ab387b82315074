/*
 * Shows the elevation shield icon on a WinForms button.
 */
using System.Windows.Forms;
using WellaFen.RennoVik.Utilities.Win32;

namespace WellaFen.RennoVik.Utilities
{
    internal static class WinUtils
    {
        private const uint BCM_SETSHIELD = 0x160C;

        /// <summary>
        /// Puts the elevation shield on the button.
        /// </summary>
        public static void EnableShield(Button button)
        {
            // The shield message only takes effect on buttons drawn in the system style.
            button.FlatStyle = FlatStyle.System;
            User32.SendMessage(button.Handle, BCM_SETSHIELD, 0, 1);
        }
    }
}
