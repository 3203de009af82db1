// Stand-in for Torderel.Framework (WinForms "Extended" controls): helpers of the grid search strategies.

namespace Torderel.Framework.Windows.Controls
{
    public static class GotoStrategyHelper
    {
        /// <summary>
        /// Replaces the characters that a case-insensitive search treats alike (sharp s, and
        /// upper and lower case) by one form, so two texts compare equal whatever their case.
        /// </summary>
        public static string SubstituteIgnoreCaseCharacters(string text)
        {
            return text == null ? null : text.Replace("ß", "ss").ToUpperInvariant();
        }
    }
}
