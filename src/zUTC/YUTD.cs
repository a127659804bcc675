namespace zUTC
{
    /// <summary>
    /// The store of the user's settings that the platform services hand out
    /// (lUbR.LUbC.GL2f()), which yUsD.YUs7 reads and writes: string values by name.
    /// QqIe.CacheRegistryHive is the Windows version; build C's twin is KtM.oti.
    /// </summary>
    public interface YUTD
    {
        /// <summary>The value stored under the name; null when there is none.</summary>
        string this[string name] { get; set; }

        /// <summary>Removes the value stored under the name; a name that is not stored is ignored.</summary>
        void Remove(string name);

        /// <summary>Every stored value whose name starts with the prefix.</summary>
        System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, string>> GetAllStrings(string prefix);

        /// <summary>Whether settings of an older version were found when the store was opened.</summary>
        bool Legacy { get; }
    }
}
