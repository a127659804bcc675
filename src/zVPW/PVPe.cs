using System.Collections.Generic;

namespace zVPW
{
    /// <summary>
    /// Build A's set of distinct values: adding a value it already holds changes nothing. Build C
    /// has the same type as Jr9.brh.
    /// </summary>
    public class PVPe<T> : HashSet<T>
    {
        public PVPe()
        {
        }

        public PVPe(IEnumerable<T> items)
            : base(items)
        {
        }

        /// <summary>
        /// The item at the index in enumeration order, which is the order of adding (or of the last
        /// Sort) while nothing has been removed. An index out of range throws.
        /// </summary>
        public T this[int index]
        {
            get
            {
                if (index >= 0)
                {
                    foreach (T item in this)
                    {
                        if (index-- == 0)
                        {
                            return item;
                        }
                    }
                }
                throw new System.ArgumentOutOfRangeException(nameof(index));
            }
        }

        /// <summary>Adds each of the values; values the set already holds change nothing.</summary>
        public void Add(IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                Add(item);
            }
        }

        /// <summary>
        /// Puts the values in ascending order of the default comparer, so that enumeration and the
        /// indexer give them sorted.
        /// </summary>
        public void Sort()
        {
            List<T> items = new List<T>(this);
            items.Sort();
            Clear();
            foreach (T item in items)
            {
                Add(item);
            }
        }

        /// <summary>A new set of the values that this set or other holds.</summary>
        public PVPe<T> Union(IEnumerable<T> other)
        {
            PVPe<T> result = new PVPe<T>(this);
            result.UnionWith(other);
            return result;
        }

        /// <summary>A new set of the values of this set that other does not hold.</summary>
        public PVPe<T> Difference(IEnumerable<T> other)
        {
            PVPe<T> result = new PVPe<T>(this);
            result.ExceptWith(other);
            return result;
        }

        /// <summary>A new set of the values that this set and other both hold.</summary>
        public PVPe<T> Intersection(IEnumerable<T> other)
        {
            PVPe<T> result = new PVPe<T>(this);
            result.IntersectWith(other);
            return result;
        }

        /// <summary>
        /// A new set of the values that are in exactly one of this set and other; this set is left
        /// unchanged.
        /// </summary>
        public PVPe<T> JVPu(IEnumerable<T> other)
        {
            PVPe<T> result = new PVPe<T>(this);
            result.SymmetricExceptWith(other);
            return result;
        }
    }
}
