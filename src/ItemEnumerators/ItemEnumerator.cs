/*
 * Walks an ItemList in index order by forwarding to the list's own enumerator, and adds a Current
 * typed as jr6Z.Vr6X; the public and explicit interface members share one underlying cursor.
 */
using System.Collections;

namespace ItemEnumerators
{
	public class ItemEnumerator : IEnumerator
	{
		private readonly IEnumerator enumerator;
		
		private readonly IEnumerable enumerable;
		
		public ItemEnumerator(ItemCollections.ItemList list)
		{
			enumerable = (IEnumerable)list;
			// The list's enumerator is taken once here, so MoveNext fails after the list changes.
			enumerator = enumerable.GetEnumerator();
		}
		
		public jr6Z.Vr6X Current
		{
			get
			{
				return (jr6Z.Vr6X)enumerator.Current;
			}
		}
		
		object IEnumerator.Current
		{
			get
			{
				return enumerator.Current;
			}
		}
		
		public bool MoveNext()
		{
			return enumerator.MoveNext();
		}
		
		bool IEnumerator.MoveNext()
		{
			return enumerator.MoveNext();
		}
		
		public void Reset()
		{
			enumerator.Reset();
		}
		
		void IEnumerator.Reset()
		{
			enumerator.Reset();
		}
	}
}
