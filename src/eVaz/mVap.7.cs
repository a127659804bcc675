using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LVaf;

namespace eVaz
{
    public static partial class mVap
    {
        /// <summary>
        /// True when the sequence has at least one item; only the first item is read.
        /// </summary>
        public static bool yV7Q<T>(this IEnumerable<T> source)
        {
            return source.Any();
        }

        public static bool jV7v<T>(IEnumerable<T> source)
        {
            return source.Any();
        }

        /// <summary>
        /// True when any item passes the test, e.g. a library with the given name is loading.
        /// </summary>
        public static bool AV7e<T>(this IEnumerable<T> source, gVah<T, bool> predicate)
        {
            return source.Any(item => predicate(item));
        }

        public static bool All<T>(IEnumerable<T> source, gVah<T, bool> predicate)
        {
            return source.All(item => predicate(item));
        }

        public static IEnumerable<TResult> Select<T, TResult>(IEnumerable<T> source, gVah<T, TResult> selector)
        {
            return source.Select(item => selector(item));
        }

        public static IEnumerable<TResult> mVkR<T, TResult>(this IEnumerable<T> source, gVah<T, IEnumerable<TResult>> selector, bool ignoreNull)
        {
            return source.eVbb(selector, ignoreNull);
        }

        public static T First<T>(IEnumerable<T> source)
        {
            return source.First();
        }

        public static T First<T>(IEnumerable<T> source, gVah<T, bool> predicate)
        {
            return source.First(item => predicate(item));
        }

        /// <summary>
        /// The first item, or the default value when the sequence is empty.
        /// </summary>
        public static T WV7Y<T>(this IEnumerable<T> source)
        {
            return source.FirstOrDefault();
        }

        /// <summary>
        /// The last item, or the default value when the sequence is empty (build B's f2el beside Q2eO), e.g. the
        /// nearest next gradient stop of a list sorted far to near, or a panel's last control as drop target.
        /// </summary>
        public static T IV7D<T>(IEnumerable<T> source)
        {
            return source.LastOrDefault();
        }

        /// <summary>
        /// The first item that passes the test, or the default value when none does.
        /// </summary>
        public static T vV7G<T>(this IEnumerable<T> source, pVaY.jVai<T> predicate)
        {
            return source.FirstOrDefault(item => predicate(item));
        }

        public static T Last<T>(IEnumerable<T> source)
        {
            return source.Last();
        }

        /// <summary>
        /// The last item, or the default value when the sequence is empty (e.g. the top of an empty undo stack).
        /// </summary>
        public static T BV7R<T>(IEnumerable<T> source)
        {
            return source.LastOrDefault();
        }

        /// <summary>
        /// The top of a list used as a stack; throws when it is empty.
        /// </summary>
        public static T cVCr<T>(IList<T> stack)
        {
            return stack[stack.Count - 1];
        }

        public static void WVDJ<T>(IList<T> stack, T item)
        {
            stack.Add(item);
        }

        public static T lVDz<T>(IList<T> stack)
        {
            T top = stack[stack.Count - 1];
            stack.RemoveAt(stack.Count - 1);
            return top;
        }

        public static void XVDo<T>(IList<T> stack)
        {
            stack.RemoveAt(stack.Count - 1);
        }

        public static T yVRs<T>(IEnumerable<T> source, int index)
        {
            return source.ElementAt(index);
        }

        public static int eVRb<T>(IEnumerable<T> source, T item)
        {
            int index = 0;
            foreach (T current in source)
            {
                if (EqualityComparer<T>.Default.Equals(current, item))
                {
                    return index;
                }
                index++;
            }
            return -1;
        }

        /// <summary>
        /// Index of the first item that passes the test, or -1.
        /// </summary>
        public static int BV7w<T>(IEnumerable<T> source, pVaY.jVai<T> predicate)
        {
            int index = 0;
            foreach (T current in source)
            {
                if (predicate(current))
                {
                    return index;
                }
                index++;
            }
            return -1;
        }

        public static int CV6u(object source)
        {
            return Count(source) - 1;
        }

        public static bool VV6S(object source, int index)
        {
            return index >= 0 && index <= CV6u(source);
        }

        public static bool IVRU<T>(this IEnumerable<T> source, T item)
        {
            return source.Contains(item);
        }

