namespace FVWN
{
    public static class cVWg
    {
        /// <summary>
        /// Hebrew, Arabic, Syriac and the Arabic presentation forms, by UTF-16 code unit; surrogate
        /// pairs are never matched.
        /// </summary>
        public static bool mVWc(this char c)
        {
            return (c >= 1424 && c <= 1791) || (c >= 1872 && c <= 1919) ||
                (c >= 64285 && c <= 65023) || (c >= 65136 && c <= 65279);
        }

        /// <summary>
        /// Punctuation and whitespace, which take the direction of the text around them.
        /// </summary>
        public static bool oVWV(this char c)
        {
            return char.IsPunctuation(c) || char.IsWhiteSpace(c);
        }

        /// <summary>
        /// Upper case becomes lower and everything else goes through ToUpper, so caseless
        /// characters come back unchanged.
        /// </summary>
        public static char QVWI(this char c)
        {
            return char.IsUpper(c) ? char.ToLower(c) : char.ToUpper(c);
        }
    }
}
