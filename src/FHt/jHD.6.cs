using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using kHp;
using rHg;

namespace FHt
{
    /// <summary>
    /// The sequence operations of the helper class that its callers use and the other parts lack, and the
    /// members its iterators lack. Where one of the class's own iterators does the work, the operation hands
    /// on to it; the rest hand on to System.Linq.
    /// </summary>
    public static partial class jHD
    {
        public static IEnumerable<TResult> Select<T, TResult>(IEnumerable<T> source, VHP<T, TResult> selector)
        {
            return new abp<T, TResult>(-2) { gqe = source, gqf = selector };
        }

        public static IEnumerable<T> G2Em<T>(this IEnumerable<T> source, VHP<T, bool> predicate)
        {
            return Enumerable.Where(source, item => predicate(item));
        }

        /// <summary>The items for which the predicate is false.</summary>
        public static IEnumerable<T> n2EQ<T>(this IEnumerable<T> source, VHP<T, bool> predicate)
        {
            return new aay<T>(-2) { glx = source, gly = predicate };
        }

        public static IEnumerable<T> u2EU<T>(this IEnumerable<T> source, Func<T, int, bool> predicate)
        {
            return new aax<T>(-2) { glo = source, glp = predicate };
        }

        /// <summary>The items that are not null.</summary>
        public static IEnumerable<T> O2EL<T>(this IEnumerable<T> source) where T : class
        {
            return new aaz<T>(-2) { gmg = source };
        }

        /// <summary>The elements of type T.</summary>
        public static IEnumerable<T> S2Eh<T>(this IEnumerable source)
        {
            return new aba<T>(-2) { gmm = source };
        }

        public static IEnumerable<T> j2EX<T>(this IEnumerable source)
        {
            return Enumerable.Cast<T>(source);
        }

        /// <summary>
        /// The items that are not instances of the type (the callers skip border handles, drop folder
        /// ids; jHD.3's abc closure is the same filter for a list of types).
        /// </summary>
        public static IEnumerable<T> Y2Eo<T>(this IEnumerable<T> source, Type type)
        {
            return Enumerable.Where(source, item => !type.IsInstanceOfType(item));
        }

        public static bool F2en<T>(this IEnumerable<T> source)
        {
            return Enumerable.Any(source);
        }

        public static bool L2ec<T>(this IEnumerable<T> source)
        {
            return Enumerable.Any(source);
        }

        public static bool b2eI<T>(this IEnumerable<T> source, VHP<T, bool> predicate)
        {
            return Enumerable.Any(source, item => predicate(item));
        }

        public static bool K2eo<T>(this IEnumerable<T> source, VHP<T, bool> predicate)
        {
            return Enumerable.Any(source, item => predicate(item));
        }

        public static bool z2eE<T>(this IEnumerable<T> source, Func<T, int, bool> predicate)
        {
            return u2EU(source, predicate).F2en();
        }

        public static bool All<T>(IEnumerable<T> source, VHP<T, bool> predicate)
        {
            return Enumerable.All(source, item => predicate(item));
        }

        /// <summary>
        /// Whether the sequence holds exactly one item and it is of type T (o2eY without the item),
        /// as build A's mVap.CV7d and build C's zgc.VTqO at the same call sites: the paste test
        /// pairs it with o2eY, and the inline tidy-up returns early for a lone run only.
        /// </summary>
        public static bool c2eq<T>(this IEnumerable source)
        {
            return o2eY<T>(source, out _);
        }

        /// <summary>Whether the sequence holds exactly one item and it is of type T; that item comes out.</summary>
        public static bool o2eY<T>(this IEnumerable source, out T single)
        {
            List<object> items = Enumerable.Cast<object>(source).Take(2).ToList();
            if (items.Count == 1 && items[0] is T item)
            {
                single = item;
                return true;
            }
            single = default(T);
            return false;
        }

        public static bool a2ee<T>(this IEnumerable<T> source, T item)
        {
            return Enumerable.Contains(source, item);
        }

        public static T First<T>(IEnumerable<T> source)
        {
            return Enumerable.First(source);
        }

        public static T First<T>(IEnumerable<T> source, VHP<T, bool> predicate)
        {
            return Enumerable.First(source, item => predicate(item));
        }

        public static T Last<T>(IEnumerable<T> source)
        {
            return Enumerable.Last(source);
        }

        public static T i2eR<T>(IList<T> list)
        {
            return list[list.Count - 1];
        }

