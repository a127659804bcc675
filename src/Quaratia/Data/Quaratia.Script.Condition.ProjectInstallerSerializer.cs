/*
 * Enumerates the inner Hashtable of an ItemGroupDictionary and gives a typed Key and Value by
 * casting the underlying entry.
 */
using System.Collections;

namespace Quaratia.Data
{
  public class ItemGroupDictionaryEnumerator : IDictionaryEnumerator, IEnumerator
  {
    private readonly IDictionaryEnumerator baseEnumerator;

    /// <summary>
    /// Built on the live table, so entries come in the Hashtable's bucket order, not in insertion
    /// order.
    /// </summary>
    internal ItemGroupDictionaryEnumerator(ItemGroupDictionary dictionary) => this.baseEnumerator = dictionary.GetInnerHash().GetEnumerator();

    public string Key => (string) this.baseEnumerator.Key;

    object IDictionaryEnumerator.Key => (object) this.Key;

    public ItemGroup Value => (ItemGroup) this.baseEnumerator.Value;

    object IDictionaryEnumerator.Value => (object) this.Value;

    public DictionaryEntry Entry => this.baseEnumerator.Entry;

    public void Reset()
    {
      (this.baseEnumerator as IEnumerator).Reset();
    }

    public bool MoveNext() => (this.baseEnumerator as IEnumerator).MoveNext();

    /// <summary>
    /// Returns the boxed DictionaryEntry from the Hashtable enumerator, not an ItemGroup.
    /// </summary>
    public object Current => (this.baseEnumerator as IEnumerator).Current;
  }
}