        public static int Count<T>(IEnumerable<T> source)
        {
            return source.Count();
        }

        public static int Count<T>(IEnumerable<T> source, Predicate<T> predicate)
        {
            return source.Count(item => predicate(item));
        }

        /// <summary>
        /// An ICollection answers in constant time; anything else must be IEnumerable and is fully walked.
        /// </summary>
        public static int Count(object source)
        {
            if (source is ICollection collection)
            {
                return collection.Count;
            }
            int count = 0;
            foreach (object item in (IEnumerable)source)
            {
                count++;
            }
            return count;
        }

        public static bool IsEmpty(object source)
        {
            if (source is ICollection collection)
            {
                return collection.Count == 0;
            }
            IEnumerator enumerator = ((IEnumerable)source).GetEnumerator();
            try
            {
                return !enumerator.MoveNext();
            }
            finally
            {
                (enumerator as IDisposable)?.Dispose();
            }
        }

        /// <summary>
        /// True for a null or an empty sequence.
        /// </summary>
        public static bool owv(this object source)
        {
            return source == null || IsEmpty(source);
        }

        public static bool WV67(this object source)
        {
            return owv(source);
        }

        public static IEnumerable<T> qVk1<T>(this IEnumerable source)
        {
            return OfTypeIterator<T>(source);
        }

        public static IEnumerable<T> qVkl<T>(this IEnumerable source)
        {
            return source.Cast<T>();
        }

        /// <summary>
        /// A new list holding just the one item.
        /// </summary>
        public static List<T> yVDZ<T>(T item)
        {
            return new List<T> { item };
        }

        public static zVPW.PVPe<T> hVCN<T>(IEnumerable<T> source)
        {
            return new zVPW.PVPe<T>(source);
        }

        public static T[] eVCO<T>(IEnumerable<T> source)
        {
            return source.ToArray();
        }

        /// <summary>
        /// Stable ascending sort by the key, run when the result is enumerated.
        /// </summary>
        public static IEnumerable<T> vV7r<T, TKey>(this IEnumerable<T> source, gVah<T, TKey> keySelector)
        {
            return source.OrderBy(item => keySelector(item));
        }

        public static void OVRL<T>(IEnumerable<T> source, Action<T> action)
        {
            foreach (T item in source)
            {
                action(item);
            }
        }

        public static IEnumerable<T> IV74<T>(IEnumerable<T> first, IEnumerable<T> second)
        {
            return first.Concat(second);
        }

        public static IEnumerable<T> gV7p<T>(IEnumerable<T> source, params T[] items)
        {
            return source.Concat(items);
        }

        /// <summary>
        /// The given items first, in array order, then the source, e.g. a default entry as row 0.
        /// </summary>
        public static IEnumerable<T> dVDx<T>(IEnumerable<T> source, params T[] items)
        {
            return items.Concat(source);
        }

        /// <summary>
        /// The items that are not null.
        /// </summary>
        public static IEnumerable<T> DVkI<T>(IEnumerable<T> source) where T : class
        {
            return WhereNotNullIterator(source);
        }

