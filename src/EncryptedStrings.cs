/// <summary>
/// Stand-in for the obfuscator's string decoder under the name that readable files know it by; it is not
/// the program's logic. The hidden strings are not decoded: each id gives a fixed placeholder made from the
/// id alone.
/// </summary>
public static class EncryptedStrings
{
    public static string Get(int id)
    {
        return StringTable.Get(id);
    }
}