        public static T Q2eO<T>(this IEnumerable<T> source)
        {
            return Enumerable.FirstOrDefault(source);
        }

        public static T f2el<T>(this IEnumerable<T> source)
        {
            return Enumerable.LastOrDefault(source);
        }

        public static T i2e2<T>(this IEnumerable<T> source, wHn<T> predicate)
        {
            return Enumerable.FirstOrDefault(source, item => predicate(item));
        }

        /// <summary>
        /// The last item the predicate accepts, or the default (reF.Je1 takes the first matching column
        /// on the left with i2e2 and the last on the right with this).
        /// </summary>
        public static T j2ei<T>(this IEnumerable<T> source, wHn<T> predicate)
        {
            return Enumerable.LastOrDefault(source, item => predicate(item));
        }

        /// <summary>The index of the first item the predicate accepts, or -1.</summary>
        public static int l2eg<T>(this IEnumerable<T> source, wHn<T> predicate)
        {
            int index = 0;
            foreach (T item in source)
            {
                if (predicate(item))
                    return index;
                index++;
            }
            return -1;
        }

        /// <summary>The key that the pairs map to the value.</summary>
        public static TKey u21w<TKey, TValue>(this IEnumerable<KeyValuePair<TKey, TValue>> pairs, TValue value)
        {
            return Enumerable.First(pairs, pair => EqualityComparer<TValue>.Default.Equals(pair.Value, value)).Key;
        }

        public static IEnumerable<T> b2e3<T>(this IEnumerable<T> first, IEnumerable<T> second)
        {
            return Enumerable.Concat(first, second);
        }

        /// <summary>
        /// The second sequence first, then the first: the default style, the clipboard group in front (build
        /// A's mVap.dVDx and build C's zgc.vTql at the same callers).
        /// </summary>
        public static IEnumerable<T> J2e5<T>(this IEnumerable<T> first, IEnumerable<T> second)
        {
            return Enumerable.Concat(second, first);
        }

        public static IEnumerable<T> h2eS<T>(this IEnumerable<T> first, IEnumerable<T> second)
        {
            return Enumerable.Concat(first, second);
        }

        public static IEnumerable<T> o2Ea<T>(this IEnumerable<T> first, IEnumerable<T> second)
        {
            return Enumerable.Concat(first, second);
        }

        /// <summary>
        /// The items of the first sequence that the second does not hold (build A's mVap.EVkH and build C's
        /// zgc.jTun at the same callers).
        /// </summary>
        public static IEnumerable<T> I2EZ<T>(this IEnumerable<T> first, IEnumerable<T> second)
        {
            return i2EW(first, second);
        }

        /// <summary>The items that the other sequence holds.</summary>
        public static IEnumerable<T> Intersect<T>(IEnumerable<T> source, IEnumerable<T> other)
        {
            return new abj<T>(-2) { gor = source, gos = other };
        }

        /// <summary>The items that the other sequence does not hold.</summary>
        public static IEnumerable<T> i2ET<T>(this IEnumerable<T> source, IEnumerable<T> other)
        {
            return new abe<T>(-2) { gnf = source, gng = other };
        }

        public static IEnumerable<T> i2EW<T>(this IEnumerable<T> source, IEnumerable<T> other)
        {
            return new abf<T>(-2) { gnm = source, gno = new BGc.IGt<T>(other) };
        }

        /// <summary>The items whose key is in the set.</summary>
        public static IEnumerable<T> p2EH<T, TKey>(this IEnumerable<T> source, BGc.IGt<TKey> keys, VHP<T, TKey> keySelector)
        {
            return new abl<T, TKey>(-2) { gpf = source, gpg = keys, gph = keySelector };
        }

        /// <summary>The items whose key is not among the keys (build C's zgc.XTuU at the same caller).</summary>
        public static IEnumerable<T> Q2EP<T, TKey>(this IEnumerable<T> source, IEnumerable<TKey> keys, VHP<T, TKey> keySelector)
        {
            BGc.IGt<TKey> set = new BGc.IGt<TKey>(keys);
            return n2EQ(source, item => set.Contains(keySelector(item)));
        }

        /// <summary>The items that are not keys of the dictionary.</summary>
        public static IEnumerable<T> o2Ew<T, TValue>(this IEnumerable<T> source, IDictionary<T, TValue> dictionary)
        {
            return Enumerable.Where(source, item => !dictionary.ContainsKey(item));
        }

        public static IEnumerable<T> D2Eb<T>(this IEnumerable<IEnumerable<T>> sequences)
        {
            return Enumerable.SelectMany(sequences, sequence => sequence);
        }

