/*
 * Strongly typed list of CharPattern objects built on CollectionBase, with every member forwarding
 * to the base List. The indexer getter casts stored items back to CharPattern.
 */
using System.Collections;

using Frame.Interactions.Enumerators;
using Frame.Interactions.Patterns;

namespace Frame.Interactions.Collections
{
	public class CharPatternCollection : CollectionBase
	{
		public CharPatternCollection()
		{
		}

		/// <summary>
		/// Copies the entries of an existing collection into the new one, so both collections then
		/// hold the same CharPattern references.
		/// </summary>
		public CharPatternCollection(CharPatternCollection value)
		{
			AddRange(value);
		}

		public CharPattern this[int index]
		{
			get
			{
				return (CharPattern)base.List[index];
			}
			set
			{
				base.List[index] = value;
			}
		}

		public void Add(CharPattern value)
		{
			base.List.Add(value);
		}

		public void AddRange(CharPattern[] value)
		{
			for (int i = 0; i < value.Length; i++)
			{
				Add(value[i]);
			}
		}

		public void AddRange(CharPatternCollection value)
		{
			// Uses this class's own GetEnumerator, so items come through CharPatternEnumerator and
			// are added in their original order.
			foreach (CharPattern current in value)
			{
				Add(current);
			}
		}

		public bool Contains(CharPattern value)
		{
			return base.List.Contains(value);
		}

		public void CopyTo(CharPattern[] array, int index)
		{
			((ICollection)base.List).CopyTo(array, index);
		}

		public int IndexOf(CharPattern value)
		{
			return base.List.IndexOf(value);
		}

		public void Insert(int index, CharPattern value)
		{
			base.List.Insert(index, value);
		}

		/// <summary>
		/// Hides the base enumerator so that foreach yields CharPattern items without a cast.
		/// </summary>
		public new CharPatternEnumerator GetEnumerator()
		{
			return new CharPatternEnumerator(this);
		}

		public void Remove(CharPattern value)
		{
			base.List.Remove(value);
		}
	}
}
