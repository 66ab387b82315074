namespace WellaFen.RennoVik.Classes
{
    /// <summary>
    /// Called by UserSettings.Save after the registry writes.
    /// </summary>
    delegate void UserSettingsSaveDelegate();
}
