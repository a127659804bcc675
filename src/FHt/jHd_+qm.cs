/*
 * Provides lazy sequence operators as hand-written iterator classes nested in jHD. The operators
 * take a leading count of items, skip a leading run that passes a predicate, take a leading run
 * that passes, take items up to and including the first that fails, and walk a list backwards.
 * Small holders forward a value to a stored VHP function returning double, int or long. Each
 * iterator class is both the sequence and its cursor: an int state field drives MoveNext, and
 * GetEnumerator hands out the object itself only when its state is -2 on the creating thread,
 * otherwise a fresh instance in state 0. Inputs arrive through public fields and are copied into
 * private working fields when an enumerator is handed out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using kHp;
using Lraj;

namespace FHt
{
    public static partial class jHD
    {
        private sealed partial class acm<T> : IEnumerable<T>, IEnumerable, IEnumerator<T>, IEnumerator, IDisposable
        {
            /// <summary>
            /// Yields items from the front of source until count of them have been returned. With
            /// count 2 over a, b, c, the first two calls yield a and b, and the third reads c,
            /// finds gva equal to count and stops. The constructor records the starting state and
            /// the creating thread id, which GetEnumerator compares before reusing this instance.
            /// </summary>
            [DebuggerHidden]
            public acm(int state)
            {
                eraw.uYtZJ6();
                this.guv = state;
                this.gux = Environment.CurrentManagedThreadId;
            }

            /// <summary>
            /// Releases the source enumerator only in states -3 and 1, the states in which one has
            /// been opened and not yet released; in 0, -1 or -2 there is nothing to dispose, and a
            /// repeated call does nothing because DisposeSource has already set state -1.
            /// </summary>
            [DebuggerHidden]
            void IDisposable.Dispose()
            {
                int state = this.guv;
                if (state == -3 || state == 1)
                {
                    try
                    {
                    }
                    finally
                    {
                        this.DisposeSource();
                    }
                }
            }

            /// <summary>
            /// Advances one step. State 0 opens the source and zeroes the counter, state 1 bumps
            /// the counter for the item about to be read, and any other state returns false at
            /// once. handled is set on every normal exit, so the finally block runs Dispose only
            /// when an exception escapes.
            /// </summary>
            bool IEnumerator.MoveNext()
            {
                bool handled = false;
                try
                {
                    switch (this.guv)
                    {
                        case 0:
                            // State stays -1 while the source's GetEnumerator runs, so if that
                            // call throws, Dispose sees -1 and leaves the unassigned gvb alone.
                            this.guv = -1;
                            this.gva = 0;
                            this.gvb = this.source.GetEnumerator();
                            // State -3 marks an open source enumerator between yields; Dispose and
                            // the exception path rely on it to know there is something to release.
                            this.guv = -3;
                            break;

                        case 1:
                            this.guv = -3;
                            this.gva = this.gva + 1;
                            break;

                        default:
                            handled = true;
                            return false;
                    }

                    // The source is advanced before the counter is tested, so the item after the
                    // last one taken is still read from the source; with count 0 or below, the
                    // first call reads one item and then returns false.
                    if (((IEnumerator)this.gvb).MoveNext())
                    {
                        T item = this.gvb.Current;
                        // gva counts items already yielded, so with count 2 the values 0 and 1
                        // pass and 2 ends the sequence.
                        if (this.gva < this.count)
                        {
                            this.guw = item;
                            this.guv = 1;
                            handled = true;
                            return true;
                        }

                        // Reaching the limit disposes the source and sets state -1, so every later
                        // call falls to the default case and returns false.
                        this.DisposeSource();
                        handled = true;
                        return false;
                    }

                    // Source exhausted: it is disposed and the reference dropped, leaving state
                    // -1.
                    this.DisposeSource();
                    this.gvb = null;
                    handled = true;
                    return false;
                }
                finally
                {
                    // An exception from the source's GetEnumerator, MoveNext or Current reaches
                    // here with handled still false, so the source is released before the
                    // exception propagates.
                    if (!handled)
                    {
                        ((IDisposable)this).Dispose();
                    }
                }
            }

            /// <summary>
            /// Sets state -1 before disposing, so a later Dispose finds a finished state and does
            /// not release the source a second time.
            /// </summary>
            private void DisposeSource()
            {
                this.guv = -1;
                if (this.gvb != null)
                {
                    ((IDisposable)this.gvb).Dispose();
                }
            }

            /// <summary>
            /// Returns the value stored by the last call that returned true; before the first such
            /// call or after the end it returns whatever was last stored.
            /// </summary>
            T IEnumerator<T>.Current
            {
                [DebuggerHidden]
                get
                {
                    return this.guw;
                }
            }

            /// <summary>
            /// Restarting is not supported; a new pass needs a new call to GetEnumerator.
            /// </summary>
            [DebuggerHidden]
            void IEnumerator.Reset()
            {
                throw new NotSupportedException();
            }

            object IEnumerator.Current
            {
                [DebuggerHidden]
                get
                {
                    return this.guw;
                }
            }

            [DebuggerHidden]
            IEnumerator<T> IEnumerable<T>.GetEnumerator()
            {
                acm<T> enumerator;
                // The instance reuses itself only from state -2 on the thread that created it; in
                // every other case a new instance starting at state 0 gives this enumeration its
                // own cursor.
                if (this.guv == -2 && this.gux == Environment.CurrentManagedThreadId)
                {
                    this.guv = 0;
                    enumerator = this;
                }
                else
                {
                    enumerator = new acm<T>(0);
                }

                // The inputs are copied into the enumerator's working fields, so the values held
                // by the sequence object stay as they were for later enumerations.
                enumerator.source = this.guy;
                enumerator.count = this.guz;
                return enumerator;
            }

            [DebuggerHidden]
            IEnumerator IEnumerable.GetEnumerator()
            {
                return ((IEnumerable<T>)this).GetEnumerator();
            }
        }

        private sealed partial class acn<T> : IEnumerable<T>, IEnumerable, IEnumerator<T>, IEnumerator, IDisposable
        {
            /// <summary>
            /// Skips items from the front of source while predicate returns true, then yields every
            /// remaining item. gvd is the state, gvf the creating thread id, gvg and gvh the inputs
            /// copied into source and predicate by GetEnumerator.
            /// </summary>
            private int gvd;
            private T current;
            private int gvf;
            private IEnumerable<T> source;
            public IEnumerable<T> gvg;
            private VHP<T, bool> predicate;
            public VHP<T, bool> gvh;
            /// <summary>
            /// True until the first item that fails predicate; after that no item is tested again.
            /// </summary>
            private bool skipping;
            private IEnumerator<T> enumerator;

            [DebuggerHidden]
            void IDisposable.Dispose()
            {
                int state = this.gvd;
                if (state == -3 || state == 1)
                {
                    try
                    {
                    }
                    finally
                    {
                        // Runs only in states -3 and 1, when an enumerator has been opened and not
                        // yet released.
                        this.DisposeEnumerator();
                    }
                }
            }

            bool IEnumerator.MoveNext()
            {
                bool handled = false;
                try
                {
                    switch (this.gvd)
                    {
                        case 0:
                            this.gvd = -1;
                            this.skipping = true;
                            // State is -1 during this call, so a throw here leaves Dispose with
                            // nothing to release.
                            this.enumerator = this.source.GetEnumerator();
                            this.gvd = -3;
                            break;

                        case 1:
                            this.gvd = -3;
                            break;

                        default:
                            handled = true;
                            return false;
                    }

                    while (((IEnumerator)this.enumerator).MoveNext())
                    {
                        T item = this.enumerator.Current;
                        // Once skipping is false, the && short-circuits and predicate is not
                        // called again. With predicate x < 3 over 1, 2, 5, 1, the values 1 and 2
                        // are skipped, then 5 and the final 1 are both yielded even though 1
                        // passes.
                        if (this.skipping && !this.predicate.Invoke(item))
                        {
                            this.skipping = false;
                        }

                        if (this.skipping)
                        {
                            continue;
                        }

                        this.current = item;
                        this.gvd = 1;
                        handled = true;
                        return true;
                    }

                    // Source exhausted, including when every item passed predicate: nothing is
                    // yielded, the enumerator is released and state becomes -1.
                    this.DisposeEnumerator();
                    this.enumerator = null;
                    handled = true;
                    return false;
                }
                finally
                {
                    // An exception from predicate or the source reaches here unhandled, so the
                    // source enumerator is disposed before it propagates.
                    if (!handled)
                    {
                        ((IDisposable)this).Dispose();
                    }
                }
            }

            private void DisposeEnumerator()
            {
                this.gvd = -1;
                if (this.enumerator != null)
                {
                    ((IDisposable)this.enumerator).Dispose();
                }
            }

            T IEnumerator<T>.Current
            {
                [DebuggerHidden]
                get
                {
                    return this.current;
                }
            }

            [DebuggerHidden]
            void IEnumerator.Reset()
            {
                throw new NotSupportedException();
            }

            object IEnumerator.Current
            {
                [DebuggerHidden]
                get
                {
                    return this.current;
                }
            }

            [DebuggerHidden]
            IEnumerator<T> IEnumerable<T>.GetEnumerator()
            {
                acn<T> result;
                // Same reuse rule as the other iterators: self only from state -2 on the creating
                // thread, otherwise a fresh instance.
                if (this.gvd == -2 && this.gvf == Environment.CurrentManagedThreadId)
                {
                    this.gvd = 0;
                    result = this;
                }
                else
                {
                    result = new acn<T>(0);
                }

                result.source = this.gvg;
                result.predicate = this.gvh;
                return result;
            }

            [DebuggerHidden]
            IEnumerator IEnumerable.GetEnumerator()
            {
                return ((IEnumerable<T>)this).GetEnumerator();
            }
        }

        /// <summary>
        /// Yields items from the front of source while predicate returns true and stops at the
        /// first item that fails, which is read but not yielded. With x &lt; 3 over 1, 2, 5, 1, the
        /// values 1 and 2 are yielded and the final 1 is never read.
        /// </summary>
        private sealed class aco<T> : IEnumerable<T>, IEnumerable, IEnumerator<T>, IEnumerator, IDisposable
        {
            private int state;
            private T current;
            private int initialThreadId;
            private IEnumerable<T> source;
            public IEnumerable<T> gvo;
            private VHP<T, bool> predicate;
            public VHP<T, bool> gvp;
            private IEnumerator<T> enumerator;

            [DebuggerHidden]
            public aco(int state)
            {
                eraw.uYtZJ6();
                this.state = state;
                this.initialThreadId = Environment.CurrentManagedThreadId;
            }

            [DebuggerHidden]
            void IDisposable.Dispose()
            {
                int currentState = this.state;
                if (currentState == -3 || currentState == 1)
                {
                    try
                    {
                    }
                    finally
                    {
                        this.DisposeEnumerator();
                    }
                }
            }

            bool IEnumerator.MoveNext()
            {
                bool handled = false;
                try
                {
                    switch (this.state)
                    {
                        case 0:
                            this.state = -1;
                            // Opening the source under state -1 means a throw from GetEnumerator
                            // leaves Dispose with nothing to release.
                            this.enumerator = this.source.GetEnumerator();
                            this.state = -3;
                            break;

                        case 1:
                            this.state = -3;
                            break;

                        default:
                            handled = true;
                            return false;
                    }

                    if (((IEnumerator)this.enumerator).MoveNext())
                    {
                        T item = this.enumerator.Current;
                        // The failing item ends the sequence: the enumerator is disposed and state
                        // set to -1, though the reference is kept, unlike the exhausted path.
                        if (!this.predicate.Invoke(item))
                        {
                            this.DisposeEnumerator();
                            handled = true;
                            return false;
                        }

                        this.current = item;
                        this.state = 1;
                        handled = true;
                        return true;
                    }

                    this.DisposeEnumerator();
                    this.enumerator = null;
                    handled = true;
                    return false;
                }
                finally
                {
                    // Exceptions from predicate or the source dispose the enumerator here before
                    // they propagate.
                    if (!handled)
                    {
                        ((IDisposable)this).Dispose();
                    }
                }
            }

            private void DisposeEnumerator()
            {
                this.state = -1;
                if (this.enumerator != null)
                {
                    ((IDisposable)this.enumerator).Dispose();
                }
            }

            T IEnumerator<T>.Current
            {
                [DebuggerHidden]
                get
                {
                    return this.current;
                }
            }

            [DebuggerHidden]
            void IEnumerator.Reset()
            {
                throw new NotSupportedException();
            }

            object IEnumerator.Current
            {
                [DebuggerHidden]
                get
                {
                    return this.current;
                }
            }

            [DebuggerHidden]
            IEnumerator<T> IEnumerable<T>.GetEnumerator()
            {
                aco<T> result;
                // Hands out itself only from state -2 on the creating thread; the inputs gvo and
                // gvp are copied into the enumerator's working fields.
                if (this.state == -2 && this.initialThreadId == Environment.CurrentManagedThreadId)
                {
                    this.state = 0;
                    result = this;
                }
                else
                {
                    result = new aco<T>(0);
                }

                result.source = this.gvo;
                result.predicate = this.gvp;
                return result;
            }

            [DebuggerHidden]
            IEnumerator IEnumerable.GetEnumerator()
            {
                return ((IEnumerable<T>)this).GetEnumerator();
            }
        }

        /// <summary>
        /// Yields items until one fails predicate, including that failing item. The test for an
        /// item runs on the next call, after the item has been returned. With x &lt; 3 over 1, 2,
        /// 5, 1, the values 1, 2 and 5 are yielded, and the following call tests 5 and stops.
        /// </summary>
        private sealed class acp<T> : IEnumerable<T>, IEnumerable, IEnumerator<T>, IEnumerator, IDisposable
        {
            private int state;
            private T current;
            private int initialThreadId;
            private IEnumerable<T> source;
            public IEnumerable<T> gvv;
            private VHP<T, bool> predicate;
            public VHP<T, bool> gvw;
            private IEnumerator<T> enumerator;
            /// <summary>
            /// Holds the item yielded last so the next MoveNext can test it; cleared once it
            /// passes.
            /// </summary>
            private T lastItem;

            [DebuggerHidden]
            public acp(int state)
            {
                eraw.uYtZJ6();
                this.state = state;
                this.initialThreadId = Environment.CurrentManagedThreadId;
            }

            [DebuggerHidden]
            void IDisposable.Dispose()
            {
                int currentState = this.state;
                if (currentState == -3 || currentState == 1)
                {
                    try
                    {
                    }
                    finally
                    {
                        this.DisposeEnumerator();
                    }
                }
            }

            bool IEnumerator.MoveNext()
            {
                bool handled = false;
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
                            this.state = -3;
                            // Predicate runs on the item handed out by the previous call. If the
                            // caller never asks for another item, the failing item's test never
                            // runs.
                            if (!this.predicate.Invoke(this.lastItem))
                            {
                                this.DisposeEnumerator();
                                handled = true;
                                return false;
                            }

                            // The passed item is no longer needed, so lastItem is reset to default
                            // before the next item is fetched.
                            this.lastItem = default(T);
                            break;

                        default:
                            handled = true;
                            return false;
                    }

                    if (((IEnumerator)this.enumerator).MoveNext())
                    {
                        // The item is stored both as current and as lastItem; current is what
                        // callers read, and lastItem is what the next call tests.
                        this.lastItem = this.enumerator.Current;
                        this.current = this.lastItem;
                        this.state = 1;
                        handled = true;
                        return true;
                    }

                    this.DisposeEnumerator();
                    this.enumerator = null;
                    handled = true;
                    return false;
                }
                finally
                {
                    // Exceptions from predicate or the source dispose the enumerator before
                    // propagating.
                    if (!handled)
                    {
                        ((IDisposable)this).Dispose();
                    }
                }
            }

            private void DisposeEnumerator()
            {
                this.state = -1;
                if (this.enumerator != null)
                {
                    ((IDisposable)this.enumerator).Dispose();
                }
            }

            T IEnumerator<T>.Current
            {
                [DebuggerHidden]
                get
                {
                    return this.current;
                }
            }

            [DebuggerHidden]
            void IEnumerator.Reset()
            {
                throw new NotSupportedException();
            }

            object IEnumerator.Current
            {
                [DebuggerHidden]
                get
                {
                    return this.current;
                }
            }

            [DebuggerHidden]
            IEnumerator<T> IEnumerable<T>.GetEnumerator()
            {
                acp<T> result;
                // Same reuse rule: self from state -2 on the creating thread, else a new instance;
                // gvv and gvw become source and predicate.
                if (this.state == -2 && this.initialThreadId == Environment.CurrentManagedThreadId)
                {
                    this.state = 0;
                    result = this;
                }
                else
                {
                    result = new acp<T>(0);
                }

                result.source = this.gvv;
                result.predicate = this.gvw;
                return result;
            }

            [DebuggerHidden]
            IEnumerator IEnumerable.GetEnumerator()
            {
                return ((IEnumerable<T>)this).GetEnumerator();
            }
        }

        /// <summary>
        /// Wraps a VHP function returning double so gwa can pass one value through it; transformer
        /// must be set before gwa is called.
        /// </summary>
        private sealed class acq<T>
        {
            public VHP<T, double> transformer;

            public acq()
            {
                eraw.uYtZJ6();
            }

            internal double gwa(T val)
            {
                return this.transformer.Invoke(val);
            }
        }

        /// <summary>
        /// Same as acq, but for a VHP function returning int, called through gwb.
        /// </summary>
        private sealed class acr<T>
        {
            public VHP<T, int> transformer;

            public acr()
            {
                eraw.uYtZJ6();
            }

            internal int gwb(T val)
            {
                return this.transformer.Invoke(val);
            }
        }

        /// <summary>
        /// Same as acq, but for a VHP function returning long, called through gwc.
        /// </summary>
        private sealed class acs<T>
        {
            public VHP<T, long> transformer;

            public acs()
            {
                eraw.uYtZJ6();
            }

            internal long gwc(T val)
            {
                return this.transformer.Invoke(val);
            }
        }

        /// <summary>
        /// Yields the items of a list from last to first by index. With three items it reads
        /// indexes 2, 1, 0 and then stops; an empty list gives -1 on the first call and yields
        /// nothing.
        /// </summary>
        private sealed class acu<T> : IEnumerable<T>, IEnumerable, IEnumerator<T>, IEnumerator, IDisposable
        {
            private int state;
            private T current;
            private int initialThreadId;
            private IList<T> source;
            public IList<T> gwg;
            private int index;

            [DebuggerHidden]
            public acu(int state)
            {
                eraw.uYtZJ6();
                this.state = state;
                this.initialThreadId = Environment.CurrentManagedThreadId;
            }

            /// <summary>
            /// Empty because this iterator opens no inner enumerator; it only indexes into the
            /// list.
            /// </summary>
            [DebuggerHidden]
            void IDisposable.Dispose()
            {
            }

            bool IEnumerator.MoveNext()
            {
                switch (this.state)
                {
                    case 0:
                        this.state = -1;
                        // Count is read once, on the first call, and the index only counts down
                        // from there.
                        this.index = this.source.Count - 1;
                        break;

                    case 1:
                        // State -1 is held while the index moves, so if the indexer throws, the
                        // iterator is left finished.
                        this.state = -1;
                        this.index = this.index - 1;
                        break;

                    default:
                        return false;
                }

                // An index below zero means every item has been yielded; state stays -1, so later
                // calls return false.
                if (this.index < 0)
                {
                    return false;
                }

                // Each item is read through the list indexer at the moment it is yielded.
                this.current = this.source[this.index];
                this.state = 1;
                return true;
            }

            T IEnumerator<T>.Current
            {
                [DebuggerHidden]
                get
                {
                    return this.current;
                }
            }

            [DebuggerHidden]
            void IEnumerator.Reset()
            {
                throw new NotSupportedException();
            }

            object IEnumerator.Current
            {
                [DebuggerHidden]
                get
                {
                    return this.current;
                }
            }

            [DebuggerHidden]
            IEnumerator<T> IEnumerable<T>.GetEnumerator()
            {
                acu<T> result;
                // Reuses itself only from state -2 on the creating thread; gwg becomes the list to
                // walk.
                if (this.state == -2 && this.initialThreadId == Environment.CurrentManagedThreadId)
                {
                    this.state = 0;
                    result = this;
                }
                else
                {
                    result = new acu<T>(0);
                }

                result.source = this.gwg;
                return result;
            }

            [DebuggerHidden]
            IEnumerator IEnumerable.GetEnumerator()
            {
                return ((IEnumerable<T>)this).GetEnumerator();
            }
        }

        private sealed partial class acv<T> : IEnumerable<T>, IEnumerable, IEnumerator<T>, IEnumerator, IDisposable
        {
            private int gwi;
            private T gwj;
            private int gwk;
            private T[] source;
            public T[] gwl;
            private int gwn;
            internal static object StgW;

            /// <summary>
            /// Empty because the fields of this class are an array, ints and one static object,
            /// none of which holds a disposable enumerator.
            /// </summary>
            [DebuggerHidden]
            void IDisposable.Dispose()
            {
            }
        }
    }
}