        public static TValue bV6M<TKey, TValue>(IDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue)
        {
            TValue value;
            return dictionary.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static IEnumerable<T> qVCM<T>(this IEnumerable<T> source, int count)
        {
            return source.Skip(count);
        }

        /// <summary>The items that fail the test: the test names the items to leave out.</summary>
        public static IEnumerable<T> gVkc<T>(IEnumerable<T> source, gVah<T, bool> predicate)
        {
            return WhereNotIterator(source, predicate);
        }

        public static IEnumerable<T> JVRQ<T>(IEnumerable<T> source)
        {
            return vVRd(source);
        }

        /// <summary>
        /// The items of source that other does not hold, in source order.
        /// </summary>
        public static IEnumerable<T> wVks<T>(IEnumerable<T> source, IEnumerable<T> other)
        {
            foreach (T item in source)
            {
                if (!IVRU(other, item))
                {
                    yield return item;
                }
            }
        }

        public static IEnumerable<T> QVkB<T>(IEnumerable<T> source, T[] other)
        {
            return wVks(source, other);
        }

        public static IEnumerable<T> EVkH<T>(IEnumerable<T> source, zVPW.PVPe<T> set)
        {
            foreach (T item in source)
            {
                if (!set.Contains(item))
                {
                    yield return item;
                }
            }
        }

        public static IEnumerable<T> oVDg<T>(IEnumerable<T> source, zVPW.PVPe<T> set)
        {
            return EVkH(source, set);
        }

        /// <summary>
        /// The items both sequences hold, without duplicates.
        /// </summary>
        public static IEnumerable<T> Intersect<T>(IEnumerable<T> source, IEnumerable<T> other)
        {
            return new zVPW.PVPe<T>(source).Intersection(other);
        }

        public static IEnumerable<T> VVCV<T>(IEnumerable<T> source)
        {
            return source.Distinct();
        }

        public static TResult IVC2<T, TResult>(this IEnumerable<T> source, gVah<T, TResult> selector)
        {
            return source.Max(item => selector(item));
        }

        public static TResult NVCk<T, TResult>(this IEnumerable<T> source, gVah<T, TResult> selector)
        {
            return source.Min(item => selector(item));
        }

        public static double gVCS(IEnumerable<double> source)
        {
            return source.Min();
        }

        public static double rVCP(IEnumerable<double> source)
        {
            return source.Max();
        }

        public static int lVCQ(IEnumerable<int> source)
        {
            return source.Sum();
        }

        public static int jVC0<T>(IEnumerable<T> source, gVah<T, int> selector)
        {
            return source.Sum(item => selector(item));
        }

        public static double XVCn<T>(IEnumerable<T> source, gVah<T, double> selector)
        {
            return source.Sum(item => selector(item));
        }

        public static TAccumulate NVCd<T, TAccumulate>(this IEnumerable<T> source, TAccumulate seed, Func<TAccumulate, T, TAccumulate> func)
        {
            return source.Aggregate(seed, func);
        }

        /// <summary>
        /// Joins the selected strings with no separator; selectors add their own, e.g. "a:b;".
        /// </summary>
        public static string yVCi<T>(IEnumerable<T> source, gVah<T, string> selector)
        {
            return string.Concat(source.Select(item => selector(item)));
        }

        public static IEnumerable<T> bVCL<T>(IEnumerable<T> source, long count)
        {
            return source.Take((int)count);
        }

        /// <summary>
        /// True when the sequence holds exactly one non-null item and it is a T (nulls are
        /// skipped), e.g. a single dynamic panel is selected; single gets it, else null.
        /// </summary>
        public static bool EV7h<T>(this IEnumerable source, out T single) where T : class
        {
            single = null;
            object first = null;
            IEnumerator enumerator = source.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    object item = enumerator.Current;
                    if (item == null)
                    {
                        continue;
                    }
                    if (first != null)
                    {
                        return false;
                    }
                    first = item;
                }
            }
            finally
            {
                (enumerator as IDisposable)?.Dispose();
            }
            single = first as T;
            return single != null;
        }

        public static bool CV7d<T>(IEnumerable source) where T : class
        {
            T single;
            return EV7h(source, out single);
        }

        public static IEnumerable<sVPy.lVPc<TKey, T>> RV7y<T, TKey>(IEnumerable<T> source, gVah<T, TKey> keySelector)
        {
            return source.GroupBy(item => keySelector(item)).Select(group => (sVPy.lVPc<TKey, T>)new Grouping<TKey, T>(group.Key, group.ToList()));
        }

        /// <summary>
        /// A new list of the items; a null source gives an empty list (build B's j2ek), e.g. no repeater ids.
        /// </summary>
        public static List<T> QVDO<T>(IEnumerable<T> source)
        {
            return source == null ? new List<T>() : new List<T>(source);
        }

        public static void QV6r<TKey, TValue>(IDictionary<TKey, TValue> dictionary, IEnumerable<KeyValuePair<TKey, TValue>> pairs)
        {
            foreach (KeyValuePair<TKey, TValue> pair in pairs)
            {
                dictionary[pair.Key] = pair.Value;
            }
        }

        /// <summary>
        /// A null pairs adds nothing (build B's jHD.p21o), e.g. the id map of a screenshot without a diagram.
        /// </summary>
        public static void GV6c<TKey, TValue>(IDictionary<TKey, TValue> dictionary, IEnumerable<KeyValuePair<TKey, TValue>> pairs)
        {
            if (pairs != null) QV6r(dictionary, pairs);
        }

