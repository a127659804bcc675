using System;
using System.Collections;
using System.Collections.Generic;

namespace Quaratia.Linq
{
    /// <summary>
    /// Contains static methods for querying types that implement <see cref="T:System.Collections.Generic.IEnumerable`1" />.
    /// </summary>
    public static partial class Query
    {

        /// <summary>
        /// Filters a sequence of values based on a predicate.
        /// </summary>
        /// <param name="source"><see cref="T:System.Collections.Generic.IEnumerable`1" /> object.</param>
        /// <param name="predicate">A reference to the predicate to test elements against.</param>
        /// <typeparam name="T">The datatype of the elements in the sequence.</typeparam>
        public static IEnumerable<T> Where<T>(this IEnumerable<T> source, LVaf.gVah<T, bool> predicate)
        {
#pragma warning restore 1591
            foreach (var item in source)
            {
                if (predicate(item))
                    yield return item;
            }
                
        }
#pragma warning disable 1591

        /// <summary>
        /// Filters a sequence of values based on a predicate. 
        /// Each element's index is used in the logic of the predicate function.
        /// </summary>
        /// <param name="source"><see cref="T:System.Collections.Generic.IEnumerable`1" /> object.</param> 
        /// <param name="predicate">A reference to the predicate to test elements against.</param>
        /// <typeparam name="T">The datatype of the elements in the sequence.</typeparam>
        /// <returns><see cref="T:System.Collections.Generic.IEnumerable`1" /> object.</returns>
        public static IEnumerable<T> Where<T>(this IEnumerable<T> source, Func<T, int, bool> predicate)
        {
#pragma warning restore 1591
            int i = 0;
            foreach (var item in source)
            {
                if (predicate(item, i))    
                    yield return item;
                
                // This index, unlike the one in the indexed Select, is not checked and wraps to a
                // negative value after int.MaxValue elements.
                i++;
            }
        }
#pragma warning disable 1591

        /// <summary>
        /// Filters a sequence of values based on a predicate.
        /// </summary>
        /// <param name="source"><see cref="T:System.Collections.Generic.IEnumerable`1" /> object.</param> 
        /// <param name="predicate">A function to test each element for a condition.</param>
        /// <typeparam name="T">The datatype of the elements in the sequence.</typeparam>
        /// <returns><see cref="T:System.Collections.Generic.IEnumerable`1" /> object.</returns>
        public static IEnumerable<T> Filter<T>(this IEnumerable<T> source, LVaf.gVah<T, bool> predicate)
        {
#pragma warning restore 1591
            foreach (var item in source)
            {
                if (predicate(item))
                    yield return item;
                
            }
        }
#pragma warning disable 1591

        /// <summary>
        /// Filters out the elements which are null.
        /// </summary>
        /// <param name="source"><see cref="T:System.Collections.Generic.IEnumerable`1" /> object.</param>
        /// <typeparam name="T">The datatype of the elements in the sequence.</typeparam>
        /// <returns><see cref="T:System.Collections.Generic.IEnumerable`1" /> object.</returns>
        public static IEnumerable<T> WhereNotNull<T>(this IEnumerable<T> source) where T : class
        {
            #pragma warning restore 1591
            foreach (var item in source)
            {
                if (item != null)
                    yield return item;
                
            }
        }
        #pragma warning disable 1591

        /// <summary>
        /// Returns all items of the desired type or subclasses of the desired type.
        /// </summary>
        /// <param name="source">An object implementing <see cref="T:System.Collections.IEnumerable" />.</param>
        /// <typeparam name="T">The desired type.</typeparam>
        /// <returns><see cref="T:System.Collections.Generic.IEnumerable`1" /> object.</returns>
        public static IEnumerable<T> OfType<T>(this object source)
        {
#pragma warning restore 1591
            // The cast runs only when enumeration starts, because the method is an iterator; a
            // source that is not IEnumerable fails at the first MoveNext, not at the call.
            var enumerable = (IEnumerable)source;
            foreach (var item in enumerable)
            {
                if (item is T)
                    yield return (T)item;
            }
        }
#pragma warning disable 1591

        /// <summary>
        /// Returns the items whose type is <paramref name="type" />, or which implement <paramref name="type" /> when it is an interface.
        /// </summary>
        /// <param name="source"><see cref="T:System.Collections.Generic.IEnumerable`1" />.</param>
        /// <param name="type"><see cref="T:System.Type" />.</param>
        /// <typeparam name="T">The datatype of the elements in the sequence.</typeparam>
        /// <returns><see cref="T:System.Collections.Generic.IEnumerable`1" />.</returns>
        public static IEnumerable<T> WhereOfType<T>(this IEnumerable<T> source, Type type)
        {
#pragma warning restore 1591
            foreach (var item in source)
            {
                // A null element throws here, since GetType is called before any type test.
                var sameType = type == item.GetType();
                // A concrete type matches only on exact runtime type, so instances of subclasses
                // are left out.
                if (sameType && !type.IsInterface && !type.IsAbstract) 
                    yield return item;

                // For an interface the test is assignability, so any implementing type matches; an
                // abstract class type matches nothing because neither branch accepts it.
                if (type.IsInterface && type.IsAssignableFrom(item.GetType()))
                    yield return item;
            }
        }


        /// <summary>
        /// Returns all items excluding those of the given types.
        /// </summary>
        /// <param name="source">The source sequence to filter</param>
        /// <param name="types">Types to remove from <paramref name="source" /></param>
        /// <typeparam name="T">The datatype of the elements in the sequence.</typeparam>
        /// <returns></returns>
        public static IEnumerable<T> ExceptTypes<T>(this IEnumerable<T> source, params Type[] types)
        {
            // An element is kept only if no type in types matches it; IsInstanceOfType counts
            // subclasses and implemented interfaces as matches, and an empty types array keeps
            // every element.
            return source.Where(item => types.All(type => !type.IsInstanceOfType(item)));
        }


        /// <summary>
        ///     Determines whether an item is not of a certain type. (Example: a is not <typeparamref name="T" />)
        /// </summary>
        public static bool IsNot<T>(this object value)
        {
            return !(value is T);
        }


        /// <summary>
        /// Produces the set union of two sequences, removing duplicates.
        /// </summary>
        /// <returns></returns>
        public static IEnumerable<T> Union<T>(this IEnumerable<T> first, IEnumerable<T> second)
        {
#pragma warning restore 1591
            foreach (var item in new zVPW.PVPe<T>(first).Union(second))
                yield return item;
        }

#pragma warning disable 1591

