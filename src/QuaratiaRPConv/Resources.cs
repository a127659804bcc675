using System.Globalization;

namespace QuaratiaRPConv
{
    /// <summary>
    /// Stand-in for the obfuscator's string decoder under the name this readable folder knows it by; it is
    /// not the program's logic. The hidden strings are not decoded: each id gives a fixed placeholder made
    /// from the id alone.
    /// </summary>
    internal static class Resources
    {
        internal static string GetLocString(long id)
        {
            return "s" + id.ToString(CultureInfo.InvariantCulture);
        }
    }
}
