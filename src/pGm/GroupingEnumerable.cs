/*
 * Lazily groups a sequence by key. On each enumeration every source item is mapped to a key and an
 * element, and the element is appended to that key's Grouping. Groups are yielded only after the
 * whole source has been read. Null keys are collected in a separate group, since a Dictionary
 * cannot hold a null key.
 */
using System.Collections;
using System.Collections.Generic;

namespace pGm
{
    class GroupingEnumerable<TSource, TKey, TElement> : IEnumerable<xGZ.GGQ<TKey, TElement>>
    {
        IEnumerable<TSource> source;
        kHp.VHP<TSource, TKey> keySelector;
        kHp.VHP<TSource, TElement> elementSelector;

        public GroupingEnumerable(
            IEnumerable<TSource> source,
            kHp.VHP<TSource, TKey> keySelector,
            kHp.VHP<TSource, TElement> elementSelector
        )
        {
            this.source = source;
            this.keySelector = keySelector;
            this.elementSelector = elementSelector;
        }

        public IEnumerator<xGZ.GGQ<TKey, TElement>> GetEnumerator()
        {
            var groups = new Dictionary<TKey, Grouping>();
            // This group is created on the first null key only, and its Key is default(TKey).
            Grouping nullKeyGroup = null;
            foreach (var item in source)
            {
                var key = keySelector(item);
                var element = elementSelector(item);
                if (key == null)
                {
                    if (nullKeyGroup == null)
                        nullKeyGroup = new Grouping { Key = default(TKey) };
                    nullKeyGroup.Elements.Add(element);
                    continue;
                }

                // Example: items 1, 2 and 3 with keys A, B and A give group A with elements 1 and
                // 3 and group B with element 2, each in source order.
                if (!groups.ContainsKey(key))
                    groups[key] = new Grouping { Key = key };

                groups[key].Elements.Add(element);
            }

            // The null-key group, if there is one, always comes before the dictionary's groups.
            if (nullKeyGroup != null)
                yield return nullKeyGroup;

            foreach (var group in groups.Values)
                yield return group;
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        /// <summary>
        /// A group exposes the same element list through Group and through direct enumeration.
        /// </summary>
        class Grouping : xGZ.GGQ<TKey, TElement>, IEnumerable<TElement>
        {
            public readonly List<TElement> Elements;

            public TKey Key
            {
                get;
                set;
            }

            public IEnumerable<TElement> Group { get { return Elements; } }

            public IEnumerator<TElement> GetEnumerator()
            {
                return Elements.GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

            public Grouping()
            {
                Elements = new List<TElement>();
            }
        }
    }
}
