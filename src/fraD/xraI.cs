using System.Globalization;

namespace fraD
{
    /// <summary>
    /// Stand-in for the obfuscator's string decoder of build B; it is not the program's logic. The hidden
    /// strings are not decoded: each id gives a fixed placeholder made from the id alone.
    /// </summary>
    public static class xraI
    {
        public static string qESJ(int id)
        {
            return "s" + id.ToString(CultureInfo.InvariantCulture);
        }
    }
}