        /// <summary>
        /// Both sequences hold the same items in the same order.
        /// </summary>
        public static bool tVDc<T>(IEnumerable<T> first, IEnumerable<T> second)
        {
            return first.SequenceEqual(second);
        }

        public static Dictionary<TKey, TValue> AVRZ<T, TKey, TValue>(IEnumerable<T> source, gVah<T, TKey> keySelector, gVah<T, TValue> valueSelector)
        {
            return source.ToDictionary(item => keySelector(item), item => valueSelector(item));
        }

        public static Dictionary<TKey, TValue> QVRl<T, TKey, TValue>(IEnumerable<T> source, gVah<T, KeyValuePair<TKey, TValue>> selector, bool overwrite)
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

        public static int UVR3<T>(IEnumerable<T> source, T item)
        {
            return BV7w(source, current => ReferenceEquals(current, item));
        }

        /// <summary>
        /// Index of the last item that passes the test, or -1.
        /// </summary>
        public static int BV6K<T>(IEnumerable<T> source, pVaY.jVai<T> predicate)
        {
            int last = -1;
            int index = 0;
            foreach (T current in source)
            {
                if (predicate(current))
                {
                    last = index;
                }
                index++;
            }
            return last;
        }

        public static IEnumerable<T> MVkg<T>(IEnumerable<T> source, Func<T, int, bool> predicate)
        {
            return WhereIterator(source, predicate);
        }

        public static bool eV7W<T>(IEnumerable<T> source, Func<T, int, bool> predicate)
        {
            return WhereIterator(source, predicate).Any();
        }

        /// <summary>
        /// A new set holding just the one item.
        /// </summary>
        public static zVPW.PVPe<T> fVDD<T>(T item)
        {
            return new zVPW.PVPe<T> { item };
        }

        /// <summary>
        /// The items that are not instances of type (nor of a type derived from it); nulls are kept
        /// (build B's Y2Eo, build C's STue), e.g. a selection less its connectors.
        /// </summary>
        public static IEnumerable<T> NVkO<T>(IEnumerable<T> source, Type type)
        {
            return NotOfTypeIterator(source, type);
        }

        /// <summary>
        /// Counts the items but stops once limit is reached, so a long sequence is not walked to its end.
        /// </summary>
        public static int EV6Z(object source, int limit)
        {
            if (source is ICollection collection)
            {
                return collection.Count;
            }
            int count = 0;
            foreach (object item in (IEnumerable)source)
            {
                count++;
                if (count >= limit)
                {
                    break;
                }
            }
            return count;
        }

        /// <summary>
        /// The largest selected value, or defaultValue where that is larger or the sequence is empty (build B's jHD.v21l).
        /// </summary>
        public static TResult aVRr<T, TResult>(IEnumerable<T> source, gVah<T, TResult> selector, TResult defaultValue)
        {
            TResult max = source.Any() ? source.Max(item => selector(item)) : defaultValue;
            return Comparer<TResult>.Default.Compare(defaultValue, max) > 0 ? defaultValue : max;
        }

        public static int RVC5(IEnumerable<int> source)
        {
            return source.Max();
        }

        public static int mVCu(IEnumerable<int> source)
        {
            return source.Min();
        }

        public static double sVCv(IEnumerable<double> source)
        {
            return source.Sum();
        }

        public static T kVC8<T>(IEnumerable<T> source)
        {
            return source.Max();
        }

        public static IEnumerable<T> FVkD<T>(IEnumerable<IEnumerable<T>> source)
        {
            return source.eVbc();
        }

        public static IEnumerable<T> zVkw<T>(IEnumerable<T> source, IEnumerable<T> other)
        {
            return source.Intersection(other);
        }

        public static IEnumerable<T> hVCH<T>(IEnumerable<T> source, gVah<T, bool> predicate)
        {
            return source.TakeWhile(item => predicate(item));
        }

        public static IEnumerable<T> EVCj<T>(IEnumerable<T> source, gVah<T, bool> predicate)
        {
            return CVkx(source, predicate);
        }

        public static IEnumerable<T> TV64<T>()
        {
            return Enumerable.Empty<T>();
        }

        /// <summary>
        /// Each item followed by what selector gives for it; a recursive selector gives every descendant.
        /// </summary>
        public static IEnumerable<T> hVk5<T>(IEnumerable<T> source, gVah<T, IEnumerable<T>> selector)
        {
            return source.eVba(selector);
        }

