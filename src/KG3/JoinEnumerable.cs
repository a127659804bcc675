/*
 * Lazy hash join of two sequences. Each enumeration first buckets every inner item by key into a
 * dictionary, then walks the outer sequence and looks up each outer key. The constructor that was
 * used decides the output: one result per matching outer/inner pair, or one result per outer item
 * carrying all its matches. Outer items with no matching inner key produce nothing.
 */
using System.Collections;
using System.Collections.Generic;
using lHZ;

namespace KG3
{
    class JoinEnumerable<TOuter, TInner, TKey, TResult>: IEnumerable<TResult>
    {
        IEnumerable<TOuter> outer;
        IEnumerable<TInner> inner;
        kHp.VHP<TOuter, TKey> outerKeySelector;
        kHp.VHP<TInner, TKey> innerKeySelector;
        KHm<TOuter, TInner, TResult> resultSelector;
        /// <summary>
        /// Each constructor sets only one of these two selectors, and GetEnumerator picks the mode
        /// by testing resultSelector for null.
        /// </summary>
        KHm<TOuter, IEnumerable<TInner>, TResult> groupResultSelector;

        public JoinEnumerable(
            IEnumerable<TOuter> outer,
            IEnumerable<TInner> inner,
            kHp.VHP<TOuter, TKey> outerKeySelector,
            kHp.VHP<TInner, TKey> innerKeySelector,
            KHm<TOuter, TInner, TResult> resultSelector
        )
        {
            this.outer = outer;
            this.inner = inner;
            this.outerKeySelector = outerKeySelector;
            this.innerKeySelector = innerKeySelector;
            this.resultSelector = resultSelector;
        }

        public JoinEnumerable(
            IEnumerable<TOuter> outer,
            IEnumerable<TInner> inner,
            kHp.VHP<TOuter, TKey> outerKeySelector,
            kHp.VHP<TInner, TKey> innerKeySelector,
            KHm<TOuter, IEnumerable<TInner>, TResult> groupResultSelector
        )
        {
            this.outer = outer;
            this.inner = inner;
            this.outerKeySelector = outerKeySelector;
            this.innerKeySelector = innerKeySelector;
            this.groupResultSelector = groupResultSelector;
        }

        public IEnumerator<TResult> GetEnumerator()
        {
            // The lookup is rebuilt on every enumeration, so changes to inner between enumerations
            // are seen. Inner items that share a key keep their source order within their list.
            var lookup = new Dictionary<TKey, List<TInner>>();
            foreach (var innerItem in inner)
            {
                var key = innerKeySelector(innerItem);
                List<TInner> list;
                if (!lookup.TryGetValue(key, out list))
                {
                    list = new List<TInner>();
                    lookup[key] = list;
                }
                list.Add(innerItem);
            }

            // Example: inner items a1 and a2 with key 1 and an outer item x with key 1 give (x,a1)
            // then (x,a2) in this branch, but a single (x,[a1,a2]) in the group branch.
            if (resultSelector != null)
                foreach (var outerItem in outer)
                {
                    var key = outerKeySelector(outerItem);
                    List<TInner> matches;
                    if (!lookup.TryGetValue(key, out matches)) continue;
                    foreach (var match in matches)
                        yield return resultSelector(outerItem, match);
                }
            else
                foreach (var outerItem in outer)
                {
                    var key = outerKeySelector(outerItem);
                    List<TInner> matches;
                    if (!lookup.TryGetValue(key, out matches)) continue;
                    // The list handed to the selector is the lookup's own list, not a copy.
                    yield return groupResultSelector(outerItem, matches);
                }
        }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
