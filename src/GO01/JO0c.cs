using System.Collections.Generic;

namespace GO01
{
    /// <summary>
    /// Three-level lookup of replacements: object key, then property key, then old value to new
    /// value.
    /// </summary>
    public class JO0c<TObjectKey, TPropertyKey, TValue>
    {
        private readonly Dictionary<TObjectKey, Dictionary<TPropertyKey, Dictionary<TValue, TValue>>> _replacements;
        public JO0c() {dLvA.DLvO.MTTr();_replacements = new Dictionary<TObjectKey, Dictionary<TPropertyKey, Dictionary<TValue, TValue>>>();}
        public void Register(TObjectKey objKey, TPropertyKey propKey, TValue oldValue, TValue newValue) {
            // Inner dictionaries are created on first use, so registering never fails for a new
            // object or property key.
            if (!_replacements.TryGetValue(objKey, out Dictionary<TPropertyKey, Dictionary<TValue, TValue>> dictionary)) {_replacements[objKey] = (dictionary = new Dictionary<TPropertyKey, Dictionary<TValue, TValue>>());}
            if (!dictionary.TryGetValue(propKey, out Dictionary<TValue, TValue> dictionary2)) {dictionary[propKey] = (dictionary2 = new Dictionary<TValue, TValue>());}
            // Registering the same old value again overwrites the earlier replacement.
            dictionary2[oldValue] = newValue;
        }

        /// <summary>
        /// Returns defaultValue when any of the three levels has no entry.
        /// </summary>
        public TValue bO0q(TObjectKey objKey, TPropertyKey propKey, TValue oldValue, TValue defaultValue) {
            if (!_replacements.TryGetValue(objKey, out Dictionary<TPropertyKey, Dictionary<TValue, TValue>> dictionary) || !dictionary.TryGetValue(propKey, out Dictionary<TValue, TValue> dictionary2) || !dictionary2.TryGetValue(oldValue, out var value)) {return defaultValue;}
            return value;
        }
    }
}
