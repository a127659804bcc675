/*
 * Extension helpers for building, merging, pruning, comparing and reading dictionaries, for
 * counting and emptiness checks over sequences, and for rendering sequences as text, plus two
 * iterator classes that filter a source by a predicate. The untyped Count(object) and
 * IsEmpty(object) are the shared base: R21p, r21D, o21v and X21X count through Count, while g21B,
 * F21b and i21N decide emptiness through IsEmpty. Both take a fast path for ICollection and
 * otherwise enumerate, disposing the enumerator when it is IDisposable. The dictionary builders
 * share one duplicate-key rule: a false flag uses Add and throws on a repeated key, and a true
 * flag lets the last value win.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace FHt
{
    public static partial class jHD
    {

        #nullable enable
        public static Dictionary<TKey, TValue> I219<TSource, TKey, TValue>(this IEnumerable<TSource> a, kHp.VHP<TSource, KeyValuePair<TKey, TValue>> b, bool c = false)
        #nullable disable
        {
          // The selector is wrapped in a new delegate, the sequence is projected through Select,
          // and l21U builds the result, so c has the same duplicate-key meaning as l21U's flag.
          return jHD.l21U<TKey, TValue>(Select<TSource, KeyValuePair<TKey, TValue>>(a, new kHp.VHP<TSource, KeyValuePair<TKey, TValue>>(item => b(item))), c);
        }

        #nullable enable
        public static Dictionary<TKey, TValue> u21m<TSource, TKey, TValue>(
          this IEnumerable<TSource> a,
          kHp.VHP<TSource, (TKey Key, TValue Value)> b,
          bool c = false)
        #nullable disable
        {
          // Same pipeline as I219, but with tuples, so N21Q builds the dictionary.
          return jHD.N21Q<TKey, TValue>(Select<TSource, (TKey, TValue)>(a, new kHp.VHP<TSource, (TKey, TValue)>(item => b(item))), c);
        }

        #nullable enable
        public static Dictionary<TKey, TValue> l21U<TKey, TValue>(this IEnumerable<KeyValuePair<TKey, TValue>> a, bool b = false)
        #nullable disable
        {
          Dictionary<TKey, TValue> dictionary = new Dictionary<TKey, TValue>();
          foreach (KeyValuePair<TKey, TValue> keyValuePair in a)
          {
            // With b true, for keys x,y,x mapped to 1,2,3 the result is {x:3, y:2}; with b false
            // the second x makes Add throw ArgumentException.
            if (b)
              dictionary[keyValuePair.Key] = keyValuePair.Value;
            else
              dictionary.Add(keyValuePair.Key, keyValuePair.Value);
          }
          return dictionary;
        }

        #nullable enable
        public static Dictionary<TKey, TValue> N21Q<TKey, TValue>(this IEnumerable<(TKey, TValue)> source, bool a = false)
        #nullable disable
        {
          Dictionary<TKey, TValue> dictionary = new Dictionary<TKey, TValue>();
          foreach ((TKey, TValue) tuple in source)
          {
            // Same duplicate rule as l21U: a true means the later tuple wins, false means Add
            // throws on a repeated Item1.
            if (a)
              dictionary[tuple.Item1] = tuple.Item2;
            else
              dictionary.Add(tuple.Item1, tuple.Item2);
          }
          return dictionary;
        }

        public static void K21L<TKey, TValue>(this Dictionary<TKey, TValue> a)
        {
          // Entries are collected through c2ed before Clear, and the re-add loop reads that
          // result, so it must not read the dictionary lazily once it has been cleared.
          List<KeyValuePair<TKey, TValue>> keyValuePairList = c2ed<KeyValuePair<TKey, TValue>>(a);
          a.Clear();
          foreach (KeyValuePair<TKey, TValue> keyValuePair in keyValuePairList)
            a[keyValuePair.Key] = keyValuePair.Value;
        }

        #nullable enable
        public static void n21h<TKey, TValue>(this Dictionary<TKey, TValue> a, IEnumerable<KeyValuePair<TKey, TValue>> b)
        #nullable disable
        {
          // Add throws on a key already in a or repeated in b, and any pairs added before that
          // point stay in a.
          foreach (KeyValuePair<TKey, TValue> keyValuePair in b)
            a.Add(keyValuePair.Key, keyValuePair.Value);
        }

        #nullable enable
        public static void p21o<TKey, TValue>(this Dictionary<TKey, TValue> a, IDictionary<TKey, TValue> b)
        #nullable disable
        {
          // A null b leaves a unchanged, and keys already present are overwritten rather than
          // rejected.
          if (b == null)
            return;
          foreach (KeyValuePair<TKey, TValue> keyValuePair in (IEnumerable<KeyValuePair<TKey, TValue>>) b)
            a[keyValuePair.Key] = keyValuePair.Value;
        }

        public static void e21K<TKey, TValue>(this Dictionary<TKey, TValue> a, IEnumerable<TKey> b)
        {
          // Dictionary.Remove returns false for a missing key, so keys not in a are ignored.
          foreach (TKey key in b)
            a.Remove(key);
        }

        #nullable enable
        public static V G21f<K, V>(this IDictionary<K, V> a, K dqC, V xq2 = default (V))
        #nullable disable
        {
          V v;
          // A stored value equal to xq2 cannot be told apart from a missing key; for example, with
          // the default 0, a key mapped to 0 and an absent key both give 0.
          return !a.TryGetValue(dqC,  out v) ? xq2 : v;
        }

        public static void g21T<K, V>(this KeyValuePair<K, V> a, out K b, out V c)
        {
          // Deconstruction helper, so a pair can be unpacked into two out variables.
          K key = a.Key;
          V obj = a.Value;
          b = key;
          c = obj;
        }

        #nullable enable
        public static bool l21Z<TK, TV>(this IDictionary<TK, TV> a, IDictionary<TK, TV> b) where TV : SHI.gH9
        #nullable disable
        {
          // Equal counts plus every key of a being found in b with a matching value (via gH8)
          // means b has no extra keys, because dictionary keys are unique.
          if (a.Count != b.Count)
            return false;
          return All<KeyValuePair<TK, TV>>(a, new kHp.VHP<KeyValuePair<TK, TV>, bool>(pair =>
          {
            TV v;
            return b.TryGetValue(pair.Key,  out v) && pair.Value.gH8((object) v);
          }));
        }

        #nullable enable
        public static IEnumerable<TValue?> p21P<TKey, TValue>(
          this IDictionary<TKey, TValue> a,
          IEnumerable<TKey> b)
        #nullable disable
        {
          // Lazy: each key is looked up only when the caller advances, and a missing key yields
          // default(TValue) instead of throwing.
          foreach (TKey key in b)
            yield return a.G21f<TKey, TValue>(key, default (TValue));
        }

        #nullable enable
        public static IEnumerable<TDest?> w21W<TDest, TSource>(
          this TwoWayCollections.TwoWayDictionary<TDest, TSource> a,
          IEnumerable<TSource> b)
        #nullable disable
        {
          // Lazy; each item is resolved through T211 only when the caller advances.
          foreach (TSource item in b)
            yield return a.T211<TSource>(item);
        }

        public static void Remove<TKey, TVal>(this IDictionary<TKey, TVal> dict, kHp.VHP<TKey, bool> predicate)
        {
          // Keys are gathered through c2ed first, because removing from dict while enumerating
          // dict.Keys directly would invalidate that enumerator.
          foreach (TKey key in c2ed<TKey>(dict.Keys))
          {
            if (predicate(key))
              dict.Remove(key);
          }
        }

        #nullable enable
        public static IEnumerable<TKey> l21M<TKey, TValue>(this IEnumerable<KeyValuePair<TKey, TValue>> a)
        #nullable disable
        {
          foreach (KeyValuePair<TKey, TValue> keyValuePair in a)
            yield return keyValuePair.Key;
        }

        #nullable enable
        public static IEnumerable<TValue> R21a<TKey, TValue>(this IEnumerable<KeyValuePair<TKey, TValue>> a)
        #nullable disable
        {
          foreach (KeyValuePair<TKey, TValue> keyValuePair in a)
            yield return keyValuePair.Value;
        }

        public static int Count<T>(this IEnumerable<T> source, Predicate<T> predicate)
        {
          int num = 0;
          // Every item is tested, so the result is the exact number of matches, not a capped one.
          foreach (T obj in source)
          {
            if (predicate(obj))
              ++num;
          }
          return num;
        }

        public static int s21H<T>(this IEnumerable<T> a, Predicate<T> b, int c)
        {
          int num1 = 0;
          // Matches from G2Em are counted until the count reaches c; for c = 3 and five matches it
          // returns 3. For c <= 0 it returns 1 at the first match, and 0 if there is none.
          using (IEnumerator<T> enumerator = G2Em<T>(a, new kHp.VHP<T, bool>(item => b(item))).GetEnumerator())
          {
            while (((IEnumerator) enumerator).MoveNext())
            {
              T current = enumerator.Current;
              ++num1;
              if (num1 >= c)
                return num1;
            }
          }
          return num1;
        }

        public static int Count(this object source)
        {
          // An ICollection reports its count directly. For other values, the cast to IEnumerable
          // throws InvalidCastException if the value is not enumerable, and a null source fails at
          // GetEnumerator.
          if (source is ICollection collection1)
            return collection1.Count;
          int num = 0;
          IEnumerator enumerator = ((IEnumerable) source).GetEnumerator();
          try
          {
            while (enumerator.MoveNext())
            {
              _ = enumerator.Current;
              ++num;
            }
          }
          finally
          {
            // The non-generic IEnumerator is not IDisposable itself, so disposal is checked at
            // runtime to release generic enumerators.
            if (enumerator is IDisposable disposable)
              disposable.Dispose();
          }
          return num;
        }

        public static int v21V(this object a, int b)
        {
          // The cap b applies only to the enumerated path: a 10-item ICollection with b = 3
          // returns 10, while a 10-item plain sequence returns 3.
          if (a is ICollection collection)
            return collection.Count;
          int num1 = 0;
          IEnumerator enumerator = ((IEnumerable) a).GetEnumerator();
          try
          {
            while (enumerator.MoveNext())
            {
              _ = enumerator.Current;
              ++num1;
              if (num1 >= b)
                return num1;
            }
          }
          finally
          {
            if (enumerator is IDisposable disposable)
              disposable.Dispose();
          }
          return num1;
        }

        public static bool r21D(this object a, int b)
        {
          // Compares b with the bounds 0 and R21p(); for a 3-item source these are 0 and 2, and
          // for an empty source the upper bound is -1.
          return global::MathUtilities.MathExtensions.IsBetween(b, 0, a.R21p(), true);
        }

        /// <summary>
        /// Last index, found by a full Count; it is -1 for an empty source.
        /// </summary>
        public static int R21p(this object a) => a.Count() - 1;

        public static int o21v<T>(this IEnumerable<T> a, rHg.wHn<T> b)
        {
          if (a == null)
            throw new ArgumentNullException(fraD.xraI.qESJ(218318));
          if (b == null)
            throw new ArgumentNullException(fraD.xraI.qESJ(218396));
          // The index starts at the last position and is decremented per item, which assumes B21A
          // yields items from last to first. For 4 items the first one tested is reported as 3,
          // and -1 means no item matched.
          int num = ((object) a).Count() - 1;
          foreach (T obj in B21A<T>(a))
          {
            if (b(obj))
              return num;
            --num;
          }
          return -1;
        }

        public static int Count<T>(this ICollection<T> source) => source.Count;

        public static int X21X<T>(this IEnumerable<IEnumerable<T>> a)
        {
          // Each inner sequence is counted through the untyped Count, and the per-item counts are
          // passed to a21G.
          return a21G<IEnumerable<T>>(a, new kHp.VHP<IEnumerable<T>, int>(item => ((object) item).Count()));
        }

        /// <summary>
        /// Null counts as empty, which IsEmpty alone would not handle, because its IEnumerable cast
        /// of null fails at GetEnumerator.
        /// </summary>
        public static bool g21B(this object a) => a == null || a.IsEmpty();

        public static bool IsEmpty(this object source)
        {
          if (source is ICollection collection)
            return collection.Count == 0;
          IEnumerator enumerator = ((IEnumerable) source).GetEnumerator();
          try
          {
            // A single MoveNext is enough to decide, so at most one element is pulled from a lazy
            // source.
            if (enumerator.MoveNext())
            {
              _ = enumerator.Current;
              return false;
            }
          }
          finally
          {
            if (enumerator is IDisposable disposable)
              disposable.Dispose();
          }
          return true;
        }

        /// <summary>
        /// No fallback: a value that is not an ICollection makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public static bool pqo(this object source) => ((ICollection) source).Count == 0;

        #nullable enable
        public static string F21b<T>(this IEnumerable<T> a, bool b = false)
        #nullable disable
        {
          // Taken once through c2ed so the emptiness check and the following loop work on the same
          // result rather than enumerating the caller's source twice.
          a = c2ed<T>(a);
          if (((object) a).IsEmpty())
            return fraD.xraI.qESJ(218614);
          // In the b branch each item goes through V2e0, with null or empty items passed as "".
          // Note that g21B reaches IsEmpty, which treats a string item as a sequence of chars.
          if (b)
            return V2e0<T>(a, new kHp.VHP<T, string>(obj => obj.g21B() ? "" : obj.ToString()));
          StringBuilder sb = new StringBuilder(fraD.xraI.qESJ(45608));
          foreach (T current in a)
            sb.Append(current?.ToString() + fraD.xraI.qESJ(13712));
          // The Replace window covers only the last two characters of the builder, where the
          // separator added after the final item sits, so separators between items are untouched.
          sb.Replace(fraD.xraI.qESJ(13712), fraD.xraI.qESJ(45786), sb.Length - 2, 2);
          return sb.ToString();
        }

        #nullable enable
        public static string i21N<TKey, TValue>(this IEnumerable<KeyValuePair<TKey, TValue>> a)
        #nullable disable
        {
          // Taken once through c2ed so the emptiness check and the formatting loop see the same
          // pairs; an empty input gives "".
          a = c2ed<KeyValuePair<TKey, TValue>>(a);
          if (((object) a).IsEmpty())
            return "";
          StringBuilder stringBuilder = new StringBuilder();
          foreach (KeyValuePair<TKey, TValue> keyValuePair in a)
            stringBuilder.AppendFormat(fraD.xraI.qESJ(218622), (object) keyValuePair.Key, (object) keyValuePair.Value);
          return stringBuilder.ToString().Trim();
        }

        public static IEnumerable<T> h210<T>() => System.Linq.Enumerable.Empty<T>();

        /// <summary>
        /// Filtering iterator: yields each item of glh for which gli returns true. State -2 marks
        /// an enumerable not yet enumerated, 0 means ready to start, -3 means inside the source
        /// loop, 1 means suspended after a yield, and -1 means finished or disposed.
        /// </summary>
        private sealed class aaw<T> : IEnumerable<T>, IEnumerable, IEnumerator<T>, IEnumerator, IDisposable
        {
            private int state;
            private T current;
            private int initialThreadId;
            private IEnumerable<T> source;
            public IEnumerable<T> glh;
            private kHp.VHP<T, bool> predicate;
            public kHp.VHP<T, bool> gli;
            private IEnumerator<T> enumerator;

            [DebuggerHidden]
            public aaw(int initialState)
            {
              this.state = initialState;
              this.initialThreadId = Environment.CurrentManagedThreadId;
            }

            [DebuggerHidden]
            void IDisposable.Dispose()
            {
              int num = this.state;
              // Only states -3 and 1 own a live source enumerator, so only they dispose it.
              // Disposing before the first MoveNext or after completion does nothing.
              if (num == -3 || num == 1)
                this.DisposeEnumerator();
            }

            bool IEnumerator.MoveNext()
            {
              // completed stays false only when an exception escapes, such as one from the
              // predicate or the source. The finally block then disposes the source enumerator
              // before the exception propagates.
              bool completed = false;
              try
              {
                switch (this.state)
                {
                  case 0:
                    this.state = -1;
                    this.enumerator = this.source.GetEnumerator();
                    this.state = -3;
                    break;
                  case 1:
                    // Resuming after a yield just re-enters the loop, so the source continues from
                    // the item after the one last returned.
                    this.state = -3;
                    break;
                  default:
                    completed = true;
                    return false;
                }
                while (this.enumerator.MoveNext())
                {
                  T item = this.enumerator.Current;
                  if (this.predicate(item))
                  {
                    this.current = item;
                    this.state = 1;
                    completed = true;
                    return true;
                  }
                }
                // Source exhausted: it is disposed and the state is set to -1, so later MoveNext
                // calls return false at once through the default case.
                this.DisposeEnumerator();
                this.enumerator = (IEnumerator<T>) null;
                completed = true;
                return false;
              }
              finally
              {
                if (!completed)
                  ((IDisposable) this).Dispose();
              }
            }

            private void DisposeEnumerator()
            {
              this.state = -1;
              if (this.enumerator != null)
                this.enumerator.Dispose();
            }

            T IEnumerator<T>.Current
            {
              [DebuggerHidden] get => this.current;
            }

            [DebuggerHidden]
            void IEnumerator.Reset()
            {
              // Reset is unsupported; a fresh enumeration must come from GetEnumerator.
              throw new NotSupportedException();
            }

            object IEnumerator.Current
            {
              [DebuggerHidden] get => (object) this.current;
            }

            [DebuggerHidden]
            IEnumerator<T> IEnumerable<T>.GetEnumerator()
            {
              jHD.aaw<T> aaw;
              // The object reuses itself as the enumerator only on its first enumeration and only
              // on the thread that created it. Any other call gets a new instance in state 0, so
              // concurrent or repeated enumerations do not share state.
              if (this.state == -2 && this.initialThreadId == Environment.CurrentManagedThreadId)
              {
                this.state = 0;
                aaw = this;
              }
              else
                aaw = new jHD.aaw<T>(0);
              // The public fields glh and gli are copied into the private source and predicate
              // here, so they must be set before GetEnumerator is called.
              aaw.source = this.glh;
              aaw.predicate = this.gli;
              return (IEnumerator<T>) aaw;
            }

            [DebuggerHidden]
            IEnumerator IEnumerable.GetEnumerator()
            {
              return ((IEnumerable<T>) this).GetEnumerator();
            }
        }

        private sealed partial class aax<T> : IEnumerable<T>, IEnumerable, IEnumerator<T>, IEnumerator, IDisposable
        {
            /// <summary>
            /// Same state codes as aaw; the extra index field passes each item's position in the
            /// source to the predicate.
            /// </summary>
            private int state;
            private T current;
            private int initialThreadId;
            private IEnumerable<T> source;
            public IEnumerable<T> glo;
            private Func<T, int, bool> predicate;
            public Func<T, int, bool> glp;
            private int index;
            private IEnumerator<T> enumerator;

            [DebuggerHidden]
            public aax(int initialState)
            {
              this.state = initialState;
              this.initialThreadId = Environment.CurrentManagedThreadId;
            }

            [DebuggerHidden]
            void IDisposable.Dispose()
            {
              int num1 = this.state;
              if (num1 == -3 || num1 == 1)
                this.DisposeEnumerator();
            }

            bool IEnumerator.MoveNext()
            {
              bool completed = false;
              try
              {
                switch (this.state)
                {
                  case 0:
                    this.state = -1;
                    // index is reset on each fresh start, so a new enumeration numbers items from
                    // 0 again.
                    this.index = 0;
                    this.enumerator = this.source.GetEnumerator();
                    this.state = -3;
                    break;
                  case 1:
                    this.state = -3;
                    // On resume the yielded item's position is skipped. With items a,b,c and only
                    // b accepted: a is tested at 0, b is yielded at 1, then c is tested at 2.
                    ++this.index;
                    break;
                  default:
                    completed = true;
                    return false;
                }
                while (this.enumerator.MoveNext())
                {
                  T item = this.enumerator.Current;
                  if (this.predicate(item, this.index))
                  {
                    this.current = item;
                    this.state = 1;
                    completed = true;
                    return true;
                  }
                  // Rejected items also advance index, so it always equals the source position of
                  // the item being tested.
                  ++this.index;
                }
                // Source exhausted: it is disposed and the state becomes -1, so further MoveNext
                // calls return false.
                this.DisposeEnumerator();
                this.enumerator = (IEnumerator<T>) null;
                completed = true;
                return false;
              }
              finally
              {
                // Reached with completed false only when the source or predicate throws; the
                // source enumerator is then disposed before the exception propagates.
                if (!completed)
                  ((IDisposable) this).Dispose();
              }
            }

            private void DisposeEnumerator()
            {
              this.state = -1;
              if (this.enumerator != null)
                this.enumerator.Dispose();
            }

            T IEnumerator<T>.Current
            {
              [DebuggerHidden] get => this.current;
            }

            [DebuggerHidden]
            void IEnumerator.Reset()
            {
              throw new NotSupportedException();
            }

            object IEnumerator.Current
            {
              [DebuggerHidden] get => (object) this.current;
            }

            [DebuggerHidden]
            IEnumerator<T> IEnumerable<T>.GetEnumerator()
            {
              jHD.aax<T> aax;
              // Same reuse rule as aaw: the object hands out itself only on its first enumeration
              // on the creating thread, otherwise a new instance starting in state 0.
              if (this.state == -2 && this.initialThreadId == Environment.CurrentManagedThreadId)
              {
                this.state = 0;
                aax = this;
              }
              else
                aax = new jHD.aax<T>(0);
              // glo and glp are copied into the working fields, so they must be assigned before
              // enumeration begins.
              aax.source = this.glo;
              aax.predicate = this.glp;
              return (IEnumerator<T>) aax;
            }
        }
    }
}
