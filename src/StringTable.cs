using System.Globalization;

/// <summary>
/// Stand-in for the obfuscator's string decoder under the name that readable files know it by; it is not
/// the program's logic. The hidden strings are not decoded: each id gives a fixed placeholder made from the
/// id alone.
/// </summary>
public static class StringTable
{
    public static readonly Table Instance = new Table();

    public static readonly Table Default = Instance;

    public static string Get(int id)
    {
        return "s" + id.ToString(CultureInfo.InvariantCulture);
    }

    public static string Lookup(int id)
    {
        return Get(id);
    }

    /// <summary>The same decoder, for callers that reach it through an instance.</summary>
    public sealed class Table
    {
        public string Get(int id)
        {
            return StringTable.Get(id);
        }
    }
}
