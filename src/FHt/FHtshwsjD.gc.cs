/*
 * Nested private helpers of the static class jHD, used for sequence and delegate work. The
 * iterator classes are hand-written state machines that walk an array backwards, look up
 * dictionary values or reverse-map keys for an incoming sequence, or take the keys of key-value
 * pairs. Each iterator class is also its own enumerable: public fields hold the arguments, and
 * GetEnumerator copies them into private fields on either itself or a fresh instance at state 0.
 * MoveNext then moves between the state codes 0, -3, 1 and -1, and Dispose releases an inner
 * enumerator only in states -3 or 1. The remaining classes are small closures that hold a selector
 * or a second dictionary, plus per-type singletons that expose an identity method.
 */
using System;
using System.Collections.Generic;
namespace FHt {
    public static partial class jHD {
        
        private sealed partial class acv<T> : System.Collections.Generic.IEnumerable<T>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<T>, System.Collections.IEnumerator, System.IDisposable {

            /// <summary>
            /// Walks source from its last index down to 0: state 0 starts at Length - 1, state 1
            /// steps one lower, and any other state ends enumeration. For source [10, 20, 30],
            /// successive calls yield 30, 20 and 10, then return false. An empty array gives Length
            /// - 1 = -1, so the first call returns false.
            /// </summary>
            bool System.Collections.IEnumerator.MoveNext() {
                switch (gwi) {
                    case 0:
                        // State is set to -1 before the bounds check, so once the index drops
                        // below zero the state stays -1 and every later call falls into the
                        // default branch and returns false.
                        gwi = -1;
                        gwn = source.Length - 1;
                        break;
                    case 1:
                        gwi = -1;
                        gwn = gwn - 1;
                        break;
                    default:
                        return false;
                }
                if (gwn < 0) {
                    return false;
                }
                gwj = source[gwn];
                // State 1 records that an item was produced, so the next call decrements the index
                // instead of restarting at the end.
                gwi = 1;
                return true;
            }

            T System.Collections.Generic.IEnumerator<T>.Current {
                [System.Diagnostics.DebuggerHiddenAttribute]
                get {
                    return gwj;
                }
            }

            /// <summary>
            /// Rewinding is not supported. A new pass needs another call to GetEnumerator, which
            /// returns a separate instance starting at state 0.
            /// </summary>
            [System.Diagnostics.DebuggerHiddenAttribute]
            void System.Collections.IEnumerator.Reset() {
                throw new System.NotSupportedException();
            }

            object System.Collections.IEnumerator.Current {
                [System.Diagnostics.DebuggerHiddenAttribute]
                get {
                    return gwj;
                }
            }

            [System.Diagnostics.DebuggerHiddenAttribute]
            System.Collections.Generic.IEnumerator<T> System.Collections.Generic.IEnumerable<T>.GetEnumerator() {
                acv<T> a;
                // This object is reused only for the first GetEnumerator call on its creating
                // thread, while gwi is still -2. Any other call builds a new instance at state 0,
                // so two loops over the same sequence keep separate positions.
                if (((gwi == -2) 
                            && (gwk == System.Environment.CurrentManagedThreadId))) {
                    gwi = 0;
                    a = this;
                }
                else {
                    a = new acv<T>(0);
                }
                // gwl keeps the value given to the enumerable, and each enumerator gets its own
                // copy of that reference in source, so advancing one enumerator never moves
                // another.
                a.source = gwl;
                return a;
            }

            [System.Diagnostics.DebuggerHiddenAttribute]
            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
                return ((System.Collections.Generic.IEnumerable<T>)(this)).GetEnumerator();
            }

            /// <summary>
            /// StgW is a static of the closed generic type, so each T has its own value. StNv
            /// returns that same field.
            /// </summary>
            internal static bool Btgz() {
                return (acv<T>.StgW == null);
            }

            internal static object StNv() {
                return acv<T>.StgW;
            }
        }

        /// <summary>
        /// Holds one shared instance per pair of type arguments, built by the static constructor
        /// into gwo. gwp is a static slot of the matching delegate type, one per closed type, so a
        /// delegate over gwq can be kept there and reused.
        /// </summary>
        [Serializable()]
        private sealed class acw<T, TValue> {
            
            public static readonly jHD.acw<T, TValue> gwo;

