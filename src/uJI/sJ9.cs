namespace uJI
{
    /// <summary>
    /// Character classes for the text code: right-to-left letters, characters of no direction, and the
    /// conversion of soft breaks to the line break that text layout splits lines on.
    /// </summary>
    public static class sJ9
    {
        /// <summary>A letter of a right-to-left script (Hebrew, Arabic, Syriac, Thaana, N'Ko and their presentation forms).</summary>
        public static bool r2gw(char ch)
        {
            return (ch >= '\u0590' && ch <= '\u08FF') || (ch >= '\uFB1D' && ch <= '\uFDFF') || (ch >= '\uFE70' && ch <= '\uFEFF');
        }

        /// <summary>A character of no reading direction of its own: anything but a letter.</summary>
        public static bool d2gM(char ch)
        {
            return !char.IsLetter(ch);
        }

        public static char u2ga(char ch)
        {
            switch (ch)
            {
                case '\v':
                case '\u2028':
                case '\u2029':
                    return '\n';
                default:
                    return ch;
            }
        }
    }
}
