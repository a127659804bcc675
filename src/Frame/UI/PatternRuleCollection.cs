/*
 * A strongly typed list of PatternRule built on CollectionBase, where every member forwards to the
 * inner List and reads cast items back to PatternRule. Enumeration uses a PatternRuleEnumerator
 * over this collection instead of the base enumerator.
 */
using System.Collections;

using Frame.Interactions.Enumerators;
using Frame.Interactions.Rules;

namespace Frame.UI
{
	public class PatternRuleCollection : CollectionBase
	{
		public PatternRuleCollection()
		{
		}

		public PatternRuleCollection(PatternRuleCollection value)
		{
			// Copies the items one at a time through Add, keeping their order.
			AddRange(value);
		}

		public PatternRuleCollection(PatternRule[] value)
		{
			AddRange(value);
		}

		public PatternRule this[int index]
		{
			get
			{
				// The cast assumes that only PatternRule items were stored in the list.
				return (PatternRule)base.List[index];
			}
			set
			{
				base.List[index] = value;
			}
		}

		public int Add(PatternRule value)
		{
			return base.List.Add(value);
		}

		public void AddRange(PatternRule[] array)
		{
			for (int i = 0; i < array.Length; i++)
			{
				Add(array[i]);
			}
		}

		public void AddRange(PatternRuleCollection value)
		{
			for (int i = 0; i < value.Count; i++)
			{
				Add(value[i]);
			}
		}

		public bool Contains(PatternRule value)
		{
			return base.List.Contains(value);
		}

		public void CopyTo(PatternRule[] array, int index)
		{
			((ICollection)base.List).CopyTo(array, index);
		}

		public int IndexOf(PatternRule value)
		{
			return base.List.IndexOf(value);
		}

		public void Insert(int index, PatternRule value)
		{
			base.List.Insert(index, value);
		}

		/// <summary>
		/// Because this hides the base method, foreach over a PatternRuleCollection variable gets
		/// PatternRuleEnumerator, while code calling through IEnumerable still gets the base
		/// enumerator.
		/// </summary>
		public new PatternRuleEnumerator GetEnumerator()
		{
			return new PatternRuleEnumerator(this);
		}

		public void Remove(PatternRule value)
		{
			base.List.Remove(value);
		}
	}
}