            public static kHp.VHP<T, T> gwp;

            static acw() {
                Lraj.eraw.uYtZJ6();
                gwo = new jHD.acw<T, TValue>();
            }
            
            public acw() {
                Lraj.eraw.uYtZJ6();
            }
            
            /// <summary>
            /// Identity method: gwq(5) returns 5, and for a reference type it returns the same
            /// reference, not a copy.
            /// </summary>
            internal T gwq(T x) {
                return x;
            }
        }

        /// <summary>
        /// Same shape as acw with the second type argument named TKey: a per-type-pair instance in
        /// gwr, a delegate slot in gws and the identity method gwt.
        /// </summary>
        [Serializable()]
        private sealed class acx<T, TKey> {
            
            public static readonly jHD.acx<T, TKey> gwr;

            public static kHp.VHP<T, T> gws;

            static acx() {
                Lraj.eraw.uYtZJ6();
                gwr = new jHD.acx<T, TKey>();
            }
            
            public acx() {
                Lraj.eraw.uYtZJ6();
            }
            
            internal T gwt(T x) {
                return x;
            }
        }

        /// <summary>
        /// Captures selector so that the instance method gwu can stand in where a delegate is
        /// needed. gwu forwards each element to selector and returns its key-value pair.
        /// </summary>
        private sealed class acy<T, TKey, TVal> {
            
            public kHp.VHP<T, System.Collections.Generic.KeyValuePair<TKey, TVal>> selector;
            
            public acy() {
                Lraj.eraw.uYtZJ6();
            }
            
            internal System.Collections.Generic.KeyValuePair<TKey, TVal> gwu(T val) {
                // selector must be assigned before gwu runs. While it is null, this call throws
                // NullReferenceException.
                return selector.Invoke(val);
            }
        }

        /// <summary>
        /// ValueTuple counterpart of acy: gww forwards each element to selector and returns the
        /// (key, value) tuple it builds.
        /// </summary>
        private sealed class acz<T, TKey, TVal> {
            
            public kHp.VHP<T, System.ValueTuple<TKey, TVal>> selector;
            
            public acz() {
                Lraj.eraw.uYtZJ6();
            }
            
            internal System.ValueTuple<TKey, TVal> gww(T val) {
                return selector.Invoke(val);
            }
        }

        /// <summary>
        /// Keeps a second dictionary so that gwx can test each pair of another sequence against it.
        /// </summary>
        private sealed class ada<T, T2>
                where T2 : SHI.gH9 {
            
            public System.Collections.Generic.IDictionary<T, T2> second;
            
            public ada() {
                Lraj.eraw.uYtZJ6();
            }
            
            /// <summary>
            /// Returns what BF6j reports when called on the pair's value with the result of
            /// jHD.G21f for second, the pair's key and default(T2). default(T2) is null when T2 is
            /// a reference type.
            /// </summary>
            internal bool gwx(System.Collections.Generic.KeyValuePair<T, T2> pair) {
                // BF6j is called on the pair's own value, so when T2 is a reference type a null
                // value throws NullReferenceException before BF6j runs.
                T2 value = pair.Value;
                T2 fallback = default(T2);
                return value.BF6j(jHD.G21f<T, T2>(second, pair.Key, fallback));
            }
        }

        /// <summary>
        /// Maps a sequence of keys to the dictionary's values in the order the keys arrive,
        /// skipping keys the dictionary lacks. For source {a: 1, b: 2} and keys [b, x, a], it
        /// yields 2 and then 1. A repeated key yields its value again each time.
        /// </summary>
        private sealed class adb<TKey, TVal> : System.Collections.Generic.IEnumerable<TVal>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<TVal>, System.Collections.IEnumerator, System.IDisposable {
            
            /// <summary>
            /// State codes: -2 is a fresh enumerable, 0 an enumerator not yet started, -3 an open
            /// key enumerator, 1 an item just produced, and -1 finished or being set up.
            /// </summary>
            private int state;
            
            private TVal current;
            
            private int initialThreadId;
            
            private System.Collections.Generic.IEnumerable<TKey> other;
            
            /// <summary>
            /// gxb and gxc hold the arguments on the enumerable. GetEnumerator copies them into
            /// other and source, which are the fields MoveNext actually reads.
            /// </summary>
            public System.Collections.Generic.IEnumerable<TKey> gxb;

