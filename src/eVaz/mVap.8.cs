using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace eVaz
{
    public static partial class mVap
    {
        /// <summary>
        /// The items of source followed by the items of other, read lazily with the same states as
        /// the other iterators: one enumerator is open at a time.
        /// </summary>
        private sealed partial class TwoSequenceIterator<T>
        {
            private bool onOther;

            [DebuggerHidden]
            public TwoSequenceIterator(int initialState)
            {
                dLvA.DLvO.MTTr();
                state = initialState;
                initialThreadId = Environment.CurrentManagedThreadId;
            }

            T IEnumerator<T>.Current { [DebuggerHidden] get { return current; } }
            object IEnumerator.Current { [DebuggerHidden] get { return current; } }

            bool IEnumerator.MoveNext()
            {
                bool completed = false;
                try
                {
                    switch (state)
                    {
                        case 0:
                            state = -1;
                            enumerator = source.GetEnumerator();
                            state = -3;
                            break;
                        case 1:
                            state = -3;
                            break;
                        default:
                            completed = true;
                            return false;
                    }
                    while (true)
                    {
                        if (enumerator.MoveNext())
                        {
                            current = enumerator.Current;
                            state = 1;
                            completed = true;
                            return true;
                        }
                        goh();
                        enumerator = null;
                        if (onOther)
                        {
                            completed = true;
                            return false;
                        }
                        // The first sequence is done; the second one is opened in its place.
                        onOther = true;
                        enumerator = other.GetEnumerator();
                        state = -3;
                    }
                }
                finally
                {
                    if (!completed)
                    {
                        ((IDisposable)this).Dispose();
                    }
                }
            }

            private void goh()
            {
                state = -1;
                if (enumerator != null)
                {
                    enumerator.Dispose();
                }
            }

            [DebuggerHidden]
            void IEnumerator.Reset() { throw new NotSupportedException(); }

            [DebuggerHidden]
            IEnumerator<T> IEnumerable<T>.GetEnumerator()
            {
                TwoSequenceIterator<T> iterator;
                if (state == -2 && initialThreadId == Environment.CurrentManagedThreadId)
                {
                    state = 0;
                    iterator = this;
                }
                else
                {
                    iterator = new TwoSequenceIterator<T>(0);
                }
                iterator.source = sourceParameter;
                iterator.other = otherParameter;
                return iterator;
            }

            [DebuggerHidden]
            IEnumerator IEnumerable.GetEnumerator()
            {
                return ((IEnumerable<T>)this).GetEnumerator();
            }
        }
    }
}
