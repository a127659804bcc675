/*
 * Lazy extension iterators that project, cast, stringify and flatten sequences; errors and
 * selector calls happen only during enumeration.
 */
using System.Collections;
using System.Collections.Generic;
using System.Timers;
using System.Text.Encodings.Web;

namespace eVaz
{
    public static partial class mVap
    {
        public static IEnumerable<T2> eVbh<T, T2>(this IEnumerable<ValueTypes.ValuePair<T, T2>> source)
        {
            foreach (var i in source) yield return i.Second;
        }
        public static IEnumerable<TResult> eVbe<TResult>(this IEnumerable source)
        {
            // Each element is cast when it is reached, so a mismatched element throws
            // InvalidCastException partway through.
            foreach (var i in source) yield return (TResult)i;
        }
        public static IEnumerable<string> eVbd<T>(this IEnumerable<T> source)
        {
            // A null element throws here, because ToString is called on it directly.
            foreach (var i in source) yield return i.ToString();
        }

        public static IEnumerable<T> eVbc<T>(this IEnumerable<IEnumerable<T>> source)
        {
            foreach (var i in source)
                foreach (var j in i)
                    yield return j;
        }
        public static IEnumerable<TRes> eVbb<T, TRes>(this IEnumerable<T> source, LVaf.gVah<T, IEnumerable<TRes>> selector, bool ignoreNull = false)
        {
            foreach (var i in source)
            {
                var tmp = selector(i);
                // When ignoreNull is false, a null inner sequence makes the foreach below throw.
                if (ignoreNull && tmp == null) continue;
                foreach (var j in tmp)
                    yield return j;
            }
                
        }
        public static IEnumerable<T> eVba<T>(this IEnumerable<T> source, LVaf.gVah<T, IEnumerable<T>> selector)
        {
            foreach (var i in source)
            {
                // Each item comes before its selector results, and those results are not expanded
                // again, so only one level below each item is visited.
                yield return i;
                foreach (var j in selector(i))
                    yield return j;
            }
        }
    }
}