            private System.Collections.Generic.IDictionary<TKey, TVal> source;

            public System.Collections.Generic.IDictionary<TKey, TVal> gxc;
            
            private System.Collections.Generic.IEnumerator<TKey> otherEnumerator;
            
            [System.Diagnostics.DebuggerHiddenAttribute()]
            public adb(int initialState) {
                Lraj.eraw.uYtZJ6();
                state = initialState;
                initialThreadId = System.Environment.CurrentManagedThreadId;
            }
            
            [System.Diagnostics.DebuggerHiddenAttribute()]
            void System.IDisposable.Dispose() {
                int current = state;
                // Only states -3 and 1 have an open key enumerator to release. At 0 none has been
                // obtained yet, and at -1 it is already disposed.
                if (current == -3 || current == 1) {
                    try {
                    }
                    finally {
                        DisposeOtherEnumerator();
                    }
                }
            }

            bool System.Collections.IEnumerator.MoveNext() {
                try {
                    switch (state) {
                        case 0:
                            // The state is -1 while the key enumerator is being obtained, so if
                            // that throws, the catch calls Dispose, which does nothing in this
                            // state.
                            state = -1;
                            otherEnumerator = other.GetEnumerator();
                            state = -3;
                            break;
                        case 1:
                            // Resuming after a yielded item returns to -3, so a throw from the key
                            // enumerator still disposes it.
                            state = -3;
                            break;
                        default:
                            return false;
                    }
                    while (otherEnumerator.MoveNext()) {
                        TKey key = otherEnumerator.Current;
                        // A key absent from source is skipped, and the loop reads the next key
                        // instead of returning.
                        if (source.ContainsKey(key)) {
                            current = source[key];
                            state = 1;
                            return true;
                        }
                    }
                    // When the keys run out, the key enumerator is disposed and cleared and the
                    // state becomes -1, so later MoveNext or Dispose calls do nothing more.
                    DisposeOtherEnumerator();
                    otherEnumerator = null;
                    return false;
                }
                catch {
                    ((System.IDisposable)(this)).Dispose();
                    // Any exception from the key sequence or the dictionary first disposes the key
                    // enumerator, then is rethrown unchanged.
                    throw;
                }
            }
            
            private void DisposeOtherEnumerator() {
                // The state goes to -1 before disposing, so a second Dispose, or a MoveNext after
                // a failure, finds nothing left to release.
                state = -1;
                if (otherEnumerator != null) {
                    otherEnumerator.Dispose();
                }
            }
            
            TVal System.Collections.Generic.IEnumerator<TVal>.Current {
                [System.Diagnostics.DebuggerHiddenAttribute()]
                get {
                    return current;
                }
            }
            
            [System.Diagnostics.DebuggerHiddenAttribute()]
            void System.Collections.IEnumerator.Reset() {
                throw new System.NotSupportedException();
            }

            object System.Collections.IEnumerator.Current {
                [System.Diagnostics.DebuggerHiddenAttribute()]
                get {
                    return current;
                }
            }
            
            [System.Diagnostics.DebuggerHiddenAttribute()]
            System.Collections.Generic.IEnumerator<TVal> System.Collections.Generic.IEnumerable<TVal>.GetEnumerator() {
                adb<TKey, TVal> a;
                if (((state == -2) 
                            && (initialThreadId == System.Environment.CurrentManagedThreadId))) {
                    state = 0;
                    a = this;
                }
                else {
                    // A new instance gets state 0 and the current thread id from its constructor,
                    // so it starts from the first key no matter how far this object has advanced.
                    a = new adb<TKey, TVal>(0);
                }
                a.source = gxc;
                a.other = gxb;
                return a;
            }
            
