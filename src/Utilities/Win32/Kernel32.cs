namespace WellaFen.RennoVik.Utilities.Win32
{
    using System;
    using System.Runtime.InteropServices;
    using System.Text;

    internal static class Kernel32
    {
        [Flags]
        public enum DOS_DEVICE_FLAG : uint
        {
            DDD_RAW_TARGET_PATH = 0x00000001
        }

        /// <summary>
        /// Returns the number of characters copied, without the terminator; at most
        /// <paramref name="nSize"/> - 1 characters are copied.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        public static extern int GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, StringBuilder lpReturnedString, int nSize, string lpFileName);

        /// <summary>
        /// Returns the number of characters stored, 0 on failure.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        public static extern uint QueryDosDevice(string lpDeviceName, StringBuilder lpTargetPath, uint ucchMax);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        public static extern bool GetVolumeNameForVolumeMountPoint(string lpszVolumeMountPoint, StringBuilder lpszVolumeName, uint cchBufferLength);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern bool DefineDosDevice(DOS_DEVICE_FLAG dwFlags, string lpDeviceName, string lpTargetPath);
    }
}
