namespace WellaFen.RennoVik.Controls
{
    /// <summary>
    /// Handles ComboBoxEx.ValidatePaste; clearing Accept drops the paste, setting Text changes what is pasted.
    /// </summary>
    internal delegate void ValidatePasteEventHandler(object sender, ValidatePasteEventArgs e);
}