        /// <summary>
        /// Skips the leading items that pass the test and yields the rest.
        /// </summary>
        public static IEnumerable<T> OVCs<T>(IEnumerable<T> source, gVah<T, bool> predicate)
        {
            return source.SkipWhile(item => predicate(item));
        }

        public static List<T> hVDL<T>(IEnumerable<T> source, Comparison<T> comparison)
        {
            List<T> list = new List<T>(source);
            list.Sort(comparison);
            return list;
        }

        /// <summary>
        /// The first key whose value equals value, or the default key.
        /// </summary>
        public static TKey GV6d<TKey, TValue>(IDictionary<TKey, TValue> dictionary, TValue value)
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

        /// <summary>
        /// The first item for each distinct key, in source order.
        /// </summary>
        public static IEnumerable<T> yVCy<T, TKey>(IEnumerable<T> source, gVah<T, TKey> keySelector)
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

        public static IEnumerable<sVPy.lVPc<TKey, TValue>> rV7O<T, TKey, TValue>(IEnumerable<T> source, gVah<T, TKey> keySelector, gVah<T, TValue> valueSelector)
        {
            return source.GroupBy(item => keySelector(item), item => valueSelector(item)).Select(group => (sVPy.lVPc<TKey, TValue>)new Grouping<TKey, TValue>(group.Key, group.ToList()));
        }

        /// <summary>
        /// The item with the smallest key (the first such item); throws on an empty sequence.
        /// </summary>
        public static T DVCC<T, TKey>(IEnumerable<T> source, gVah<T, TKey> keySelector)
        {
            return source.OrderBy(item => keySelector(item)).First();
        }

        /// <summary>
        /// The item with the largest key (the first such item); throws on an empty sequence.
        /// </summary>
        public static T mVRV<T, TKey>(IEnumerable<T> source, gVah<T, TKey> keySelector)
        {
            return source.OrderByDescending(item => keySelector(item)).First();
        }

        public static IEnumerable<TValue> pV6n<TKey, TValue>(IEnumerable<KeyValuePair<TKey, TValue>> pairs)
        {
            return pairs.Select(pair => pair.Value);
        }

        /// <summary>
        /// True when source holds any of items.
        /// </summary>
        public static bool CVRM<T>(this IEnumerable<T> source, T[] items)
        {
            return source.Any(item => items.Contains(item));
        }

        /// <summary>
        /// How many items of source are among items.
        /// </summary>
        public static int tVDE<T>(IEnumerable<T> source, T[] items)
        {
            return source.Count(item => items.Contains(item));
        }

        public static T OVRH<T>(IEnumerable<T> source, int index)
        {
            return source.ElementAtOrDefault(index);
        }

        /// <summary>
        /// The items whose key is in keys.
        /// </summary>
        public static IEnumerable<T> KVkh<T, TKey>(IEnumerable<T> source, IEnumerable<TKey> keys, gVah<T, TKey> keySelector)
        {
            return source.Where(item => IVRU(keys, keySelector(item)));
        }

        public static bool cV7S<T>(IEnumerable<T> source, T item)
        {
            return IVRU(source, item);
        }

        public static bool lV7l<T>(IEnumerable<T> source, T item)
        {
            return IVRU(source, item);
        }

        /// <summary>
        /// Whether the source holds any of the items (build C's zgc.rTqk at the same caller).
        /// </summary>
        public static bool lV7l<T>(IEnumerable<T> source, IEnumerable<T> items)
        {
            return items.Any(item => IVRU(source, item));
        }

        /// <summary>
        /// Folds the items starting from the default value, e.g. xor-ing hash codes from 0.
        /// </summary>
        public static TAccumulate VVCG<T, TAccumulate>(IEnumerable<T> source, Func<TAccumulate, T, TAccumulate> func)
        {
            return source.Aggregate(default(TAccumulate), func);
        }

        /// <summary>
        /// The prefix followed by each formatted item, with no separator (build B's e2eC); a formatter that
        /// ends its items with a separator leaves the last one for the caller to trim.
        /// </summary>
        public static string QVCY<T>(IEnumerable<T> source, string prefix, gVah<T, string> formatter)
        {
            return prefix + string.Concat(source.Select(item => formatter(item)));
        }