        /// <summary>
        /// Returns the items that could be added to <paramref name="set" />, skipping those already in it.
        /// </summary>
        /// <param name="source"><see cref="T:System.Collections.Generic.IEnumerable`1" />.</param>
        /// <param name="set">The set collecting the items seen so far.</param>
        /// <typeparam name="T"></typeparam>
        /// <returns><see cref="T:System.Collections.Generic.IEnumerable`1" />.</returns>
        public static IEnumerable<T> WhereAdded<T>(this IEnumerable<T> source, zVPW.PVPe<T> set)
        {
#pragma warning restore 1591
            foreach (var item in source)
            {
                // Items already in set are skipped, and set keeps everything added, so reusing it
                // across calls also skips items seen in earlier calls.
                if (set.Add(item))
                    yield return item;
            }
            
        }
#pragma warning disable 1591

        /// <summary>
        /// Returns the elements whose key, taken by <paramref name="keySelector" />, equals an element of <paramref name="keys" />.
        /// </summary>
        /// <param name="source"><see cref="T:System.Collections.Generic.IEnumerable`1" />.</param>
        /// <param name="keys">The keys to match.</param>
        /// <param name="keySelector">A function to extract the key of each element.</param>
        /// <typeparam name="T">The datatype of <paramref name="source" />.</typeparam>
        /// <typeparam name="TKey">The datatype of <paramref name="keys" />.</typeparam>
        /// <returns><see cref="T:System.Collections.Generic.IEnumerable`1" />.</returns>
        public static IEnumerable<T> WhereKeyIn<T, TKey>(this IEnumerable<T> source, IEnumerable<TKey> keys, LVaf.gVah<T, TKey> keySelector)
        {
#pragma warning restore 1591
            foreach (var item in source)
            {
                foreach (var key in keys)
                {
                    // Every key is checked for every item, so an item is yielded once per equal
                    // key; duplicate entries in keys give duplicate results, and the cost is the
                    // product of both lengths.
                    if (!object.Equals(keySelector(item), key))
                        continue;

                    yield return item;
                }
                
            }
            
        }
#pragma warning disable 1591

        /// <summary>
        /// Appends the given items to the items of the sequence.
        /// </summary>
        /// <param name="source"><see cref="T:System.Collections.Generic.IEnumerable`1" />.</param>
        /// <param name="other">Any number of items to be concatenated to the items in the <see cref="T:System.Collections.Generic.IEnumerable`1" />.</param>
        /// <typeparam name="T"/>
        /// <returns><see cref="T:System.Collections.Generic.IEnumerable`1" />.</returns>
        public static IEnumerable<T> Append<T>(this IEnumerable<T> source, params T[] other)
        {
#pragma warning restore 1591
            foreach (var item in source)
                yield return item;


            foreach (var item in other) 
                yield return item;
        }
#pragma warning disable 1591

        /// <summary>
        /// Filters sequence into a list of items that are keys of the <see cref="Dictionary{TKey,TValue}"/>.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="dictionary"></param>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="TValue"></typeparam>
        /// <returns></returns>
        public static IEnumerable<T> WhereKey<T, TValue>(this IEnumerable<T> source, Dictionary<T, TValue> dictionary)
        {
#pragma warning restore 1591
            foreach (var item in source)
            {
                if (dictionary.ContainsKey(item))
                    yield return item;
            }
        }
#pragma warning disable 1591

        /// <summary>
        /// Produces the sequence difference; this method will return the items of the first sequence that are not the items of the second sequence.
        /// </summary>
        /// <param name="first"><see cref="T:System.Collections.Generic.IEnumerable`1" /> whose non-duplicate elements will be returned.</param>
        /// <param name="second"><see cref="T:System.Collections.Generic.IEnumerable`1" /> whose elements will be removed.</param>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static IEnumerable<T> Except<T>(this IEnumerable<T> first, IEnumerable<T> second)
        {
#pragma warning restore 1591
            foreach (var item in new zVPW.PVPe<T>(first).Difference(second))
                yield return item;
        }
#pragma warning disable 1591

        /// <summary>
        /// Returns distinct elements from a <see cref="T:System.Collections.Generic.IEnumerable`1" />, collecting the elements seen in <paramref name="set" />.
        /// </summary>
        /// <param name="source">The <see cref="T:System.Collections.Generic.IEnumerable`1" /> to remove duplicates from.</param>
        /// <param name="set">The set collecting the elements seen so far.</param>
        /// <typeparam name="T"></typeparam>
        /// <returns>An <see cref="T:System.Collections.Generic.IEnumerable`1" /> that contains distinct elements from the source sequence.</returns>
        public static IEnumerable<T> Distinct<T>(this IEnumerable<T> source, zVPW.PVPe<T> set)
        {
#pragma warning restore 1591
            foreach (var item in source)
            {
                // The caller's set keeps the elements seen here, so the same set passed again also
                // suppresses elements seen in earlier enumerations.
                if (set.Add(item))
                    yield return item;
            }
		}
#pragma warning disable 1591

        /// <summary>
        /// Returns distinct elements from a <see cref="T:System.Collections.Generic.IEnumerable`1" /> according the <paramref name="keySelector" />.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="keys">The set collecting the keys seen so far.</param>
        /// <param name="keySelector"></param>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="TKey"></typeparam>
        /// <returns>This method returns elements from a sequence that are distinct by applying the specified selector function to each
        /// element.</returns>
        public static IEnumerable<T> DistinctBy<T, TKey>(this IEnumerable<T> source, zVPW.PVPe<TKey> keys, LVaf.gVah<T, TKey> keySelector)
        {
#pragma warning restore 1591
            foreach (var item in source)
            {
                var key = keySelector(item);
                // Only the first element for each key is yielded; later elements with an equal key
                // are dropped even if they differ otherwise.
                if (keys.Add(key))
                    yield return item;
            }
		}
#pragma warning disable 1591

        /// <summary>
        /// Concatenates one or multiple sequences.
        /// </summary>
        /// <param name="source">The first items in the collection.</param>
        /// <param name="others">All subsequent <see cref="T:System.Collections.Generic.IEnumerable`1" />s.</param>
        /// <typeparam name="T">Type </typeparam>
        /// <returns>An <see cref="T:System.Collections.Generic.IEnumerable`1" /> that contains the elements from all input sequences.</returns>
        public static IEnumerable<T> ConcatMany<T>(this IEnumerable<T> source, params IEnumerable<T>[] others)
        {
#pragma warning restore 1591
            foreach (var item in source)
                yield return item;

            foreach (var other in others)
            {
                foreach (var item in other)
                    yield return item;
            }
        }
#pragma warning disable 1591