        /// <summary>The items of every item's sequence; with skipNull, an item whose sequence is null gives none.</summary>
        public static IEnumerable<TResult> D2EN<T, TResult>(this IEnumerable<T> source, VHP<T, IEnumerable<TResult>> selector, bool skipNull = false)
        {
            return Enumerable.SelectMany(source, item => selector(item) ?? (skipNull ? Enumerable.Empty<TResult>() : null));
        }

        public static IEnumerable<TKey> W2Ep<TKey, TValue>(this IEnumerable<ValueTypes.ValuePair<TKey, TValue>> pairs)
        {
            return Enumerable.Select(pairs, pair => pair.First);
        }

        public static IEnumerable<T> u2Et<T, TKey>(this IEnumerable<T> source, VHP<T, TKey> keySelector)
        {
            return Enumerable.OrderBy(source, item => keySelector(item));
        }

        public static IEnumerable<T> D2Ez<T, TKey>(this IEnumerable<T> source, VHP<T, TKey> keySelector)
        {
            return Enumerable.OrderByDescending(source, item => keySelector(item));
        }

        public static IEnumerable<xGZ.GGQ<TKey, T>> v2er<T, TKey>(this IEnumerable<T> source, VHP<T, TKey> keySelector)
        {
            return new pGm.GroupingEnumerable<T, TKey, T>(source, keySelector, item => item);
        }

        public static IEnumerable<xGZ.GGQ<TKey, TElement>> W2ej<T, TKey, TElement>(this IEnumerable<T> source, VHP<T, TKey> keySelector, VHP<T, TElement> elementSelector)
        {
            return new pGm.GroupingEnumerable<T, TKey, TElement>(source, keySelector, elementSelector);
        }

        public static void f2E8<T>(this IEnumerable<T> source) where T : IDisposable
        {
            foreach (T item in source)
                item.Dispose();
        }

        public static bool gH8(this SHI.gH9 value, object other)
        {
            return value.BF6j(other as SHI.gH9);
        }

        private sealed partial class aax<T>
        {
            // The obfuscator's per-class state slot, which ft20 and Kt25 read; a stand-in that is not
            // the program's logic and is never set.
            private static object ot27;
        }

        private sealed partial class abb<T>
        {
            [DebuggerHidden]
            public abb(int initialState)
            {
                gmq = initialState;
                gmu = Environment.CurrentManagedThreadId;
            }
        }

        /// <summary>
        /// Lazy filter that yields each source item that the set does not contain, in source order.
        /// </summary>
        private sealed partial class abf<T>
        {
            bool IEnumerator.MoveNext()
            {
                bool completed = false;
                try
                {
                    switch (gnj)
                    {
                        case 0:
                            gnj = -1;
                            gnp = source.GetEnumerator();
                            gnj = -3;
                            break;
                        case 1:
                            gnj = -3;
                            break;
                        default:
                            completed = true;
                            return false;
                    }
                    while (gnp.MoveNext())
                    {
                        T item = gnp.Current;
                        if (!set.Contains(item))
                        {
                            gnk = item;
                            gnj = 1;
                            completed = true;
                            return true;
                        }
                    }
                    gnq();
                    gnp = null;
                    completed = true;
                    return false;
                }
                finally
                {
                    if (!completed)
                        ((IDisposable)this).Dispose();
                }
            }

            private void gnq()
            {
                gnj = -1;
                if (gnp != null)
                    gnp.Dispose();
            }

            T IEnumerator<T>.Current
            {
                [DebuggerHidden]
                get { return gnk; }
            }

            [DebuggerHidden]
            void IEnumerator.Reset()
            {
                throw new NotSupportedException();
            }

            object IEnumerator.Current
            {
                [DebuggerHidden]
                get { return gnk; }
            }

            [DebuggerHidden]
            IEnumerator<T> IEnumerable<T>.GetEnumerator()
            {
                abf<T> iterator;
                if (gnj == -2 && gnl == Environment.CurrentManagedThreadId)
                {
                    gnj = 0;
                    iterator = this;
                }
                else
                {
                    iterator = new abf<T>(0);
                }
                iterator.source = gnm;
                iterator.set = gno;
                return iterator;
            }

            [DebuggerHidden]
            IEnumerator IEnumerable.GetEnumerator()
            {
                return ((IEnumerable<T>)this).GetEnumerator();
            }
        }