        public static Dictionary<TKey, T> aVR0<T, TKey>(IEnumerable<T> source, gVah<T, TKey> keySelector)
        {
            return source.ToDictionary(item => keySelector(item));
        }

        public static void uVD0<T>(IList<T> list, int from, int to)
        {
            T item = list[from];
            list[from] = list[to];
            list[to] = item;
        }

        public static Dictionary<TKey, TValue> AVRP<TKey, TValue>(IEnumerable<KeyValuePair<TKey, TValue>> pairs, bool overwrite)
        {
            return QVRl(pairs, pair => pair, overwrite);
        }

        /// <summary>
        /// A new list of the items in ascending order (build B's N2eA; List.Sort, so not stable), e.g. selected
        /// row indices or the keys of a pair table.
        /// </summary>
        public static List<T> pVDM<T>(IEnumerable<T> source)
        {
            List<T> list = new List<T>(source);
            list.Sort();
            return list;
        }

        /// <summary>
        /// The items last to first, e.g. rollback of edits in reverse commit order.
        /// </summary>
        public static IEnumerable<T> XVRw<T>(IEnumerable<T> source)
        {
            List<T> list = new List<T>(source);
            list.Reverse();
            return list;
        }

        public static List<T> nVDP<T>(T item)
        {
            return yVDZ(item);
        }

        public static void VVkz<T>(IEnumerable<T> source) where T : IDisposable
        {
            foreach (T item in source)
            {
                item.Dispose();
            }
        }

        public static bool FVDY<T>(ICollection<T> collection, T item)
        {
            return collection.Remove(item);
        }

        /// <summary>
        /// Removes every item that passes the test; returns how many went.
        /// </summary>
        public static int wVDf<T>(List<T> list, Predicate<T> predicate)
        {
            return list.RemoveAll(predicate);
        }

        /// <summary>
        /// With ordered, the same items in the same order; otherwise as many items, each of first held by second (build B's jHD.y2e4).
        /// </summary>
        public static bool QVDI<T>(IEnumerable<T> first, IEnumerable<T> second, bool ordered)
        {
            List<T> firstItems = first.ToList(), secondItems = second.ToList();
            return ordered ? firstItems.SequenceEqual(secondItems) : firstItems.Count == secondItems.Count && firstItems.All(secondItems.Contains);
        }

        /// <summary>
        /// The values of the given keys, in key order; a key the dictionary lacks gives the default value (build B's jHD.p21P).
        /// </summary>
        public static IEnumerable<TValue> NV6B<TKey, TValue>(IDictionary<TKey, TValue> dictionary, IEnumerable<TKey> keys)
        {
            return keys.Select(key => bV6M(dictionary, key, default(TValue)));
        }

        /// <summary>
        /// Puts replacement where item was; does nothing when item is absent.
        /// </summary>
        public static void Replace<T>(IList<T> list, T item, T replacement)
        {
            int index = list.IndexOf(item);
            if (index >= 0)
            {
                list[index] = replacement;
            }
        }

        /// <summary>
        /// The keys of the pairs, e.g. of a dictionary, in its order.
        /// </summary>
        public static IEnumerable<TKey> AV6Q<TKey, TValue>(IEnumerable<KeyValuePair<TKey, TValue>> pairs)
        {
            return pairs.Select(pair => pair.Key);
        }

        /// <summary>
        /// Removes in place every item that equals an earlier one, keeping the first of each.
        /// </summary>
        public static void DVDn<T>(List<T> list, Func<T, T, bool> equals)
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

        /// <summary>
        /// Stable in-place sort: items the comparer calls equal keep their order.
        /// </summary>
        public static void RVDH<T>(List<T> list, IComparer<T> comparer)
        {
            List<T> sorted = list.OrderBy(item => item, comparer).ToList();
            list.Clear();
            list.AddRange(sorted);
        }

        public static string VV6C<T>(IEnumerable<T> items, bool compact)
        {
            return LinqExt.ToListString(items, compact);
        }

        private sealed class Grouping<TKey, T> : sVPy.lVPc<TKey, T>
        {
            private readonly List<T> items;

            public Grouping(TKey key, List<T> items)
            {
                Key = key;
                this.items = items;
            }

            public TKey Key { get; }

            public IEnumerable<T> Group => items;

            public IEnumerator<T> GetEnumerator()
            {
                return items.GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return items.GetEnumerator();
            }
        }
    }
}