        /// <summary>
        /// Filters sequence into a list of items that are not keys of the <see cref="Dictionary{TKey,TValue}"/>.
        /// </summary>
        /// <param name="source">The collection being filtered.</param>
        /// <param name="dictionary">The <see cref="Dictionary{TKey,TValue}"/> whose keys are removed from the collection.</param>
        /// <typeparam name="T">Type of keys.</typeparam>
        /// <typeparam name="TValue">Type of values.</typeparam>
        /// <returns>An <see cref="T:System.Collections.Generic.IEnumerable`1" /> that contains the items which are not keys of the <see cref="T:System.Collections.Generic.Dictionary`2" />.</returns>
        public static IEnumerable<T> WhereNotKey<T, TValue>(this IEnumerable<T> source, Dictionary<T, TValue> dictionary)
        {
#pragma warning restore 1591
            foreach (var item in source)
            {
                if (!dictionary.ContainsKey(item))
                    yield return item;
            }
        }
#pragma warning disable 1591

        /// <summary>
        /// Projects each element of a sequence into a new form.
        /// </summary>
        /// <param name="source">A sequence of values to invoke a transform function on.</param>
        /// <param name="selector">A transform function to apply to each element.</param>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="TRes"></typeparam>
        /// <returns>An <see cref="T:System.Collections.Generic.IEnumerable`1" /> whose elements are the result of invoking the transform function on each element of <paramref name="source" />.</returns>
        public static IEnumerable<TRes> Select<T, TRes>(this IEnumerable<T> source, LVaf.gVah<T, TRes> selector)
        {
#pragma warning restore 1591
            foreach (var item in source)
                yield return selector(item);
        }
#pragma warning disable 1591

        /// <summary>
        /// Projects each element of a sequence into a new form by incorporating the element's index.
        /// </summary>
        /// <param name="source">A sequence of values to invoke a transform function on.</param>
        /// <param name="selector">A transform function to apply to each source element; the second parameter of the function represents the index of the source element.</param>
        /// <typeparam name="T">The type of the elements of <paramref name="source" />.</typeparam>
        /// <typeparam name="TRes">The type of the value returned by <paramref name="selector" />.</typeparam>
        /// <returns>An <see cref="T:System.Collections.Generic.IEnumerable`1" /> whose elements are the result of invoking the transform function on each element of <paramref name="source" />.</returns>
        public static IEnumerable<TRes> Select<T, TRes>(this IEnumerable<T> source, Func<T, int, TRes> selector)
        {
#pragma warning restore 1591
            int i = 0;
            foreach (var item in source)
            {
                yield return selector(item, i);
                // The checked increment throws OverflowException past int.MaxValue elements
                // instead of handing the selector a negative index.
                i = checked(i + 1);
            }
        }
#pragma warning disable 1591

        /// <summary>
        /// Retrieves the keys of a series of key/value pairs.
        /// </summary>
        /// <param name="source"></param>
        /// <typeparam name="TKey"></typeparam>
        /// <typeparam name="TValue"></typeparam>
        /// <returns></returns>
        public static IEnumerable<TKey> Keys<TKey, TValue>(this IEnumerable<ValueTypes.ValuePair<TKey, TValue>> source)
        {
#pragma warning restore 1591
            foreach (var pair in source)
                yield return pair.First;
        }
#pragma warning disable 1591

        /// <summary>
        /// Retrieves the values of a series of key/value pairs.
        /// </summary>
        /// <param name="source"></param>
        /// <typeparam name="TKey"></typeparam>
        /// <typeparam name="TValue"></typeparam>
        /// <returns></returns>
        public static IEnumerable<TValue> Values<TKey, TValue>(this IEnumerable<ValueTypes.ValuePair<TKey, TValue>> source)
        {
#pragma warning restore 1591
            foreach (var pair in source)
                yield return pair.Second;
        }
#pragma warning disable 1591

        /// <summary>
        /// Returns all items of the sequence that are of the desired type.
        /// </summary>
        /// <param name="source">An object implementing <see cref="T:System.Collections.IEnumerable" />.</param>
        /// <typeparam name="T"></typeparam>
        /// <returns><see cref="T:System.Collections.Generic.IEnumerable`1" />.</returns>
        public static IEnumerable<T> WhereIs<T>(this object source)
        {
#pragma warning restore 1591
            // As in OfType, the cast is deferred to the first MoveNext, and a null element never
            // passes the 'is' test.
            var enumerable = (IEnumerable)source;
            foreach (var item in enumerable)
            {
                if (item is T)
                    yield return (T)item;
            }
        }
#pragma warning disable 1591

        /// <summary>
        /// Filters sequence to a list of strings, where strings only contain letters.
        /// </summary>
        /// <param name="source"></param>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static IEnumerable<string> WhereLetters<T>(this IEnumerable<T> source)
        {
#pragma warning restore 1591
            foreach (var item in source)
            {
                // ToString is called on every element, so a null element throws; an empty string
                // passes because All is true for no characters.
                var text = item.ToString();
                if (text.All(char.IsLetter))
                    yield return text;
            }
        }
#pragma warning disable 1591

        /// <summary>
        /// Flattens a sequence 1 layer.
        /// </summary>
        /// <param name="source"><see cref="T:System.Collections.Generic.IEnumerable`1" />.</param>
        /// <typeparam name="T"></typeparam>
        /// <returns><see cref="T:System.Collections.Generic.IEnumerable`1" />.</returns>
        public static IEnumerable<T> Flatten<T>(this IEnumerable<IEnumerable<T>> source)
        {
#pragma warning restore 1591
            foreach (var enumerable in source)
            {
                foreach (var item in enumerable)
                    yield return item;
            }
		}
#pragma warning disable 1591

        /// <summary>
        /// Projects each element to a sequence, flattens the results and skips null and duplicate values; values compare by their text.
        /// </summary>
        /// <param name="source"><see cref="T:System.Collections.Generic.IEnumerable`1" />.</param>
        /// <param name="selector">A transform function to apply to each element.</param>
        /// <param name="normalize">Determines whether to ignore case, whitespaces and slashes when comparing values.</param>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="TResult"></typeparam>
        /// <returns><see cref="T:System.Collections.Generic.IEnumerable`1" />.</returns>
        public static IEnumerable<TResult> SelectManyDistinct<T, TResult>(this IEnumerable<T> source, LVaf.gVah<T, IEnumerable<TResult>> selector, bool normalize = false)
        {
#pragma warning restore 1591
            var hashSet = new zVPW.PVPe<string>();
            // Nulls are removed before ToString is called, so only non-null values reach the key
            // step; the selector itself must still not return null.
            foreach (var values in source.Select(item => selector(item).Where(value => value != null)))
                foreach (var value in values)
                {
                    // With normalize set, the text is lower-cased and loses slashes and spaces, so
                    // "A/B" and "a b" share the key "ab"; without it, values compare by exact
                    // ToString text.
                    var key = normalize
                        ? value.ToString().ToLower().Replace("/", "").Replace(" ", "").Trim()
                        : value.ToString();

                    if (hashSet.Add(key))
                        yield return value;
                }
        }
#pragma warning disable 1591

