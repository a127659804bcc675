using System;
using System.Collections.Generic;
using System.Linq;

namespace FAsQ
{
    /// <summary>
    /// Set difference by key, for FAso's merge: the items of a sequence whose key is not among the
    /// given keys.
    /// </summary>
    public static class SequenceExtensions
    {
        /// <summary>
        /// Keeps the items of first whose key (by keySelector) is not in keys, in their order.
        /// The keys are read once; the items are yielded lazily.
        /// </summary>
        public static IEnumerable<T> Except<T, TKey>(this IEnumerable<T> first, IEnumerable<TKey> keys, Func<T, TKey> keySelector)
        {
            HashSet<TKey> excluded = new HashSet<TKey>(keys);
            return first.Where(item => !excluded.Contains(keySelector(item)));
        }
    }
}
