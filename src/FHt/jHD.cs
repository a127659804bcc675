/*
 * Extension helpers over sequences and lists: comparing, copying, sorting, removing, wrapping
 * single items, filtering, joining, folding, summing, finding minima and maxima, searching, and
 * building dictionaries. Many methods either copy the source into a List first or iterate it
 * lazily with yield. The lazy ones run only when enumerated, so they see later changes to the
 * source. The min and max helpers share one pattern: copy the source, reject an empty list, start
 * from the first item and scan the rest with b2ev, so ties keep the earliest item. Several members
 * hand their work to PowerCollections' Algorithms and to static helpers such as Count, Intersect,
 * Select and First.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Wintellect.PowerCollections;

namespace FHt {
    /**
      * Generic extension methods for easier LINQ (and List) usage
      */
    public static partial class jHD {
        public static IEnumerable<T> H2ey<T>(this IEnumerable<T> source, IEnumerable<T> other) {
            return new BGc.IGt<T>(source).V2uc(other);
        }

        /// <summary>
        /// Ordered element-wise equality: the lengths must match, then each position is compared
        /// with Equals called on the item from list, so [1,2] against [2,1] returns false.
        /// </summary>
        public static bool a2eJ<T>(this IList<T> list, IList<T> other) {
            if (list.Count != other.Count) return false;
            for (int i = 0; i < list.Count; i++) {
                T item = list[i];
                if (!item.Equals(other[i])) return false;
            }

            return true;
        }

        /// <summary>
        /// Both sides are copied first so each source is enumerated only once. With inOrder true,
        /// the result comes from a2eJ. Otherwise the counts must match and the Count of Intersect
        /// over the two copies must equal countA.
        /// </summary>
        public static bool y2e4<T>(this IEnumerable<T> source, IEnumerable<T> other, bool inOrder = false) {
            List<T> listA = source.c2ed();
            List<T> listB = other.c2ed();
            if (inOrder) return listA.a2eJ(listB);
            int countA = listA.Count;
            if (countA != listB.Count) return false;
            
            return Count(Intersect(listA, listB)) == countA;
        }
        
        public static List<T> c2ed<T>(this IEnumerable<T> source) {
            return new List<T>(source);
        }

        public static List<T> j2ek<T>(this IEnumerable<T> source) {
            // Unlike c2ed, a null source gives an empty list instead of being passed to the List
            // constructor.
            return source == null ? new List<T>() : new List<T>(source);
        }

        public static List<T> N2eA<T>(this IEnumerable<T> source) {
            // NOTE: List.Sort() is an "unstable sort", so consistent
            // results cannot be guaranteed. Please don't rely on it.
            List<T> result = source.c2ed();
            result.Sort();
            return result;
        }

        /// <summary>
        /// The comparer is wrapped in a Comparison delegate for List.Sort, and a sorted copy is
        /// returned with the same ordering caveat noted in N2eA.
        /// </summary>
        public static List<T> Y2e6<T>(this IEnumerable<T> source, lHZ.KHm<T, T, int> comparer) {
            List<T> result = source.c2ed();
            result.Sort((x, y) => comparer.Invoke(x, y));
            return result;
        }

        /// <summary>
        /// Sorts in place and keeps equal items in their relative order, unlike N2eA and Y2e6,
        /// which return sorted copies.
        /// </summary>
        public static void b2es<T>(this IList<T> list) {
            Algorithms.StableSortInPlace(list, Comparer<T>.Default);
        }
        public static void h2ex<T>(this IList<T> list, IComparer<T> comparer) {
            Algorithms.StableSortInPlace(list, comparer);
        }

        public static Dictionary<K, V> M2e9<K, V>(this IEnumerable<KeyValuePair<K, V>> source) where V : IComparable {
            return l21U<K, V>(u2Et<KeyValuePair<K, V>, V>(source, item => item.Value), false);
        }

        /// <summary>
        /// Removes only the first element that is the same reference as item, found through K21J,
        /// not one that merely Equals it. Nothing happens when no such element is found.
        /// </summary>
        public static void X2em<T>(this List<T> list, T item) where T : class {
            int index = list.K21J(item);
            if (index != -1) list.RemoveAt(index);
        }

        /// <summary>
        /// Each entry in items is passed to List.Remove, which removes at most one matching
        /// element, so repeating a value in items removes that many occurrences.
        /// </summary>
        public static int i2eU<T>(this List<T> list, params T[] items) {
            return Count(items, new Predicate<T>(list.Remove));
        }

        public static int i2eQ<T>(this List<T> list, IEnumerable<T> items) {
            return Count(items, new Predicate<T>(list.Remove));
        }

        /// <summary>
        /// Indices are sorted ascending and removed from the highest down, so earlier removals
        /// never shift positions still to be removed. For example, indices 3 and 1 on [a,b,c,d]
        /// remove d, then b, leaving [a,c].
        /// </summary>
        public static void z2eL<T>(this List<T> list, IEnumerable<int> indices) {
            List<int> sortedIndices = indices.N2eA();
            for (int i = sortedIndices.Count - 1; i >= 0; i--) list.RemoveAt(sortedIndices[i]);
        }

        public static void t2eh<T>(this List<T> list) {
            if (F2en(list)) list.RemoveAt(list.Count - 1);
        }

        public static ICollection<T> b2eo<T>(this List<T> list, Predicate<T> predicate) {
            return Algorithms.RemoveWhere(list, predicate);
        }

        /// <summary>
        /// Keeps the first item of each group that isDuplicate links and removes the later ones. An
        /// item joins seenItems only when it is kept, so each item is tested only against kept
        /// items; for example, [1,1,2] with equality leaves [1,2]. The scan is pairwise, so its
        /// cost grows with items times kept items.
        /// </summary>
        public static void p2eK<T>(this List<T> list, mHv.AHA<T, T> isDuplicate) {
            List<T> seenItems = new List<T>();
            list.b2eo(x => {
                for (int i = 0; i < seenItems.Count; i++) {
                    if (isDuplicate.Invoke(x, seenItems[i])) return true;
                }

                seenItems.Add(x);
                return false;
            });
        }

        /// <summary>
        /// Replaces only the first element equal to item, and changes nothing when item is absent.
        /// </summary>
        public static void Replace<T>(this List<T> list, T item, T newItem) {
            if (list.Contains(item))
                list[list.IndexOf(item)] = newItem;
        }

        public static void U2ef<T>(this List<T> list, int first, int second) {
            T item = list[first];
            list[first] = list[second];
            list[second] = item;
        }

        public static List<T> B2eT<T>(this T item) {
            List<T> result = new List<T>();
            result.Add(item);
            return result;
        }

        public static List<T> U2eZ<T>(this T item) {
            // A null item yields an empty list here, whereas B2eT would return a list holding one
            // null.
            if (item == null) return new List<T>();
            
            List<T> result = new List<T>();
            result.Add(item);
            return result;
        }

        public static BGc.IGt<T> Y2eP<T>(this T item) {
            BGc.IGt<T> result = new BGc.IGt<T>();
            result.Add(item);
            return result;
        }

        public static T[] r2eW<T>(this T item) {
            return new[] {item};
        }

        public static void N2ew<T>(this IList<T> list, T item) {
            list.Add(item);
        }

        /// <summary>
        /// Pops and returns the last element. On an empty list lastIndex is -1 and the indexer
        /// throws.
        /// </summary>
        public static T y2eM<T>(this IList<T> list) {
            int lastIndex = list.Count - 1;
            T lastItem = list[lastIndex];
            list.RemoveAt(lastIndex);
            return lastItem;
        }

        public static T D2ea<T>(this IList<T> list) {
            return i2eR(list);
        }

        public static BGc.IGt<T> I2eH<T>(this IEnumerable<T> source) {
            return new BGc.IGt<T>(source);
        }
        
        public static IEnumerable<T> f2eV<T>(this IEnumerable<T> source) {
            return new BGc.IGt<T>(source);
        }

        /// <summary>
        /// Returns First of each group that v2er builds from keySelector.
        /// </summary>
        public static IEnumerable<T> i2eD<T, V>(this IEnumerable<T> source, kHp.VHP<T, V> keySelector) {
            return Select(v2er(source, keySelector), group => First(group));
        }

        public static T[] T2ep<T>(this IEnumerable<T> source) {
            return new List<T>(source).ToArray();
        }

        public static IEnumerable<T> b2ev<T>(this IEnumerable<T> source, int skipCount = 1) {
            int count = 0;
            foreach (var item in source) {
                // The post-increment skips exactly skipCount items, and a zero or negative
                // skipCount yields everything. For example, skipCount 2 on [a,b,c] yields only c.
                if (count++ < skipCount) continue;
                yield return item;
            }
        }
        
        public static IEnumerable<T> Y2eX<T>(this IEnumerable<T> source, long takeCount) {
            // The first takeCount items (the cells before an index, a column's buttons, the lines
            // before one), as build C's zgc.YT4w takes them.
            long count = 0;
            // With takeCount 2 on [a,b,c], it yields a and b, then reads c before breaking. A
            // takeCount of 0 or less yields nothing.
            foreach (var item in source) {
                if (count++ >= takeCount) yield break;
                yield return item;
            }
        }

        public static IEnumerable<T> w2eB<T>(this IEnumerable<T> source, kHp.VHP<T, bool> predicate) {
            foreach (var item in source) {
                if (predicate(item)) yield return item;
            }
        }

        public static IEnumerable<T> v2eb<T>(this IEnumerable<T> source, kHp.VHP<T, bool> predicate) {
            foreach (var item in source) {
                if (!predicate(item)) yield return item;
            }
        }

        /// <summary>
        /// Yields items up to, but not including, the first one that matches; nothing after that
        /// item is read.
        /// </summary>
        public static IEnumerable<T> k2eN<T>(this IEnumerable<T> source, kHp.VHP<T, bool> predicate) {
            foreach (var item in source) {
                if (predicate(item)) yield break;
                yield return item;
            }
        }

        public static string V2e0<T>(this IEnumerable<T> source, kHp.VHP<T, string> selector) {
            return source.e2eC("", selector);
        }
        public static string e2eC<T>(this IEnumerable<T> source, object prefix, kHp.VHP<T, string> selector) {
            // prefix is cast to string, so any other type throws InvalidCastException, while a
            // null prefix starts the builder empty.
            StringBuilder builder = new StringBuilder((string)prefix);
            foreach (var item in source) {
                builder.Append(selector(item));
            }

            return builder.ToString();
        }
        
        /// <summary>
        /// Folds from default(T) as the seed, which is 0 for numbers and null for reference types.
        /// </summary>
        public static T u2e8<U, T>(this IEnumerable<U> source, lHZ.KHm<T, U, T> accumulator) {
            return source.Q2et(default(T), accumulator);
        }

        /// <summary>
        /// Left fold: with seed 0 and (acc,x)=&gt;acc+x over [1,2,3], the running result is 1, then
        /// 3, then 6. An empty source returns seed unchanged.
        /// </summary>
        public static T2 Q2et<T1, T2>(this IEnumerable<T1> source, T2 seed, lHZ.KHm<T2, T1, T2> accumulator) {
            T2 result = seed;
            foreach (var item in source) {
                result = accumulator.Invoke(result, item);
            }

            return result;
        }

        /// <summary>
        /// There is no checked block, so in the default unchecked context an int total past
        /// int.MaxValue wraps instead of throwing. c21r does the same for long.
        /// </summary>
        public static int P2ez(this IEnumerable<int> source) {
            int result = 0;
            foreach (var item in source)
                result += item;
            return result;
        }

        public static long c21r(this IEnumerable<long> source) {
            long result = 0;
            foreach (var item in source)
                result += item;
            return result;
        }
        
        public static double n21j(this IEnumerable<double> source) {
            double result = 0D;
            foreach (var item in source)
                result += item;
            return result;
        }

        public static double J217<T>(this IEnumerable<T> source, kHp.VHP<T, double> selector)
        {
            return Select(source, selector).n21j();
        }

        public static int a21G<T>(this IEnumerable<T> source, kHp.VHP<T, int> selector)
        {
            return Select(source, selector).P2ez();
        }

        public static long M21O<T>(this IEnumerable<T> source, kHp.VHP<T, long> selector)
        {
            return Select(source, selector).c21r();
        }

        /// <summary>
        /// The count is incremented in a checked context, so an overflowing count throws instead of
        /// wrapping. An empty sequence throws InvalidOperationException after the loop, and a null
        /// source throws ArgumentNullException.
        /// </summary>
        public static double Average(this IEnumerable<double> source)
        {
            if (source == null) throw new ArgumentNullException("source");
            Double sum = 0;
            Int64 count = 0;

            using (var e = source.GetEnumerator())
            {
                while (e.MoveNext())
                {
                    sum += e.Current;
                    checked { ++count; }
                }
            }
            if (count > 0)
                return sum / (double)count;
            throw new InvalidOperationException("Sequence contains no elements");
        }
        
        /// <summary>
        /// The source is copied so it is enumerated once, then scanned from the first item with a
        /// strict less-than, so the earliest minimum is kept. A NaN compares false both ways, so it
        /// is returned only when it comes first. j21g, s21q and z21Y follow the same steps.
        /// </summary>
        public static double g212(this IEnumerable<double> source) {
            var list = source.c2ed();
            if (pqo(list)) throw new InvalidOperationException("Sequence contains no elements");
            var result = First(list);
            foreach (var item in list.b2ev(1)) {
                if (item < result) result = item;
            }

            return result;
        }
        
        public static int j21g(this IEnumerable<int> source) {
            var list = source.c2ed();
            if (pqo(list)) throw new InvalidOperationException("Sequence contains no elements");
            var result = First(list);
            foreach (var item in list.b2ev(1)) {
                if (item < result) result = item;
            }

            return result;
        }
        
        public static long s21q(this IEnumerable<long> source) {
            var list = source.c2ed();
            if (pqo(list)) throw new InvalidOperationException("Sequence contains no elements");
            var result = First(list);
            foreach (var item in list.b2ev(1)) {
                if (item < result) result = item;
            }

            return result;
        }

        public static T z21Y<T>(this IEnumerable<T> source) where T : IComparable<T> {
            var list = source.c2ed();
            if (pqo(list)) throw new InvalidOperationException("Sequence contains no elements");
            var result = First(list);
            foreach (var item in list.b2ev(1)) {
                if (item.CompareTo(result) < 0) result = item;
            }

            return result;
        }

        public static U A21n<T, U>(this IEnumerable<T> source, kHp.VHP<T, U> selector) where U : IComparable<U> {
            return Select(source, selector).z21Y();
        }

        /// <summary>
        /// Minimum by key: selector is called once per item, and the best key is cached beside its
        /// item. For example, ["bb","a","c"] by length returns "a", the first of the shortest.
        /// </summary>
        public static T K21c<T, U>(this IEnumerable<T> source, Func<T, U> selector) where U : IComparable<U> {
            var list = source.c2ed();
            if (pqo(list)) throw new InvalidOperationException("Sequence contains no elements");
            var result = First(list);
            var resultAttribute = selector(result);
            foreach (var item in list.b2ev(1)) {
                var itemAttribute = selector(item);
                if (itemAttribute.CompareTo(resultAttribute) < 0) (result, resultAttribute) = (item, itemAttribute);
            }

            return result;
        }
        
        /// <summary>
        /// The maximum counterpart of g212, using a strict greater-than so the earliest maximum
        /// wins. P21E, r21e and J211 follow the same steps.
        /// </summary>
        public static double k21I(this IEnumerable<double> source) {
            var list = source.c2ed();
            if (pqo(list)) throw new InvalidOperationException("Sequence contains no elements");
            var result = First(list);
            foreach (var item in list.b2ev(1)) {
                if (item > result) result = item;
            }

            return result;
        }
        
        public static int P21E(this IEnumerable<int> source) {
            var list = source.c2ed();
            if (pqo(list)) throw new InvalidOperationException("Sequence contains no elements");
            var result = First(list);
            foreach (var item in list.b2ev(1)) {
                if (item > result) result = item;
            }

            return result;
        }
        
        public static long r21e(this IEnumerable<long> source) {
            var list = source.c2ed();
            if (pqo(list)) throw new InvalidOperationException("Sequence contains no elements");
            var result = First(list);
            foreach (var item in list.b2ev(1)) {
                if (item > result) result = item;
            }

            return result;
        }

        public static T J211<T>(this IEnumerable<T> source) where T : IComparable<T> {
            var list = source.c2ed();
            if (pqo(list)) throw new InvalidOperationException("Sequence contains no elements");
            var result = First(list);
            foreach (var item in list.b2ev(1)) {
                if (item.CompareTo(result) > 0) result = item;
            }

            return result;
        }

        public static U z21u<T, U>(this IEnumerable<T> source, kHp.VHP<T, U> selector) where U : IComparable<U> {
            return Select(source, selector).J211();
        }

        /// <summary>
        /// Returns the larger of defaultValue and the selected maximum, so defaultValue acts as a
        /// floor. An empty source returns defaultValue without calling selector. For example, keys
        /// 3 and 5 give 5 with default 4, and 9 with default 9.
        /// </summary>
        public static V v21l<T, V>(this IEnumerable<T> source, kHp.VHP<T, V> selector, V defaultValue) where V : IComparable<V> {
            var list = source.c2ed();
            if (pqo(list)) return defaultValue;
            var resultAttribute = list.z21u(selector);
            return defaultValue.CompareTo(resultAttribute) > 0 ? defaultValue : resultAttribute;
        }

        /// <summary>
        /// Works in a single pass without copying. The isFirst flag seeds the best item from the
        /// first element, and later items replace it only when strictly greater, so ties keep the
        /// earliest. If isFirst is still true after the loop, the source was empty.
        /// </summary>
        public static T1 d21R<T1, T2>(this IEnumerable<T1> source, kHp.VHP<T1, T2> selector) where T2 : IComparable<T2> {
            bool isFirst = true;
            T1 result = default(T1);
            T2 resultAttribute = default(T2);
            foreach (var item in source) {
                var itemAttribute = selector(item);
                if (isFirst) {
                    isFirst = false;
                    result = item;
                    resultAttribute = itemAttribute;
                }
                else if (itemAttribute.CompareTo(resultAttribute) > 0) (result, resultAttribute) = (item, itemAttribute);
            }

            if (isFirst) throw new InvalidOperationException("Sequence contains no elements");
            return result;
        }

        /// <summary>
        /// An ICollection source answers through its own Contains, which may apply that
        /// collection's comparer. Other sources are scanned with Equals called on each item.
        /// </summary>
        public static bool D21i<T>(this IEnumerable<T> source, T value) {
            if (source is ICollection<T> myCollection) return myCollection.Contains(value);
            foreach (var item in source) {
                if (item.Equals(value)) return true;
            }

            return false;
        }
        public static bool E213<T>(this IEnumerable<T> source, IEnumerable<T> other) {
            return F2en(Intersect(source, other));
        }
        public static void y21F<T>(this IEnumerable<T> source, Action<T> action) {
            foreach (var item in source) {
                action(item);
            }
        }
        /// <summary>
        /// Skips index items with b2ev and takes First of the rest, so index 0 is the first item. A
        /// negative index also lands on the first item.
        /// </summary>
        public static T S21S<T>(this IEnumerable<T> source, int index) {
            return First(source.b2ev(index));
        }
        
        /// <summary>
        /// An out-of-range index returns default(T) instead of throwing.
        /// </summary>
        public static T R215<T>(this List<T> list, int index) {
            return index < 0 || index >= list.Count ? default(T) : list[index];
        }
        /// <summary>
        /// Returns the position of the first item for which value.Equals is true, or -1; K21J below
        /// matches by reference instead.
        /// </summary>
        public static int O21y<T>(this IEnumerable<T> source, T value) {
            int index = 0;
            foreach (var item in source) {
                if (value.Equals(item)) return index;
                index++;
            }

            return -1;
        }
        public static int K21J<T>(this IEnumerable<T> source, T value) {
            int index = 0;
            foreach (var item in source) {
                if (ReferenceEquals(item, value)) return index;
                index++;
            }

            return -1;
        }
        /// <summary>
        /// An IList source is used as is, not copied, and T21d is lazy, so changes made to that
        /// list before enumeration show in the result. Other sources are copied at call time.
        /// </summary>
        public static IEnumerable<T> m214<T>(this IEnumerable<T> source) {
            var backupList = source as IList<T> ?? source.c2ed();
            return backupList.T21d();
        }
        public static IEnumerable<T> T21d<T>(this IList<T> list) {
            // Yields the items from last to first.
            for (int i = list.Count - 1; i >= 0; i--) {
                yield return list[i];
            }
        }
        
        /// <summary>
        /// A value that is IEnumerable is flattened one level, with each element cast to T; any
        /// other value is cast itself. A string counts as IEnumerable and yields its characters. A
        /// failed cast throws InvalidCastException during enumeration.
        /// </summary>
        public static IEnumerable<T> V21k<T>(this object value) {
            if (value is IEnumerable enumerable) {
                foreach (var item in enumerable) {
                    yield return (T) item;
                }
            }
            else yield return (T) value;
        }

        public static IEnumerable<T> B21A<T>(this IEnumerable<T> source) {
            return source.m214();
        }

        public static Dictionary<T,V> v216<T, V>(this IEnumerable<T> source, kHp.VHP<T, V> valueSelector) {
            return source.K21x(x => x, valueSelector);
        }

        public static Dictionary<K,T> h21s<T, K>(this IEnumerable<T> source, kHp.VHP<T, K> keySelector) {
            return source.K21x(keySelector, x => x);
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException on a repeated key, so the selected keys must be
        /// unique. v216 keys by the items themselves, and h21s stores the items as the values.
        /// </summary>
        public static Dictionary<K,V> K21x<T, K, V>(this IEnumerable<T> source, kHp.VHP<T, K> keySelector, kHp.VHP<T, V> valueSelector) {
            Dictionary<K, V> result = new Dictionary<K, V>();
            foreach (var item in source) {
                result.Add(keySelector(item), valueSelector(item));
            }

            return result;
        }
    }
}