        /// <summary>
        /// Projects each element to a sequence, flattens the results and skips null and duplicate values; values compare by their text before the first slash.
        /// </summary>
        /// <param name="source"><see cref="T:System.Collections.Generic.IEnumerable`1" />.</param>
        /// <param name="selector">A transform function to apply to each element.</param>
        /// <typeparam name="T"></typeparam>
        /// <returns><see cref="T:System.Collections.Generic.IEnumerable`1" />.</returns>
        public static IEnumerable<T> ExpandDistinct<T>(this IEnumerable<T> source, LVaf.gVah<T, IEnumerable<T>> selector)
        {
#pragma warning restore 1591
            var hashSet = new zVPW.PVPe<string>();
            foreach (var values in source.Select(item => selector(item).Where(value => value != null)))
                foreach (var value in values)
                {
                    var text = value.ToString();
                    var index = text.IndexOf('/');
                    // Only text that holds a slash is lower-cased and stripped of spaces before
                    // the first slash: "Ab c/x" keys as "abc", while "Ab c" with no slash keys as
                    // "Ab c" unchanged.
                    var key = index < 0
                        ? text : text.Substring(0, index).ToLower().Replace(" ", "");
                    if (hashSet.Add(key))
                        yield return value;
                }
        }
#pragma warning disable 1591

        /// <summary>
        /// Projects each element of a sequence to an <see cref="T:System.Collections.Generic.IEnumerable`1" />, flattens the resulting sequences into one sequence, and invokes a result selector function on each element therein.
        /// </summary>
        /// <param name="source">The sequence of values to project.</param>
        /// <param name="collectionSelector">A transform function to apply to each element.</param>
        /// <param name="resultSelector">A transform function to apply to each element of the intermediate sequence.</param>
        /// <typeparam name="TSource"></typeparam>
        /// <typeparam name="TCollection"></typeparam>
        /// <typeparam name="TResult"></typeparam>
        /// <returns>An <see cref="T:System.Collections.Generic.IEnumerable`1" /> whose elements are the result of invoking the one-to-many transform function <paramref name="collectionSelector" /> on each element of <paramref name="source" /> and then mapping each of those sequence elements and their corresponding source element to a result element.</returns>
        public static IEnumerable<TResult> SelectMany<TSource, TCollection, TResult>(this IEnumerable<TSource> source, LVaf.gVah<TSource, IEnumerable<TCollection>> collectionSelector, QVaW.VVav<TSource, TCollection, TResult> resultSelector)
        {
#pragma warning restore 1591
            foreach (var item in source)
                foreach (var element in collectionSelector(item))
                    yield return resultSelector(item, element);
		}
#pragma warning disable 1591

        /// <summary>
        /// For each item in a sequence, call dispose on the item.
        /// </summary>
        public static void DisposeAll<T>(this IEnumerable<T> source) 
            where T : IDisposable
        {
            // Disposal stops at the first Dispose that throws, leaving the remaining items
            // undisposed.
            foreach (var item in source)
                item.Dispose();
        }

        /// <summary>
        /// Sorts the elements of a <see cref="T:System.Collections.Generic.IEnumerable`1" /> in ascending order according to a key.
        /// </summary>
        /// <param name="source">A sequence of values to order.</param>
        /// <param name="keySelector">A function to extract a key from an element.</param>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="TKey"></typeparam>
        /// <returns>An ordered sequence whose elements are sorted according to a key.</returns>
        public static CommonTypes.IOrderedSequence<T> OrderBy<T, TKey>(this IEnumerable<T> source, LVaf.gVah<T, TKey> keySelector) 
            where TKey : IComparable
        {
            // The local function widens the typed key to IComparable so the ordered sequence can
            // compare keys of any TKey that meets the constraint.
            return new LinqOrdering.OrderedEnumerable<T>(source, new LVaf.gVah<T, IComparable>(keyExpr), Quaratia.Linq.Ordering.Ascending);
            
            IComparable keyExpr(T item) => keySelector(item);
        }
        
 
        /// <summary>
        /// Sorts the elements of a <see cref="T:System.Collections.Generic.IEnumerable`1" /> in descending order according to a key.
        /// </summary>
        /// <param name="source">A sequence of values to order.</param>
        /// <param name="keySelector">A function to extract a key from an element.</param>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="TKey"></typeparam>
        /// <returns>An ordered sequence whose elements are sorted in descending order according to a key.</returns>
        public static CommonTypes.IOrderedSequence<T> OrderByDescending<T, TKey>(this IEnumerable<T> source, LVaf.gVah<T, TKey> keySelector) 
            where TKey : IComparable
        {
            return new LinqOrdering.OrderedEnumerable<T>(source, new LVaf.gVah<T, IComparable>(keyExpr), Quaratia.Linq.Ordering.Descending);

            IComparable keyExpr(T item) => keySelector(item); 
        }
        
       
        /// <summary>
        /// Groups the elements of a sequence according to a specified key selector function.
        /// </summary>
        /// <param name="source">A sequence whose elements to group.</param>
        /// <param name="keySelector">A function to extract the key for each element.</param>
        /// <typeparam name="TKey">The type of the key returned by <paramref name="keySelector" />.</typeparam>
        /// <typeparam name="T">The type of the elements of <paramref name="source" />.</typeparam>
        /// <returns>A sequence of groupings. Each grouping object contains a collection of elements and a key.</returns>
        public static IEnumerable<sVPy.lVPc<TKey, T>> GroupBy<T, TKey>(this IEnumerable<T> source, LVaf.gVah<T, TKey> keySelector)
        {
            // The identity selector lets this overload share the grouping type with the overload
            // that projects elements.
            return new pVPx.PV6J<T, TKey, T>(source, keySelector, delegate(T x)
            {
                return x;
            });
        }

