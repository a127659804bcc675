/*
 * Keeps a key/value map that is itself a Vryk, storing WryE keys and plain string keys side by
 * side in one object-keyed dictionary. Callers write through SetValue, Add, the indexers or the
 * typed Save helpers, and read through the matching Get helpers, which cast the stored Vryk to the
 * requested type. Enumeration and GetKeys turn every key into a WryE, converting string keys as
 * they go. Static helpers turn generic dictionaries into lzJ lists and rebuild dictionaries from
 * lists read as alternating key and value entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dry3;
using uzg;
using FHt;
using kHp;
using LzU;
using Yry4;
using MryA;
using hUM;
using Lraj;
using dryh;

namespace ElI
{
	public class PersistMap : dryh.Vryk,IEnumerable<KeyValuePair<WryE,dryh.Vryk>>
	{
        /// <summary>
        /// Keys are typed object so that string keys and WryE keys can share one store; the public
        /// read paths cast or convert them back.
        /// </summary>
        readonly Dictionary<object, dryh.Vryk> values = new Dictionary<object, Vryk>();
        private void SetValue(WryE key, dryh.Vryk val)
        {
            
            // A null value removes the entry instead of storing null.
            if (val != null) this.values[key] = val;
            else this.values.Remove(key);
        }

        public void SetValue(string key, dryh.Vryk val)
        {
            if (val != null) this.values[key] = val;
            else this.values.Remove(key);
        }

        public void Add(WryE key, dryh.Vryk val) { this.SetValue(key, val); }
        public void Add(string key, dryh.Vryk val) { this.SetValue(key, val); }
        public dryh.Vryk GetValue(WryE key){

            dryh.Vryk ret;
            // A BryG key whose Type is 0 is looked up by its string form, so it finds entries
            // written through the string overloads. Every other key, including a WryE that is not
            // a BryG, is looked up as the object itself.
            if (key as BryG == null || ((Dry3.BryG)key).Type != 0)
            {
                this.values.TryGetValue(key, out ret);
            }else
            {
                this.values.TryGetValue((string)key, out ret);
            }
            return ret; 
        }

        public dryh.Vryk GetValue(string key){
            dryh.Vryk ret;
            this.values.TryGetValue(key, out ret); return ret;
        }
        public new dryh.Vryk this[WryE key] { get => this.GetValue(key); set => this.SetValue(key, value); }
        public new dryh.Vryk this[string key] { get => this.GetValue(key); set => this.SetValue(key, value); }
        /// <summary>
        /// Casts the int to WryE, so reads and writes go through the WryE overloads, including the
        /// Type 0 string lookup on reads.
        /// </summary>
        public new dryh.Vryk this[int key] { get => this.GetValue((WryE)key); set => this.SetValue((WryE)key, value); }

        /// <summary>
        /// Checks the key object directly, without the Type 0 string lookup that GetValue performs.
        /// </summary>
        public bool ContainsKey(WryE key)
        {
            return this.values.ContainsKey(key);
        }

        public bool ContainsKey(string key)
        {
            return this.values.ContainsKey(key);
        }

        public bool ContainsKey(int key)
        {
            return this.values.ContainsKey((WryE)key);
        }

        /// <summary>
        /// Stores the value only when object.Equals says it differs from defaultValue. When they
        /// are equal, any existing entry is left in place rather than removed.
        /// </summary>
        public void Save<T>(string key, dryh.Vryk value, T defaultValue = default(T))
        {
            if (!object.Equals((object)value, (object)defaultValue)) this.values[key] = value;
        }

        /// <summary>
        /// These Get helpers return the default only when the key is absent; a present entry is
        /// cast to the requested type.
        /// </summary>
        public bool GetBool(string key, bool defaultValue = false)
        {
            dryh.Vryk ret;
            if (this.values.TryGetValue(key, out ret)) return (bool)ret;
            return defaultValue;
        }

        public int GetInt(string key, int defaultValue = 0)
        {
            dryh.Vryk val;
            if (this.values.TryGetValue(key, out val)) return (int)val;
            return defaultValue;
        }

        public void SaveString(string key, string value, string defaultValue = null)
        {
            // Skips the write when hUM.aUs.c2qW holds for value and defaultValue; otherwise the
            // string overwrites any existing entry.
            if (hUM.aUs.c2qW(value, defaultValue)) return;
            this.values[key] = value;
        }

        public string GetString(string key, string defaultValue = "")
        {
            dryh.Vryk val;
            if (this.values.TryGetValue(key, out val)) return (string)val;
            return defaultValue;
        }

        public Guid GetGuid(string key)
        {
            dryh.Vryk val;
            if (this.values.TryGetValue(key, out val)) return (Guid)val;
            return Guid.Empty;
        }

        public void SaveMap(string key, PersistMap value)
        {
            // The map is stored only when FHt.jHD.L2ec over its pairs returns true; otherwise any
            // older entry under the key stays.
            if (FHt.jHD.L2ec<KeyValuePair<WryE, dryh.Vryk>>(value)) this.values[key] = value;
        }

        public PersistMap GetMap(string key)
        {
            dryh.Vryk val;
            if (this.values.TryGetValue(key, out val)) return (PersistMap)val;
            return null;
        }

        public void SaveObject(string key, MryA.pryg value)
        {
            // Null objects are skipped; others are wrapped in uzg.SzS, which GetObject reads back
            // through Ing8.
            if (value != null)this.values[key] = new uzg.SzS(value);
        }

        public TBryB GetObject<TBryB>(string key) where TBryB:MryA.pryg
        {
            dryh.Vryk val;
            return this.values.TryGetValue(key, out val) ? val.Ing8<TBryB>() : default(TBryB);
        }

        public IEnumerable<WryE> GetKeys()
        {
            // String keys are cast to WryE so every key comes out as a WryE; GetEnumerator uses
            // the same mapping.
            return FHt.jHD.Select<object, WryE>(this.values.Keys, x => (x as WryE) ?? (WryE)(string)x);
        }

        public IEnumerable<dryh.Vryk> GetValues() { return this.values.Values; }

        public int Count { get => this.values.Count; }

        public IEnumerable<dryh.Vryk> GetChildValues()
        {
            foreach (var x in this.values)
            {
                // Each entry can yield up to two items: the key when it is neither a string nor a
                // BryG, and the value when it is not a BryG. For example, a non-BryG WryE key
                // mapped to a BryG value yields only the key.
                if (!(x.Key is string || x.Key is BryG)) yield return (Vryk)x.Key;
                if (!(x.Value is BryG)) yield return x.Value;
            }
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return this.GetEnumerator(); }
        public IEnumerator<KeyValuePair<WryE,dryh.Vryk>> GetEnumerator() {
            foreach (var x in this.values)
            {
                if (x.Key is WryE) yield return new KeyValuePair<WryE, dryh.Vryk>((WryE)x.Key, x.Value);
                else yield return new KeyValuePair<WryE, dryh.Vryk>((WryE)(string)x.Key, x.Value);
            }
        }

        public static LzU.lzJ SerializeObjectDictionary<TKey, TVal>(IEnumerable<KeyValuePair<TKey, TVal>> dictionary, kHp.VHP<TVal, dryh.Vryk> valSerializer)
        where TKey:MryA.pryg
        {
            // Keys are wrapped in uzg.SzS, the same wrapping that SaveObject uses.
            return SerializeDictionary<TKey, TVal>(dictionary, key => new uzg.SzS(key), valSerializer);
        }

        public static LzU.lzJ SerializeDictionary<TKey, TVal>(IEnumerable<KeyValuePair<TKey, TVal>> dictionary, kHp.VHP<TKey, dryh.Vryk> keySerializer , kHp.VHP<TVal,dryh.Vryk> valSerializer)
        {
            var ret = new LzU.lzJ();
            foreach (var pair in dictionary)
            {
                // Each pair is added as a two-element Vryk array holding the serialized key and
                // then the serialized value.
                ret.Add(new dryh.Vryk[] {
                    keySerializer(pair.Key),
                    valSerializer(pair.Value),
                });
            }
            return ret;
        }
        public static Dictionary<TKey, TVal> DeserializeObjectDictionary<TKey, TVal>(object array, kHp.VHP<dryh.Vryk,TVal> valueSerializer)
        where TKey: MryA.pryg
        {
            // Keys are read back with Ing8<TKey>.
            return DeserializeDictionary<TKey, TVal>(array, x => x.Ing8<TKey>(), valueSerializer);
        }

        public static Dictionary<TKey, TVal> DeserializeDictionary<TKey, TVal>(object array, kHp.VHP<dryh.Vryk, TKey> keyDeserializer, kHp.VHP<dryh.Vryk, TVal> valueDeserializer)
        {
            var ret = new Dictionary<TKey, TVal>();
            // A null array gives an empty dictionary.
            if(array!=null)
            {
                var arr = (LzU.lzJ)array;
                // Reads the list two entries at a time as key then value, so an even count is
                // expected. For example, four entries give two pairs, from indexes 0–1 and 2–3. A
                // later duplicate key overwrites the earlier one.
                for(var i=0;i<arr.Count;i+=2)
                {
                    ret[keyDeserializer(arr[i])] = valueDeserializer(arr[i+1]);
                }
            }
            return ret;
        }
        public static Dictionary<TKey, TVal> DeserializeDictionary<TKey, TVal>(object array, kHp.VHP<dryh.Vryk, TKey> keyDeserializer, kHp.VHP<dryh.Vryk, TVal> valueDeserializer, IEqualityComparer<TKey>comparer)
        {
            // Keys that the comparer treats as equal collapse into one entry, holding the value
            // read last.
            var ret = new Dictionary<TKey, TVal>(comparer);
            if (array != null)
            {
                var arr = (LzU.lzJ)array;
                for (var i = 0; i < arr.Count; i += 2)
                {
                    ret[keyDeserializer(arr[i])] = valueDeserializer(arr[i + 1]);
                }
            }
            return ret;
        }
    }
}
