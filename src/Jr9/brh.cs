using System.Collections.Generic;

namespace Jr9
{
    /// <summary>
    /// Build C's set of distinct values: adding a value it already holds changes nothing.
    /// </summary>
    public class brh<T> : HashSet<T>
    {
        public brh()
        {
        }

        public brh(int capacity)
            : base(capacity)
        {
        }

        public brh(IEnumerable<T> items)
            : base(items)
        {
        }

        /// <summary>
        /// The item at the index in enumeration order, which is the order of adding while nothing
        /// has been removed. An index out of range throws.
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
            UnionWith(items);
        }

        /// <summary>
        /// A new set of the values of this set that other does not hold (build A's PVPe.Difference,
        /// build B's IGt.V2uc); this set is left unchanged.
        /// </summary>
        public brh<T> JTOa(IEnumerable<T> other)
        {
            brh<T> result = new brh<T>(this);
            result.ExceptWith(other);
            return result;
        }

        /// <summary>A new set of the values that this set and other both hold.</summary>
        public brh<T> Intersection(IEnumerable<T> other)
        {
            brh<T> result = new brh<T>(this);
            result.IntersectWith(other);
            return result;
        }

        /// <summary>A new set holding the same values (a copy).</summary>
        public brh<T> xTOx()
        {
            return new brh<T>(this);
        }
    }
}