        /// <summary>
        /// Groups and projects the elements of a sequence according to specified key selector and element selector functions.
        /// </summary>
        /// <param name="source">A sequence whose elements to group.</param>
        /// <param name="keyExpr">A function to extract the key for each element.</param>
        /// <param name="elementSelector">A function to map each source element to an element in the grouping.</param>
        /// <typeparam name="TKey">The type of the key returned by <paramref name="keyExpr" />.</typeparam>
        /// <typeparam name="TElement">The type of the elements in the grouping.</typeparam>
        /// <typeparam name="T">The type of the elements of <paramref name="source" />.</typeparam>
        /// <returns></returns>
        public static IEnumerable<sVPy.lVPc<TKey, TElement>> GroupBy<T, TKey, TElement>(this IEnumerable<T> source, LVaf.gVah<T, TKey> keyExpr, LVaf.gVah<T, TElement> elementSelector)
        {
            return new pVPx.PV6J<T, TKey, TElement>(source, keyExpr,elementSelector);
        }
        
        /// <summary>
        /// Correlates the elements of two sequences based on matching keys.
        /// </summary>
        /// <param name="outer">The first sequence to join to.</param>
        /// <param name="inner">The sequence to join the first sequence to.</param>
        /// <param name="outerKeySelector">A function to extract the key of each element of <paramref name="outer" />.</param>
        /// <param name="innerKeySelector">A function to extract the key of each element of <paramref name="inner" />.</param>
        /// <param name="resultSelector">A function to create a result element from two matching elements.</param>
        /// <typeparam name="TOuter"></typeparam>
        /// <typeparam name="TInner"></typeparam>
        /// <typeparam name="TKey"></typeparam>
        /// <typeparam name="TResult"></typeparam>
        /// <returns>An <see cref="T:System.Collections.Generic.IEnumerable`1" /> that contains the joined elements of <paramref name="outer" /> and <paramref name="inner" />.</returns>
        public static IEnumerable<TResult> Join<TOuter, TInner, TKey, TResult>(this IEnumerable<TOuter> outer, IEnumerable<TInner> inner, LVaf.gVah<TOuter, TKey> outerKeySelector, LVaf.gVah<TInner, TKey> innerKeySelector, QVaW.VVav<TOuter, TInner, TResult> resultSelector)
        {
            return new LinqJoin.JoinEnumerable<TOuter, TInner, TKey, TResult>(outer, inner, outerKeySelector, innerKeySelector, resultSelector);
        }
        
        /// <summary>
        /// Correlates the elements of two sequences based on key equality and groups the results.
        /// </summary>
        /// <param name="outer"></param>
        /// <param name="inner"></param>
        /// <param name="outerKeySelector"></param>
        /// <param name="innerKeySelector"></param>
        /// <param name="resultSelector"></param>
        /// <typeparam name="TOuter"></typeparam>
        /// <typeparam name="TResult"></typeparam>
        /// <typeparam name="TInner"></typeparam>
        /// <typeparam name="TKey"></typeparam>
        /// <returns></returns>
        public static IEnumerable<TResult> GroupJoin<TOuter, TInner, TKey, TResult>(this IEnumerable<TOuter> outer, IEnumerable<TInner> inner, LVaf.gVah<TOuter, TKey> outerKeySelector, LVaf.gVah<TInner, 
            TKey> innerKeySelector, QVaW.VVav<TOuter, IEnumerable<TInner>, TResult> resultSelector)
        {
            return new LinqJoin.JoinEnumerable<TOuter, TInner, TKey, TResult>(outer, inner, outerKeySelector, innerKeySelector, resultSelector);
        }
        
        /// <summary>
        /// Returns the first element in a sequence.
        /// </summary>
        /// <param name="source">An object implementing <see cref="T:System.Collections.IEnumerable" />.</param>
        /// <returns>First element of <paramref name="source" />.</returns>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="source" /> is null.</exception>
        /// <exception cref="T:System.InvalidOperationException"><paramref name="source" /> is empty.</exception>
        public static object First(this object source)
        {
#pragma warning restore 1591
            if (source == null)
                throw new ArgumentNullException("source");
            // A source that is not IEnumerable throws InvalidCastException here rather than an
            // argument exception.
            foreach (var item in (IEnumerable)source)
                return item;
            throw new InvalidOperationException("source contains no elements");
        }
#pragma warning disable 1591

        /// <summary>
        /// Returns the first element in a sequence.
        /// </summary>
        /// <param name="source"><see cref="T:System.Collections.Generic.IEnumerable`1" />.</param>
        /// <typeparam name="T"></typeparam>
        /// <returns>First element of <paramref name="source" />.</returns>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="source" /> is null.</exception>
        /// <exception cref="T:System.InvalidOperationException"><paramref name="source" /> is empty.</exception>
        public static T First<T>(this IEnumerable<T> source)
        {
#pragma warning restore 1591
            if (source == null)
                throw new ArgumentNullException("source");
            foreach (var t in source)
                return t;
            throw new InvalidOperationException("source contains no elements");
        }
#pragma warning disable 1591

        /// <summary>
        /// Returns the first element of the sequence that satisfies a specified condition.
        /// </summary>
        /// <param name="source">An <see cref="T:System.Collections.Generic.IEnumerable`1" /> to return an element from.</param>
        /// <param name="predicate">A function to test each element for a condition.</param>
        /// <typeparam name="T">The type of the elements of <paramref name="source" />.</typeparam>
        /// <returns>First element of <paramref name="source" /> that satisfies <paramref name="predicate" />.</returns>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="source" /> is null.</exception>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="predicate" /> is null.</exception>
        /// <exception cref="T:System.InvalidOperationException">No element in <paramref name="source" /> satisfies the predicate.</exception>
        public static T First<T>(this IEnumerable<T> source, LVaf.gVah<T, bool> predicate)
        {
#pragma warning restore 1591
            if (source == null)
                throw new ArgumentNullException("source");
            if (predicate == null)
                throw new ArgumentNullException("predicate");
            foreach (var t in source)
            {
                if (predicate(t))
                    return t;
            }
            throw new InvalidOperationException("predicate satisfies no elements");
        }
#pragma warning disable 1591

        /// <summary>
        /// Returns the first element of a sequence, or a default value if the sequence contains no elements.
        /// </summary>
        /// <param name="source">An <see cref="T:System.Collections.Generic.IEnumerable`1" /> to return the first element of.</param>
        /// <typeparam name="T"></typeparam>
        /// <returns>
        /// default(<typeparamref name="T" />) if <paramref name="source" /> is empty; otherwise, the first element in <paramref name="source" />.
        /// </returns>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="source" /> is null.</exception>
        public static T FirstOrDefault<T>(this IEnumerable<T> source)
        {
#pragma warning restore 1591
            if (source == null)
                throw new ArgumentNullException("source");
            // Only one MoveNext is made, and the using block disposes the enumerator on both the
            // found and empty paths.
            using (var enumerator = source.GetEnumerator())
            {
                if (enumerator.MoveNext())
                    return enumerator.Current;
            }
            return default;
        }
#pragma warning disable 1591

