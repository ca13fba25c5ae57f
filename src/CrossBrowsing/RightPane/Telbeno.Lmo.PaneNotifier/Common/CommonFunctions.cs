namespace Telbeno.Lmo.Common
{
    using System.Linq;
    using System.Text;

    /// <summary>
    /// Functions shared by the add-in.
    /// </summary>
    public static class CommonFunctions
    {
        /// <summary>
        /// Strips the macrons of a text (ā becomes a), as NZ text carries them.
        /// </summary>
        /// <param name="text">text</param>
        /// <returns>text without macrons</returns>
        public static string RemoveDiacriticsForMacrons(string text)
        {
            string decomposed = text.Normalize(NormalizationForm.FormD);
            return new string(decomposed.Where(c => c != '\u0304').ToArray()).Normalize(NormalizationForm.FormC);
        }
    }
}
