/*
 * Upper-cases the whole text with the current culture's rules; a null input throws.
 */
namespace WellaFen.RennoVik.UITextFX
{
    using System;

    class FXUpperCase : ITextFX
    {
        public string ProcessTextFile(string input)
        {
            return input.ToUpper();
        }
    }
}
