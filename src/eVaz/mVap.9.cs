using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace eVaz
{
    public static partial class mVap
    {
        /// <summary>
        /// Keeps a source item only when it is a key of the dictionary (the counterpart of
        /// ExceptKeysIterator); values are ignored and keys compare with the dictionary's comparer.
        /// </summary>
        private sealed partial class act<TKey, TVal>
        {
            private int gwm;
            private TKey current;
            private int gwo;
            private IEnumerable<TKey> source;
            public IEnumerable<TKey> gwq;
            private Dictionary<TKey, TVal> other;
            public Dictionary<TKey, TVal> gwp;
            private IEnumerator<TKey> enumerator;

            [DebuggerHidden]
            public act(int state)
            {
                gwm = state;
                gwo = Environment.CurrentManagedThreadId;
            }

            [DebuggerHidden]
            void IDisposable.Dispose()
            {
                if (gwm == -3 || gwm == 1)
                {
                    Release();
                }
            }

            bool IEnumerator.MoveNext()
            {
                try
                {
                    switch (gwm)
                    {
                        case 0:
                            gwm = -1;
                            enumerator = source.GetEnumerator();
                            gwm = -3;
                            break;
                        case 1:
                            gwm = -3;
                            break;
                        default:
                            return false;
                    }
                    while (enumerator.MoveNext())
                    {
                        TKey item = enumerator.Current;
                        if (other.ContainsKey(item))
                        {
                            current = item;
                            gwm = 1;
                            return true;
                        }
                    }
                    Release();
                    enumerator = null;
                    return false;
                }
                catch
                {
                    ((IDisposable)this).Dispose();
                    throw;
                }
            }

            private void Release()
            {
                gwm = -1;
                if (enumerator != null)
                {
                    enumerator.Dispose();
                }
            }

            TKey IEnumerator<TKey>.Current { [DebuggerHidden] get { return current; } }
            object IEnumerator.Current { [DebuggerHidden] get { return current; } }

            [DebuggerHidden]
            void IEnumerator.Reset() { throw new NotSupportedException(); }
        }
    }
}
