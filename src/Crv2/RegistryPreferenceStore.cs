using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

namespace Crv2
{
    /// <summary>
    /// Build B's Windows settings store (n7l.IPreferenceStore), which UrvC hands out: the values
    /// live in the current user's registry key SOFTWARE\Quaratia\Cache, as in build A's
    /// QqIe.CacheRegistryHive and build C's rxjO.exj0.
    /// </summary>
    public class RegistryPreferenceStore : n7l.IPreferenceStore
    {
        private readonly RegistryKey key;

        public RegistryPreferenceStore()
        {
            key = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Quaratia\Cache");
        }

        /// <summary>Reads null for a missing name; a stored value that is not a string throws.</summary>
        public string this[string name]
        {
            get { return (string)key.GetValue(name); }
            set { key.SetValue(name, value); }
        }

        public void Remove(string name)
        {
            key.DeleteValue(name, false);
        }

        public IEnumerable<KeyValuePair<string, string>> GetEntriesStartingWith(string prefix)
        {
            return key.GetValueNames().Where(name => name.StartsWith(prefix))
                .Select(name => new KeyValuePair<string, string>(name, key.GetValue(name) as string)).ToList();
        }
    }
}
