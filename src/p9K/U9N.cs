using Quaratia.DocumentModel.Objects;
using System;
using System.Collections.Generic;
using FRF;
using fraD;
using u7n;
using WeakEvents;
using FHt;
using q9n;
namespace p9K
{
	/// <summary>
	/// A list whose items must all share the same GetParent value as the first item; a mismatch throws
	/// with a listing of every current item.
	/// </summary>
	public class U9N : i9x
	{

		private WeakEvent<R7b<sR1>> clearedHandlers;


		public U9N()
		{

		}

		public U9N(sR1 item)
		{
			Add(item);
		}

		public U9N(U9N other) : base((IEnumerable<sR1>)other)
		{

		}

		/// <summary>
		/// An empty list accepts anything; otherwise only items whose GetParent equals the first item's
		/// are accepted.
		/// </summary>
		public bool kgYW(sR1 item)
		{
			if (Count == 0)
			{
				return true;
			}
			if (base[0].GetParent() != item.GetParent())
			{
				return false;
			}
			return true;
		}


		public override void Add(sR1 obj)
		{
			if (IsReadOnly)
			{
				throw new NotSupportedException(xraI.qESJ(294484));
			}
			// An item for which HgY8 is true is skipped, so Add ignores it rather than adding a
			// second entry.
			if (HgY8(obj))
			{
				return;
			}
			if (kgYW(obj))
			{
				base.Add(obj);
				return;
			}
			// A mismatched item with a null GetParent, or a list whose first item has a null GetParent, is
			// silently dropped instead of throwing.
			if (obj.GetParent() == null)
			{
				return;
			}
			if (Count > 0 && this[0].GetParent() == null)
			{
				return;
			}
			string text = xraI.qESJ(294534);
			text = text + xraI.qESJ(294616) + Count + xraI.qESJ(2700);
			using (IEnumerator<sR1> enumerator = GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					sR1 item = enumerator.Current;
					if (item == null)
					{
						text = text + xraI.qESJ(294634);
					}
					else
					{
						text = text + item.ActualTypeName + xraI.qESJ(162) + (item.GetParent()?.ToString() ?? xraI.qESJ(294668)) + xraI.qESJ(2700);
					}
				}
			}
			text = text + obj.ActualTypeName + xraI.qESJ(162) + obj.GetParent()?.ToString() + xraI.qESJ(2700);
			throw new Exception(text);
		}

		public event EventHandler<R7b<sR1>> ItemsCleared
		{
			add
			{
				if (clearedHandlers == null)
				{
					clearedHandlers = new WeakEvent<R7b<sR1>>();
				}
				clearedHandlers.Add(value, true);
			}
			remove
			{
				WeakEvent<R7b<sR1>> handlers = clearedHandlers;
				if (handlers == null)
				{
					return;
				}
				handlers.Remove(value);
			}
		}

		private void OnItemsCleared(R7b<sR1> args)
		{
			WeakEvent<R7b<sR1>> handlers = clearedHandlers;
			if (handlers == null)
			{
				return;
			}
			handlers.Raise(this, args);
		}

		public override void Clear()
		{
			if (IsReadOnly)
			{
				throw new NotSupportedException(xraI.qESJ(294484));
			}
			// The items are copied before base.Clear so the ItemsCleared handlers still receive
			// what was removed.
			List<sR1> list = jHD.c2ed<sR1>(this);
			base.Clear();
			OnItemsCleared(new R7b<sR1>(list));
		}


		public bool VgYM(sR1 item, bool includeContainers = false, bool resolveFirst = false)
		{
			if (resolveFirst)
			{
				item = item.XgOU();
			}
			if (HgY8(item))
			{
				return true;
			}
			if (includeContainers)
			{
				// Walks up the GetParent chain, returning true if any enclosing sR1 satisfies HgY8.
				sR1 container = item.GetParent() as sR1;
				if (container != null)
				{
					return VgYM(container, true, false);
				}
			}
			return false;
		}
	}
}
