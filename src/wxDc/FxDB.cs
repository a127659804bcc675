using System.Globalization;

namespace wxDc
{
    /// <summary>
    /// Stand-in for the obfuscator's string decoder of build C; it is not the program's logic. The hidden
    /// strings are not decoded: each id gives a fixed placeholder made from the id alone.
    /// </summary>
    public static class FxDB
    {
        public static string bJku(int id)
        {
            return "s" + id.ToString(CultureInfo.InvariantCulture);
        }
    }
}
