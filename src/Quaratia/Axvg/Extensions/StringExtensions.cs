/*
 * Lowercases only the first character, culture-invariantly; null or empty strings return
 * unchanged.
 */
namespace Quaratia.Axvg.Extensions
{
    internal static class StringExtensions
    {
        internal static string LowercaseFirst(this string a)
        {
            if (string.IsNullOrEmpty(a))
                return a;
            var ch = char.ToLowerInvariant(a[0]);
            return ch + a.Substring(1);
        }
    }
}