        /// <summary>
        /// Lazy filter that yields each source item that D21i finds in the other collection, in source order.
        /// </summary>
        private sealed partial class abj<T>
        {
            private int goo;

            private T gop;

            private int goq;

            private IEnumerable<T> source;

            public IEnumerable<T> gor;

            private IEnumerable<T> other;

            public IEnumerable<T> gos;

            private IEnumerator<T> enumerator;

            // The obfuscator's per-class state slot, which GtaS and Fta8 read; a stand-in that is not
            // the program's logic and is never set.
            internal static object Ktax;

            [DebuggerHidden]
            public abj(int initialState)
            {
                goo = initialState;
                goq = Environment.CurrentManagedThreadId;
            }

            [DebuggerHidden]
            void IDisposable.Dispose()
            {
                if (goo == -3 || goo == 1)
                    DisposeEnumerator();
            }

            bool IEnumerator.MoveNext()
            {
                bool completed = false;
                try
                {
                    switch (goo)
                    {
                        case 0:
                            goo = -1;
                            enumerator = source.GetEnumerator();
                            goo = -3;
                            break;
                        case 1:
                            goo = -3;
                            break;
                        default:
                            completed = true;
                            return false;
                    }
                    while (enumerator.MoveNext())
                    {
                        T item = enumerator.Current;
                        if (D21i(other, item))
                        {
                            gop = item;
                            goo = 1;
                            completed = true;
                            return true;
                        }
                    }
                    DisposeEnumerator();
                    enumerator = null;
                    completed = true;
                    return false;
                }
                finally
                {
                    if (!completed)
                        ((IDisposable)this).Dispose();
                }
            }

            private void DisposeEnumerator()
            {
                goo = -1;
                if (enumerator != null)
                    enumerator.Dispose();
            }
        }

        private sealed partial class acm<T>
        {
            private int guv;

            private T guw;

            private int gux;

            private IEnumerable<T> source;

            public IEnumerable<T> guy;

            private int count;

            public int guz;

            private int gva;

            private IEnumerator<T> gvb;
        }

        private sealed partial class acn<T>
        {
            [DebuggerHidden]
            public acn(int state)
            {
                gvd = state;
                gvf = Environment.CurrentManagedThreadId;
            }
        }

        private sealed partial class acv<T>
        {
            [DebuggerHidden]
            public acv(int state)
            {
                gwi = state;
                gwk = Environment.CurrentManagedThreadId;
            }
        }

        /// <summary>
        /// Lazily yields the values of a key-value pair sequence, in the order the pairs are enumerated.
        /// </summary>
        private sealed partial class adg<TKey, TValue>
        {
            [DebuggerHidden]
            public adg(int state)
            {
                gxu = state;
                gxw = Environment.CurrentManagedThreadId;
            }

            bool IEnumerator.MoveNext()
            {
                try
                {
                    switch (gxu)
                    {
                        case 0:
                            gxu = -1;
                            gxy = keyValuePairs.GetEnumerator();
                            gxu = -3;
                            break;
                        case 1:
                            gxu = -3;
                            break;
                        default:
                            return false;
                    }
                    if (gxy.MoveNext())
                    {
                        gxv = gxy.Current.Value;
                        gxu = 1;
                        return true;
                    }
                    gxz();
                    gxy = null;
                    return false;
                }
                catch
                {
                    ((IDisposable)this).Dispose();
                    throw;
                }
            }

            private void gxz()
            {
                gxu = -1;
                if (gxy != null)
                    gxy.Dispose();
            }

            TValue IEnumerator<TValue>.Current
            {
                [DebuggerHidden]
                get { return gxv; }
            }

            [DebuggerHidden]
            void IEnumerator.Reset()
            {
                throw new NotSupportedException();
            }

            object IEnumerator.Current
            {
                [DebuggerHidden]
                get { return gxv; }
            }

            [DebuggerHidden]
            IEnumerator<TValue> IEnumerable<TValue>.GetEnumerator()
            {
                adg<TKey, TValue> iterator;
                if (gxu == -2 && gxw == Environment.CurrentManagedThreadId)
                {
                    gxu = 0;
                    iterator = this;
                }
                else
                {
                    iterator = new adg<TKey, TValue>(0);
                }
                iterator.keyValuePairs = gxx;
                return iterator;
            }

            [DebuggerHidden]
            IEnumerator IEnumerable.GetEnumerator()
            {
                return ((IEnumerable<TValue>)this).GetEnumerator();
            }
        }
    }
}
