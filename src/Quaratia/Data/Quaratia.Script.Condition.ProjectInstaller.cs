/*
 * Wraps a Hashtable as a dictionary with string keys and ItemGroup values. Each public member
 * forwards to innerHash. Each explicit IDictionary member casts its object arguments and then
 * calls the typed member, so a key that is not a string or a value that is not an ItemGroup throws
 * InvalidCastException there. Enumeration goes through ItemGroupDictionaryEnumerator, which reads
 * innerHash through GetInnerHash.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;

namespace Quaratia.Data
{
  public class ItemGroupDictionary : IDictionary, ICollection, IEnumerable, ICloneable
  {
    /// <summary>
    /// Clone and Synchronized replace this on a fresh instance after the default constructor has
    /// built an empty table.
    /// </summary>
    protected Hashtable innerHash;

    public ItemGroupDictionary()
    {
      this.innerHash = new Hashtable();
    }

    /// <summary>
    /// Copies the entries of d into a new table, so later changes to d are not seen here.
    /// </summary>
    public ItemGroupDictionary(IDictionary d)
    {
      this.innerHash = new Hashtable(d);
    }

    public ItemGroupDictionary(int capacity)
    {
      this.innerHash = new Hashtable(capacity);
    }

    public ItemGroupDictionary(IDictionary d, float loadFactor)
    {
      this.innerHash = new Hashtable(d, loadFactor);
    }

    public ItemGroupDictionary(IHashCodeProvider hcp, IComparer comparer)
    {
      this.innerHash = new Hashtable(hcp, comparer);
    }

    public ItemGroupDictionary(int capacity, int loadFactor)
    {
      this.innerHash = new Hashtable(capacity, loadFactor);
    }

    public ItemGroupDictionary(IDictionary d, IHashCodeProvider hcp, IComparer comparer)
    {
      this.innerHash = new Hashtable(d, hcp, comparer);
    }

    public ItemGroupDictionary(int capacity, IHashCodeProvider hcp, IComparer comparer)
    {
      this.innerHash = new Hashtable(capacity, hcp, comparer);
    }

    public ItemGroupDictionary(
      IDictionary d,
      float loadFactor,
      IHashCodeProvider hcp,
      IComparer comparer)
    {
      this.innerHash = new Hashtable(d, loadFactor, hcp, comparer);
    }

    public ItemGroupDictionary(int capacity, float loadFactor, IHashCodeProvider hcp, IComparer comparer)
    {
      this.innerHash = new Hashtable(capacity, loadFactor, hcp, comparer);
    }

    public ItemGroupDictionaryEnumerator GetEnumerator() => new ItemGroupDictionaryEnumerator(this);

    IDictionaryEnumerator IDictionary.GetEnumerator() => new ItemGroupDictionaryEnumerator(this);

    IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();

    public void Remove(string key)
    {
      this.innerHash.Remove((object) key);
    }

    void IDictionary.Remove(object key)
    {
      this.Remove((string) key);
    }

    public bool Contains(string key) => this.innerHash.Contains((object) key);

    bool IDictionary.Contains(object key) => this.Contains((string) key);

    public void Clear()
    {
      this.innerHash.Clear();
    }

    /// <summary>
    /// Hashtable.Add throws ArgumentException on a duplicate key and ArgumentNullException on a
    /// null key; use the indexer to overwrite an entry.
    /// </summary>
    public void Add(string key, ItemGroup value)
    {
      this.innerHash.Add((object) key, (object) value);
    }

    void IDictionary.Add(object key, object value)
    {
      this.Add((string) key, (ItemGroup) value);
    }

    public bool IsReadOnly => this.innerHash.IsReadOnly;

    /// <summary>
    /// Getting a missing key returns null rather than throwing, and setting a key adds the entry or
    /// replaces the existing one.
    /// </summary>
    public ItemGroup this[string key]
    {
      get
      {
        return (ItemGroup) this.innerHash[(object) key];
      }

      set
      {
        this.innerHash[(object) key] = (object) value;
      }
    }

    object IDictionary.this[object key]
    {
      get
      {
        return (object) this[(string) key];
      }

      set
      {
        this[(string) key] = (ItemGroup) value;
      }
    }

    public ICollection Values => this.innerHash.Values;

    public ICollection Keys => this.innerHash.Keys;

    public bool IsFixedSize => this.innerHash.IsFixedSize;

    public void CopyTo(Array array, int index)
    {
      this.innerHash.CopyTo(array, index);
    }

    public bool IsSynchronized => this.innerHash.IsSynchronized;

    public int Count => this.innerHash.Count;

    public object SyncRoot => this.innerHash.SyncRoot;

    /// <summary>
    /// Hashtable.Clone is shallow: the copy has its own table but holds the same ItemGroup objects,
    /// so a change to a group's flag or name shows in both dictionaries.
    /// </summary>
    public ItemGroupDictionary Clone()
    {
      ItemGroupDictionary dictionary = new ItemGroupDictionary();
      dictionary.innerHash = (Hashtable) this.innerHash.Clone();
      return dictionary;
    }

    object ICloneable.Clone() => (object) this.Clone();

    public bool ContainsKey(string key) => this.innerHash.ContainsKey((object) key);

    public bool ContainsValue(ItemGroup value) => this.innerHash.ContainsValue((object) value);

    /// <summary>
    /// The result reaches the same entries as nonSync through a thread-safe wrapper, so writes
    /// through either one are seen by both. nonSync must be an ItemGroupDictionary or the cast
    /// throws.
    /// </summary>
    public static ItemGroupDictionary Synchronized(object nonSync) => new ItemGroupDictionary()
    {
      innerHash = Hashtable.Synchronized(((ItemGroupDictionary) nonSync).innerHash)
    };

    [SpecialName]
    internal Hashtable GetInnerHash() => this.innerHash;
  }
}
