namespace WellaFen.RennoVik.UITextFX
{
    /// <summary>
    /// An effect applied to the whole text of a file.
    /// </summary>
    internal interface ITextFX
    {
        string ProcessTextFile(string input);
    }
}