        /// <summary>
        /// Returns the first element of the sequence that satisfies a condition or a default value if no such element is found.
        /// </summary>
        /// <param name="source">The <see cref="T:System.Collections.Generic.IEnumerable`1" /> to return an element from.</param>
        /// <param name="predicate">A function to test each element for a condition.</param>
        /// <typeparam name="T"></typeparam>
        /// <returns>
        /// default(<typeparamref name="T" />) if <paramref name="source" /> is empty or if no element passes the test specified by <paramref name="predicate" />; otherwise, the first element in <paramref name="source" /> that passes the test specified by <paramref name="predicate" />.
        /// </returns>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="source" /> is null.</exception>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="predicate" /> is null.</exception>
        public static T FirstOrDefault<T>(this IEnumerable<T> source, pVaY.jVai<T> predicate)
        {
#pragma warning restore 1591
            if (source == null)
                throw new ArgumentNullException("source");
            if (predicate == null)
                throw new ArgumentNullException("predicate");
            foreach (var item in source)
            {
                if (predicate(item))
                    return item;
            }
            return default;
        }
#pragma warning disable 1591

        /// <summary>
        /// Returns the zero-based index of the first element in a sequence that satisfies a condition.
        /// </summary>
        /// <param name="source">A sequence in which to locate a value.</param>
        /// <param name="predicate">A function to test each source element for a condition.</param>
        /// <typeparam name="T"></typeparam>
        /// <returns>
        /// The zero-based index of the first occurrence of a matching element, if one is found; otherwise, -1.
        /// </returns>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="source" /> is null.</exception>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="predicate" /> is null.</exception>
        public static int FindIndex<T>(this IEnumerable<T> source, pVaY.jVai<T> predicate)
        {
#pragma warning restore 1591
            if (source == null)
                throw new ArgumentNullException("source");
            if (predicate == null)
                throw new ArgumentNullException("predicate");
            // The index counts every element tested, so the returned value is the position in the
            // whole sequence, and -1 means no match, including for an empty one.
            int num = 0;
            foreach (var item in source)
            {
                if (predicate(item))
                    return num;
                num++;
            }
            return -1;
        }
#pragma warning disable 1591
        
        /// <summary>
        ///   Determines whether a sequence holds a single element of type <typeparamref name="T" />.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <returns></returns>
        public static bool IsSingle<T>(this object source) where T : class
        {
            // The element found by TrySingle is discarded; this is true only for exactly one
            // non-null element of type T.
            return source.TrySingle<T>(out _);
        }
        
        /// <summary>
        /// Determines whether a sequence holds a single element of type <typeparamref name="T" />, and returns that element.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source">An object implementing <see cref="T:System.Collections.IEnumerable" />.</param>
        /// <param name="value">The single element as <typeparamref name="T" />, or null.</param>
        /// <returns></returns>
        public static bool TrySingle<T>(this object source, out T value) 
            where T : class
        {
            value = null;
            object first = null;
            // The non-generic enumerator may or may not be disposable, which is why the finally
            // block disposes it only through an 'as' test.
            var enumerator = ((IEnumerable)source).GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    var second = enumerator.Current;
                    // A null element never fills the slot, so a sequence of one object plus any
                    // number of nulls still counts as single; only a second non-null element ends
                    // the loop with false.
                    if (first != null)
                        return false;
                    first = second;
                }
            }
            finally
            {
                (enumerator as IDisposable)?.Dispose();
            }
            // The cast happens after the loop, so a single element of the wrong type yields false
            // rather than throwing, and an empty sequence also yields false because first stays
            // null.
            value = first as T;
            return value != null;
        }

        /// <summary>
        /// Determines whether a sequence contains any elements.
        /// </summary>
        /// <param name="source"><see cref="T:System.Collections.Generic.IEnumerable`1" />.</param>
        /// <typeparam name="T">Type of the elements of <paramref name="source" />.</typeparam>
        /// <returns>True if <paramref name="source" /> contains any elements; otherwise, false.</returns>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="source" /> is null.</exception>
        public static bool Any<T>(this IEnumerable<T> source)
        {
#pragma warning restore 1591
            if (source == null)
                throw new ArgumentNullException("source");
            // A non-generic ICollection reports its Count without starting an enumeration; a
            // generic-only collection that is not ICollection still goes through MoveNext below.
            var icollection = source as ICollection;
            if (icollection != null)
                return icollection.Count != 0;
            using var enumerator = source.GetEnumerator();
            if (enumerator.MoveNext())
                return true;
            return false;
        }
#pragma warning disable 1591

        /// <summary>
        /// Determines whether a sequence is not null and contains any elements.
        /// </summary>
        /// <param name="source"><see cref="T:System.Collections.Generic.IEnumerable`1" /> to check for emptiness.</param>
        /// <typeparam name="T"></typeparam>
        /// <returns>True if the source sequence contains any elements; otherwise, false.</returns>
        public static bool HasItems<T>(this IEnumerable<T> source)
        {
#pragma warning restore 1591
            // A null source gives false rather than the ArgumentNullException that Any would
            // throw.
            if (source != null)
                return Any(source);
            return false;
        }
#pragma warning disable 1591

        /// <summary>
        /// Determines whether any element of a <see cref="T:System.Collections.Generic.IEnumerable`1" /> satisfies a condition.
        /// </summary>
        /// <param name="source"><see cref="T:System.Collections.Generic.IEnumerable`1" /> whose elements to test for a condition.</param>
        /// <param name="predicate">A function to test each element for a condition.</param>
        /// <typeparam name="T"></typeparam>
        /// <returns>True if any elements in the source sequence pass the test in the specified predicate; otherwise, false.</returns>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="source" /> is null.</exception>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="predicate" /> is null.</exception>
        public static bool Any<T>(this IEnumerable<T> source, LVaf.gVah<T, bool> predicate)
        {
#pragma warning restore 1591
            if (source == null)
                throw new ArgumentNullException("source");
            if (predicate == null)
                throw new ArgumentNullException("predicate");
            using (var enumerator = source.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    if (predicate(enumerator.Current))
                        return true;
                }
            }
            return false;
        }
