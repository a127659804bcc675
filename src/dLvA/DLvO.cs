namespace dLvA
{
    /// <summary>
    /// Stand-in for the obfuscator's runtime hook of build A that its constructors call first; it is not
    /// the program's logic and does nothing.
    /// </summary>
    public static class DLvO
    {
        public static void MTTr()
        {
        }
    }
}
