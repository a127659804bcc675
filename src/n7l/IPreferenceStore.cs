using System.Collections.Generic;

namespace n7l
{
    /// <summary>
    /// The store of the user's settings that build B's platform services hand out, which f7j
    /// reads and writes: string values by name. Build A's twin is zUTC.YUTD, build C's KtM.oti.
    /// </summary>
    public interface IPreferenceStore
    {
        /// <summary>The value stored under the name; null when there is none.</summary>
        string this[string name] { get; set; }

        /// <summary>Removes the value stored under the name; a name that is not stored is ignored.</summary>
        void Remove(string name);

        /// <summary>Every stored value whose name starts with the prefix.</summary>
        IEnumerable<KeyValuePair<string, string>> GetEntriesStartingWith(string prefix);
    }
}