            [System.Diagnostics.DebuggerHiddenAttribute()]
            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
                return ((System.Collections.Generic.IEnumerable<TVal>)(this)).GetEnumerator();
            }
        }

        /// <summary>
        /// Reverse-lookup counterpart of adb: for each incoming value, it yields
        /// source.GetKeyFromValue in input order. Reuse, state codes and disposal work as in adb.
        /// </summary>
        private sealed class ade<TKey, TVal> : System.Collections.Generic.IEnumerable<TKey>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<TKey>, System.Collections.IEnumerator, System.IDisposable {
            
            private int state;
            
            private TKey current;
            
            private int initialThreadId;
            
            private System.Collections.Generic.IEnumerable<TVal> other;
            
            public System.Collections.Generic.IEnumerable<TVal> gxj;

            private TwoWayCollections.TwoWayDictionary<TKey, TVal> source;

            public TwoWayCollections.TwoWayDictionary<TKey, TVal> gxk;
            
            private System.Collections.Generic.IEnumerator<TVal> otherEnumerator;
            
            [System.Diagnostics.DebuggerHiddenAttribute()]
            public ade(int initialState) {
                Lraj.eraw.uYtZJ6();
                state = initialState;
                initialThreadId = System.Environment.CurrentManagedThreadId;
            }
            
            [System.Diagnostics.DebuggerHiddenAttribute()]
            void System.IDisposable.Dispose() {
                int current = state;
                if (current == -3 || current == 1) {
                    try {
                    }
                    finally {
                        DisposeOtherEnumerator();
                    }
                }
            }

            bool System.Collections.IEnumerator.MoveNext() {
                try {
                    switch (state) {
                        case 0:
                            state = -1;
                            // The value enumerator is opened only on the first MoveNext, not in
                            // GetEnumerator, so merely getting an enumerator never reads other.
                            otherEnumerator = other.GetEnumerator();
                            state = -3;
                            break;
                        case 1:
                            state = -3;
                            break;
                        default:
                            return false;
                    }
                    // Only a value for which source.ContainsValue returns true produces an item, and that
                    // item is the key GetKeyFromValue maps it to. Any other value is skipped, so
                    // the output can be shorter than the input sequence.
                    while (otherEnumerator.MoveNext()) {
                        TVal value = otherEnumerator.Current;
                        if (source.ContainsValue(value)) {
                            current = source.GetKeyFromValue(value);
                            state = 1;
                            return true;
                        }
                    }
                    // After the last value, disposing and nulling the enumerator leaves state -1,
                    // so Dispose from a foreach that ran to the end has nothing to repeat.
                    DisposeOtherEnumerator();
                    otherEnumerator = null;
                    return false;
                }
                catch {
                    ((System.IDisposable)(this)).Dispose();
                    throw;
                }
            }
            
            private void DisposeOtherEnumerator() {
                state = -1;
                if (otherEnumerator != null) {
                    otherEnumerator.Dispose();
                }
            }
            
            TKey System.Collections.Generic.IEnumerator<TKey>.Current {
                [System.Diagnostics.DebuggerHiddenAttribute()]
                get {
                    return current;
                }
            }
            
            [System.Diagnostics.DebuggerHiddenAttribute()]
            void System.Collections.IEnumerator.Reset() {
                throw new System.NotSupportedException();
            }

            object System.Collections.IEnumerator.Current {
                [System.Diagnostics.DebuggerHiddenAttribute()]
                get {
                    return current;
                }
            }
            
            [System.Diagnostics.DebuggerHiddenAttribute()]
            System.Collections.Generic.IEnumerator<TKey> System.Collections.Generic.IEnumerable<TKey>.GetEnumerator() {
                ade<TKey, TVal> a;
                if (((state == -2) 
                            && (initialThreadId == System.Environment.CurrentManagedThreadId))) {
                    state = 0;
                    a = this;
                }
                else {
                    a = new ade<TKey, TVal>(0);
                }
                // Both the dictionary and the value sequence are copied, so every enumerator from
                // the same enumerable reads the same inputs with its own position.
                a.source = gxk;
                a.other = gxj;
                return a;
            }
            
            [System.Diagnostics.DebuggerHiddenAttribute()]
            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
                return ((System.Collections.Generic.IEnumerable<TKey>)(this)).GetEnumerator();
            }
        }

        /// <summary>
        /// Projects a sequence of key-value pairs onto their keys one for one. [(a, 1), (b, 2)]
        /// yields a and then b, duplicates are kept, and an empty input ends on the first call.
        /// </summary>
        private sealed class adf<TKey, TValue> : System.Collections.Generic.IEnumerable<TKey>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<TKey>, System.Collections.IEnumerator, System.IDisposable {
            
            private int state;
            
            private TKey current;
            
            private int initialThreadId;
            
            private System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<TKey, TValue>> keyValuePairs;
            
            public System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<TKey, TValue>> gxr;

            private System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<TKey, TValue>> pairEnumerator;
            
            [System.Diagnostics.DebuggerHiddenAttribute()]
            public adf(int initialState) {
                Lraj.eraw.uYtZJ6();
                state = initialState;
                initialThreadId = System.Environment.CurrentManagedThreadId;
            }
            
            [System.Diagnostics.DebuggerHiddenAttribute()]
            void System.IDisposable.Dispose() {
                int current = state;
                if (current == -3 || current == 1) {
                    try {
                    }
                    finally {
                        DisposePairEnumerator();
                    }
                }
            }

            bool System.Collections.IEnumerator.MoveNext() {
                try {
                    switch (state) {
                        case 0:
                            state = -1;
                            pairEnumerator = keyValuePairs.GetEnumerator();
                            state = -3;
                            break;
                        case 1:
                            state = -3;
                            break;
                        default:
                            return false;
                    }
                    // There is no filter here, so an if replaces the loop used in adb and ade:
                    // each call either yields the next pair's key or finishes.
                    if (pairEnumerator.MoveNext()) {
                        System.Collections.Generic.KeyValuePair<TKey, TValue> pair = pairEnumerator.Current;
                        current = pair.Key;
                        state = 1;
                        return true;
                    }
                    // Once the pairs are exhausted, the enumerator is released here rather than
                    // waiting for Dispose, and state -1 stops further calls.
                    DisposePairEnumerator();
                    pairEnumerator = null;
                    return false;
                }
                catch {
                    ((System.IDisposable)(this)).Dispose();
                    throw;
                }
            }
            
            private void DisposePairEnumerator() {
                state = -1;
                if (pairEnumerator != null) {
                    pairEnumerator.Dispose();
                }
            }
            
            TKey System.Collections.Generic.IEnumerator<TKey>.Current {
                [System.Diagnostics.DebuggerHiddenAttribute()]
                get {
                    return current;
                }
            }
            
            [System.Diagnostics.DebuggerHiddenAttribute()]
            void System.Collections.IEnumerator.Reset() {
                throw new System.NotSupportedException();
            }

            object System.Collections.IEnumerator.Current {
                [System.Diagnostics.DebuggerHiddenAttribute()]
                get {
                    return current;
                }
            }
            
            [System.Diagnostics.DebuggerHiddenAttribute()]
            System.Collections.Generic.IEnumerator<TKey> System.Collections.Generic.IEnumerable<TKey>.GetEnumerator() {
                adf<TKey, TValue> a;
                if (((state == -2) 
                            && (initialThreadId == System.Environment.CurrentManagedThreadId))) {
                    state = 0;
                    a = this;
                }
                else {
                    a = new adf<TKey, TValue>(0);
                }
                // Only the pair sequence is copied. The pair enumerator is created later, by the
                // first MoveNext.
                a.keyValuePairs = gxr;
                return a;
            }

            [System.Diagnostics.DebuggerHiddenAttribute()]
            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
                return ((System.Collections.Generic.IEnumerable<TKey>)(this)).GetEnumerator();
            }
        }

        private sealed partial class adg<TKey, TValue> : System.Collections.Generic.IEnumerable<TValue>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<TValue>, System.Collections.IEnumerator, System.IDisposable {
            
            /// <summary>
            /// gxu holds the state code that Dispose checks; -3 and 1 are the values that lead it
            /// to call gxz.
            /// </summary>
            private int gxu;
            
            private TValue gxv;
            
            private int gxw;
            
            private System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<TKey, TValue>> keyValuePairs;
            
            /// <summary>
            /// gxx holds the pair sequence given to the enumerable, while keyValuePairs is the
            /// field of the same type kept alongside it.
            /// </summary>
            public System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<TKey, TValue>> gxx;

            private System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<TKey, TValue>> gxy;

            private static object otNN;
            
            [System.Diagnostics.DebuggerHiddenAttribute()]
            void System.IDisposable.Dispose() {
                int current = gxu;
                // Dispose calls gxz only when gxu is -3 or 1. In any other state, it returns
                // without doing anything.
                if (current == -3 || current == 1) {
                    try {
                    }
                    finally {
                        gxz();
                    }
                }
            }
        }
    }
}
