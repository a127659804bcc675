/*
 * Enumerates an ItemGroupDictionary's entries by forwarding to its Hashtable's enumerator,
 * exposing Key as string and Value as ItemGroup, while Entry and Current return the raw entry. The
 * order is whatever the Hashtable yields.
 */
using System.Collections;
using ItemGroupDictionaries;
using ItemGroups;

namespace ItemGroupEnumerators
{
	public class ItemGroupEnumerator : IDictionaryEnumerator, IEnumerator
	{
		private readonly IDictionaryEnumerator enumerator;
		
		internal ItemGroupEnumerator(ItemGroupDictionary dictionary)
		{
			// Only code in the same assembly can create this, as the dictionary's GetEnumerator
			// does; it reads the table directly through GetTable.
			enumerator = dictionary.GetTable().GetEnumerator();
		}
		
		public string Key
		{
			get
			{
				return (string)enumerator.Key;
			}
		}
		
		object IDictionaryEnumerator.Key
		{
			get
			{
				return Key;
			}
		}
		
		public ItemGroup Value
		{
			get
			{
				return (ItemGroup)enumerator.Value;
			}
		}
		
		object IDictionaryEnumerator.Value
		{
			get
			{
				return Value;
			}
		}
		
		public DictionaryEntry Entry
		{
			get
			{
				return enumerator.Entry;
			}
		}
		
		public void Reset()
		{
			((IEnumerator)enumerator).Reset();
		}
		
		public bool MoveNext()
		{
			return ((IEnumerator)enumerator).MoveNext();
		}
		
		public object Current
		{
			get
			{
				return ((IEnumerator)enumerator).Current;
			}
		}
	}
}
