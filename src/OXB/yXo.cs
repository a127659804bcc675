namespace OXB
{
    /// <summary>
    /// Character classes for the text code: right-to-left letters, punctuation and white space (which take the
    /// direction of the text around them), and case toggling (the readable Platform.Text.CharExtensions, build A's
    /// FVWN.cVWg).
    /// </summary>
    public static class yXo
    {
        /// <summary>Hebrew, Arabic, Syriac and the Arabic presentation forms, by UTF-16 code unit.</summary>
        public static bool QTv6(char ch)
        {
            return (ch >= 1424 && ch <= 1791) || (ch >= 1872 && ch <= 1919) ||
                (ch >= 64285 && ch <= 65023) || (ch >= 65136 && ch <= 65279);
        }

        /// <summary>Punctuation and white space, which take the direction of the text around them.</summary>
        public static bool jTvr(char ch)
        {
            return char.IsPunctuation(ch) || char.IsWhiteSpace(ch);
        }

        /// <summary>Upper case becomes lower and everything else goes through ToUpper.</summary>
        public static char xTvp(char ch)
        {
            return char.IsUpper(ch) ? char.ToLower(ch) : char.ToUpper(ch);
        }
    }
}
