namespace WellaFen.RennoVik.CommonForms
{
    /// <summary>
    /// Symbol shown by DetailMessageBox.
    /// </summary>
    public enum ExceptionMessageBoxSymbol
    {
        None,
        Information,
        Question,
        Warning,
        Error,
        Security,
        Custom
    }
}
