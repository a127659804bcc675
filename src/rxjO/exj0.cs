using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

namespace rxjO
{
    /// <summary>
    /// The Windows settings store (KtM.oti): the values live in the current user's registry key
    /// SOFTWARE\Quaratia\Cache (build A's twin is QqIe.CacheRegistryHive). When the key is new,
    /// the settings kept within a major version are copied once from the first older location
    /// found, and the numbered event identifiers from the Login key.
    /// </summary>
    public class exj0 : KtM.oti
    {
        private readonly RegistryKey key;
        private bool legacy;

        public exj0()
        {
            VxDz.txDm.oWct5B();
            using (RegistryKey parent = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\"))
            using (RegistryKey sub = parent.CreateSubKey(@"Quaratia\"))
            {
                key = sub.OpenSubKey(@"Cache", true);
                try
                {
                    if (key == null)
                    {
                        key = sub.CreateSubKey(@"Cache");
                    }
                    // A value under "IsSystemSetting" means the store exists already, so the
                    // one-time copy from older locations is skipped.
                    if (this["IsSystemSetting"] != null)
                    {
                        return;
                    }
                    // Older locations are tried in order and the first one found is the source;
                    // the identifiers are read only from "Login".
                    using (RegistryKey loginKey = sub.OpenSubKey(@"Login"),
                        older = loginKey ??
                            sub.OpenSubKey(@"LocalSettingsXST") ??
                            parent.OpenSubKey(@"QuaratiaEventID") ??
                            parent.OpenSubKey(@"QuaratiaProfile"))
                    {
                        legacy = older != null;
                        if (older != null)
                        {
                            foreach (string name in ets.AppSettings.SettingKeysToKeepWithinSameMajorVersion)
                            {
                                string value = (string)older.GetValue(name);
                                if (value != null)
                                {
                                    this[name] = value;
                                }
                            }
                            if (loginKey == null)
                            {
                                return;
                            }
                            // Identifiers are numbered from EventUID0 upward; copying stops at
                            // the first missing or empty one.
                            int i = 0;
                            while (true)
                            {
                                string idKey = "EventUID" + (i++).ToString();
                                string idValue = (string)loginKey.GetValue(idKey);
                                if (string.IsNullOrEmpty(idValue))
                                {
                                    break;
                                }
                                this[idKey] = idValue;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // A failed copy ends the import part-way; the store itself stays usable.
                    System.Diagnostics.Trace.TraceError(e.Message);
                }
            }
        }

        public bool pCtp()
        {
            return legacy;
        }

        public IEnumerable<KeyValuePair<string, string>> aCtC(string prefix)
        {
            foreach (string valueName in key.GetValueNames().Where(valueName => valueName.StartsWith(prefix)))
            {
                yield return new KeyValuePair<string, string>(valueName, key.GetValue(valueName) as string);
            }
        }

        /// <summary>
        /// Reads null for a missing name; a stored value that is not a string throws.
        /// </summary>
        public string this[string valueName]
        {
            get { return (string)key.GetValue(valueName); }
            set { key.SetValue(valueName, value); }
        }

        public void Remove(string name)
        {
            if (key.GetValue(name) != null)
            {
                key.DeleteValue(name, false);
            }
        }
    }
}
