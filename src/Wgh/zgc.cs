using System;
using System.Collections;
using System.Collections.Generic;
using HgT;
using YgM;

namespace Wgh
{
    /// <summary>
    /// Build C's own sequence helpers, a small LINQ of its own that callers invoke as static
    /// methods (zgc.Select(source, f) and so on). The delegates are build C's igb (a function of
    /// one argument) and ag8 (a test on one value).
    /// </summary>
    // The smallest, largest and average throw the text of build B's first-commit twin jHD (jHD.cs:319-423);
    // First and Last, whose twins hand off to System.Linq, throw without a message.
    public static class zgc
    {
        /// <summary>A new list holding the items (ToList).</summary>
        public static List<T> ITqD<T>(this IEnumerable<T> source)
        {
            return new List<T>(source);
        }

        /// <summary>A new list holding just the one item.</summary>
        public static List<T> WTqS<T>(T item)
        {
            return new List<T> { item };
        }

        /// <summary>A new list holding the items; a null source gives an empty list (build B's jHD.j2ek).</summary>
        public static List<T> mTq7<T>(IEnumerable<T> source)
        {
            return source == null ? new List<T>() : new List<T>(source);
        }

        /// <summary>A new array holding the items (ToArray).</summary>
        public static T[] vTqL<T>(IEnumerable<T> source)
        {
            return new List<T>(source).ToArray();
        }

        /// <summary>An array holding the one item.</summary>
        public static T[] OTqY<T>(T item)
        {
            return new T[] { item };
        }

        /// <summary>Whether the sequence has any item (Any).</summary>
        public static bool PTqx<T>(IEnumerable<T> source)
        {
            using (IEnumerator<T> enumerator = source.GetEnumerator())
            {
                return enumerator.MoveNext();
            }
        }

