/*
 * Five lazy filters yield, in source order, the elements of a source sequence that pass a test
 * against a second collection: a sequence checked through mVap.IVRU, a zVPW.PVPe set, a sequence
 * checked by a projected key, an array checked through mVap.IVRU, and the keys of a Dictionary.
 * Each filter is one object that serves as both the enumerable and its enumerator, driven by an
 * integer state: 0 for a fresh enumerator, -3 while walking the source, 1 after handing out an
 * element, -1 when finished, and -2 for an object GetEnumerator may hand out as itself. A creator
 * fills the public *Parameter fields, and GetEnumerator copies them into private working fields.
 * Nothing records what has already been yielded, so a passing element that repeats in the source
 * is yielded each time. TwoSequenceIterator uses the same state codes and the same rule for when
 * disposal acts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace eVaz
{
    public static partial class mVap
    {
        /// <summary>
        /// Yields each source element for which mVap.IVRU(other, element) returns false, testing
        /// elements one at a time as the caller pulls them. Example: if IVRU reports true only for
        /// 7, the source [4, 7, 4, 9] yields 4, 4, 9, and the repeated 4 is kept.
        /// </summary>
        private sealed class ExceptIterator<T> : System.Collections.Generic.IEnumerable<T>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<T>, System.Collections.IEnumerator, System.IDisposable
        {
            /// <summary>
            /// -2 means the object may be handed out as its own enumerator. 0 means ready to open
            /// the source. -3 means the source enumerator is open and being read. 1 means the walk
            /// is suspended after a yield. -1 means finished or released.
            /// </summary>
            private int state;
            private T current;
            /// <summary>
            /// GetEnumerator reuses this instance only on this same thread, so two threads
            /// enumerating one enumerable each get a separate object.
            /// </summary>
            private int initialThreadId;
            private System.Collections.Generic.IEnumerable<T> source;
            /// <summary>
            /// Written by the creator and read only by GetEnumerator, which copies it into
            /// whichever instance it returns; each enumeration therefore starts from the value
            /// present when GetEnumerator is called.
            /// </summary>
            public System.Collections.Generic.IEnumerable<T> sourceParameter;
            private System.Collections.Generic.IEnumerable<T> other;
            public System.Collections.Generic.IEnumerable<T> otherParameter;
            /// <summary>
            /// Opened by the first MoveNext and kept open across calls. It is null before that and
            /// is set to null again once the source is exhausted.
            /// </summary>
            private System.Collections.Generic.IEnumerator<T> enumerator;

            /// <summary>
            /// After MoveNext returns false this still holds the last yielded element, or
            /// default(T) if nothing was yielded.
            /// </summary>
            T System.Collections.Generic.IEnumerator<T>.Current { [System.Diagnostics.DebuggerHiddenAttribute] get { return current; } }
            object System.Collections.IEnumerator.Current { [System.Diagnostics.DebuggerHiddenAttribute] get { return current; } }

            [System.Diagnostics.DebuggerHiddenAttribute]
            public ExceptIterator(int initialState)
            {
                // MTTr runs before any field is set, once for every instance, including the fresh
                // ones GetEnumerator creates.
                dLvA.DLvO.MTTr();
                state = initialState;
                initialThreadId = System.Environment.CurrentManagedThreadId;
            }

            [System.Diagnostics.DebuggerHiddenAttribute]
            void System.IDisposable.Dispose()
            {
                // The source enumerator is open only in states -3 and 1. In any other state there
                // is nothing to release, so disposing before enumeration, or a second time, does
                // nothing.
                if (state == -3 || state == 1)
                {
                    ReleaseEnumerator();
                }
            }

            bool System.Collections.IEnumerator.MoveNext()
            {
                bool completed = false;
                try
                {
                    // State 0 opens the source and state 1 resumes the suspended loop. Any other
                    // state returns false without touching the source, so calls after the end keep
                    // returning false.
                    switch (state)
                    {
                        case 0:
                            // State stays -1 while source.GetEnumerator runs, so if that call
                            // throws, the Dispose in finally finds no open enumerator and skips
                            // the release.
                            state = -1;
                            enumerator = source.GetEnumerator();
                            // From here on the enumerator counts as open, so any failure releases
                            // it.
                            state = -3;
                            break;
                        case 1:
                            // Resuming goes back to -3 before reading further. An exception from
                            // the source or from the test can then still reach the release in
                            // Dispose.
                            state = -3;
                            break;
                        default:
                            completed = true;
                            return false;
                    }
                    // Matched elements are skipped inside this loop, so one MoveNext call may read
                    // many source elements before returning one. An empty source falls straight
                    // through to the release.
                    while (enumerator.MoveNext())
                    {
                        T item = enumerator.Current;
                        // The test runs once for every source element on each enumeration, and a
                        // true result drops the element.
                        if (mVap.IVRU<T>(other, item))
                        {
                            continue;
                        }
                        current = item;
                        // State 1 lets the next MoveNext continue this loop at the following
                        // source element instead of reopening the source.
                        state = 1;
                        completed = true;
                        return true;
                    }
                    // The release sets state to -1 first, so later MoveNext calls return false at
                    // once and Dispose does nothing.
                    ReleaseEnumerator();
                    enumerator = null;
                    completed = true;
                    return false;
                }
                finally
                {
                    // completed stays false only when an exception escapes the try block.
                    // Disposing here closes the source enumerator before the exception reaches the
                    // caller.
                    if (!completed)
                    {
                        ((System.IDisposable)this).Dispose();
                    }
                }
            }

            /// <summary>
            /// State becomes -1 before the enumerator is disposed, so a later Dispose call skips
            /// the release and the source enumerator is disposed only once.
            /// </summary>
            private void ReleaseEnumerator()
            {
                state = -1;
                if (enumerator != null)
                {
                    enumerator.Dispose();
                }
            }

            [System.Diagnostics.DebuggerHiddenAttribute]
            void System.Collections.IEnumerator.Reset(){throw new System.NotSupportedException();}

            [System.Diagnostics.DebuggerHiddenAttribute]
            System.Collections.Generic.IEnumerator<T> System.Collections.Generic.IEnumerable<T>.GetEnumerator()
            {
                ExceptIterator<T> iterator;
                // The first call on the creating thread, while state is -2, reuses this object
                // with state 0. Any later call finds state 0, -3, 1 or -1, or runs on another
                // thread, and gets a new instance that starts at state 0.
                if (state == -2 && initialThreadId == System.Environment.CurrentManagedThreadId)
                {
                    state = 0;
                    iterator = this;
                }
                else
                {
                    iterator = new ExceptIterator<T>(0);
                }
                // The working fields are filled from the public parameters on every call,
                // including when this object is reused.
                iterator.source = sourceParameter;
                iterator.other = otherParameter;
                return iterator;
            }

            [System.Diagnostics.DebuggerHiddenAttribute]
            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                // The non-generic path returns the same object as the generic one, so both follow
                // the same reuse rule.
                return ((System.Collections.Generic.IEnumerable<T>)this).GetEnumerator();
            }
        }

        /// <summary>
        /// Same state machine as the filter above, but an element is skipped when
        /// set.Contains(element) is true. Example: with a set holding 2, the source [1, 2, 2, 3]
        /// yields 1, 3.
        /// </summary>
        private sealed class ExceptSetIterator<T> : System.Collections.Generic.IEnumerable<T>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<T>, System.Collections.IEnumerator, System.IDisposable
        {
            private int state;
            private T current;
            private int initialThreadId;
            private System.Collections.Generic.IEnumerable<T> source;
            public System.Collections.Generic.IEnumerable<T> sourceParameter;
            /// <summary>
            /// Working copy of setParameter, taken in GetEnumerator and read by Contains once for
            /// each source element.
            /// </summary>
            private zVPW.PVPe<T> set;
            public zVPW.PVPe<T> setParameter;
            private System.Collections.Generic.IEnumerator<T> enumerator;

            T System.Collections.Generic.IEnumerator<T>.Current { [System.Diagnostics.DebuggerHiddenAttribute] get { return current; } }
            object System.Collections.IEnumerator.Current { [System.Diagnostics.DebuggerHiddenAttribute] get { return current; } }

            [System.Diagnostics.DebuggerHiddenAttribute]
            public ExceptSetIterator(int initialState)
            {
                // Runs before the state is stored, as in every filter here.
                dLvA.DLvO.MTTr();
                state = initialState;
                initialThreadId = System.Environment.CurrentManagedThreadId;
            }

            [System.Diagnostics.DebuggerHiddenAttribute]
            void System.IDisposable.Dispose()
            {
                // Release only when the source enumerator is open (-3 or 1).
                if (state == -3 || state == 1)
                {
                    ReleaseEnumerator();
                }
            }

            bool System.Collections.IEnumerator.MoveNext()
            {
                bool completed = false;
                try
                {
                    switch (state)
                    {
                        case 0:
                            state = -1;
                            // source.GetEnumerator runs under state -1, so a throw here leaves
                            // nothing for Dispose to close.
                            enumerator = source.GetEnumerator();
                            state = -3;
                            break;
                        case 1:
                            // Resuming re-enters -3 so a failure while reading releases the
                            // enumerator.
                            state = -3;
                            break;
                        default:
                            completed = true;
                            return false;
                    }
                    while (enumerator.MoveNext())
                    {
                        T item = enumerator.Current;
                        // Contains is called for each element as it is read, on each enumeration;
                        // a true result drops the element.
                        if (set.Contains(item))
                        {
                            continue;
                        }
                        current = item;
                        state = 1;
                        completed = true;
                        return true;
                    }
                    // Exhausted: state goes to -1, so further MoveNext calls return false.
                    ReleaseEnumerator();
                    enumerator = null;
                    completed = true;
                    return false;
                }
                finally
                {
                    // Only an escaping exception leaves completed false, and the source enumerator
                    // is then closed before the exception propagates.
                    if (!completed)
                    {
                        ((System.IDisposable)this).Dispose();
                    }
                }
            }

            private void ReleaseEnumerator()
            {
                // -1 is set before the dispose call, so the enumerator is never disposed twice.
                state = -1;
                if (enumerator != null)
                {
                    enumerator.Dispose();
                }
            }

            [System.Diagnostics.DebuggerHiddenAttribute]
            void System.Collections.IEnumerator.Reset(){throw new System.NotSupportedException();}

            [System.Diagnostics.DebuggerHiddenAttribute]
            System.Collections.Generic.IEnumerator<T> System.Collections.Generic.IEnumerable<T>.GetEnumerator()
            {
                ExceptSetIterator<T> iterator;
                // Reuse needs both the -2 state and the creating thread; otherwise a fresh
                // instance at state 0 is built.
                if (state == -2 && initialThreadId == System.Environment.CurrentManagedThreadId)
                {
                    state = 0;
                    iterator = this;
                }
                else
                {
                    iterator = new ExceptSetIterator<T>(0);
                }
                iterator.source = sourceParameter;
                // set is refreshed from setParameter on each GetEnumerator call.
                iterator.set = setParameter;
                return iterator;
            }

            [System.Diagnostics.DebuggerHiddenAttribute]
            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return ((System.Collections.Generic.IEnumerable<T>)this).GetEnumerator();
            }
        }

        /// <summary>
        /// Compares a projected value but yields the original element: an element is skipped when
        /// mVap.IVRU(other, selector.Invoke(element)) is true. Example: with a selector giving a
        /// word's length and IVRU true only for 3, ["cat", "horse", "dog"] yields "horse".
        /// </summary>
        private sealed class ExceptByIterator<T, TOther> : System.Collections.Generic.IEnumerable<T>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<T>, System.Collections.IEnumerator, System.IDisposable
        {
            private int state;
            private T current;
            private int initialThreadId;
            private System.Collections.Generic.IEnumerable<T> source;
            public System.Collections.Generic.IEnumerable<T> sourceParameter;
            private System.Collections.Generic.IEnumerable<TOther> other;
            public System.Collections.Generic.IEnumerable<TOther> otherParameter;
            /// <summary>
            /// Working copy of selectorParameter. Its Invoke maps each source element to the TOther
            /// value that is tested.
            /// </summary>
            private LVaf.gVah<T, TOther> selector;
            public LVaf.gVah<T, TOther> selectorParameter;
            private System.Collections.Generic.IEnumerator<T> enumerator;

            T System.Collections.Generic.IEnumerator<T>.Current { [System.Diagnostics.DebuggerHiddenAttribute] get { return current; } }
            object System.Collections.IEnumerator.Current { [System.Diagnostics.DebuggerHiddenAttribute] get { return current; } }

            [System.Diagnostics.DebuggerHiddenAttribute]
            public ExceptByIterator(int initialState)
            {
                // Called first, before the state and thread are recorded.
                dLvA.DLvO.MTTr();
                state = initialState;
                initialThreadId = System.Environment.CurrentManagedThreadId;
            }

            [System.Diagnostics.DebuggerHiddenAttribute]
            void System.IDisposable.Dispose()
            {
                // Nothing is open outside states -3 and 1.
                if (state == -3 || state == 1)
                {
                    ReleaseEnumerator();
                }
            }

            bool System.Collections.IEnumerator.MoveNext()
            {
                bool completed = false;
                try
                {
                    switch (state)
                    {
                        case 0:
                            state = -1;
                            // The open happens under state -1, so if it fails, Dispose in finally
                            // has nothing to close.
                            enumerator = source.GetEnumerator();
                            state = -3;
                            break;
                        case 1:
                            // Back to -3 so an exception from the selector or the test still
                            // closes the source enumerator.
                            state = -3;
                            break;
                        default:
                            completed = true;
                            return false;
                    }
                    while (enumerator.MoveNext())
                    {
                        T item = enumerator.Current;
                        // The selector runs exactly once for each source element, before the test,
                        // on every enumeration. If it throws, the finally block closes the source
                        // enumerator.
                        if (mVap.IVRU<TOther>(other, selector.Invoke(item)))
                        {
                            continue;
                        }
                        current = item;
                        state = 1;
                        completed = true;
                        return true;
                    }
                    // End of source: release, so the object stays finished.
                    ReleaseEnumerator();
                    enumerator = null;
                    completed = true;
                    return false;
                }
                finally
                {
                    // Runs Dispose only when an exception left the try block.
                    if (!completed)
                    {
                        ((System.IDisposable)this).Dispose();
                    }
                }
            }

            private void ReleaseEnumerator()
            {
                // -1 first, so a later Dispose skips the release.
                state = -1;
                if (enumerator != null)
                {
                    enumerator.Dispose();
                }
            }

            [System.Diagnostics.DebuggerHiddenAttribute]
            void System.Collections.IEnumerator.Reset(){throw new System.NotSupportedException();}

            [System.Diagnostics.DebuggerHiddenAttribute]
            System.Collections.Generic.IEnumerator<T> System.Collections.Generic.IEnumerable<T>.GetEnumerator()
            {
                ExceptByIterator<T, TOther> iterator;
                // The same reuse rule as the other filters: state -2 and the creating thread, else
                // a new instance.
                if (state == -2 && initialThreadId == System.Environment.CurrentManagedThreadId)
                {
                    state = 0;
                    iterator = this;
                }
                else
                {
                    iterator = new ExceptByIterator<T, TOther>(0);
                }
                iterator.source = sourceParameter;
                iterator.other = otherParameter;
                // All three parameters are copied, so the selector used in a walk is the one
                // present at GetEnumerator time.
                iterator.selector = selectorParameter;
                return iterator;
            }

            [System.Diagnostics.DebuggerHiddenAttribute]
            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return ((System.Collections.Generic.IEnumerable<T>)this).GetEnumerator();
            }
        }

        /// <summary>
        /// Same walk as the first filter, but the other collection is held as a T[] and passed to
        /// mVap.IVRU with that type. Example: with other = [2] and IVRU true only for 2, the source
        /// [1, 2, 3] yields 1, 3.
        /// </summary>
        private sealed class ExceptArrayIterator<T> : System.Collections.Generic.IEnumerable<T>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<T>, System.Collections.IEnumerator, System.IDisposable
        {
            private int state;
            private T current;
            private int initialThreadId;
            private System.Collections.Generic.IEnumerable<T> source;
            public System.Collections.Generic.IEnumerable<T> sourceParameter;
            /// <summary>
            /// Working copy of otherParameter, refreshed on each GetEnumerator call.
            /// </summary>
            private T[] other;
            public T[] otherParameter;
            private System.Collections.Generic.IEnumerator<T> enumerator;

            T System.Collections.Generic.IEnumerator<T>.Current { [System.Diagnostics.DebuggerHiddenAttribute] get { return current; } }
            object System.Collections.IEnumerator.Current { [System.Diagnostics.DebuggerHiddenAttribute] get { return current; } }

            [System.Diagnostics.DebuggerHiddenAttribute]
            public ExceptArrayIterator(int initialState)
            {
                // Runs before any field is set, for each instance.
                dLvA.DLvO.MTTr();
                state = initialState;
                initialThreadId = System.Environment.CurrentManagedThreadId;
            }

            [System.Diagnostics.DebuggerHiddenAttribute]
            void System.IDisposable.Dispose()
            {
                // Closing matters only in the open states -3 and 1.
                if (state == -3 || state == 1)
                {
                    ReleaseEnumerator();
                }
            }

            bool System.Collections.IEnumerator.MoveNext()
            {
                bool completed = false;
                try
                {
                    switch (state)
                    {
                        case 0:
                            state = -1;
                            // State -1 during the open keeps a failed open from reaching the
                            // release.
                            enumerator = source.GetEnumerator();
                            state = -3;
                            break;
                        case 1:
                            // Resume as -3, so errors while reading still close the source.
                            state = -3;
                            break;
                        default:
                            completed = true;
                            return false;
                    }
                    while (enumerator.MoveNext())
                    {
                        T item = enumerator.Current;
                        // The array is passed to the test once for each source element; a true
                        // result drops the element.
                        if (mVap.IVRU<T>(other, item))
                        {
                            continue;
                        }
                        current = item;
                        state = 1;
                        completed = true;
                        return true;
                    }
                    // End of source: release and finish.
                    ReleaseEnumerator();
                    enumerator = null;
                    completed = true;
                    return false;
                }
                finally
                {
                    // completed is false only on an exception, so the source is closed before the
                    // exception propagates.
                    if (!completed)
                    {
                        ((System.IDisposable)this).Dispose();
                    }
                }
            }

            private void ReleaseEnumerator()
            {
                // -1 is set before the dispose call so the release cannot repeat.
                state = -1;
                if (enumerator != null)
                {
                    enumerator.Dispose();
                }
            }

            [System.Diagnostics.DebuggerHiddenAttribute]
            void System.Collections.IEnumerator.Reset(){throw new System.NotSupportedException();}

            [System.Diagnostics.DebuggerHiddenAttribute]
            System.Collections.Generic.IEnumerator<T> System.Collections.Generic.IEnumerable<T>.GetEnumerator()
            {
                ExceptArrayIterator<T> iterator;
                // The first enumeration on the creating thread reuses this object; any other call
                // gets a new instance at state 0.
                if (state == -2 && initialThreadId == System.Environment.CurrentManagedThreadId)
                {
                    state = 0;
                    iterator = this;
                }
                else
                {
                    iterator = new ExceptArrayIterator<T>(0);
                }
                iterator.source = sourceParameter;
                iterator.other = otherParameter;
                return iterator;
            }

            [System.Diagnostics.DebuggerHiddenAttribute]
            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return ((System.Collections.Generic.IEnumerable<T>)this).GetEnumerator();
            }
        }

        /// <summary>
        /// Skips source elements that are keys of dict; the TVal values are never read. Example:
        /// with keys "a" and "c", the source ["a", "b", "c", "d"] yields "b", "d".
        /// </summary>
        private sealed class ExceptKeysIterator<T, TVal> : System.Collections.Generic.IEnumerable<T>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<T>, System.Collections.IEnumerator, System.IDisposable
        {
            private int state;
            private T current;
            private int initialThreadId;
            private System.Collections.Generic.IEnumerable<T> source;
            public System.Collections.Generic.IEnumerable<T> sourceParameter;
            /// <summary>
            /// Working copy of dictParameter. Only ContainsKey is called on it.
            /// </summary>
            private System.Collections.Generic.Dictionary<T, TVal> dict;
            public System.Collections.Generic.Dictionary<T, TVal> dictParameter;
            private System.Collections.Generic.IEnumerator<T> enumerator;

            T System.Collections.Generic.IEnumerator<T>.Current { [System.Diagnostics.DebuggerHiddenAttribute] get { return current; } }
            object System.Collections.IEnumerator.Current { [System.Diagnostics.DebuggerHiddenAttribute] get { return current; } }

            [System.Diagnostics.DebuggerHiddenAttribute]
            public ExceptKeysIterator(int initialState)
            {
                // Runs before the state is stored, as in the other filters.
                dLvA.DLvO.MTTr();
                state = initialState;
                initialThreadId = System.Environment.CurrentManagedThreadId;
            }

            [System.Diagnostics.DebuggerHiddenAttribute]
            void System.IDisposable.Dispose()
            {
                // Nothing to close unless the walk is in state -3 or 1.
                if (state == -3 || state == 1)
                {
                    ReleaseEnumerator();
                }
            }

            bool System.Collections.IEnumerator.MoveNext()
            {
                bool completed = false;
                try
                {
                    switch (state)
                    {
                        case 0:
                            state = -1;
                            // Opened under state -1, so a throwing open is not followed by a
                            // release.
                            enumerator = source.GetEnumerator();
                            state = -3;
                            break;
                        case 1:
                            // -3 again while reading, so a failure still closes the enumerator.
                            state = -3;
                            break;
                        default:
                            completed = true;
                            return false;
                    }
                    while (enumerator.MoveNext())
                    {
                        T item = enumerator.Current;
                        // ContainsKey uses the dictionary's own key comparer. A null element makes
                        // it throw ArgumentNullException, and the finally block then closes the
                        // source enumerator.
                        if (dict.ContainsKey(item))
                        {
                            continue;
                        }
                        current = item;
                        state = 1;
                        completed = true;
                        return true;
                    }
                    // Exhausted: state goes to -1 and later calls return false.
                    ReleaseEnumerator();
                    enumerator = null;
                    completed = true;
                    return false;
                }
                finally
                {
                    // completed is false only when an exception escapes; Dispose then closes the
                    // source.
                    if (!completed)
                    {
                        ((System.IDisposable)this).Dispose();
                    }
                }
            }

            private void ReleaseEnumerator()
            {
                // -1 before disposing keeps the source enumerator from being disposed twice.
                state = -1;
                if (enumerator != null)
                {
                    enumerator.Dispose();
                }
            }

            [System.Diagnostics.DebuggerHiddenAttribute]
            void System.Collections.IEnumerator.Reset(){throw new System.NotSupportedException();}

            [System.Diagnostics.DebuggerHiddenAttribute]
            System.Collections.Generic.IEnumerator<T> System.Collections.Generic.IEnumerable<T>.GetEnumerator()
            {
                ExceptKeysIterator<T, TVal> iterator;
                // Reuse needs state -2 and the creating thread; otherwise a fresh instance starts
                // at state 0.
                if (state == -2 && initialThreadId == System.Environment.CurrentManagedThreadId)
                {
                    state = 0;
                    iterator = this;
                }
                else
                {
                    iterator = new ExceptKeysIterator<T, TVal>(0);
                }
                iterator.source = sourceParameter;
                // dict is taken from dictParameter on every GetEnumerator call.
                iterator.dict = dictParameter;
                return iterator;
            }

            [System.Diagnostics.DebuggerHiddenAttribute]
            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return ((System.Collections.Generic.IEnumerable<T>)this).GetEnumerator();
            }
        }

        private sealed partial class TwoSequenceIterator<T> : System.Collections.Generic.IEnumerable<T>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<T>, System.Collections.IEnumerator, System.IDisposable
        {
            /// <summary>
            /// Uses the same codes as the filters above: -3 and 1 mean a walk is in progress.
            /// </summary>
            private int state;
            private T current;
            private int initialThreadId;
            private System.Collections.Generic.IEnumerable<T> source;
            public System.Collections.Generic.IEnumerable<T> sourceParameter;
            /// <summary>
            /// Second sequence, kept next to source in the same way as the filters keep their other
            /// collection.
            /// </summary>
            private System.Collections.Generic.IEnumerable<T> other;
            public System.Collections.Generic.IEnumerable<T> otherParameter;
            /// <summary>
            /// Enumerator for a walk that is in progress.
            /// </summary>
            private System.Collections.Generic.IEnumerator<T> enumerator;

            [System.Diagnostics.DebuggerHiddenAttribute]
            void System.IDisposable.Dispose()
            {
                // As in the filters, disposal acts only in states -3 and 1 and then calls goh; in
                // any other state Dispose does nothing.
                if (state == -3 || state == 1)
                {
                    goh();
                }
            }
        }
    }
}
