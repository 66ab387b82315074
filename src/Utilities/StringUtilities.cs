using System;
using System.Text;
using System.Text.RegularExpressions;
namespace WellaFen.RennoVik.Utilities
{
    static class StringUtilities
    {
        public static string CapitalizeString(string text)
        {
            // Splits the text into runs of word and non-word characters after lowercasing, then
            // uppercases the first letter of each word run: "hELLO o'neil" gives "Hello O'Neil".
            const string pattern = @"\w+|\W+";
            StringBuilder builder = new StringBuilder();
            string word;
            foreach (Match match in Regex.Matches(text.ToLower(), pattern))
            {
                word = match.Value;
                if (word.Length > 0 && Char.IsLower(word[0])) word = Char.ToUpper(word[0]) + word.Substring(1, word.Length - 1);
                builder.Append(word);
            }
            return builder.ToString();
        }

        // The string parameter is the folder only, the name of the
        // folder not the complete path.
        public static string RemoveFolderSpaces(string folder, string replaceSpaces, bool updateVersion)
        {
            folder = folder.Replace("\t", " ");
            folder = folder.Replace("\r", " ");
            folder = folder.Replace("\n", " ");
            // Each Replace makes one pass, so three spaces become two.
            folder = folder.Replace("  ", " ");
            folder = folder.Replace("__", "_");
            // Underscores become spaces, then every space becomes replaceSpaces: "my__folder" with
            // "-" gives "my-folder".
            folder = folder.Replace("_", " ");
            folder = folder.Replace(" ", replaceSpaces);
            return folder;
        }

        public static string QuoteStr(string text, char quoteChr)
        {
            // Empty text is returned as it is. Only the first character is checked for a quote.
            if (text.Length > 0 && text[0] != quoteChr)
                return quoteChr + text + quoteChr;
            return text;
        }

        internal static string UnQuoteStr(string text)
        {
            // Text starting with '"' must also end with a quote, because the last character is
            // dropped without a check; a lone '"' gives an empty string.
            if (text.Length > 0 && text[0]=='"')
                return text.Substring(1, Math.Max(text.Length - 2, 0));
            return text;
        }
    }
}
