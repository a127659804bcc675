/*
 * Char helpers: a right-to-left test against four fixed code-point ranges, a
 * punctuation-or-whitespace test and a case toggle.
 */
using System;

namespace Platform.Text
{
    public static class CharExtensions
    {
        public static bool IsRightToLeft(this char c)
        {
            return (c >= 1424 && c <= 1791) || (c >= 1872 && c <= 1919) ||
                (c >= 64285 && c <= 65023) || (c >= 65136 && c <= 65279);
        }

        public static bool IsPunctuationOrWhiteSpace(this char c)
        {
            return char.IsPunctuation(c) || char.IsWhiteSpace(c);
        }

        public static char ToggleCase(this char c)
        {
            // Any character that isn't uppercase goes through ToUpper, which returns caseless ones
            // unchanged.
            return char.IsUpper(c) ? char.ToLower(c) : char.ToUpper(c);
        }
    }
}
