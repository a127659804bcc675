/*
 * Maps string keys to Groups.EntryGroup values on top of a non-generic Hashtable that every
 * constructor creates and every member forwards to. Typed public members work on innerHash
 * directly, while the IDictionary ones cast their object arguments and call the typed versions.
 * Enumeration goes through EntryGroupDictionaryEnumerator, which reads the table via InnerHash.
 * Clone and Synchronized build an empty instance and then swap in a new table.
 */
using System;
using System.Collections;

namespace GroupCollections
{
	#region Entry Group Dictionary

	public class EntryGroupDictionary: IDictionary, ICollection, IEnumerable, ICloneable
	{
		/// <summary>
		/// This is the sole storage, and its typing holds only through the casts in the explicit
		/// members, so a subclass writing here directly can store anything.
		/// </summary>
		protected Hashtable innerHash;

        public EntryGroupDictionary()
		{
			innerHash = new Hashtable();
		}

		public EntryGroupDictionary(EntryGroupDictionary value)
		{
			// Copies the key and value references into a new table, so both dictionaries share the
			// same EntryGroup objects.
			innerHash = new Hashtable(value.innerHash);
		}

		public EntryGroupDictionary(IDictionary d)
		{
			innerHash = new Hashtable(d);
		}

		public EntryGroupDictionary(int capacity)
		{
			innerHash = new Hashtable(capacity);
		}

		public EntryGroupDictionary(IDictionary d, float loadFactor)
		{
			innerHash = new Hashtable(d, loadFactor);
		}

		public EntryGroupDictionary(IHashCodeProvider codeProvider, IComparer comparer)
		{
			innerHash = new Hashtable(codeProvider, comparer);
		}

		public EntryGroupDictionary(int capacity, int loadFactor)
		{
			innerHash = new Hashtable(capacity, loadFactor);
		}

		public EntryGroupDictionary(IDictionary d, IHashCodeProvider codeProvider, IComparer comparer)
		{
			innerHash = new Hashtable(d, codeProvider, comparer);
		}

		public EntryGroupDictionary(int capacity, IHashCodeProvider codeProvider, IComparer comparer)
		{
            innerHash = new Hashtable(capacity, codeProvider, comparer);
		}

		public EntryGroupDictionary(IDictionary d, float loadFactor, IHashCodeProvider codeProvider, IComparer comparer)
		{
			innerHash = new Hashtable(d, loadFactor, codeProvider, comparer);
		}

		public EntryGroupDictionary(int capacity, float loadFactor, IHashCodeProvider codeProvider, IComparer comparer)
		{
			innerHash = new Hashtable(capacity, loadFactor, codeProvider, comparer);
		}

		/// <summary>
		/// All three enumerator routes yield an EntryGroupDictionaryEnumerator, so foreach over
		/// this type gets typed Key and Value.
		/// </summary>
		public GroupEnumerators.EntryGroupDictionaryEnumerator GetEnumerator() => new GroupEnumerators.EntryGroupDictionaryEnumerator(this); System.Collections.IDictionaryEnumerator System.Collections.IDictionary.GetEnumerator() => new GroupEnumerators.EntryGroupDictionaryEnumerator(this); System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator(); 
		public void Remove(string key)
		{
			innerHash.Remove(key);
		}

		void IDictionary.Remove(object key)
		{
			Remove((string)key);
		}

		public bool Contains(string key) => innerHash.Contains(key); bool IDictionary.Contains(object key) => Contains((string)key); 
		public void Clear()
		{
			innerHash.Clear();
		}

        public void Add(string key, Groups.EntryGroup value)
        {
            // Hashtable.Add throws ArgumentException for a key already present and
            // ArgumentNullException for a null key; a null value is stored.
            innerHash.Add(key, value);
        }

        void IDictionary.Add(object key, object value)
        {
            // A value that isn't an EntryGroup fails the cast before anything is stored.
            Add((string)key, (Groups.EntryGroup)value);
        }

		public bool IsReadOnly => innerHash.IsReadOnly;

		public Groups.EntryGroup this[string key] {
			get {
				// A missing key yields null rather than throwing, and the setter adds or
				// overwrites without Add's duplicate check.
				return (Groups.EntryGroup)innerHash[key];
			}
			set {
				innerHash[key] = value;
			}
		}

		object IDictionary.this[object key] {
			get {
				return this[(string)key];
			}
			set {
				this[(string)key] = (Groups.EntryGroup)value;
			}
		}

		public ICollection Values => innerHash.Values;
		public ICollection Keys => innerHash.Keys; public bool IsFixedSize => innerHash.IsFixedSize; 
		public void CopyTo(Array array, int index)
		{
			innerHash.CopyTo(array, index);
		}

		public bool IsSynchronized => innerHash.IsSynchronized; public int Count => innerHash.Count; public object SyncRoot => innerHash.SyncRoot

		; public EntryGroupDictionary Clone()
		{
			EntryGroupDictionary value = new EntryGroupDictionary();
			// This is a shallow copy: the new table keeps the same EntryGroup objects, comparer
			// and load factor.
			value.innerHash = (Hashtable)innerHash.Clone();
			return value;
		}

		object ICloneable.Clone() => Clone(); public bool ContainsKey(string key) => innerHash.ContainsKey(key); public bool ContainsValue(Groups.EntryGroup value) => innerHash.ContainsValue(value); 

		public static EntryGroupDictionary Synchronized(object d)
		{
			EntryGroupDictionary dictionary = new EntryGroupDictionary();
			// Hashtable.Synchronized wraps the same table, so the result and the argument share
			// entries; an argument of another type throws InvalidCastException.
			dictionary.innerHash = Hashtable.Synchronized(((EntryGroupDictionary)d).innerHash);
			return dictionary;
		}

		internal Hashtable InnerHash => innerHash; 
	}

	#endregion
}
