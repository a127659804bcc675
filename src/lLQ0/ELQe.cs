using System.Globalization;

namespace lLQ0
{
    /// <summary>
    /// Stand-in for the obfuscator's string decoder of build A; it is not the program's logic. The hidden
    /// strings are not decoded: each id gives a fixed placeholder made from the id alone.
    /// </summary>
    public static class ELQe
    {
        public static string ULf1(int id)
        {
            return "s" + id.ToString(CultureInfo.InvariantCulture);
        }
    }
}
