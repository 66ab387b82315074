using System;

namespace WellaFen.RennoVik.Classes
{
    /// <summary>
    /// Result of the web update check.
    /// </summary>
    public class AppUpdaterStatus
    {
        public AppUpdaterStatus(string info, CheckUpdateStatus status, Version currentVersion, Version version)
        {
            Info = info;
            Status = status;
            CurrentVersion = currentVersion;
            Version = version;
        }

        /// <summary>
        /// Download link of the newer version, or the error message.
        /// </summary>
        public string Info { get; private set; }
        public CheckUpdateStatus Status { get; private set; }
        public Version CurrentVersion { get; private set; }
        public Version Version { get; private set; }
    }
}