#pragma warning disable 1591

        /// <summary>
        /// Determines whether any element of a <see cref="T:System.Collections.Generic.IEnumerable`1" /> satisfies a condition. The loop counter is also used for the testing process.
        /// </summary>
        /// <param name="source">An <see cref="T:System.Collections.Generic.IEnumerable`1" /> whose elements to test for a condition.</param>
        /// <param name="predicate">A function to test each element for a condition; the second parameter of the function represents the index of the source element.</param>
        /// <typeparam name="T">The type of the elements of <paramref name="source" />.</typeparam>
        /// <returns>True if any elements in the source sequence pass the test in the specified predicate; otherwise, false.</returns>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="source" /> is null.</exception>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="predicate" /> is null.</exception>
        public static bool Any<T>(this IEnumerable<T> source, Func<T, int, bool> predicate)
        {
#pragma warning restore 1591
            if (source == null)
                throw new ArgumentNullException("source");
            if (predicate == null)
                throw new ArgumentNullException("predicate");
            var num = 0;
            foreach (var item in source)
            {
                if (predicate(item, num))
                    return true;
                num++;
            }
            return false;
        }
#pragma warning disable 1591

        /// <summary>
        /// Determines whether a sequence contains a specified element by using the element's Equals method.
        /// </summary>
        /// <param name="source"><see cref="T:System.Collections.Generic.IEnumerable`1" /> in which to locate a value.</param>
        /// <param name="item">The value to locate.</param>
        /// <typeparam name="T"></typeparam>
        /// <returns>
        /// True if the source sequence contains an element that has the specified value; otherwise, false.
        /// </returns>
        public static bool Contains<T>(this IEnumerable<T> source, T item)
        {
#pragma warning restore 1591
            // Equals is called on each element, so a null element of a reference type throws
            // NullReferenceException, and searching for null never matches by this path.
            return source.Any(i => i.Equals(item));
        }
#pragma warning disable 1591

        /// <summary>
        /// Determines whether a sequence contains elements that are not in a second sequence.
        /// </summary>
        /// <param name="source">The sequence.</param>
        /// <param name="other">A <see cref="T:System.Collections.Generic.IEnumerable`1" /> whose elements are left out.</param>
        /// <typeparam name="T"></typeparam>
        /// <returns>True if the source sequence contains an element that is not in <paramref name="other" />; otherwise, false.</returns>
        public static bool HasItemsNotIn<T>(this IEnumerable<T> source, IEnumerable<T> other)
        {
#pragma warning restore 1591
            // Except yields lazily and Any stops at the first result, so the test ends as soon as
            // one element outside other is found.
            return source.Except(other).Any();
        }
#pragma warning disable 1591
        
        /// <summary>
        /// Determines whether all elements of a sequence satisfy a condition.
        /// </summary>
        /// <param name="source">An <see cref="System.Collections.Generic.IEnumerable{T}" /> that contains the elements to apply the predicate to.</param>
        /// <param name="predicate">A function to test each element for a condition.</param>
        /// <typeparam name="T"></typeparam>
        /// <returns>True if every element of the source sequence passes the test in the specified predicate; otherwise, false.</returns>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="source" /> is null.</exception>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="predicate" /> is null.</exception>
        public static bool All<T>(this IEnumerable<T> source, LVaf.gVah<T, bool> predicate)
        {
#pragma warning restore 1591
            if (source == null)
                throw new ArgumentNullException("source");
            if (predicate == null)
                throw new ArgumentNullException("predicate");
            foreach (var item in source)
            {
                if (!predicate(item))
                    return false;
            }
            return true;
        }
#pragma warning disable 1591

        /// <summary>
        /// Determines whether all elements of a sequence satisfy a condition. The loop counter is also used for the testing process.
        /// </summary>
        /// <param name="source">A <see cref="T:System.Collections.Generic.IEnumerable`1" /> that contains the elements to apply the predicate to.</param>
        /// <param name="predicate">A function to test each element for a condition; the second parameter of the function represents the index of the source element.</param>
        /// <typeparam name="T">The type of the elements of <paramref name="source" />.</typeparam>
        /// <returns>True if every element of the source sequence passes the test in the specified predicate; otherwise, false.</returns>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="source" /> is null.</exception>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="predicate" /> is null.</exception>
        public static bool All<T>(this IEnumerable<T> source, Func<T, int, bool> predicate)
        {
#pragma warning restore 1591
            if (source == null)
                throw new ArgumentNullException("source");
            if (predicate == null)
                throw new ArgumentNullException("predicate");
            var num = 0;
            foreach (var item in source)
            {
                if (!predicate(item, num))
                    return false;
                num++;
            }
            return true;
        }
#pragma warning disable 1591

        /// <summary>
        /// Determines whether all elements in a sequence are equal; An O(n) operation.
        /// </summary>
        /// <param name="source">The sequence to check.</param>
        /// <typeparam name="T"></typeparam>
        /// <returns>True if all of the elements in the sequence are equal, otherwise false.</returns>
        #pragma warning restore 1591
        public static bool AllEqual<T>(this IEnumerable<T> source)
        {
            var notFirstIteration = false;
            var item = default(T);
            using (var enumerator = source.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var current = enumerator.Current;
                    if (notFirstIteration)
                    {
                        // The first element seeds the comparison, so a null first element of a
                        // reference type throws NullReferenceException here once a second element
                        // arrives; an empty or one-element sequence returns true without calling
                        // Equals.
                        if (!item.Equals(current))
                            return false;

                        continue;
                    }

                    item = current;
                    notFirstIteration = true;
                }
                return true;
            }
        }
        #pragma warning disable 1591

        /// <summary>
        /// Returns the last element of a sequence.
        /// </summary>
        /// <param name="source">An <see cref="System.Collections.Generic.IEnumerable{T}" /> to return the last element of.</param>
        /// <typeparam name="T"></typeparam>
        /// <returns>The value at the last position in the source <see cref="System.Collections.Generic.IEnumerable{T}" />.</returns>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="source" /> is null.</exception>
        /// <exception cref="T:System.InvalidOperationException">The source sequence is empty.</exception>
        public static T Last<T>(this IEnumerable<T> source)
        {
#pragma warning restore 1591
            if (source == null)
                throw new ArgumentNullException("source");
            // An IList is answered by index in constant time; for an empty list the branch falls
            // through to the shared exception below instead of reading index -1.
            if (source is IList<T> list)
            {
                var count = list.Count;
                if (count > 0)
                    return list[count - 1];
            }
            else
            {
                // Any other sequence is walked to the end, keeping each element in turn, so the
                // cost is linear and an infinite sequence never returns.
                using var enumerator = source.GetEnumerator();
                if (enumerator.MoveNext())
                {
                    T global;
                    do
                    {
                        global = enumerator.Current;
                    }
                    while (enumerator.MoveNext());
                    return global;
                }
            }
            throw new InvalidOperationException("source contains no elements");
        }
