using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using PageRange = VNQ.sNA;

namespace Quaratia.Collections
{
    /// <summary>
    /// Holds page ranges ordered by descending start page, merging adjacent ranges on insert.
    /// </summary>
    [JsonObject]
    public class PageRangeList : IEnumerable<PageRange>, IEnumerable
    {
        /// <summary>
        /// Ordered by descending Start, so the last element holds the lowest pages; Add, First and
        /// TakeNext all rely on this order.
        /// </summary>
        private List<PageRange> _ranges;
        /// <summary>
        /// Set and cleared by the serialization callbacks; while it is true TakeNext hands out
        /// nothing.
        /// </summary>
        private bool _isSerializing;

        /// <summary>
        /// Initializes a new instance of the <see cref="PageRangeList"/> class.
        /// </summary>
        public PageRangeList()
        {
            _ranges = new List<PageRange>();
        }

        /// <summary>
        /// Gets or sets the ranges.
        /// </summary>
        public IEnumerable<PageRange> Ranges
        {
            get { return _ranges; }
            set
            {
                // The new sequence replaces the list as given, without sorting or merging, so the
                // caller must supply it in descending Start order.
                _ranges = Wgh.zgc.ITqD<PageRange>(value);
                OnRangesChanged();
            }
        }

        /// <summary>
        /// Gets the ranges as an array.
        /// </summary>
        public PageRange[] RangesArray
        {
            get { return _ranges.ToArray(); }
        }

        private void OnRangesChanged()
        {
        }

        /// <summary>
        /// Takes the list as given, with no sorting or merging; callers must keep the descending
        /// order.
        /// </summary>
        internal void SetRanges(List<PageRange> ranges)
        {
            _ranges = ranges;
        }

        /// <summary>
        /// Gets the start of the last range, or 0 when there is none.
        /// </summary>
        public long First
        {
            get
            {
                if (Wgh.zgc.PTqx<PageRange>(_ranges))
                {
                    // The last range has the lowest Start, so this is the lowest listed page.
                    return _ranges[_ranges.Count - 1].OTbM;
                }

                return 0;
            }
        }

        /// <summary>
        /// Returns an enumerator that iterates through the ranges.
        /// </summary>
        public IEnumerator<PageRange> GetEnumerator()
        {
            return _ranges.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Adds a single page.
        /// </summary>
        /// <param name="page">The page.</param>
        public void Add(long page)
        {
            // A single page is stored as a range of length one, so it can merge with a neighbour.
            Add((PageRange)((int)page, 1));
        }

        private bool TryMerge(PageRange existing, PageRange added, out PageRange merged)
        {
            // Existing range ends where the added one begins: keep the existing Start and sum the
            // lengths, e.g. lengths 2 and 1 give length 3.
            if (existing.End == added.OTbM)
            {
                merged = (PageRange)(existing.OTbM, existing.gTby + added.gTby);
                return true;
            }

            // Added range ends where the existing one begins, so the merged range starts at the
            // added Start.
            if (added.End == existing.OTbM)
            {
                merged = (PageRange)(added.OTbM, existing.gTby + added.gTby);
                return true;
            }

            merged = default(PageRange);
            return false;
        }

        /// <summary>
        /// Adds a range, merging it with a neighbouring range where they touch.
        /// </summary>
        /// <param name="range">The range.</param>
        public void Add(PageRange range)
        {
            int high = _ranges.Count - 1;
            int low = 0;

            // An empty list takes the range as is.
            if (_ranges.Count == 0)
            {
                _ranges.Add(range);
                return;
            }

            // With one element the search below has no pair to narrow, so the order is decided
            // directly: lower starts go after it, others before.
            if (_ranges.Count == 1)
            {
                if (TryMerge(_ranges[0], range, out PageRange single))
                {
                    _ranges[0] = single;
                }
                else if (range.OTbM < _ranges[0].OTbM)
                {
                    _ranges.Add(range);
                }
                else
                {
                    _ranges.Insert(0, range);
                }

                return;
            }

            // Narrows to two adjacent indexes with low holding the larger Start; with exactly two
            // ranges the loop does not run.
            while (high - low != 1)
            {
                int middle = (high + low) / 2;
                PageRange pivot = _ranges[middle];

                // A higher Start belongs nearer the front, at smaller indexes.
                if (range.OTbM > pivot.OTbM)
                {
                    high = middle;
                }
                else if (range.OTbM < pivot.OTbM)
                {
                    low = middle;
                }
                else
                {
                    // Same Start: a range no longer than the stored one is dropped silently, and a
                    // longer one throws.
                    if (range.gTby > pivot.gTby)
                    {
                        throw new ArgumentOutOfRangeException(string.Format(Strings.Get(224182), (object)range.OTbM, (object)range.gTby));
                    }

                    return;
                }
            }

            PageRange merged;
            // Only the two bracketing neighbours are tried for a merge.
            if (TryMerge(_ranges[high], range, out merged))
            {
                _ranges[high] = merged;
                return;
            }

            if (TryMerge(_ranges[low], range, out merged))
            {
                _ranges[low] = merged;
                return;
            }

            // Below the high element's Start: goes after it, which covers the case of a new lowest
            // range.
            if (range.OTbM < _ranges[high].OTbM)
            {
                _ranges.Insert(high + 1, range);
            }
            else if (range.OTbM <= _ranges[low].OTbM)
            {
                // Between the two neighbours: inserting at high places it after low.
                _ranges.Insert(high, range);
            }
            else
            {
                // Above the low element's Start, which only happens at index 0: goes to the front.
                _ranges.Insert(low, range);
            }
        }

        [OnSerializing]
        internal void OnSerializing(StreamingContext context)
        {
            _isSerializing = true;
        }

        [OnSerialized]
        internal void OnSerialized(StreamingContext context)
        {
            _isSerializing = false;
        }

        /// <summary>
        /// Takes the lowest page off the list.
        /// </summary>
        /// <returns>The page, or <c>null</c> when the list is empty or being serialized.</returns>
        public int? TakeNext()
        {
            // Returns null and leaves the list unchanged when it is empty or being serialized.
            if (_ranges.Count == 0 || _isSerializing)
            {
                return null;
            }

            int index = _ranges.Count - 1;
            PageRange last = _ranges[index];

            // A one-page range is used up, so it is removed rather than left with length zero.
            if (last.gTby == 1)
            {
                _ranges.RemoveAt(index);
                return last.OTbM;
            }

            // Takes the lowest page and shrinks the range from below, e.g. (5, 3) returns 5 and
            // becomes (6, 2).
            _ranges[index] = (PageRange)(last.OTbM + 1, last.gTby - 1);
            return last.OTbM;
        }

        /// <summary>
        /// Adds each of the specified ranges.
        /// </summary>
        /// <param name="ranges">The ranges.</param>
        public void AddRange(IEnumerable<PageRange> ranges)
        {
            foreach (PageRange range in ranges)
            {
                // Each range goes through Add, so ordering and merging apply one at a time.
                Add(range);
            }
        }

        internal void AppendRanges(IEnumerable<PageRange> ranges)
        {
            // Appends with no ordering or merging; the caller must keep descending Start order.
            _ranges.AddRange(ranges);
        }

        /// <summary>
        /// Removes all ranges.
        /// </summary>
        public void Clear()
        {
            _ranges.Clear();
        }
    }
}
