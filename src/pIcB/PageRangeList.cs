/*
 * Keeps page ranges in a list sorted by start page in descending order, so the lowest pages sit at
 * the end, where First and TakeFirst read them. Add finds a slot by binary search and joins a new
 * range with a neighbour that touches it. AddRange goes through Add, while SetRanges and
 * AppendRanges store items as given, so their callers must keep the order themselves. TakeFirst
 * returns null between the OnSerializing and OnSerialized callbacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using eVaz;
using lLQ0;
using Newtonsoft.Json;
using nIFf;

namespace pIcB
{
	[JsonObject]
	public class PageRangeList : IEnumerable<KIFQ>, IEnumerable
	{
		private List<KIFQ> ranges;

		private bool serializing;

		public IEnumerable<KIFQ> Ranges
		{
			get
			{
				return ranges;
			}
			set
			{
				ranges = mVap.lVD1(value);
				OnRangesChanged();
			}
		}

		public KIFQ[] RangesArray
		{
			get
			{
				return ranges.ToArray();
			}
		}

		public long First
		{
			get
			{
				if (mVap.yV7Q(ranges))
				{
					return ranges[ranges.Count - 1].DIFX;
				}
				return 0L;
			}
		}

		public PageRangeList()
		{
			ranges = new List<KIFQ>();
		}

		private void OnRangesChanged()
		{
		}

		internal void SetRanges(List<KIFQ> list)
		{
			ranges = list;
		}

		public IEnumerator<KIFQ> GetEnumerator()
		{
			return ranges.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public void Add(long page)
		{
			Add((KIFQ)((int)page, 1));
		}

		private bool TryMerge(KIFQ first, KIFQ second, out KIFQ merged)
		{
			if (first.End == second.DIFX)
			{
				// Ranges that touch are joined: when first ends where second starts, the result
				// keeps first's start and sums both counts.
				merged = (KIFQ)(first.DIFX, first.pIFZ + second.pIFZ);
				return true;
			}
			if (second.End == first.DIFX)
			{
				merged = (KIFQ)(second.DIFX, first.pIFZ + second.pIFZ);
				return true;
			}
			merged = default(KIFQ);
			return false;
		}

		public void Add(KIFQ r)
		{
			int high = ranges.Count - 1;
			int low = 0;
			if (ranges.Count == 0)
			{
				ranges.Add(r);
				return;
			}
			if (ranges.Count == 1)
			{
				KIFQ single;
				if (TryMerge(ranges[0], r, out single))
				{
					ranges[0] = single;
					return;
				}
				if (r.DIFX < ranges[0].DIFX)
				{
					ranges.Add(r);
				}
				else
				{
					ranges.Insert(0, r);
				}
				return;
			}
			// Narrows low and high until they are adjacent; because the list is descending, a
			// larger start moves high toward the front. Example: with starts [10, 6, 2] and a new
			// start of 8, the loop stops at low 0 (10) and high 1 (6).
			while (high - low != 1)
			{
				int middle = (high + low) / 2;
				KIFQ range = ranges[middle];
				if (r.DIFX > range.DIFX)
				{
					high = middle;
				}
				else if (r.DIFX < range.DIFX)
				{
					low = middle;
				}
				else
				{
					// A range whose start already exists is dropped, unless it is longer, in which
					// case this throws.
					if (r.pIFZ > range.pIFZ)
					{
						throw new ArgumentOutOfRangeException(string.Format(ELQe.ULf1(230056), r.DIFX, r.pIFZ));
					}
					return;
				}
			}
			KIFQ merged;
			if (TryMerge(ranges[high], r, out merged))
			{
				ranges[high] = merged;
				return;
			}
			if (TryMerge(ranges[low], r, out merged))
			{
				ranges[low] = merged;
				return;
			}
			// Continuing the example, 8 is not below 6 but is at most 10, so it goes in at index
			// 1, giving [10, 8, 6, 2].
			if (r.DIFX < ranges[high].DIFX)
			{
				ranges.Insert(high + 1, r);
			}
			else if (r.DIFX <= ranges[low].DIFX)
			{
				ranges.Insert(high, r);
			}
			else
			{
				ranges.Insert(low, r);
			}
		}

		[OnSerializing]
		internal void OnSerializing(StreamingContext context)
		{
			serializing = true;
		}

		[OnSerialized]
		internal void OnSerialized(StreamingContext context)
		{
			serializing = false;
		}

		public int? TakeFirst()
		{
			if (ranges.Count == 0 || serializing)
			{
				return null;
			}
			int last = ranges.Count - 1;
			KIFQ range = ranges[last];
			if (range.pIFZ == 1)
			{
				ranges.RemoveAt(last);
				return range.DIFX;
			}
			// Hands out the lowest page and shrinks the range: (5, 3) returns 5 and leaves (6, 2).
			ranges[last] = (KIFQ)(range.DIFX + 1, range.pIFZ - 1);
			return range.DIFX;
		}

		public void AddRange(IEnumerable<KIFQ> items)
		{
			IEnumerator<KIFQ> enumerator = items.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					KIFQ current = enumerator.Current;
					Add(current);
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
		}

		internal void AppendRanges(IEnumerable<KIFQ> items)
		{
			ranges.AddRange(items);
		}

		public void Clear()
		{
			ranges.Clear();
		}
	}
}
