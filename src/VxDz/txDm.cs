namespace VxDz
{
    /// <summary>
    /// Stand-in for the obfuscator's runtime hook of build C that its constructors call first; it is not
    /// the program's logic and does nothing.
    /// </summary>
    public static class txDm
    {
        public static void oWct5B()
        {
        }
    }
}
