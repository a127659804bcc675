namespace lLQ0
{
    /// <summary>
    /// Stand-in for a second entry of the obfuscator's string decoder of build A; it is not the program's
    /// logic. The hidden strings are not decoded: each id gives a fixed placeholder made from the id alone.
    /// </summary>
    public static class RA5z
    {
        public static string r15J(int id)
        {
            return ELQe.ULf1(id);
        }
    }
}
