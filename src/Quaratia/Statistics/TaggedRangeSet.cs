using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Range = Quaratia.Text.TextRange;

namespace Quaratia.Statistics
{
    /// <summary>
    /// Keeps ranges ordered by descending Start, so the range with the smallest Start is always
    /// last in the list. First and PopItem both rely on this.
    /// </summary>
    [JsonObject]
    public class TaggedRangeSet : IEnumerable<Range>
    {
        private List<Range> ranges = new List<Range>();
        private bool serializing;

        /// <summary>
        /// Gets or sets the ranges contained in this set.
        /// </summary>
        public IEnumerable<Range> Ranges
        {
            get { return ranges; }

            set
            {
                // The incoming sequence is copied into a new list, so later changes to the
                // caller's collection do not affect this set.
                ranges = value.ToList();

                OrganizeRanges();
            }
        }

        /// <summary>
        /// Gets the readily-accessible ranges as an Array.
        /// </summary>
        public Range[] RangesArray
        {
            get { return ranges.ToArray(); }
        }

        private void OrganizeRanges()
        {
        }

        /// <summary>
        /// Stores the given list as-is, with no sorting or merging, and shares the caller's list
        /// reference. The caller must supply ranges already in descending Start order.
        /// </summary>
        internal void _SetRangesList(List<Range> l)
        {
            ranges = l;
        }

        #region Public Members

        /// <summary>
        /// Gets the first value stored in this set.
        /// </summary>
        public Int64 First
        {
            get
            {
                // An empty set reports 0 rather than throwing.
                if (ranges.Count() <= 0) return 0;
                // The last range holds the smallest Start, because ranges are kept in descending
                // order.
                return ranges.Last().Start;
            }
        }

        /// <summary>
        /// Gets an enumerator that iterates through this range set.
        /// </summary>
        /// <returns>An enumerator that iterates through this range set.</returns>
        public IEnumerator<Range> GetEnumerator()
        {
            return ranges.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Adds a single item to this range set.
        /// </summary>
        /// <param name="page">The item to add to this set.</param>
        public void Add(Int64 page)
        {
            // The value is narrowed to int and added as a range of length one.
            Add((Range)((int) page, 1));
        }

        /// <summary>
        /// Merges only when one range ends exactly where the other starts. Overlapping or gapped
        /// ranges are not merged, and merged is set to default.
        /// </summary>
        private bool MergeRanges(Range lesser, Range greater, out Range merged)
        {
            if (lesser.End == greater.Start)
            {
                merged = (Range)(lesser.Start, lesser.Length + greater.Length);
            } else if (greater.End == lesser.Start)
            {
                merged = (Range)(greater.Start, lesser.Length + greater.Length);
            } else
            {
                merged = default;
                return false;
            }

            return true;

        }

        /// <summary>
        /// Adds a new range to this range set.
        /// </summary>
        /// <param name="r">The range to add to this set.</param>
        public void Add(Range r)
        {
            if (ranges.Count == 0)
            {
                ranges.Add(r);
                return;
            }

            // With a single range, a new range with a smaller Start goes after it, and a larger
            // one goes before it, keeping descending order.
            if (ranges.Count == 1)
            {
                if (MergeRanges(ranges[0], r, out var mergeRange))
                {
                    ranges[0] = mergeRange;
                    return;
                }

                if (r.Start < ranges[0].Start)
                {
                    ranges.Add(r);
                    return;
                }

                ranges.Insert(0, r);
                return;
            }

            // Binary search over the descending list. It stops when l and f are neighbours, and r
            // then belongs between ranges[f] and ranges[l].
            int l = ranges.Count - 1;
            int f = 0;

            while (l - f != 1)
            {
                int c = (l + f) / 2;

                Range current = ranges[c];

                // A larger Start belongs nearer the front, so the search narrows toward lower
                // indexes.
                if (r.Start > current.Start)
                {
                    l = c;
                    continue;
                }

                if (r.Start < current.Start)
                {
                    f = c;
                    continue;
                }

                // A range with an equal Start that is no longer than the stored one is ignored. A
                // longer one throws.
                if (r.Length <= current.Length)
                {
                    return;
                }

                throw new ArgumentOutOfRangeException($"Failed to add {r.Start}+{r.Length} to RangeSet");
            }

            // Merging with a neighbour is tried before inserting, so adjacent ranges collapse into
            // one entry.
            if (MergeRanges(ranges[l], r, out var mergeRange1))
            {
                ranges[l] = mergeRange1;
                return;
            }

            if (MergeRanges(ranges[f], r, out var mergeRange2))
            {
                ranges[f] = mergeRange2;
                return;
            }

            if (r.Start < ranges[l].Start)
            {
                ranges.Insert(l + 1, r);
                return;
            }

            if (r.Start <= ranges[f].Start)
            {
                ranges.Insert(l, r);
                return;
            }

            ranges.Insert(f, r);
        }

        /// <summary>
        /// While serializing, PopItem returns null, so the set is not shrunk mid-write.
        /// </summary>
        [OnSerializing]
        internal void OnSerializingInternal(StreamingContext context)
        {
            serializing = true;
        }

        [OnSerialized]
        internal void OnSerializedInternal(StreamingContext context)
        {
            serializing = false;
        }

        /// <summary>
        /// Removes a single item from the front of this set.
        /// </summary>
        /// <returns>The next value in this range set.</returns>
        public Int32? PopItem()
        {
            // Items come from the last range, which has the smallest Start, so values are handed
            // out in ascending order.
            if (ranges.Count == 0 || serializing) return null;

            int i = ranges.Count - 1;

            Range r = ranges[i];

            if (r.Length == 1)
            {
                ranges.RemoveAt(i);
                return r.Start;
            }
            else
            {
                // The front item is taken by advancing Start by one and shortening the range by
                // one.
                ranges[i] = (Range)(r.Start + 1, r.Length - 1);
                return r.Start;
            }
        }

        /// <summary>
        /// Adds multiple ranges to this set.
        /// </summary>
        /// <param name="ranges">The range to add to this set.</param>
        public void Add(IEnumerable<Range> ranges)
        {
            foreach (var r in ranges)
            {
                Add(r);
            }
        }

        /// <summary>
        /// Appends without merging or ordering. The caller must keep the descending Start order.
        /// </summary>
        internal void AddRangesDirect(IEnumerable<Range> rngs)
        {
            ranges.AddRange(rngs);
        }

        /// <summary>
        /// Empties the entire set of ranges.
        /// </summary>
        public void Clear()
        {
            ranges.Clear();
        }

        #endregion
    }
}
