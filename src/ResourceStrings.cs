/// <summary>
/// Stand-in for the obfuscator's string decoder under the name that readable files know it by; it is not
/// the program's logic. The hidden strings are not decoded: each id gives a fixed placeholder made from the
/// id alone.
/// </summary>
public static class ResourceStrings
{
    public static string Get(int id)
    {
        return StringTable.Get(id);
    }

    /// <summary>The program's named text resources, read by key: each is the key's translation.</summary>
    public static readonly Resources ResourceManager = new Resources();

    /// <summary>Nothing is loaded ahead: each lookup reads the translation table as it stands.</summary>
    public static void EnsureStaticInittedByThread()
    {
    }

    public sealed class Resources
    {
        public string GetString(string name)
        {
            return Quaratia.Localization.Localizer.Translate(name);
        }
    }
}
