/*
 * Maps string keys to ItemGroup values by wrapping a Hashtable, so lookups, replacement and
 * iteration order follow Hashtable rules. The typed public members do the work, and the explicit
 * IDictionary members cast their object arguments and forward to them, so a key that is not a
 * string throws InvalidCastException. ItemGroupEnumerator reads the table through GetTable, while
 * Clone and Synchronized build an empty instance and then swap in a new table.
 */
using System.Collections;
using System;
using ItemGroups;
using ItemGroupEnumerators;

namespace ItemGroupDictionaries
{
	public class ItemGroupDictionary : IDictionary, ICollection, IEnumerable, ICloneable
	{
		/// <summary>
		/// This is the only storage, and every member reads or writes through it.
		/// </summary>
		protected Hashtable table;
		
		public ItemGroupDictionary()
		{
			table = new Hashtable();
		}
		
		public ItemGroupDictionary(ItemGroupDictionary other)
		{
			// Copies the other dictionary's entries into a fresh table, so later adds or removes
			// on either side do not affect the other; the ItemGroup objects themselves are shared.
			table = new Hashtable((IDictionary)other.table);
		}
		
		public ItemGroupDictionary(IDictionary dictionary)
		{
			table = new Hashtable(dictionary);
		}
		
		public ItemGroupDictionary(IDictionary dictionary, float loadFactor)
		{
			table = new Hashtable(dictionary, loadFactor);
		}
		
		public ItemGroupDictionary(IHashCodeProvider hashProvider, IComparer comparer)
		{
			table = new Hashtable(hashProvider, comparer);
		}
		
		public ItemGroupDictionary(int capacity, int loadFactor)
		{
			table = new Hashtable(capacity, (float)loadFactor);
		}
		
		public ItemGroupDictionary(IDictionary dictionary, IHashCodeProvider hashProvider, IComparer comparer)
		{
			table = new Hashtable(dictionary, hashProvider, comparer);
		}
		
		public ItemGroupDictionary(IDictionary dictionary, float loadFactor, IHashCodeProvider hashProvider, IComparer comparer)
		{
			table = new Hashtable(dictionary, loadFactor, hashProvider, comparer);
		}
		
		public ItemGroupDictionary(int capacity, float loadFactor, IHashCodeProvider hashProvider, IComparer comparer)
		{
			table = new Hashtable(capacity, loadFactor, hashProvider, comparer);
		}
		
		public ItemGroupEnumerator GetEnumerator()
		{
			return new ItemGroupEnumerator(this);
		}
		
		IDictionaryEnumerator IDictionary.GetEnumerator()
		{
			return new ItemGroupEnumerator(this);
		}
		
		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
		
		public void Remove(string key)
		{
			table.Remove(key);
		}
		
		void IDictionary.Remove(object key)
		{
			Remove((string)key);
		}
		
		public bool Contains(string key)
		{
			return table.Contains(key);
		}
		
		bool IDictionary.Contains(object key)
		{
			return Contains((string)key);
		}
		
		public void Clear()
		{
			table.Clear();
		}
		
		/// <summary>
		/// Hashtable.Add throws ArgumentException on an existing key and ArgumentNullException on a
		/// null key; use the indexer to replace a value.
		/// </summary>
		public void Add(string key, ItemGroup value)
		{
			table.Add(key, value);
		}
		
		void IDictionary.Add(object key, object value)
		{
			Add((string)key, (ItemGroup)value);
		}
		
		public bool IsReadOnly
		{
			get
			{
				return table.IsReadOnly;
			}
		}
		
		public ItemGroup this[string key]
		{
			get
			{
				return (ItemGroup)table[key];
			}
			set
			{
				// Setting replaces any existing entry or adds a new one, unlike Add, which rejects
				// duplicates.
				table[key] = value;
			}
		}
		
		object IDictionary.this[object key]
		{
			get
			{
				return this[(string)key];
			}
			set
			{
				this[(string)key] = (ItemGroup)value;
			}
		}
		
		public ICollection Values
		{
			get
			{
				return table.Values;
			}
		}
		
		public ICollection Keys
		{
			get
			{
				return table.Keys;
			}
		}
		
		public bool IsFixedSize
		{
			get
			{
				return table.IsFixedSize;
			}
		}
		
		public void CopyTo(Array array, int index)
		{
			table.CopyTo(array, index);
		}
		
		public bool IsSynchronized
		{
			get
			{
				return table.IsSynchronized;
			}
		}
		
		public int Count
		{
			get
			{
				return table.Count;
			}
		}
		
		public object SyncRoot
		{
			get
			{
				return table.SyncRoot;
			}
		}
		
		public ItemGroupDictionary Clone()
		{
			ItemGroupDictionary obj = new ItemGroupDictionary();
			// Hashtable.Clone copies the entries but not the ItemGroup objects, so both
			// dictionaries see the same groups.
			obj.table = (Hashtable)table.Clone();
			return obj;
		}
		
		object ICloneable.Clone()
		{
			return Clone();
		}
		
		public bool ContainsKey(string key)
		{
			return table.ContainsKey(key);
		}
		
		public bool ContainsValue(ItemGroup value)
		{
			return table.ContainsValue(value);
		}
		
		public static ItemGroupDictionary Synchronized(object dictionary)
		{
			ItemGroupDictionary obj = new ItemGroupDictionary();
			// The argument must be an ItemGroupDictionary or the cast throws; the result wraps the
			// original's own table, so changes made through either are visible in both.
			obj.table = Hashtable.Synchronized(((ItemGroupDictionary)dictionary).table);
			return obj;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		internal Hashtable GetTable()
		{
			return table;
		}
	}
}
