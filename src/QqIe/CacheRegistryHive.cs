/*
 * Keeps string settings as values under HKCU\SOFTWARE\Quaratia\Cache, creating missing keys.
 * Unless IsSystemSetting is already set, construction copies values from the first legacy key
 * found into the cache. The indexer, prefix enumeration and Remove then all work on that one Cache
 * key, held open for the object's lifetime.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

namespace QqIe
{
    public class CacheRegistryHive : zUTC.YUTD
    {
        readonly RegistryKey key;

        public CacheRegistryHive()
        {
            using (RegistryKey parent = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\", true))
            using (RegistryKey sub = parent.CreateSubKey(@"Quaratia\"))
            {
                key = sub.OpenSubKey(@"Cache", true);
                try
                {
                    if (key == null)
                        key = sub.CreateSubKey(@"Cache");

                    // An existing IsSystemSetting value skips all migration, leaving Legacy false.
                    if (this["IsSystemSetting"] != null)
                        return;

                    // Login wins when present, and then legacy is that same key, so the EventUID
                    // copy below runs only for Login.
                    using (RegistryKey loginKey = sub.OpenSubKey(@"Login"),
                        legacy = loginKey ??
                            sub.OpenSubKey(@"LocalSettingsXST") ??
                            parent.OpenSubKey(@"QuaratiaEventID") ??
                            parent.OpenSubKey(@"QuaratiaProfile"))
                    {
                        this.Legacy = legacy != null;

                        if (legacy != null)
                        {
                            foreach (var k in yUsD.YUs7.vUTG)
                            {
                                var value = (string)legacy.GetValue(k);
                                if (value != null)
                                    this[k] = value;
                            }

                            if (loginKey == null)
                                return;

                            // Copies EventUID0, EventUID1 and so on until the first missing or
                            // empty value; with only EventUID0 and EventUID2 present, only
                            // EventUID0 is copied.
                            int i = 0;
                            while (true)
                            {
                                var idKey = "EventUID" + (i++).ToString();
                                var idValue = (string)loginKey.GetValue(idKey);
                                if (string.IsNullOrEmpty(idValue))
                                    break;
                                this[idKey] = idValue;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Failures are logged and swallowed, so construction still succeeds with
                    // whatever was copied.
                    global::Logging.Logger.zVzF("An exception occured when initializing XardisRegistryHive: " + e.Message);
                }
            }
        }

        public bool Legacy { get; private set; }

        public bool Imported { get; private set; }

        public IEnumerable<KeyValuePair<string, string>> GetAllStrings(string prefix)
        {
            // Prefix matching is case-sensitive; non-string values come back as null through the
            // as cast.
            foreach (var valueName in this.key.GetValueNames()
                .Where(valueName => valueName.StartsWith(prefix))
            )
                yield return new KeyValuePair<string, string>(valueName, this.key.GetValue(valueName) as string);
        }

        public string this[string valueName]
        {
            // Missing names give null, but a non-string value makes this cast throw.
            get { return (string)this.key.GetValue(valueName); }
            set { this.key.SetValue(valueName, value); }
        }

        public void Remove(string key)
        {
            if (this.key.GetValue(key) != null)
            {
                this.key.DeleteValue(key, false);
            }
        }
    }
}
