/*
 * Part of a generic grid class. It gathers the distinct row indices that the ranges in cMJk cover,
 * and defines three hand-written enumerators (range corner pairs, column widths, and list items
 * cast to wOMe) plus comparison helpers that order values as text, dates or numbers. All three
 * enumerators share one protocol: GetEnumerator hands back the same instance only when its state
 * is -2 and the caller is on the creating thread, and otherwise hands back a fresh copy with the
 * same owner. MoveNext advances from state 0 to state 1 while items remain, and Reset always
 * throws.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Globalization;
using System.Windows.Forms;
using uLvC.oLvp;
using epSt.pSto;
using qUXb;
using WUWq;
using YLuA.UPy2.LPyC;
using YOL6;
using FCxb.aCx3;
using hUXG;
using MV8j;
using RQOq;
using vHkn;
using eVaz;
using HV1y.cV19;
using dZxc.dZx3;
using nUd5;
using hOM0;
using nM8N.gM8Z;
using XOFN;

namespace hUXG
{
	public abstract partial class TUXY<kUX3> : GridDefinition where kUX3 : TOLR, qUXb.EUXj
	{
		public partial class KMJB
		{
			/// <summary>
			/// Walks each range in cMJk from Top through Bottom inclusive and keeps each row once,
			/// in first-seen order. For example, ranges covering rows 2–4 and 3–5 give [2,3,4,5].
			/// An empty cMJk gives an empty list.
			/// </summary>
			public List<int> DMJQ()
			{
				List<int> list = new List<int>();
				foreach (UM82 item in cMJk)
				{
					for (int i = item.Top; i <= item.Bottom; i++)
					{
						if (!list.Contains(i))
						{
							list.Add(i);
						}
					}
				}
				return list;
			}

			internal sealed class bge : IEnumerable<ValueTypes.ValuePair<ValueTypes.ValuePair<int, int>, ValueTypes.ValuePair<int, int>>>, IEnumerable, IEnumerator<ValueTypes.ValuePair<ValueTypes.ValuePair<int, int>, ValueTypes.ValuePair<int, int>>>, IEnumerator, IDisposable
			{
				/// <summary>
				/// The value 0 means not started and 1 means a range pair was just yielded. The
				/// value 2 means the final pair was yielded, -1 means running or finished, and -2
				/// is the only value that lets GetEnumerator reuse this instance.
				/// </summary>
				private int state;

				private ValueTypes.ValuePair<ValueTypes.ValuePair<int, int>, ValueTypes.ValuePair<int, int>> current;

				private int initialThreadId;

				/// <summary>
				/// Must be set before the first MoveNext, because MoveNext reads cMJk, Selected and
				/// HMJn from it.
				/// </summary>
				public TUXY<kUX3>.KMJB lpq;

				private int index;

				[DebuggerHidden]
				public bge(int a)
				{
					state = a;
					initialThreadId = Environment.CurrentManagedThreadId;
				}

				[DebuggerHidden]
				void IDisposable.Dispose()
				{
				}

				bool IEnumerator.MoveNext()
				{
					TUXY<kUX3>.KMJB owner = lpq;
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
					// Yields only indices below Count - 1, so the last entry of cMJk is never
					// yielded as a range pair. With three entries, ranges 0 and 1 are yielded
					// first. Then, if mVap.yV7Q returns true for cMJk, one extra pair built from
					// owner.Selected and owner.HMJn() is yielded.
					if (index < owner.cMJk.Count - 1)
					{
						UM82 range = owner.cMJk[index];
						current = new ValueTypes.ValuePair<ValueTypes.ValuePair<int, int>, ValueTypes.ValuePair<int, int>>(new ValueTypes.ValuePair<int, int>(range.Top, range.Left), new ValueTypes.ValuePair<int, int>(range.Bottom, range.Right));
						state = 1;
						return true;
					}
					if (!mVap.yV7Q<UM82>(owner.cMJk))
					{
						return false;
					}
					current = new ValueTypes.ValuePair<ValueTypes.ValuePair<int, int>, ValueTypes.ValuePair<int, int>>(owner.Selected, owner.HMJn());
					// State 2 makes the next MoveNext return false, so the extra pair is yielded
					// at most once.
					state = 2;
					return true;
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
					bge bge;
					// A second call, or a call from another thread, gets a new enumerator, so
					// separate loops never share one position.
					if (state == -2 && initialThreadId == Environment.CurrentManagedThreadId)
					{
						state = 0;
						bge = this;
					}
					else
					{
						bge = new bge(0);
						bge.lpq = lpq;
					}
					return bge;
				}

				[DebuggerHidden]
				IEnumerator IEnumerable.GetEnumerator()
				{
					return ((IEnumerable<ValueTypes.ValuePair<ValueTypes.ValuePair<int, int>, ValueTypes.ValuePair<int, int>>>)this).GetEnumerator();
				}
			}
		}

		/// <summary>
		/// Yields the Width of each ColumnInfo in the list returned by OUSm.
		/// </summary>
		private sealed class bgf : IEnumerable<double>, IEnumerable, IEnumerator<double>, IEnumerator, IDisposable
		{
			private int state;

			private double current;

			private int initialThreadId;

			public TUXY<kUX3> lpv;

			/// <summary>
			/// Holds a List&lt;ColumnInfo&gt;.Enumerator struct. Because it is a struct, it is
			/// disposed and then reset to default once the list is exhausted.
			/// </summary>
			private List<ColumnInfo>.Enumerator columns;

			[DebuggerHidden]
			public bgf(int a)
			{
				state = a;
				initialThreadId = Environment.CurrentManagedThreadId;
			}

			[DebuggerHidden]
			void IDisposable.Dispose()
			{
				// A live column enumerator exists only in state -3 (inside MoveNext) and state 1
				// (paused after a yield), so only those states dispose it.
				switch (state)
				{
				case -3:
				case 1:
					DisposeColumns();
					break;
				}
			}

			bool IEnumerator.MoveNext()
			{
				// Stays false only if an exception escapes. In that case the finally block
				// disposes the enumerator before the exception propagates.
				bool finished = false;
				try
				{
					switch (state)
					{
					case 0:
					{
						state = -1;
						TUXY<kUX3> tUXY = lpv;
						// OUSm is called on the first MoveNext, not at construction. Changing that
						// list while enumerating makes the List enumerator throw
						// InvalidOperationException.
						columns = tUXY.OUSm().GetEnumerator();
						state = -3;
						break;
					}
					case 1:
						state = -3;
						break;
					default:
						finished = true;
						return false;
					}
					if (columns.MoveNext())
					{
						ColumnInfo column = columns.Current;
						current = column.Width;
						state = 1;
						finished = true;
						return true;
					}
					DisposeColumns();
					columns = default(List<ColumnInfo>.Enumerator);
					finished = true;
					return false;
				}
				finally
				{
					if (!finished)
					{
						((IDisposable)this).Dispose();
					}
				}
			}

			private void DisposeColumns()
			{
				// Setting state to -1 first means a later Dispose call matches no case and does
				// not dispose again.
				state = -1;
				columns.Dispose();
			}

			double IEnumerator<double>.Current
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
				// Rewinding is not supported; a new loop must call GetEnumerator instead.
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
				bgf bgf;
				if (state == -2 && initialThreadId == Environment.CurrentManagedThreadId)
				{
					state = 0;
					bgf = this;
				}
				else
				{
					bgf = new bgf(0);
					bgf.lpv = lpv;
				}
				return bgf;
			}

			[DebuggerHidden]
			IEnumerator IEnumerable.GetEnumerator()
			{
				return ((IEnumerable<double>)this).GetEnumerator();
			}
		}

		[Serializable]
		private sealed class bgg
		{
			public static readonly bgg lpy;

			public static QVaW.VVav<object, object, int> lpz;

			public static QVaW.VVav<object, object, int> lqa;

			public static QVaW.VVav<object, object, int> lqb;

			static bgg()
			{
				lpy = new bgg();
			}

			/// <summary>
			/// Compares Text when both arguments are yUdP, and otherwise compares ToString() of
			/// both, using current-culture rules. A null argument that is not paired with a yUdP
			/// throws NullReferenceException.
			/// </summary>
			internal int lqc(object a, object b)
			{
				yUdP yUdP = a as yUdP;
				yUdP yUdP2 = b as yUdP;
				if (yUdP != null && yUdP2 != null)
				{
					return string.Compare(yUdP.Text, yUdP2.Text, StringComparison.CurrentCulture);
				}
				return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture);
			}

			/// <summary>
			/// Parses both values as DateTime with current-culture formats and orders them
			/// chronologically. When either value fails to parse, the FormatException is caught and
			/// a current-culture text comparison is used instead. Other exceptions still propagate.
			/// </summary>
			internal int lqd(object a, object b)
			{
				try
				{
					yUdP yUdP = a as yUdP;
					yUdP yUdP2 = b as yUdP;
					int num;
					if (yUdP != null && yUdP2 != null)
					{
						num = DateTime.Compare(DateTime.Parse(yUdP.Text), DateTime.Parse(yUdP2.Text));
					}
					else
					{
						num = DateTime.Compare(DateTime.Parse(a.ToString()), DateTime.Parse(b.ToString()));
					}
					return num;
				}
				catch (FormatException)
				{
					return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture);
				}
			}

			/// <summary>
			/// Both Text values are parsed with current-culture number formats. For example, "9"
			/// and "10" give a negative result, while a text comparison would put "10" first.
			/// Unlike lqd, there is no fallback, so non-numeric Text throws FormatException.
			/// Arguments that are not both yUdP fall back to a text comparison.
			/// </summary>
			internal int lqe(object a, object b)
			{
				yUdP yUdP = a as yUdP;
				yUdP yUdP2 = b as yUdP;
				if (yUdP != null && yUdP2 != null)
				{
					double obj = double.Parse(yUdP.Text);
					return obj.CompareTo(double.Parse(yUdP2.Text, CultureInfo.CurrentCulture));
				}
				return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture);
			}
		}

		/// <summary>
		/// Yields each YOFg from cUSV().Items. The explicit cast to wOMe throws
		/// InvalidCastException for any item that is not a wOMe.
		/// </summary>
		private sealed class bgh : IEnumerable<wOMe>, IEnumerable, IEnumerator<wOMe>, IEnumerator, IDisposable
		{
			private int state;

			private wOMe current;

			private int initialThreadId;

			public TUXY<kUX3> lqi;

			private IEnumerator<YOFg> items;

			[DebuggerHidden]
			public bgh(int a)
			{
				state = a;
				initialThreadId = Environment.CurrentManagedThreadId;
			}

			[DebuggerHidden]
			void IDisposable.Dispose()
			{
				switch (state)
				{
				case 1:
				case -3:
					DisposeItems();
					break;
				}
			}

			bool IEnumerator.MoveNext()
			{
				bool finished = false;
				try
				{
					TUXY<kUX3> tUXY = lqi;
					switch (state)
					{
					case 0:
						state = -1;
						// The item enumerator is obtained lazily, on the first MoveNext.
						items = tUXY.cUSV().Items.GetEnumerator();
						state = -3;
						break;
					case 1:
						state = -3;
						break;
					default:
						finished = true;
						return false;
					}
					if (items.MoveNext())
					{
						YOFg item = items.Current;
						current = (wOMe)item;
						state = 1;
						finished = true;
						return true;
					}
					DisposeItems();
					// Cleared after disposal, so the null check in DisposeItems skips a second
					// dispose.
					items = null;
					finished = true;
					return false;
				}
				finally
				{
					if (!finished)
					{
						((IDisposable)this).Dispose();
					}
				}
			}

			/// <summary>
			/// Resets state before disposing, matching DisposeColumns. The null check covers an
			/// items field that was never assigned or was already cleared.
			/// </summary>
			private void DisposeItems()
			{
				state = -1;
				if (items != null)
				{
					items.Dispose();
				}
			}

			wOMe IEnumerator<wOMe>.Current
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
			IEnumerator<wOMe> IEnumerable<wOMe>.GetEnumerator()
			{
				bgh bgh;
				if (state == -2 && initialThreadId == Environment.CurrentManagedThreadId)
				{
					state = 0;
					bgh = this;
				}
				else
				{
					bgh = new bgh(0);
					bgh.lqi = lqi;
				}
				return bgh;
			}

			[DebuggerHidden]
			IEnumerator IEnumerable.GetEnumerator()
			{
				return ((IEnumerable<wOMe>)this).GetEnumerator();
			}
		}
	}
}