#pragma warning disable 1591
        
        /// <summary>
        /// Returns the last element of a sequence that satisfies a specified condition.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source">An <see cref="System.Collections.Generic.IEnumerable{T}" /> to return an element from.</param>
        /// <param name="predicate">A function to test each element for a condition.</param>
        /// <returns>The value at the last position in the sequence that satisfies the specified condition.</returns>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="source" /> is null.</exception>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="predicate" /> is null.</exception>
        /// <exception cref="T:System.InvalidOperationException">No element satisfies the predicate.-or-The source sequence is empty.</exception>
        public static T Last<T>(this IEnumerable<T> source, LVaf.gVah<T, bool> predicate) => First(eVaz.mVap.JVRQ(source), predicate);
        
        /// <summary>
        /// Returns the last element of the List.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list">List collection as a source</param>
        /// <returns>The last item in the list.</returns>
        public static T Last<T>(this IList<T> list)
        {
            if (list.Count == 0)
                throw new InvalidOperationException("source contains no elements");
            return list[list.Count - 1];
        }


        /// <summary>
        /// Returns the last element of a sequence, or a default value if the sequence contains no elements.
        /// </summary>
        /// <param name="source">The source <see cref="System.Collections.Generic.IEnumerable{T}" /> to return the last element of.</param>
        /// <typeparam name="T"></typeparam>
        /// <returns>The last element of the input sequence, or the default value.</returns>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="source" /> is null.</exception>
        #pragma warning restore 1591
        public static T LastOrDefault<T>(this IEnumerable<T> source)
        {
            if (source == null)
                throw new ArgumentNullException("source");
            // The sequence is handed to JVRQ and the first element of the result is taken, so the
            // last-element answer depends on JVRQ yielding the source from the end.
            return FirstOrDefault(eVaz.mVap.JVRQ(source));
        }
        #pragma warning disable 1591
        
        /// <summary>
        /// Returns the last element of a list or the default value.
        /// </summary>
        /// <param name="list"></param>
        /// <typeparam name="T"></typeparam>
        /// <returns>If the list is empty returns the default value, otherwise returns the last item in the list.</returns>
        #pragma warning restore 1591
        public static T LastOrDefault<T>(this IList<T> list) => list.Count == 0 ? default : list[list.Count - 1];
        #pragma warning disable 1591
        
        /// <summary>
        /// Returns the last element of a sequence that satisfies a specified condition or a default value if no such element exists.
        /// </summary>
        /// <param name="source">An <see cref="System.Collections.Generic.IEnumerable{T}" /> to return an element from.</param>
        /// <param name="predicate">A function to test an element for a condition.</param>
        /// <typeparam name="T"></typeparam>
        /// <returns>
        /// The last element of the input sequence that satisfies the condition, or the default value if no such element is found.
        /// </returns>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="source" /> is null.</exception>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="predicate" /> is null.</exception>
        #pragma warning restore 1591
        public static T LastOrDefault<T>(this IEnumerable<T> source, pVaY.jVai<T> predicate)
        {
            if (source == null)
                throw new ArgumentNullException("source");
            if (predicate == null)
                throw new ArgumentNullException("predicate");
            // The null checks run here, before JVRQ and the lookup, so a null argument fails at
            // the call rather than later.
            return FirstOrDefault(eVaz.mVap.JVRQ(source), predicate);
        }
		#pragma warning disable 1591

        /// <summary>
        /// Concatenates two sequences.
        /// </summary>
        /// <param name="first">The first sequence to concatenate.</param>
        /// <param name="second">The sequence to concatenate to the first sequence.</param>
        /// <typeparam name="T"></typeparam>
        /// <returns>An <see cref="T:System.Collections.Generic.IEnumerable`1" /> that contains the concatenated elements of the two input sequences.</returns>
        public static IEnumerable<T> Concat<T>(this IEnumerable<T> first, IEnumerable<T> second)
        {
#pragma warning restore 1591
            foreach (var item in first)
            {
                yield return item;
            }
            // The second sequence is opened only after the first is fully yielded, so a null
            // second throws only then, not at the call.
            using var enumerator = second.GetEnumerator();
            while (enumerator.MoveNext())
            {
                yield return enumerator.Current;
            }
        }
#pragma warning disable 1591

        /// <summary>
        /// Appends the items of all given sequences that are not null.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="end"></param>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static IEnumerable<T> ConcatRanges<T>(this IEnumerable<T> source, params IEnumerable<T>[] end)
        {
#pragma warning restore 1591
            // Null ranges are skipped, but a null source still throws when enumeration starts.
            foreach (var item in source
                .Concat(end
                .Where(range => range is not null).Flatten()))
            {
                yield return item;
            }

        }
#pragma warning disable 1591

        /// <summary>
        /// Appends the given items to the end of the sequence.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="end"></param>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static IEnumerable<T> ConcatItems<T>(this IEnumerable<T> source, params T[] end)
        {
            return source.Concat(end);
        }
        
        /// <summary>
        /// Appends a collection to the front of the elements. It's the opposite of <see cref="ConcatItems{T}" />.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="front"></param>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static IEnumerable<T> Prepend<T>(this IEnumerable<T> source, params T[] front)
        {
            // The front items come out first, in array order, followed by the source.
            return front.Concat(source);
        }
        
        /// <summary>
        /// Returns the intersection of two sequences without duplicates.
        /// </summary>
        /// <param name="first">The <see cref="System.Collections.Generic.IEnumerable{T}" /> includes the values of the intersection.</param>
        /// <param name="second">The <see cref="System.Collections.Generic.IEnumerable{T}" /> includes the values of the intersection plus more</param>
        /// <typeparam name="T"></typeparam>
        /// <returns>An <see cref="T:System.Collections.Generic.IEnumerable`1" /> that contains the intersection of <paramref name="first" /> and <paramref name="second" />.</returns>
        public static IEnumerable<T> Intersect<T>(this IEnumerable<T> first, IEnumerable<T> second) => new zVPW.PVPe<T>(first).Intersection(second);

        /// <summary>
        /// Returns the elements that are in exactly one of two sequences (opposite of intersection).
        /// </summary>
        /// <returns>An <see cref="T:System.Collections.Generic.IEnumerable`1" /> that contains the non-duplicates of both <paramref name="first" /> and <paramref name="second" />.</returns>
        public static IEnumerable<T> SymmetricExcept<T>(this IEnumerable<T> first, IEnumerable<T> second) => new zVPW.PVPe<T>(first).JVPu(second);
    }
}
