/*
 * Defines three enumerable helpers and one comparer holder nested in ACY<SCR>. bgm yields the
 * Width of each column from vYGx(). bgo yields each GridList.Items entry cast to cwp.AwM. bgl,
 * nested in arh9, yields corner pairs for the ranges in uc8i and may end with a pair built from
 * Selected and Cc8n(). bgn holds three comparisons that order two objects by text, by parsed date
 * or by parsed number. Each enumerator reads its owner field (mgm, mha or mgh) inside MoveNext, so
 * that field must be set before iteration starts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
namespace NC9 {
    public abstract partial class ACY<SCR> : GridDefinitions.GridDefinition where SCR : Ywq.Gwu, zCf.kCd {
        /// <summary>
        /// Yields the Width of each column from mgm.vYGx(), in list order. State codes: 0 means
        /// ready to start, -3 means the list enumerator is open, 1 means a value was just yielded
        /// and the enumerator is still open, and -1 means finished. Any other code, including the
        /// -2 that GetEnumerator looks for, makes MoveNext return false.
        /// </summary>
        private sealed class bgm : IEnumerable<double>, IEnumerable, IEnumerator<double>, IEnumerator, IDisposable {
            private int state;
            private double current;
            /// <summary>
            /// Recorded so that GetEnumerator hands out this same instance only on the thread that
            /// created it.
            /// </summary>
            private int initialThreadId;
            public ACY<SCR> mgm;
            /// <summary>
            /// List's enumerator is a struct, so it is kept in a field to carry its position from
            /// one MoveNext call to the next.
            /// </summary>
            private List<ACY<SCR>.frhG>.Enumerator columns;
            [DebuggerHidden]
            public bgm(int initialState) {
                Lraj.eraw.uYtZJ6();
                state = initialState;
                initialThreadId = Environment.CurrentManagedThreadId;
            }
            
            [DebuggerHidden]
            void IDisposable.Dispose() {
                // Only states -3 and 1 hold an open list enumerator. ReleaseEnumerator sets -1, so
                // a second Dispose does nothing.
                int num = state;
                if (num == -3 || num == 1)
                {
                    ReleaseEnumerator();
                }
            }
            
            bool IEnumerator.MoveNext()
            {
                try
                {
                    switch (state)
                    {
                    case 0:
                        // State is -1 while vYGx() runs, so if that call throws, the Dispose in
                        // the catch skips releasing an enumerator that was never obtained.
                        state = -1;
                        // The column list is read at the first MoveNext, not when this object is
                        // made. Changing that list during iteration makes List's enumerator throw
                        // on its next MoveNext.
                        columns = mgm.vYGx().GetEnumerator();
                        state = -3;
                        break;
                    case 1:
                        state = -3;
                        break;
                    default:
                        return false;
                    }
                    // With three columns of widths 40, 80 and 120, the first three calls return
                    // true with Current 40, 80 and 120. The fourth call releases the enumerator
                    // and returns false, and any later call falls to the default case.
                    if (columns.MoveNext())
                    {
                        ACY<SCR>.frhG column = columns.Current;
                        current = column.Width;
                        state = 1;
                        return true;
                    }
                    ReleaseEnumerator();
                    columns = default(List<ACY<SCR>.frhG>.Enumerator);
                    return false;
                }
                catch
                {
                    ((IDisposable)this).Dispose();
                    // Disposing before the rethrow releases any open list enumerator, and the
                    // exception reaches the caller unchanged.
                    throw;
                }
            }
            
            private void ReleaseEnumerator()
            {
                // State becomes -1 before the release, so any later MoveNext returns false.
                state = -1;
                columns.Dispose();
            }

            double IEnumerator<double>.Current
            {
                [DebuggerHidden]
                get
                {
                    // Holds the last yielded width: 0 before the first MoveNext, and still the
                    // final width after the sequence ends.
                    return current;
                }
            }

            [DebuggerHidden]
            void IEnumerator.Reset()
            {
                // An enumerator cannot restart; call GetEnumerator again for a new pass.
                throw new NotSupportedException();
            }

            object IEnumerator.Current
            {
                [DebuggerHidden]
                get
                {
                    return current;
                }
            }

            [DebuggerHidden]
            IEnumerator<double> IEnumerable<double>.GetEnumerator()
            {
                bgm obj;
                // The first request on the creating thread, with state -2, reuses this object.
                // Every other request gets a new bgm at state 0 with the same mgm, so passes run
                // independently.
                if (state == -2 && initialThreadId == Environment.CurrentManagedThreadId)
                {
                    state = 0;
                    obj = this;
                }
                else
                {
                    obj = new bgm(0);
                    obj.mgm = mgm;
                }
                return obj;
            }

            [DebuggerHidden]
            IEnumerator IEnumerable.GetEnumerator()
            {
                return ((IEnumerable<double>)this).GetEnumerator();
            }
        }
        [Serializable]
        private sealed class bgn
        {
            public static readonly ACY<SCR>.bgn mgq;

            public static lHZ.KHm<object, object, int> mgr;

            public static lHZ.KHm<object, object, int> mgs;

            public static lHZ.KHm<object, object, int> mgt;
            static bgn()
            {
                Lraj.eraw.uYtZJ6();
                mgq = new ACY<SCR>.bgn();
            }

            public bgn()
            {
                Lraj.eraw.uYtZJ6();
            }

            /// <summary>
            /// Compares Text ordinally when both arguments are eCr.MCy; if either is not, compares
            /// both ToString() results. Ordinal order puts "B" before "a", because uppercase code
            /// units are smaller. A null a reaches a.ToString() and throws.
            /// </summary>
            internal int mgu(object a, object b)
            {
                eCr.MCy mCy = a as eCr.MCy;
                eCr.MCy mCy2 = b as eCr.MCy;
                if (mCy == null || mCy2 == null)
                {
                    return string.Compare(a.ToString(), b.ToString(), StringComparison.Ordinal);
                }

                return string.Compare(mCy.Text, mCy2.Text, StringComparison.Ordinal);
            }


            /// <summary>
            /// Parses both values as dates with DateTime.Parse, which uses the current culture, and
            /// compares the parsed values.
            /// </summary>
            internal int mgv(object a, object b)
            {
                int result;
                try
                {
                    eCr.MCy mCy = a as eCr.MCy;
                    eCr.MCy mCy2 = b as eCr.MCy;
                    if (mCy != null && mCy2 != null)
                    {
                        // Uses Text when both are eCr.MCy and ToString() otherwise.
                        result = DateTime.Compare(DateTime.Parse(mCy.Text), DateTime.Parse(mCy2.Text));
                    }
                    else
                    {
                        result = DateTime.Compare(DateTime.Parse(a.ToString()), DateTime.Parse(b.ToString()));
                    }
                }
                catch (FormatException)
                {
                    // If either string fails to parse as a date, this falls back to an ordinal
                    // comparison of ToString(), even for eCr.MCy values. Only FormatException is
                    // caught; any other exception propagates.
                    result = string.Compare(a.ToString(), b.ToString(), StringComparison.Ordinal);
                }
                return result;
            }

            /// <summary>
            /// When both are eCr.MCy, their Text is parsed as double, in the current culture for
            /// both sides, and compared numerically: "10" against "9" gives positive, where an
            /// ordinal comparison gives negative. Text that is not a number makes Parse throw out
            /// of this method. Mixed or other types fall back to ordinal ToString() comparison.
            /// </summary>
            internal int mgw(object a, object b)
            {

                eCr.MCy mCy = a as eCr.MCy;
                eCr.MCy mCy2 = b as eCr.MCy;
                if (mCy != null && mCy2 != null)
                {
                    double num = double.Parse(mCy.Text);
                    return num.CompareTo(double.Parse(mCy2.Text, CultureInfo.CurrentCulture));
                }
                return string.Compare(a.ToString(), b.ToString(), StringComparison.Ordinal);
            }
        }
        /// <summary>
        /// Same state machine as bgm, over GridList.Items. Each item is cast to cwp.AwM as it is
        /// reached.
        /// </summary>
        private sealed class bgo : IEnumerable<cwp.AwM>, IEnumerable, IEnumerator<cwp.AwM>, IEnumerator, IDisposable
        {
            private int state;

            private cwp.AwM current;

            private int initialThreadId;

            public ACY<SCR> mha;

            /// <summary>
            /// Held between calls so the position in GridList.Items survives; it is set to null
            /// once released.
            /// </summary>
            private IEnumerator<Qw3.kwG> items;

            [DebuggerHidden]
            public bgo(int initialState)
            {
                Lraj.eraw.uYtZJ6();
                state = initialState;
                initialThreadId = Environment.CurrentManagedThreadId;
            }

            [DebuggerHidden]
            void IDisposable.Dispose()
            {
                int num = state;
                if (num == -3 || num == 1)
                {
                    ReleaseItems();
                }
            }

            bool IEnumerator.MoveNext()
            {
                try
                {
                    switch (state)
                    {
                    case 0:
                        state = -1;
                        // GridList.Items is read at the first MoveNext, as in bgm.
                        items = mha.GridList.Items.GetEnumerator();
                        state = -3;
                        break;
                    case 1:
                        state = -3;
                        break;
                    default:
                        return false;
                    }
                    if (items.MoveNext())
                    {
                        Qw3.kwG item = items.Current;
                        // The cast goes through object. An item that is not a cwp.AwM throws
                        // InvalidCastException here, and the catch disposes before rethrowing.
                        current = (cwp.AwM)(object)item;
                        state = 1;
                        return true;
                    }
                    ReleaseItems();
                    items = null;
                    return false;
                }
                catch
                {
                    ((IDisposable)this).Dispose();
                    throw;
                }
            }

            cwp.AwM IEnumerator<cwp.AwM>.Current
            {
                [DebuggerHidden]
                get
                {
                    return current;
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
                    return current;
                }
            }

            private void ReleaseItems()
            {
                state = -1;
                // The null check lets the release run safely when no items enumerator is held.
                if (items != null)
                {
                    items.Dispose();
                }
            }

            [DebuggerHidden]
            IEnumerator<cwp.AwM> IEnumerable<cwp.AwM>.GetEnumerator()
            {
                bgo obj;
                if (state == -2 && initialThreadId == Environment.CurrentManagedThreadId)
                {
                    state = 0;
                    obj = this;
                }
                else
                {
                    obj = new bgo(0);
                    obj.mha = mha;
                }
                return obj;
            }

            [DebuggerHidden]
            IEnumerator IEnumerable.GetEnumerator()
            {
                return ((IEnumerable<cwp.AwM>)this).GetEnumerator();
            }
        }
        public partial class arh9
        {
            /// <summary>
            /// Yields ((Top, Left), (Bottom, Right)) for every range in owner.uc8i except the last.
            /// Then, if FHt.jHD.F2en(uc8i) returns true, it yields one more pair: (owner.Selected,
            /// owner.Cc8n()). States: 0 start, 1 after a range, 2 after the final pair, -1 done. It
            /// holds no resource, so Dispose has nothing to do.
            /// </summary>
            internal sealed class bgl : IEnumerable<ValueTypes.ValuePair<ValueTypes.ValuePair<int, int>, ValueTypes.ValuePair<int, int>>>, IEnumerable, IEnumerator<ValueTypes.ValuePair<ValueTypes.ValuePair<int, int>, ValueTypes.ValuePair<int, int>>>, IEnumerator, IDisposable
            {
                private int state;

                private ValueTypes.ValuePair<ValueTypes.ValuePair<int, int>, ValueTypes.ValuePair<int, int>> current;

                private int initialThreadId;

                public ACY<SCR>.arh9 mgh;

                /// <summary>
                /// Position in uc8i; it advances only when resuming from state 1.
                /// </summary>
                private int index;

                [DebuggerHidden]
                public bgl(int initialState)
                {
                    Lraj.eraw.uYtZJ6();
                    state = initialState;
                    initialThreadId = Environment.CurrentManagedThreadId;
                }

                [DebuggerHidden]
                void IDisposable.Dispose()
                {
                }

                bool IEnumerator.MoveNext()
                {
                    // The owner and uc8i are read on every call, so a count change between calls
                    // moves the loop bound.
                    ACY<SCR>.arh9 owner = mgh;
                    switch (state)
                    {
                    case 0:
                        state = -1;
                        index = 0;
                        break;
                    case 1:
                        state = -1;
                        index++;
                        break;
                    case 2:
                        state = -1;
                        return false;
                    default:
                        return false;
                    }
                    // Count - 1 leaves out the last range. With Count 3, indices 0 and 1 are
                    // yielded and index 2 goes to the F2en check. With Count 0, 0 < -1 is false,
                    // so the check happens at once.
                    if (index < owner.uc8i.Count - 1)
                    {
                        ACY<SCR>.erhX range = owner.uc8i[index];
                        // The first pair is the top-left corner and the second the bottom-right.
                        current = new ValueTypes.ValuePair<ValueTypes.ValuePair<int, int>, ValueTypes.ValuePair<int, int>>(new ValueTypes.ValuePair<int, int>(range.Top, range.Left), new ValueTypes.ValuePair<int, int>(range.Bottom, range.Right));
                        state = 1;
                        return true;
                    }
                    // The F2en result alone decides whether the Selected/Cc8n() pair ends the
                    // sequence. If it is false, iteration stops with no extra pair.
                    if (FHt.jHD.F2en<ACY<SCR>.erhX>(owner.uc8i))
                    {
                        current = new ValueTypes.ValuePair<ValueTypes.ValuePair<int, int>, ValueTypes.ValuePair<int, int>>(owner.Selected, owner.Cc8n());
                        // State 2 makes the next call set -1 and return false, so the final pair
                        // is yielded at most once.
                        state = 2;
                        return true;
                    }
                    return false;
                }

                ValueTypes.ValuePair<ValueTypes.ValuePair<int, int>, ValueTypes.ValuePair<int, int>> IEnumerator<ValueTypes.ValuePair<ValueTypes.ValuePair<int, int>, ValueTypes.ValuePair<int, int>>>.Current
                {
                    [DebuggerHidden]
                    get
                    {
                        return current;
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
                        return current;
                    }
                }

                [DebuggerHidden]
                IEnumerator<ValueTypes.ValuePair<ValueTypes.ValuePair<int, int>, ValueTypes.ValuePair<int, int>>> IEnumerable<ValueTypes.ValuePair<ValueTypes.ValuePair<int, int>, ValueTypes.ValuePair<int, int>>>.GetEnumerator()
                {
                    bgl obj;
                    // Uses the same reuse rule as bgm: -2 on the creating thread reuses this
                    // object, and anything else gets a new bgl sharing mgh.
                    if (state == -2 && initialThreadId == Environment.CurrentManagedThreadId)
                    {
                        state = 0;
                        obj = this;
                    }
                    else
                    {
                        obj = new bgl(0);
                        obj.mgh = mgh;
                    }
                    return obj;
                }

                [DebuggerHidden]
                IEnumerator IEnumerable.GetEnumerator()
                {
                    return ((IEnumerable<ValueTypes.ValuePair<ValueTypes.ValuePair<int, int>, ValueTypes.ValuePair<int, int>>>)this).GetEnumerator();
                }
            }
        }
    }
}
