/*
 * Each helper classifies or transforms a single char in isolation, with no shared state: a
 * code-point range test, a word-break test, and a case flip.
 */
using System;

namespace TextUtilities
{
    public static class CharExtensions
    {
        /// <summary>
        /// Determines whether the character belongs to a Hebrew or Arabic block
        /// </summary>
        public static bool IsRightToLeft(this char c)
        {
            // Six inclusive ranges are OR-ed, so a char outside all of them returns false.
            return (c >= 0x590 && c <= 0x5FF)
                || (c >= 0x600 && c <= 0x6FF)
                || (c >= 0x750 && c <= 0x77F)
                || (c >= 0xFB1D && c <= 0xFB4F)
                || (c >= 0xFB50 && c <= 0xFDFF)
                || (c >= 0xFE70 && c <= 0xFEFF);
        }

        public static bool IsWordBreak(this char c)
        {
            if (char.IsWhiteSpace(c))
            {
                return true;
            }

            return char.IsPunctuation(c);
        }

        /// <summary>
        /// Anything not uppercase, including digits, goes through ToUpper, so a caseless char like
        /// '7' comes back unchanged.
        /// </summary>
        public static char ToggleCase(this char c)
        {
            if (char.IsUpper(c))
            {
                return char.ToLower(c);
            }

            return char.ToUpper(c);
        }
    }
}
