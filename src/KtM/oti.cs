using System.Collections.Generic;

namespace KtM
{
    /// <summary>
    /// The store of the user's settings that the platform services hand out (PtI.Ft1.zCts()),
    /// which ets.AppSettings reads and writes: string values by name. rxjO.exj0 is the Windows
    /// version (build A's twin is QqIe.CacheRegistryHive).
    /// </summary>
    public interface oti
    {
        /// <summary>The value stored under the name; null when there is none.</summary>
        string this[string name] { get; set; }

        /// <summary>Removes the value stored under the name; a name that is not stored is ignored.</summary>
        void Remove(string name);

        /// <summary>Every stored value whose name starts with the prefix.</summary>
        IEnumerable<KeyValuePair<string, string>> aCtC(string prefix);

        /// <summary>Whether settings of an older version were found when the store was opened.</summary>
        bool pCtp();
    }
}
