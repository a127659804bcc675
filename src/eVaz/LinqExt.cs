/*
 * Extension helpers for building and editing Dictionary instances, counting and testing sequences,
 * and formatting sequences as strings. The dictionary builders share one pattern: enumerate the
 * input and either Add each entry, which throws on a duplicate key, or assign through the indexer,
 * where the last value wins. The object-typed counting helpers read ICollection.Count when it is
 * available and otherwise enumerate, disposing the enumerator in a finally block. IsEmpty,
 * HasSingle, IsValidIndex, LastIndex and LastIndexWhere are built on those counters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using static eVaz.mVap;

namespace eVaz
{
    public static partial class LinqExt
    {
        /// <summary>
        /// Uses each item itself as the value by passing an identity selector to the three-type
        /// overload.
        /// </summary>
        public static Dictionary<TKey,TSource> ToDictionaryBy<TSource,TKey> (this IEnumerable<TSource> source,LVaf.gVah<TSource,TKey> keySelector)
        {
            return ToDictionaryBy<TSource,TKey,TSource> (source,keySelector,item => item);
        }

        /// <summary>
        /// Invokes keySelector, then valueSelector, for each item. Uses Add, so a second item with
        /// an equal key throws ArgumentException, and a null key throws ArgumentNullException.
        /// </summary>
        public static Dictionary<TKey,TValue> ToDictionaryBy<TSource,TKey,TValue> (this IEnumerable<TSource> source,LVaf.gVah<TSource,TKey> keySelector,LVaf.gVah<TSource,TValue> valueSelector)
        {
            Dictionary<TKey,TValue> result = new Dictionary<TKey,TValue> () ;
            using (IEnumerator<TSource> enumerator = source.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    TSource item = enumerator.Current;
                    result.Add (keySelector.Invoke (item),valueSelector.Invoke (item)) ;
                }
            }
            return result;
        }

        /// <summary>
        /// Maps every item to a pair through selector, then lets PairsToDictionary build the result
        /// with the same overwrite flag.
        /// </summary>
        public static Dictionary<TKey,TValue> SelectToDictionary<TSource,TKey,TValue> (this IEnumerable<TSource> source,LVaf.gVah<TSource,KeyValuePair<TKey,TValue>> selector,bool overwrite = false)
        {
            return PairsToDictionary<TKey,TValue> (Select<TSource,KeyValuePair<TKey,TValue>> (source,item => selector.Invoke (item)),overwrite);
        }

        /// <summary>
        /// Same as SelectToDictionary, but the selector yields (key, value) tuples that go to
        /// TuplesToDictionary.
        /// </summary>
        public static Dictionary<TKey,TValue> SelectTuplesToDictionary<TSource,TKey,TValue> (this IEnumerable<TSource> source,LVaf.gVah<TSource,ValueTuple<TKey,TValue>> selector,bool overwrite = false)
        {
            return TuplesToDictionary<TKey,TValue> (Select<TSource,ValueTuple<TKey,TValue>> (source,item => selector.Invoke (item)),overwrite);
        }

        /// <summary>
        /// With overwrite false, a repeated key throws. With overwrite true, the later pair
        /// replaces the earlier one, so (a,1),(a,2) gives {a:2}.
        /// </summary>
        public static Dictionary<TKey,TValue> PairsToDictionary<TKey,TValue> (this IEnumerable<KeyValuePair<TKey,TValue>> pairs,bool overwrite = false)
        {
            Dictionary<TKey,TValue> result = new Dictionary<TKey,TValue> () ;
            using (IEnumerator<KeyValuePair<TKey,TValue>> enumerator = pairs.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    KeyValuePair<TKey,TValue> pair = enumerator.Current;
                    if (overwrite)
                    {
                        result[pair.Key] = pair.Value;
                    }
                    else
                    {
                        result.Add (pair.Key,pair.Value) ;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Mirrors PairsToDictionary, with Item1 as the key and Item2 as the value.
        /// </summary>
        public static Dictionary<TKey,TValue> TuplesToDictionary<TKey,TValue> (this IEnumerable<ValueTuple<TKey,TValue>> tuples,bool overwrite = false)
        {
            Dictionary<TKey,TValue> result = new Dictionary<TKey,TValue> () ;
            using (IEnumerator<ValueTuple<TKey,TValue>> enumerator = tuples.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    ValueTuple<TKey,TValue> tuple = enumerator.Current;
                    if (overwrite)
                    {
                        result[tuple.Item1] = tuple.Item2;
                    }
                    else
                    {
                        result.Add (tuple.Item1,tuple.Item2) ;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Empties the dictionary and inserts every entry again. The order matters: the entries are
        /// taken from mVap.lVD1 before Clear and are read back afterward.
        /// </summary>
        public static void Rebuild<TKey,TValue> (this Dictionary<TKey,TValue> dictionary)
        {
            List<KeyValuePair<TKey,TValue>> entries = mVap.lVD1<KeyValuePair<TKey,TValue>> (dictionary);
            dictionary.Clear () ;
            using (List<KeyValuePair<TKey,TValue>>.Enumerator enumerator = entries.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    KeyValuePair<TKey,TValue> entry = enumerator.Current;
                    // Uses the indexer, so re-inserting a key that is already present cannot
                    // throw.
                    dictionary[entry.Key] = entry.Value;
                }
            }
        }

        /// <summary>
        /// Uses Add, so a key that is already present throws. Pairs added before the failing one
        /// stay in the dictionary.
        /// </summary>
        public static void AddRange<TKey,TValue> (this Dictionary<TKey,TValue> dictionary,IEnumerable<KeyValuePair<TKey,TValue>> pairs)
        {
            using (IEnumerator<KeyValuePair<TKey,TValue>> enumerator = pairs.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    KeyValuePair<TKey,TValue> pair = enumerator.Current;
                    dictionary.Add (pair.Key,pair.Value) ;
                }
            }
        }

        /// <summary>
        /// Copies every entry of other over this dictionary and replaces values for keys that
        /// already exist. A null other leaves the dictionary unchanged.
        /// </summary>
        public static void SetRange<TKey,TValue> (this Dictionary<TKey,TValue> dictionary,IDictionary<TKey,TValue> other)
        {
            if (other != null)
            {
                using (IEnumerator<KeyValuePair<TKey,TValue>> enumerator = other.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        KeyValuePair<TKey,TValue> pair = enumerator.Current;
                        dictionary[pair.Key] = pair.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Keys that are not present are skipped, because Dictionary.Remove just returns false for
        /// them.
        /// </summary>
        public static void RemoveRange<TKey,TValue> (this Dictionary<TKey,TValue> dictionary,IEnumerable<TKey> keys)
        {
            using (IEnumerator<TKey> enumerator = keys.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    TKey key = enumerator.Current;
                    dictionary.Remove (key) ;
                }
            }
        }

        /// <summary>
        /// Returns defaultValue, which defaults to default(TValue), when the key is absent. The
        /// dictionary is never changed.
        /// </summary>
        public static TValue GetOrDefault<TKey,TValue> (this IDictionary<TKey,TValue> dictionary,TKey key,TValue defaultValue = default)
        {
            TValue value;
            if (!dictionary.TryGetValue (key,out value))
            {
                return defaultValue;
            }
            return value;
        }

        /// <summary>
        /// Lets a KeyValuePair be split into key and value with deconstruction syntax, for example
        /// `foreach (var (k, v) in dict)`.
        /// </summary>
        public static void Deconstruct<TKey,TValue> (this KeyValuePair<TKey,TValue> pair,out TKey key,out TValue value)
        {
            TKey pairKey = pair.Key;
            TValue pairValue = pair.Value;
            key = pairKey;
            value = pairValue;
        }

        /// <summary>
        /// Removes every key for which predicate returns true.
        /// </summary>
        public static void Remove<TKey,TVal> (this IDictionary<TKey,TVal> dict,LVaf.gVah<TKey,bool> predicate)
        {
            // The keys are walked from the List that mVap.lVD1 returns for dict.Keys, while
            // removals go to dict itself.
            using (List<TKey>.Enumerator enumerator = mVap.lVD1<TKey> (dict.Keys).GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    TKey key = enumerator.Current;
                    if (predicate.Invoke (key))
                    {
                        dict.Remove (key) ;
                    }
                }
            }
        }

        /// <summary>
        /// Lazy: no pair is read until the result is enumerated, and the pairs are read again on
        /// each enumeration.
        /// </summary>
        public static IEnumerable<TKey> SelectKeys<TKey,TValue> (this IEnumerable<KeyValuePair<TKey,TValue>> pairs)
        {
            foreach (KeyValuePair<TKey,TValue> pair in pairs)
            {
                yield return pair.Key;
            }
        }

        public static IEnumerable<TValue> SelectValues<TKey,TValue> (this IEnumerable<KeyValuePair<TKey,TValue>> pairs)
        {
            foreach (KeyValuePair<TKey,TValue> pair in pairs)
            {
                yield return pair.Value;
            }
        }

        /// <summary>
        /// Visits every item and counts those for which predicate is true.
        /// </summary>
        public static int Count<T> (this IEnumerable<T> source,Predicate<T> predicate)
        {
            int count = 0;
            using (IEnumerator<T> enumerator = source.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    T item = enumerator.Current;
                    if (predicate.Invoke (item))
                    {
                        count = count + 1;
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Stops as soon as the number of matches reaches limit. With limit 2 and five matching
        /// items it returns 2. An empty or non-matching source returns 0, and a limit of 0 or less
        /// still returns 1 on the first match.
        /// </summary>
        public static int CountUpTo<T> (this IEnumerable<T> source,Predicate<T> predicate,int limit)
        {
            int count = 0;
            using (IEnumerator<T> enumerator = mVap.CVkx<T> (source,item => predicate.Invoke (item)).GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    _ = enumerator.Current;
                    count = count + 1;
                    if (count >= limit)
                    {
                        return count;
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Throws if source is null or is not IEnumerable. Any other enumerable is walked to the
        /// end.
        /// </summary>
        public static int Count (this object source)
        {
            if (source is ICollection collection)
            {
                return collection.Count;
            }
            int count = 0;
            IEnumerator enumerator = ((IEnumerable)source).GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    _ = enumerator.Current;
                    count = count + 1;
                }
            }
            finally
            {
                (enumerator as IDisposable)?.Dispose () ;
            }
            return count;
        }

        /// <summary>
        /// The ICollection branch returns the full Count whatever limit is. Only plain enumerables
        /// stop early: with limit 2, a five-item iterator gives 2.
        /// </summary>
        public static int CountUpTo (this object source,int limit)
        {
            if (source is ICollection collection)
            {
                return collection.Count;
            }
            int count = 0;
            IEnumerator enumerator = ((IEnumerable)source).GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    _ = enumerator.Current;
                    count = count + 1;
                    if (count >= limit)
                    {
                        return count;
                    }
                }
            }
            finally
            {
                (enumerator as IDisposable)?.Dispose () ;
            }
            return count;
        }

        /// <summary>
        /// The index is compared with the range from 0 to LastIndex. For three items that range is
        /// 0 to 2.
        /// </summary>
        public static bool IsValidIndex (this object source,int index)
        {
            return global::Utilities.Numerics.NumericExtensions.IsBetween (index,0,LastIndex (source),true) ;
        }

        /// <summary>
        /// An empty source gives -1.
        /// </summary>
        public static int LastIndex (this object source)
        {
            return Count (source) - 1;
        }

        /// <summary>
        /// index starts at Count - 1 and drops by one for each item visited in JVRQ(source), so
        /// with three items a match on the first visited item returns 2. Returns -1 when nothing
        /// matches.
        /// </summary>
        public static int LastIndexWhere<T> (this IEnumerable<T> source,pVaY.jVai<T> predicate)
        {
            if (source == null)
            {
                throw new ArgumentNullException ("enumerable");
            }
            if (predicate == null)
            {
                throw new ArgumentNullException ("predicate");
            }
            int index = Count ((object)source) - 1;
            using (IEnumerator<T> enumerator = JVRQ<T> (source).GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    T item = enumerator.Current;
                    if (predicate.Invoke (item))
                    {
                        return index;
                    }
                    index = index - 1;
                }
            }
            return - 1;
        }

        /// <summary>
        /// Reads the Count property directly without enumerating.
        /// </summary>
        public static int Count<T> (this ICollection<T> source)
        {
            return source.Count;
        }

        /// <summary>
        /// Passes each inner sequence's Count() to jVC0 and returns its result.
        /// </summary>
        public static int TotalCount<T> (this IEnumerable<IEnumerable<T>> sequences)
        {
            return jVC0<IEnumerable<T>> (sequences,sequence => sequence.Count()) ;
        }

        /// <summary>
        /// Null counts as empty. Any other value goes to IsEmpty, which throws if the value is not
        /// enumerable.
        /// </summary>
        public static bool IsNullOrEmpty (this object source)
        {
            if (source == null)
            {
                return true;
            }
            return source.IsEmpty();
        }

        /// <summary>
        /// For a plain enumerable, CountUpTo(2) reads at most two items, which is enough to tell
        /// one from more than one.
        /// </summary>
        public static bool HasSingle (this object source)
        {
            return source.CountUpTo (2) == 1;
        }

        /// <summary>
        /// For a plain enumerable, MoveNext is called at most once.
        /// </summary>
        public static bool IsEmpty (this object source)
        {
            if (source is ICollection collection)
            {
                return collection.Count == 0;
            }
            IEnumerator enumerator = ((IEnumerable)source).GetEnumerator();
            try
            {
                if (enumerator.MoveNext())
                {
                    _ = enumerator.Current;
                    return false;
                }
                return true;
            }
            finally
            {
                (enumerator as IDisposable)?.Dispose () ;
            }
        }

        /// <summary>
        /// Casts without checking, so a value that is not an ICollection throws
        /// InvalidCastException.
        /// </summary>
        public static bool IsEmptyCollection (this object source)
        {
            return ((ICollection)source).Count == 0;
        }

        /// <summary>
        /// Produces "[a, b]" by default. An empty input gives "[]".
        /// </summary>
        public static string ToListString<T> (this IEnumerable<T> items,bool compact = false)
        {
            // items is replaced by the mVap.lVD1 result before it is checked for emptiness and
            // then enumerated a second time.
            items = mVap.lVD1<T> (items);
            if (items.IsEmpty())
            {
                return "[]";
            }
            if (compact)
            {
                return yVCi<T> (items,item => item?.ToString ()) ;
            }
            StringBuilder builder = new StringBuilder ("[");
            using (IEnumerator<T> enumerator = items.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    T item = enumerator.Current;
                    // A null item gives an empty string, so the items 1, null give "[1, ]".
                    builder.Append (item?.ToString () + ", ");
                }
            }
            // Turns the trailing ", " into "]": "[1, 2, " becomes "[1, 2]". The emptiness check
            // above makes sure at least one separator exists.
            builder.Replace (", ","]",builder.Length - 2,2) ;
            return builder.ToString();
        }

        /// <summary>
        /// Writes every pair as key=value followed by '&amp;'. An empty input gives the empty
        /// string.
        /// </summary>
        public static string ToQueryString<TKey,TValue> (this IEnumerable<KeyValuePair<TKey,TValue>> pairs)
        {
            pairs = mVap.lVD1<KeyValuePair<TKey,TValue>> (pairs);
            if (pairs.IsEmpty())
            {
                return string.Empty;
            }
            StringBuilder builder = new StringBuilder();
            using (IEnumerator<KeyValuePair<TKey,TValue>> enumerator = pairs.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    KeyValuePair<TKey,TValue> pair = enumerator.Current;
                    // Keys and values go through AppendFormat's ToString formatting unchanged.
                    builder.AppendFormat ("{0}={1}&",pair.Key,pair.Value) ;
                }
            }
            // Trim removes only whitespace, so {a:1, b:2} gives "a=1&b=2&" with the final '&'
            // kept.
            return builder.ToString().Trim();
        }

        /// <summary>
        /// Returns Enumerable.Empty&lt;T&gt;().
        /// </summary>
        public static IEnumerable<T> Empty<T> ()
        {
            return Enumerable.Empty<T> () ;
        }
    }
}
