namespace Lraj
{
    /// <summary>
    /// Stand-in for the obfuscator's runtime hook of build B that its constructors call first; it is not
    /// the program's logic and does nothing.
    /// </summary>
    public static class eraw
    {
        public static void uYtZJ6()
        {
        }

        public static void uYtZJ6(int id)
        {
        }
    }
}
