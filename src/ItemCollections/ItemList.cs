/*
 * Keeps an ordered, index-addressable list of jr6Z.Vr6X values on top of CollectionBase, casting
 * on each read and forwarding every write to the base List. GetItemEnumerator hands out an
 * ItemEnumerator over this same list.
 */
using System.Collections;
using ItemEnumerators;

namespace ItemCollections
{
	public class ItemList : CollectionBase
	{
		
		public ItemList()
		{
		}
		
		/// <summary>
		/// Copies the other list's entries one by one in index order; a null argument throws when
		/// AddRange reads its Count.
		/// </summary>
		public ItemList(ItemList other)
		{
			AddRange(other);
		}
		
		public jr6Z.Vr6X this[int index]
		{
			get
			{
				return (jr6Z.Vr6X)base.List[index];
			}
			set
			{
				base.List[index] = value;
			}
		}
		
		public int Add(jr6Z.Vr6X value)
		{
			return base.List.Add(value);
		}
		
		public void AddRange(jr6Z.Vr6X[] items)
		{
			for (int i = 0; i < items.Length; i++)
			{
				Add(items[i]);
			}
		}
		
		public void AddRange(ItemList items)
		{
			for (int i = 0; i < items.Count; i++)
			{
				Add(items[i]);
			}
		}
		
		public bool Contains(jr6Z.Vr6X item)
		{
			return base.List.Contains(item);
		}
		
		public void CopyTo(jr6Z.Vr6X[] array, int index)
		{
			((ICollection)base.List).CopyTo(array, index);
		}
		
		public int IndexOf(jr6Z.Vr6X item)
		{
			return base.List.IndexOf(item);
		}
		
		public void Insert(int index, jr6Z.Vr6X value)
		{
			base.List.Insert(index, value);
		}
		
		public ItemEnumerator GetItemEnumerator()
		{
			return new ItemEnumerator(this);
		}
		
		public void Remove(jr6Z.Vr6X value)
		{
			base.List.Remove(value);
		}
	}
}
