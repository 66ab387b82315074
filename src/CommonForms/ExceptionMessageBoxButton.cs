namespace WellaFen.RennoVik.CommonForms
{
    /// <summary>
    /// Buttons of DetailMessageBox, from left to right; None is no button.
    /// </summary>
    public enum ExceptionMessageBoxButton
    {
        None,
        Button1,
        Button2,
        Button3,
        Button4,
        Button5,
        Button6
    }
}