        /// <summary>
        /// Whether any item passes the test (Any with a test); false for an empty sequence.
        /// </summary>
        public static bool WTqi<T>(IEnumerable<T> source, igb<T, bool> predicate)
        {
            foreach (T item in source)
            {
                if (predicate(item))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// How many items pass the test, counting stops at limit (build B's jHD.s21H): with limit
        /// 2 the result tells none, one or several apart.
        /// </summary>
        public static int DT4X<T>(IEnumerable<T> source, igb<T, bool> predicate, int limit)
        {
            int count = 0;
            foreach (T item in source)
            {
                if (predicate(item) && ++count >= limit)
                {
                    return count;
                }
            }
            return count;
        }

        /// <summary>Whether any item passes the test, which also gets the item's index.</summary>
        public static bool ITqg<T>(IEnumerable<T> source, Func<T, int, bool> predicate)
        {
            int index = 0;
            foreach (T item in source)
            {
                if (predicate(item, index++))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>Whether every item passes the test; true for an empty sequence.</summary>
        public static bool All<T>(IEnumerable<T> source, igb<T, bool> predicate)
        {
            foreach (T item in source)
            {
                if (!predicate(item))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>Whether every item passes the test, which also gets the item's index.</summary>
        public static bool All<T>(IEnumerable<T> source, Func<T, int, bool> predicate)
        {
            int index = 0;
            foreach (T item in source)
            {
                if (!predicate(item, index++))
                {
                    return false;
                }
            }
            return true;
        }

        public static IEnumerable<TResult> Select<T, TResult>(IEnumerable<T> source, igb<T, TResult> selector)
        {
            foreach (T item in source)
            {
                yield return selector(item);
            }
        }

        /// <summary>
        /// The items sorted by the key, smallest first (OrderBy); the sort runs each time the
        /// result is enumerated, and ThenBy on the result adds further keys.
        /// </summary>
        public static frU.Orp<T> XTqv<T, TKey>(IEnumerable<T> source, igb<T, TKey> keySelector)
        {
            return new Sorting.OrderedSequence<T>(source, item => (IComparable)(object)keySelector(item));
        }

        /// <summary>The items that pass the test (Where).</summary>
        public static IEnumerable<T> bTuF<T>(this IEnumerable<T> source, igb<T, bool> predicate)
        {
            foreach (T item in source)
            {
                if (predicate(item))
                {
                    yield return item;
                }
            }
        }

        /// <summary>The items that pass the test, which also gets the item's index.</summary>
        public static IEnumerable<T> ITuV<T>(IEnumerable<T> source, Func<T, int, bool> predicate)
        {
            int index = 0;
            foreach (T item in source)
            {
                if (predicate(item, index++))
                {
                    yield return item;
                }
            }
        }

        /// <summary>The items of type T; others and nulls are left out (OfType).</summary>
        public static IEnumerable<T> ATu5<T>(IEnumerable source)
        {
            foreach (object item in source)
            {
                if (item is T typed)
                {
                    yield return typed;
                }
            }
        }

        /// <summary>Every item cast to T (Cast); an item of another type throws.</summary>
        public static IEnumerable<T> dTqw<T>(IEnumerable source)
        {
            foreach (object item in source)
            {
                yield return (T)item;
            }
        }

        /// <summary>
        /// The items that are not of the given type (NotOfType, as build A's mVap and build B's jHD
        /// have it); null items are kept.
        /// </summary>
        public static IEnumerable<T> STue<T>(IEnumerable<T> source, Type type)
        {
            foreach (T item in source)
            {
                if (!type.IsInstanceOfType(item))
                {
                    yield return item;
                }
            }
        }

        /// <summary>Whether the value is of type T.</summary>
        public static bool MTuN<T>(object value)
        {
            return value is T;
        }

        public static T First<T>(IEnumerable<T> source)
        {
            foreach (T item in source)
            {
                return item;
            }
            throw new InvalidOperationException();
        }

        public static T First<T>(IEnumerable<T> source, igb<T, bool> predicate)
        {
            foreach (T item in source)
            {
                if (predicate(item))
                {
                    return item;
                }
            }
            throw new InvalidOperationException();
        }

        /// <summary>The first item, or the default value where there is none (FirstOrDefault).</summary>
        public static T RTqu<T>(IEnumerable<T> source)
        {
            foreach (T item in source)
            {
                return item;
            }
            return default(T);
        }

        /// <summary>The first item that passes the test, or the default value (FirstOrDefault).</summary>
        public static T dTqq<T>(IEnumerable<T> source, ag8<T> predicate)
        {
            foreach (T item in source)
            {
                if (predicate(item))
                {
                    return item;
                }
            }
            return default(T);
        }

        public static T Last<T>(IEnumerable<T> source)
        {
            if (source is IList<T> list)
            {
                if (list.Count > 0)
                {
                    return list[list.Count - 1];
                }
            }
            else
            {
                bool found = false;
                T last = default(T);
                foreach (T item in source)
                {
                    found = true;
                    last = item;
                }
                if (found)
                {
                    return last;
                }
            }
            throw new InvalidOperationException();
        }

        /// <summary>The last item, or the default value where there is none (LastOrDefault).</summary>
        public static T mTqK<T>(IEnumerable<T> source)
        {
            T last = default(T);
            foreach (T item in source)
            {
                last = item;
            }
            return last;
        }

        /// <summary>The keys of the pairs.</summary>
        public static IEnumerable<TKey> gT4r<TKey, TValue>(IEnumerable<KeyValuePair<TKey, TValue>> source)
        {
            foreach (KeyValuePair<TKey, TValue> pair in source)
            {
                yield return pair.Key;
            }
        }

        /// <summary>The values of the pairs.</summary>
        public static IEnumerable<TValue> iT4p<TKey, TValue>(IEnumerable<KeyValuePair<TKey, TValue>> source)
        {
            foreach (KeyValuePair<TKey, TValue> pair in source)
            {
                yield return pair.Value;
            }
        }

        /// <summary>Disposes each item that is disposable.</summary>
        public static void tTq0<T>(IEnumerable<T> source)
        {
            foreach (T item in source)
            {
                (item as IDisposable)?.Dispose();
            }
        }

        /// <summary>The item at the index (ElementAt); an index out of range throws.</summary>
        public static T uT4I<T>(IEnumerable<T> source, int index)
        {
            if (source is IList<T> list)
            {
                return list[index];
            }
            if (index >= 0)
            {
                foreach (T item in source)
                {
                    if (index-- == 0)
                    {
                        return item;
                    }
                }
            }
            throw new ArgumentOutOfRangeException(nameof(index));
        }

        /// <summary>The item at the index, or the default value where the index is out of range.</summary>
        public static T OT4l<T>(IEnumerable<T> source, int index)
        {
            if (index < 0)
            {
                return default(T);
            }
            if (source is IList<T> list)
            {
                return index < list.Count ? list[index] : default(T);
            }
            foreach (T item in source)
            {
                if (index-- == 0)
                {
                    return item;
                }
            }
            return default(T);
        }

        /// <summary>Whether the index lies inside the list.</summary>
        public static bool VT4j<T>(ICollection<T> source, int index)
        {
            return index >= 0 && index < source.Count;
        }

        /// <summary>The index of the last item, Count - 1 (-1 for an empty list).</summary>
        public static int GT4L(object source)
        {
            return Count(source) - 1;
        }

        /// <summary>The number of items of a sequence; 0 for null or for a value that is none.</summary>
        public static int Count(object source)
        {
            if (source is ICollection collection)
            {
                return collection.Count;
            }
            int count = 0;
            if (source is IEnumerable enumerable)
            {
                foreach (object item in enumerable)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>The number of items.</summary>
        public static int Count<T>(IEnumerable<T> source)
        {
            if (source is ICollection<T> collection)
            {
                return collection.Count;
            }
            int count = 0;
            using (IEnumerator<T> enumerator = source.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>The number of items that pass the test.</summary>
        public static int Count<T>(IEnumerable<T> source, igb<T, bool> predicate)
        {
            int count = 0;
            foreach (T item in source)
            {
                if (predicate(item))
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>How many items of the sequence are among the given values.</summary>
        public static int TTqV<T>(IEnumerable<T> source, IEnumerable<T> values)
        {
            HashSet<T> set = new HashSet<T>(values);
            int count = 0;
            foreach (T item in source)
            {
                if (set.Contains(item))
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Whether the value, a sequence or a string, has no items; null counts as empty.
        /// </summary>
        public static bool IsEmpty(object source)
        {
            IEnumerable enumerable = source as IEnumerable;
            if (enumerable == null)
            {
                return source == null;
            }
            IEnumerator enumerator = enumerable.GetEnumerator();
            try
            {
                return !enumerator.MoveNext();
            }
            finally
            {
                (enumerator as IDisposable)?.Dispose();
            }
        }

        /// <summary>Whether the value is null or a sequence without items.</summary>
        public static bool prs(object source)
        {
            if (source == null)
            {
                return true;
            }
            if (source is IEnumerable)
            {
                return IsEmpty(source);
            }
            return false;
        }

        /// <summary>Whether the sequence holds the value, by the default equality (Contains).</summary>
        public static bool zT4Q<T>(IEnumerable<T> source, T value)
        {
            if (source is ICollection<T> collection)
            {
                return collection.Contains(value);
            }
            EqualityComparer<T> comparer = EqualityComparer<T>.Default;
            foreach (T item in source)
            {
                if (comparer.Equals(item, value))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>The index of the first item equal to the value, or -1.</summary>
        public static int GT4Z<T>(IEnumerable<T> source, T value)
        {
            EqualityComparer<T> comparer = EqualityComparer<T>.Default;
            int index = 0;
            foreach (T item in source)
            {
                if (comparer.Equals(item, value))
                {
                    return index;
                }
                index++;
            }
            return -1;
        }

        /// <summary>The index of the first item that passes the test, or -1.</summary>
        public static int fTq4<T>(IEnumerable<T> source, ag8<T> predicate)
        {
            int index = 0;
            foreach (T item in source)
            {
                if (predicate(item))
                {
                    return index;
                }
                index++;
            }
            return -1;
        }

        /// <summary>The index of the last item that passes the test, or -1.</summary>
        public static int BT4z<T>(IEnumerable<T> source, ag8<T> predicate)
        {
            int found = -1;
            int index = 0;
            foreach (T item in source)
            {
                if (predicate(item))
                {
                    found = index;
                }
                index++;
            }
            return found;
        }

        /// <summary>
        /// The value stored under the key, or the given default where the dictionary lacks it.
        /// </summary>
        public static TValue jT4N<TKey, TValue>(IDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue)
        {
            TValue value;
            if (dictionary.TryGetValue(key, out value))
            {
                return value;
            }
            return defaultValue;
        }

        /// <summary>
        /// True, with the item, when the sequence holds exactly one item and it is of type T.
        /// </summary>
        public static bool rTqR<T>(IEnumerable source, out T item)
        {
            item = default(T);
            IEnumerator enumerator = source.GetEnumerator();
            try
            {
                if (!enumerator.MoveNext())
                {
                    return false;
                }
                object first = enumerator.Current;
                if (enumerator.MoveNext() || !(first is T typed))
                {
                    return false;
                }
                item = typed;
                return true;
            }
            finally
            {
                (enumerator as IDisposable)?.Dispose();
            }
        }

        /// <summary>
        /// True when the sequence holds exactly one item and it is of type T (rTqR without the
        /// item; build A's mVap.CV7d).
        /// </summary>
        public static bool VTqO<T>(IEnumerable source)
        {
            T single;
            return rTqR(source, out single);
        }

        /// <summary>Removes the item from the collection; false when it was not there (Remove).</summary>
        public static bool QTqF<T>(ICollection<T> collection, T item)
        {
            return collection.Remove(item);
        }

        /// <summary>Runs the action on every item in turn.</summary>
        public static void IT4E<T>(IEnumerable<T> source, Action<T> action)
        {
            foreach (T item in source)
            {
                action(item);
            }
        }

        /// <summary>The items after the first count (Skip).</summary>
        public static IEnumerable<T> fTqz<T>(IEnumerable<T> source, int count)
        {
            foreach (T item in source)
            {
                if (count > 0)
                {
                    count--;
                    continue;
                }
                yield return item;
            }
        }

        /// <summary>Yields the leading items that pass the test and stops at the first that fails (TakeWhile; the readable DecomposeSets twin).</summary>
        public static IEnumerable<T> gT4h<T>(this IEnumerable<T> source, igb<T, bool> predicate)
        {
            foreach (T item in source)
            {
                if (!predicate(item))
                {
                    yield break;
                }
                yield return item;
            }
        }

        /// <summary>Skips the leading items that pass the test and yields the rest (SkipWhile).</summary>
        public static IEnumerable<T> SkipWhile<T>(IEnumerable<T> source, igb<T, bool> predicate)
        {
            bool skipping = true;
            foreach (T item in source)
            {
                if (skipping && predicate(item))
                {
                    continue;
                }
                skipping = false;
                yield return item;
            }
        }

        /// <summary>The items of the collection as a lazy sequence, read as it is enumerated.</summary>
        public static IEnumerable<T> ToSeq<T>(IEnumerable<T> source)
        {
            foreach (T item in source)
            {
                yield return item;
            }
        }

        /// <summary>The first count items (Take).</summary>
        public static IEnumerable<T> YT4w<T>(IEnumerable<T> source, long count)
        {
            if (count <= 0)
            {
                yield break;
            }
            foreach (T item in source)
            {
                yield return item;
                if (--count == 0)
                {
                    yield break;
                }
            }
        }

        /// <summary>The items in reverse order (Reverse).</summary>
        public static IEnumerable<T> JT4o<T>(IEnumerable<T> source)
        {
            List<T> items = new List<T>(source);
            for (int i = items.Count - 1; i >= 0; i--)
            {
                yield return items[i];
            }
        }

        /// <summary>The given items first, then the source (A's dVDx at the twin sites: a default entry as row 0).</summary>
        public static IEnumerable<T> vTql<T>(IEnumerable<T> source, IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                yield return item;
            }
            foreach (T item in source)
            {
                yield return item;
            }
        }

        /// <summary>The source, then the given items (A's gV7p at the twin sites).</summary>
        public static IEnumerable<T> STqI<T>(IEnumerable<T> source, IEnumerable<T> items)
        {
            foreach (T item in source)
            {
                yield return item;
            }
            foreach (T item in items)
            {
                yield return item;
            }
        }

        /// <summary>The items of the first sequence followed by those of the second (Concat; A's IV74).</summary>
        public static IEnumerable<T> ITup<T>(IEnumerable<T> first, IEnumerable<T> second)
        {
            return STqI(first, second);
        }

        /// <summary>The items of the first sequence that are not among the second (Except).</summary>
        public static IEnumerable<T> FTuY<T>(IEnumerable<T> source, IEnumerable<T> excluded)
        {
            HashSet<T> set = new HashSet<T>(excluded);
            foreach (T item in source)
            {
                if (!set.Contains(item))
                {
                    yield return item;
                }
            }
        }

        /// <summary>The items of the first sequence that are not among the second (Except).</summary>
        public static IEnumerable<T> iTuS<T>(IEnumerable<T> first, IEnumerable<T> second)
        {
            return FTuY(first, second);
        }

        /// <summary>The distinct items of the first sequence that the second also holds.</summary>
        public static IEnumerable<T> Intersect<T>(IEnumerable<T> first, IEnumerable<T> second)
        {
            HashSet<T> set = new HashSet<T>(second);
            foreach (T item in first)
            {
                if (set.Remove(item))
                {
                    yield return item;
                }
            }
        }

        /// <summary>Each item once, in first-seen order (Distinct).</summary>
        public static IEnumerable<T> KTqA<T>(IEnumerable<T> source)
        {
            HashSet<T> seen = new HashSet<T>();
            foreach (T item in source)
            {
                if (seen.Add(item))
                {
                    yield return item;
                }
            }
        }

        /// <summary>The first item for each key, in first-seen order (DistinctBy).</summary>
        public static IEnumerable<T> TTqj<T, TKey>(IEnumerable<T> source, igb<T, TKey> keySelector)
        {
            HashSet<TKey> seen = new HashSet<TKey>();
            foreach (T item in source)
            {
                if (seen.Add(keySelector(item)))
                {
                    yield return item;
                }
            }
        }

        /// <summary>The items of all the inner sequences, one after the other (flatten).</summary>
        public static IEnumerable<T> VTqh<T>(IEnumerable<IEnumerable<T>> source)
        {
            foreach (IEnumerable<T> inner in source)
            {
                foreach (T item in inner)
                {
                    yield return item;
                }
            }
        }

        /// <summary>Whether both sequences hold equal items in the same order (SequenceEqual).</summary>
        public static bool lTqC<T>(IEnumerable<T> first, IEnumerable<T> second)
        {
            EqualityComparer<T> comparer = EqualityComparer<T>.Default;
            using (IEnumerator<T> a = first.GetEnumerator())
            using (IEnumerator<T> b = second.GetEnumerator())
            {
                while (a.MoveNext())
                {
                    if (!b.MoveNext() || !comparer.Equals(a.Current, b.Current))
                    {
                        return false;
                    }
                }
                return !b.MoveNext();
            }
        }

        /// <summary>
        /// The items ordered by the key, largest first; items with equal keys keep their order.
        /// </summary>
        public static IEnumerable<T> HTqs<T, TKey>(IEnumerable<T> source, igb<T, TKey> keySelector)
        {
            List<KeyValuePair<TKey, T>> keyed = new List<KeyValuePair<TKey, T>>();
            foreach (T item in source)
            {
                keyed.Add(new KeyValuePair<TKey, T>(keySelector(item), item));
            }
            Comparer<TKey> comparer = Comparer<TKey>.Default;
            KeyValuePair<TKey, T>[] ordered = keyed.ToArray();
            int[] positions = new int[ordered.Length];
            for (int i = 0; i < positions.Length; i++)
            {
                positions[i] = i;
            }
            Array.Sort(positions, (a, b) =>
            {
                int result = comparer.Compare(ordered[b].Key, ordered[a].Key);
                return result != 0 ? result : a.CompareTo(b);
            });
            foreach (int position in positions)
            {
                yield return ordered[position].Value;
            }
        }

        /// <summary>
        /// The items grouped by key (GroupBy): one group a key, in the order each key is first
        /// seen, each holding its items in source order.
        /// </summary>
        public static IEnumerable<DrW.grK<TKey, T>> STqm<T, TKey>(IEnumerable<T> source, igb<T, TKey> keySelector)
        {
            return GTqW(source, keySelector, item => item);
        }

        /// <summary>The same grouping, each group holding the element chosen from each item.</summary>
        public static IEnumerable<DrW.grK<TKey, TElement>> GTqW<T, TKey, TElement>(IEnumerable<T> source, igb<T, TKey> keySelector, igb<T, TElement> elementSelector)
        {
            List<Grouping<TKey, TElement>> groups = new List<Grouping<TKey, TElement>>();
            Dictionary<TKey, Grouping<TKey, TElement>> byKey = new Dictionary<TKey, Grouping<TKey, TElement>>();
            Grouping<TKey, TElement> nullGroup = null;
            foreach (T item in source)
            {
                TKey key = keySelector(item);
                Grouping<TKey, TElement> group;
                // A dictionary takes no null key, so the items with a null key share one group
                // kept apart.
                if (key == null ? (group = nullGroup) == null : !byKey.TryGetValue(key, out group))
                {
                    group = new Grouping<TKey, TElement>(key);
                    groups.Add(group);
                    if (key == null)
                    {
                        nullGroup = group;
                    }
                    else
                    {
                        byKey.Add(key, group);
                    }
                }
                group.Items.Add(elementSelector(item));
            }
            foreach (Grouping<TKey, TElement> group in groups)
            {
                yield return group;
            }
        }

        private sealed class Grouping<TKey, T> : DrW.grK<TKey, T>
        {
            internal readonly List<T> Items = new List<T>();

            internal Grouping(TKey key)
            {
                Key = key;
            }

            public TKey Key { get; }

            public IEnumerable<T> Group => Items;

            public IEnumerator<T> GetEnumerator()
            {
                return Items.GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }

        /// <summary>
        /// The item with the largest key; the first of equal ones (MaxBy, as build B's jHD.d21R and
        /// build A's mVap.mVRV at the same callers: the last of the deleted tree nodes).
        /// </summary>
        public static T qT4K<T, TKey>(IEnumerable<T> source, igb<T, TKey> keySelector)
        {
            Comparer<TKey> comparer = Comparer<TKey>.Default;
            bool found = false;
            T best = default(T);
            TKey bestKey = default(TKey);
            foreach (T item in source)
            {
                TKey key = keySelector(item);
                if (!found || comparer.Compare(key, bestKey) > 0)
                {
                    found = true;
                    best = item;
                    bestKey = key;
                }
            }
            return best;
        }

        /// <summary>
        /// The item with the smallest key; the first of equal ones (MinBy, as build B's jHD.K21c and
        /// build A's mVap.DVCC: the earliest-started process of the program).
        /// </summary>
        public static T AT4a<T, TKey>(IEnumerable<T> source, igb<T, TKey> keySelector)
        {
            Comparer<TKey> comparer = Comparer<TKey>.Default;
            bool found = false;
            T best = default(T);
            TKey bestKey = default(TKey);
            foreach (T item in source)
            {
                TKey key = keySelector(item);
                if (!found || comparer.Compare(key, bestKey) < 0)
                {
                    found = true;
                    best = item;
                    bestKey = key;
                }
            }
            return best;
        }

        /// <summary>The smallest value; an empty sequence throws.</summary>
        public static double qT4q(IEnumerable<double> source)
        {
            bool found = false;
            double min = 0d;
            foreach (double value in source)
            {
                if (!found || value < min)
                {
                    min = value;
                }
                found = true;
            }
            if (!found)
            {
                throw new InvalidOperationException("Sequence contains no elements");
            }
            return min;
        }

        /// <summary>The largest value; an empty sequence throws.</summary>
        public static double lT4i(IEnumerable<double> source)
        {
            bool found = false;
            double max = 0d;
            foreach (double value in source)
            {
                if (!found || value > max)
                {
                    max = value;
                }
                found = true;
            }
            if (!found)
            {
                throw new InvalidOperationException("Sequence contains no elements");
            }
            return max;
        }

        /// <summary>The largest item by the default order; an empty sequence throws.</summary>
        public static T rT4k<T>(IEnumerable<T> source)
        {
            Comparer<T> comparer = Comparer<T>.Default;
            bool found = false;
            T max = default(T);
            foreach (T item in source)
            {
                if (!found || comparer.Compare(item, max) > 0)
                {
                    max = item;
                }
                found = true;
            }
            if (!found)
            {
                throw new InvalidOperationException("Sequence contains no elements");
            }
            return max;
        }

        public static double Average(IEnumerable<double> source)
        {
            double sum = 0d;
            long count = 0;
            foreach (double value in source)
            {
                sum += value;
                count++;
            }
            if (count == 0)
            {
                throw new InvalidOperationException("Sequence contains no elements");
            }
            return sum / count;
        }

        /// <summary>The sum of the values.</summary>
        public static int dT4s(IEnumerable<int> source)
        {
            int sum = 0;
            foreach (int value in source)
            {
                sum += value;
            }
            return sum;
        }

        /// <summary>The sum of the key of every item.</summary>
        public static int cT4J<T>(IEnumerable<T> source, igb<T, int> selector)
        {
            int sum = 0;
            foreach (T item in source)
            {
                sum += selector(item);
            }
            return sum;
        }

        /// <summary>The sum of the value of every item.</summary>
        public static double yT4B<T>(IEnumerable<T> source, igb<T, double> selector)
        {
            double sum = 0d;
            foreach (T item in source)
            {
                sum += selector(item);
            }
            return sum;
        }

        /// <summary>The texts of all items joined with nothing between them.</summary>
        public static string iT4y<T>(IEnumerable<T> source, igb<T, string> selector)
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            foreach (T item in source)
            {
                builder.Append(selector(item));
            }
            return builder.ToString();
        }

        /// <summary>Folds the items into one value, starting from seed (Aggregate with a seed).</summary>
        public static TAccumulate OT4v<T, TAccumulate>(this IEnumerable<T> source, TAccumulate seed, Func<TAccumulate, T, TAccumulate> func)
        {
            TAccumulate result = seed;
            foreach (T item in source)
            {
                result = func(result, item);
            }
            return result;
        }

        /// <summary>A new array holding the items (ToArray).</summary>
        public static T[] OWa6<T>(this IEnumerable<T> source)
        {
            return new List<T>(source).ToArray();
        }

        /// <summary>A new set holding just the one item.</summary>
        public static global::Jr9.brh<T> GTqU<T>(T item)
        {
            return new global::Jr9.brh<T> { item };
        }

        /// <summary>Folds the items into one value, starting from the default of TAccumulate.</summary>
        public static TAccumulate BT40<T, TAccumulate>(IEnumerable<T> source, Func<TAccumulate, T, TAccumulate> func)
        {
            TAccumulate result = default(TAccumulate);
            foreach (T item in source)
            {
                result = func(result, item);
            }
            return result;
        }

        /// <summary>
        /// Removes from the list every item that passes the test and returns the removed items.
        /// The items are tested from first to last, so a test that counts along (LinesPanel's
        /// MoveUp/MoveDown) sees them in list order.
        /// </summary>
        public static ICollection<T> pTqe<T>(IList<T> list, igb<T, bool> predicate)
        {
            List<T> removed = new List<T>();
            int i = 0;
            while (i < list.Count)
            {
                if (predicate(list[i]))
                {
                    removed.Add(list[i]);
                    list.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }
            return removed;
        }

        /// <summary>Puts newItem in the place of the first occurrence of oldItem in the list (build B's jHD.Replace).</summary>
        public static void Replace<T>(IList<T> list, T oldItem, T newItem)
        {
            EqualityComparer<T> comparer = EqualityComparer<T>.Default;
            for (int i = 0; i < list.Count; i++)
            {
                if (comparer.Equals(list[i], oldItem))
                {
                    list[i] = newItem;
                    return;
                }
            }
        }

        /// <summary>Exchanges the items at the two indexes of the list.</summary>
        public static void lTqN<T>(IList<T> list, int first, int second)
        {
            T item = list[first];
            list[first] = list[second];
            list[second] = item;
        }

        /// <summary>Adds the item at the end of the list, used as a stack (Push).</summary>
        public static void bTq6<T>(IList<T> list, T item)
        {
            list.Add(item);
        }

        /// <summary>Removes and returns the last item of the list, used as a stack (Pop).</summary>
        public static T dTqr<T>(IList<T> list)
        {
            int last = list.Count - 1;
            T item = list[last];
            list.RemoveAt(last);
            return item;
        }

        /// <summary>The last item of the list, used as a stack, left in place (Peek).</summary>
        public static T QTqp<T>(IList<T> list)
        {
            return list[list.Count - 1];
        }

        /// <summary>Whether the sequence is there and has any item.</summary>
        public static bool tTqa<T>(IEnumerable<T> source)
        {
            return source != null && PTqx(source);
        }

        /// <summary>Whether the sequence is null or has no items.</summary>
        public static bool qTOt<T>(IEnumerable<T> source)
        {
            return source == null || !PTqx(source);
        }

        /// <summary>A new set of the distinct items.</summary>
        public static Jr9.brh<T> jTqX<T>(IEnumerable<T> source)
        {
            return new Jr9.brh<T>(source);
        }

        /// <summary>The items that are not null.</summary>
        public static IEnumerable<T> ATuf<T>(IEnumerable<T> source)
        {
            foreach (T item in source)
            {
                if (item != null)
                {
                    yield return item;
                }
            }
        }

        /// <summary>
        /// The items of the sequences the selector gives for each item, one after the other
        /// (SelectMany); with ignoreNull, a null sequence is skipped (build A's mVap.eVbb).
        /// </summary>
        public static IEnumerable<TResult> ATqM<T, TResult>(IEnumerable<T> source, igb<T, IEnumerable<TResult>> selector, bool ignoreNull)
        {
            foreach (T item in source)
            {
                IEnumerable<TResult> inner = selector(item);
                if (ignoreNull && inner == null)
                {
                    continue;
                }
                foreach (TResult result in inner)
                {
                    yield return result;
                }
            }
        }

        /// <summary>
        /// The items of the first sequence followed by those of the second (Concat, as the readable
        /// Seq.Concat, A's IV74 and B's b2e3 at the same callers).
        /// </summary>
        public static IEnumerable<T> vTqG<T>(IEnumerable<T> first, IEnumerable<T> second)
        {
            return STqI(first, second);
        }

        /// <summary>A new list of the items that fail the test: the test names the items to leave out.</summary>
        public static List<T> aTu2<T>(IEnumerable<T> source, igb<T, bool> predicate)
        {
            List<T> result = new List<T>();
            foreach (T item in source)
            {
                if (!predicate(item))
                {
                    result.Add(item);
                }
            }
            return result;
        }

        /// <summary>The items from last to first.</summary>
        public static IEnumerable<T> eT4D<T>(IEnumerable<T> source)
        {
            return JT4o(source);
        }

        /// <summary>
        /// Whether both sequences hold the same items: in the same order when ordered is set,
        /// otherwise as many items, each of the first held by the second (build B's jHD.y2e4).
        /// </summary>
        public static bool LTqb<T>(this IEnumerable<T> first, IEnumerable<T> second, bool ordered)
        {
            if (ordered)
            {
                return lTqC(first, second);
            }
            List<T> firstItems = new List<T>(first);
            List<T> secondItems = new List<T>(second);
            return firstItems.Count == secondItems.Count && All(firstItems, item => secondItems.Contains(item));
        }

        /// <summary>A new list of the items in ascending order.</summary>
        public static List<T> OTqo<T>(IEnumerable<T> source)
        {
            List<T> result = new List<T>(source);
            result.Sort();
            return result;
        }

        /// <summary>Copies every entry of the source into the dictionary, replacing equal keys.</summary>
        public static void kT45<TKey, TValue>(IDictionary<TKey, TValue> dictionary, IEnumerable<KeyValuePair<TKey, TValue>> source)
        {
            foreach (KeyValuePair<TKey, TValue> entry in source)
            {
                dictionary[entry.Key] = entry.Value;
            }
        }

        /// <summary>The first value of every pair, in order.</summary>
        public static IEnumerable<TKey> uTuL<TKey, TValue>(IEnumerable<ValueTypes.ValuePair<TKey, TValue>> pairs)
        {
            foreach (ValueTypes.ValuePair<TKey, TValue> pair in pairs)
            {
                yield return pair.First;
            }
        }

        /// <summary>Every item as text, in the invariant culture (null items give null).</summary>
        public static IEnumerable<string> UTqt<T>(IEnumerable<T> source)
        {
            foreach (T item in source)
            {
                yield return item == null ? null : Convert.ToString(item, System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// The last item, or the default value where there is none (build A's IV7D, build B's f2el:
        /// ElementConnect's eC4A and fC4Q test for the last and the first child, as B's twin does).
        /// </summary>
        public static T cTq1<T>(IEnumerable<T> source)
        {
            return mTqK(source);
        }

        /// <summary>
        /// The last item that passes the test, or the default value (LastOrDefault with a test;
        /// the docking callers take the first match on the left and this, the last, on the right).
        /// </summary>
        public static T STqQ<T>(IEnumerable<T> source, igb<T, bool> predicate)
        {
            T last = default(T);
            foreach (T item in source)
            {
                if (predicate(item))
                {
                    last = item;
                }
            }
            return last;
        }

        /// <summary>
        /// The index of the first item that is the value itself (by reference, as build B's
        /// jHD.K21J at the same callers: an inline finds its own place among content-equal ones), or -1.
        /// </summary>
        public static int RT4C<T>(IEnumerable<T> source, T value)
        {
            int index = 0;
            foreach (T item in source)
            {
                if (ReferenceEquals(item, value))
                {
                    return index;
                }
                index++;
            }
            return -1;
        }

        /// <summary>The items of the first sequence that are not among the second (Except).</summary>
        public static IEnumerable<T> OTqZ<T>(IEnumerable<T> source, IEnumerable<T> excluded)
        {
            return FTuY(source, excluded);
        }

        /// <summary>The items of the first sequence that are not among the second (Except).</summary>
        public static IEnumerable<T> jTun<T>(IEnumerable<T> source, IEnumerable<T> excluded)
        {
            return FTuY(source, excluded);
        }

        /// <summary>The items from last to first.</summary>
        public static IEnumerable<T> qT4b<T>(IEnumerable<T> source)
        {
            return JT4o(source);
        }

        /// <summary>The smallest value; an empty sequence throws.</summary>
        public static int ST44(IEnumerable<int> source)
        {
            bool found = false;
            int min = 0;
            foreach (int value in source)
            {
                if (!found || value < min)
                {
                    min = value;
                }
                found = true;
            }
            if (!found)
            {
                throw new InvalidOperationException("Sequence contains no elements");
            }
            return min;
        }

        /// <summary>The largest value; an empty sequence throws.</summary>
        public static int lT4g(this IEnumerable<int> source)
        {
            bool found = false;
            int max = 0;
            foreach (int value in source)
            {
                if (!found || value > max)
                {
                    max = value;
                }
                found = true;
            }
            if (!found)
            {
                throw new InvalidOperationException("Sequence contains no elements");
            }
            return max;
        }

        /// <summary>
        /// A dictionary of the pairs the selector makes from the items; with overwrite a later
        /// pair replaces an equal key, without it an equal key throws.
        /// </summary>
        public static Dictionary<TKey, TValue> mT4H<T, TKey, TValue>(IEnumerable<T> source, igb<T, KeyValuePair<TKey, TValue>> selector, bool overwrite)
        {
            Dictionary<TKey, TValue> result = new Dictionary<TKey, TValue>();
            foreach (T item in source)
            {
                KeyValuePair<TKey, TValue> pair = selector(item);
                if (overwrite)
                {
                    result[pair.Key] = pair.Value;
                }
                else
                {
                    result.Add(pair.Key, pair.Value);
                }
            }
            return result;
        }

        /// <summary>A dictionary of the pairs, as mT4H does.</summary>
        public static Dictionary<TKey, TValue> HT4V<TKey, TValue>(IEnumerable<KeyValuePair<TKey, TValue>> pairs, bool overwrite)
        {
            return mT4H(pairs, pair => pair, overwrite);
        }

        /// <summary>A dictionary from a key and a value chosen from each item; an equal key throws.</summary>
        public static Dictionary<TKey, TValue> mT49<T, TKey, TValue>(IEnumerable<T> source, igb<T, TKey> keySelector, igb<T, TValue> valueSelector)
        {
            return mT4H(source, item => new KeyValuePair<TKey, TValue>(keySelector(item), valueSelector(item)), false);
        }

        /// <summary>The first key that holds the value, or the default key.</summary>
        public static TKey KT46<TKey, TValue>(IDictionary<TKey, TValue> dictionary, TValue value)
        {
            foreach (KeyValuePair<TKey, TValue> pair in dictionary)
            {
                if (EqualityComparer<TValue>.Default.Equals(pair.Value, value))
                {
                    return pair.Key;
                }
            }
            return default(TKey);
        }

        /// <summary>The values of the dictionary whose keys are not among the excluded keys.</summary>
        public static IEnumerable<TValue> jT4U<TKey, TValue>(IDictionary<TKey, TValue> dictionary, IEnumerable<TKey> excludedKeys)
        {
            HashSet<TKey> excluded = new HashSet<TKey>(excludedKeys);
            foreach (KeyValuePair<TKey, TValue> pair in dictionary)
            {
                if (!excluded.Contains(pair.Key))
                {
                    yield return pair.Value;
                }
            }
        }

        /// <summary>Whether any of the values is among the items.</summary>
        public static bool rTqk<T>(IEnumerable<T> source, IEnumerable<T> values)
        {
            HashSet<T> set = new HashSet<T>(source);
            foreach (T value in values)
            {
                if (set.Contains(value))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>Whether every item is among the values (true for no items).</summary>
        public static bool ST4G<T>(IEnumerable<T> source, ICollection<T> values)
        {
            foreach (T item in source)
            {
                if (!values.Contains(item))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>The items whose key is not among the keys.</summary>
        public static IEnumerable<T> XTuU<T, TKey>(IEnumerable<T> source, IEnumerable<TKey> keys, igb<T, TKey> keySelector)
        {
            HashSet<TKey> set = new HashSet<TKey>(keys);
            foreach (T item in source)
            {
                if (!set.Contains(keySelector(item)))
                {
                    yield return item;
                }
            }
        }

        /// <summary>The items whose key is among the keys.</summary>
        public static IEnumerable<T> CTuX<T, TKey>(IEnumerable<T> source, IEnumerable<TKey> keys, igb<T, TKey> keySelector)
        {
            HashSet<TKey> set = new HashSet<TKey>(keys);
            foreach (T item in source)
            {
                if (set.Contains(keySelector(item)))
                {
                    yield return item;
                }
            }
        }

        /// <summary>The items that are not keys of the dictionary.</summary>
        public static IEnumerable<T> YTu6<T, TValue>(IEnumerable<T> source, IDictionary<T, TValue> dictionary)
        {
            foreach (T item in source)
            {
                if (!dictionary.ContainsKey(item))
                {
                    yield return item;
                }
            }
        }

        /// <summary>Removes the items at the given indices from the list.</summary>
        public static void oTqf<T>(IList<T> list, IEnumerable<int> indices)
        {
            List<int> sorted = new List<int>(indices);
            sorted.Sort();
            for (int i = sorted.Count - 1; i >= 0; i--)
            {
                list.RemoveAt(sorted[i]);
            }
        }

        /// <summary>
        /// Removes in place every item that equals an earlier one, keeping the first of each.
        /// </summary>
        public static void bTqc<T>(List<T> list, Jg4.VgC<T, T> equals)
        {
            for (int i = list.Count - 1; i > 0; i--)
            {
                for (int j = 0; j < i; j++)
                {
                    if (equals(list[j], list[i]))
                    {
                        list.RemoveAt(i);
                        break;
                    }
                }
            }
        }

        /// <summary>Stable in-place sort: items the comparer calls equal keep their order.</summary>
        public static void iTq9<T>(List<T> list, IComparer<T> comparer)
        {
            List<T> sorted = iTq8(list, comparer.Compare);
            list.Clear();
            list.AddRange(sorted);
        }

        /// <summary>A new list of the items sorted by the comparison; equal items keep their order.</summary>
        public static List<T> iTq8<T>(IEnumerable<T> source, Comparison<T> comparison)
        {
            List<KeyValuePair<int, T>> indexed = new List<KeyValuePair<int, T>>();
            foreach (T item in source)
            {
                indexed.Add(new KeyValuePair<int, T>(indexed.Count, item));
            }
            indexed.Sort((x, y) =>
            {
                int result = comparison(x.Value, y.Value);
                return result != 0 ? result : x.Key - y.Key;
            });
            List<T> sorted = new List<T>(indexed.Count);
            foreach (KeyValuePair<int, T> pair in indexed)
            {
                sorted.Add(pair.Value);
            }
            return sorted;
        }

        /// <summary>The largest value the selector gives for the items (Max); an empty sequence throws.</summary>
        public static TResult iT43<T, TResult>(this IEnumerable<T> source, igb<T, TResult> selector)
        {
            return rT4k(Select(source, selector));
        }

        /// <summary>
        /// The smallest value a double selector gives (Min); an empty sequence throws. It shares
        /// iT43's name: jxuU.6.cs:389 and 404 take the smallest fraction with it (A's oMVg.5.cs:615).
        /// </summary>
        public static double iT43<T>(this IEnumerable<T> source, igb<T, double> selector)
        {
            return qT4q(Select(source, selector));
        }

        /// <summary>The largest value a double selector gives (Max); an empty sequence throws.</summary>
        public static double tT4x<T>(this IEnumerable<T> source, igb<T, double> selector)
        {
            return lT4i(Select(source, selector));
        }
    }
}
