namespace cxTT
{
    /// <summary>
    /// Stand-in for a helper of the obfuscator's string decoder (build C); it is not the program's logic.
    /// The hidden strings are not decoded: each id gives a fixed placeholder made from the id alone.
    /// </summary>
    public static class privateClass
    {
        public static string Field_0(int id)
        {
            return wxDc.FxDB.bJku(id);
        }
    }
}
