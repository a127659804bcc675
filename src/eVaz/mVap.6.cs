using System.Collections.Generic;
using System.Linq;
using LVaf;

namespace eVaz
{
    public static partial class mVap
    {
        /// <summary>
        /// Copies the sequence into a new list, running a lazy query once.
        /// </summary>
        public static List<T> lVD1<T>(this IEnumerable<T> source)
        {
            return new List<T>(source);
        }

        /// <summary>
        /// Lazily keeps the items that pass the filter.
        /// </summary>
        public static IEnumerable<T> CVkx<T>(this IEnumerable<T> source, gVah<T, bool> predicate)
        {
            return Enumerable.Where(source, item => predicate(item));
        }

        /// <summary>
        /// The items last to first, e.g. the innermost scope or the last disposable first.
        /// </summary>
        public static IEnumerable<T> vVRd<T>(this IEnumerable<T> source)
        {
            return Enumerable.Reverse(source);
        }
    }
}
