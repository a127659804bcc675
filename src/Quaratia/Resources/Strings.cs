namespace Quaratia.Resources
{
    /// <summary>
    /// Stand-in for the obfuscator's string decoder under the name some readable files know it by
    /// (Quaratia.Resources.Strings.Get); it is not the program's logic. It forwards to the decoder
    /// stand-in (StringTable), which decodes nothing.
    /// </summary>
    public static class Strings
    {
        public static string Get(int id)
        {
            return StringTable.Get(id);
        }
    }
}
