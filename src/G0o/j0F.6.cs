/*
 * Hand-built iterator classes and comparison helpers nested in j0F. bgl walks the owner's ranges
 * and yields corner pairs, bgm yields the Width of each entry in Columns, and bgo yields the items
 * of Hsyk().Items cast to jni. All three iterators follow the same state-machine shape:
 * GetEnumerator hands out the instance itself only on first use from the creating thread, MoveNext
 * advances a state field, and Reset throws. bgn supplies three two-argument comparisons that order
 * values as text, as dates or as numbers. Each comparison reads TextLabel.Text only when both
 * arguments are labels.
 */
using global::MelsaVan.Models.Grid;
using Gnl;
using GnV;
using oP8;
using Q0N;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using bgW;
using V0H;
using VnM;
using Wgh;

namespace G0o
{
	public abstract partial class j0F<j0Y> : GridTrackSizeList where j0Y : Unr, D03
	{
		public partial class UxCo
		{
			internal sealed partial class bgl : IEnumerable<ValueTypes.ValuePair<ValueTypes.ValuePair<int, int>, ValueTypes.ValuePair<int, int>>>, IEnumerable, IEnumerator<ValueTypes.ValuePair<ValueTypes.ValuePair<int, int>, ValueTypes.ValuePair<int, int>>>, IEnumerator, IDisposable
			{
				/// <summary>
				/// mhr drives the walk: 0 starts at index 0, 1 advances mhv past a range already
				/// yielded, and 2 means the closing pair was returned, so the sequence ends; any
				/// other value ends it too. For example, with three ranges, indices 0 and 1 are
				/// yielded, then the Selected/Extent pair, then false.
				/// </summary>
				bool IEnumerator.MoveNext()
				{
					UxCo owner = mhu;
					switch (mhr)
					{
					case 0:
						mhr = -1;
						mhv = 0;
						break;
					case 1:
						mhr = -1;
						mhv++;
						break;
					case 2:
						mhr = -1;
						return false;
					default:
						return false;
					}
					// With an empty ranges list the bound is -1, so no range is yielded and
					// control goes straight to the closing check.
					if (mhv < owner.ranges.Count - 1)
					{
						// Every range but the last in ranges is yielded as its own corners; the last
						// is left out here, and its place is taken by the pair of Selected and
						// Extent further down.
						BxCk cell = owner.ranges[mhv];
						// Each range becomes ((Top, Left), (Bottom, Right)); setting mhr to 1
						// makes the next call advance mhv before testing the bound.
						mhs = new ValueTypes.ValuePair<ValueTypes.ValuePair<int, int>, ValueTypes.ValuePair<int, int>>(new ValueTypes.ValuePair<int, int>(cell.Top, cell.Left), new ValueTypes.ValuePair<int, int>(cell.Bottom, cell.Right));
						mhr = 1;
						return true;
					}
					// This pair comes last and only when zgc.PTqx accepts ranges, so an enumeration
					// that stops early never reaches the current selection.
					if (zgc.PTqx<BxCk>(owner.ranges))
					{
						mhs = new ValueTypes.ValuePair<ValueTypes.ValuePair<int, int>, ValueTypes.ValuePair<int, int>>(owner.Selected, owner.Extent);
						// Setting mhr to 2 makes the following MoveNext return false, so the
						// closing pair is yielded at most once.
						mhr = 2;
						return true;
					}
					return false;
				}

				ValueTypes.ValuePair<ValueTypes.ValuePair<int, int>, ValueTypes.ValuePair<int, int>> IEnumerator<ValueTypes.ValuePair<ValueTypes.ValuePair<int, int>, ValueTypes.ValuePair<int, int>>>.Current
				{
					[DebuggerHidden]
					get
					{
						return mhs;
					}
				}

				[DebuggerHidden]
				void IEnumerator.Reset()
				{
					// A new pass needs a new call to GetEnumerator.
					throw new NotSupportedException();
				}

				object IEnumerator.Current
				{
					[DebuggerHidden]
					get
					{
						return mhs;
					}
				}

				[DebuggerHidden]
				IEnumerator<ValueTypes.ValuePair<ValueTypes.ValuePair<int, int>, ValueTypes.ValuePair<int, int>>> IEnumerable<ValueTypes.ValuePair<ValueTypes.ValuePair<int, int>, ValueTypes.ValuePair<int, int>>>.GetEnumerator()
				{
					bgl enumerator;
					// This object is reused only while still unstarted (-2) and asked for on the
					// thread recorded in mht. Every other call gets a fresh bgl in state 0 that
					// shares the owner mhu, so separate enumerations keep separate positions.
					if (mhr == -2 && mht == Environment.CurrentManagedThreadId)
					{
						mhr = 0;
						enumerator = this;
					}
					else
					{
						enumerator = new bgl(0);
						enumerator.mhu = mhu;
					}
					return enumerator;
				}

				[DebuggerHidden]
				IEnumerator IEnumerable.GetEnumerator()
				{
					return ((IEnumerable<ValueTypes.ValuePair<ValueTypes.ValuePair<int, int>, ValueTypes.ValuePair<int, int>>>)this).GetEnumerator();
				}
			}
		}

		[Serializable]
		private sealed class bgn
		{
			public static readonly bgn mic;

			public static igS<object, object, int> mid;

			public static igS<object, object, int> mie;

			public static igS<object, object, int> mif;

			/// <summary>
			/// Ordinal order compares character codes, so "10" sorts before "9" because '1' is
			/// below '9'. Label Text is used only when both arguments are TextLabel; otherwise both
			/// ToString results are compared.
			/// </summary>
			internal int mig(object first, object second)
			{
				TextLabel left = first as TextLabel;
				TextLabel right = second as TextLabel;
				if (left != null && right != null)
				{
					return string.Compare(left.Text, right.Text, StringComparison.Ordinal);
				}
				return string.Compare(first.ToString(), second.ToString(), StringComparison.Ordinal);
			}

			/// <summary>
			/// DateTime.Parse uses the current culture. If either side throws FormatException, the
			/// pair falls back to ordinal text order, and the fallback always uses ToString, even
			/// for two labels.
			/// </summary>
			internal int mih(object first, object second)
			{
				int result;
				try
				{
					TextLabel left = first as TextLabel;
					TextLabel right = second as TextLabel;
					if (left != null && right != null)
					{
						result = DateTime.Compare(DateTime.Parse(left.Text), DateTime.Parse(right.Text));
					}
					else
					{
						result = DateTime.Compare(DateTime.Parse(first.ToString()), DateTime.Parse(second.ToString()));
					}
				}
				catch (FormatException)
				{
					result = string.Compare(first.ToString(), second.ToString(), StringComparison.Ordinal);
				}
				return result;
			}

			/// <summary>
			/// For two labels, "9" and "10" parse to 9.0 and 10.0 and give a negative result, the
			/// opposite of the ordinal text order. Both parses use the current culture, and mixed
			/// or non-label arguments fall back to ordinal ToString order.
			/// </summary>
			internal int mii(object first, object second)
			{
				TextLabel left = first as TextLabel;
				TextLabel right = second as TextLabel;
				if (left != null && right != null)
				{
					double value = double.Parse(left.Text);
					return value.CompareTo(double.Parse(right.Text, CultureInfo.CurrentCulture));
				}
				return string.Compare(first.ToString(), second.ToString(), StringComparison.Ordinal);
			}
		}

		private sealed class bgm : IEnumerable<double>, IEnumerable, IEnumerator<double>, IDisposable, IEnumerator
		{
			/// <summary>
			/// 0 is fresh, -3 holds an open columns enumerator, 1 has just yielded a width, and -1
			/// is finished. GetEnumerator checks for -2 as the unstarted enumerable.
			/// </summary>
			private int state;

			private double current;

			private int initialThreadId;

			public j0F<j0Y> mhz;

			/// <summary>
			/// This is the struct enumerator of the Columns list; it is open only in states -3 and
			/// 1.
			/// </summary>
			private List<xxCP>.Enumerator columns;

			[DebuggerHidden]
			public bgm(int initialState)
			{
				this.state = initialState;
				this.initialThreadId = Environment.CurrentManagedThreadId;
			}

			[DebuggerHidden]
			void IDisposable.Dispose()
			{
				// Only states -3 and 1 hold an open enumerator. DisposeColumns sets state to -1,
				// so a second Dispose does nothing.
				int currentState = this.state;
				if (currentState == -3 || currentState == 1)
				{
					try
					{
					}
					finally
					{
						DisposeColumns();
					}
				}
			}

			bool IEnumerator.MoveNext()
			{
				// finished stays false only if something throws before a return; the finally block
				// then disposes, so the columns enumerator is not left open.
				bool finished = false;
				try
				{
					switch (this.state)
					{
					case 0:
						state = -1;
						// State is -1 while the enumerator is obtained and -3 once it is held, so
						// a throw from Columns leaves Dispose with nothing to release.
						columns = mhz.Columns.GetEnumerator();
						state = -3;
						break;
					case 1:
						state = -3;
						break;
					default:
						finished = true;
						return false;
					}
					if (columns.MoveNext())
					{
						xxCP column = columns.Current;
						// Only each column's Width is yielded, in the order Columns returns the
						// columns.
						this.current = column.Width;
						state = 1;
						finished = true;
						return true;
					}
					DisposeColumns();
					// The spent enumerator is replaced with its default value after disposal.
					columns = default(List<xxCP>.Enumerator);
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
				this.state = -1;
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
				bgm enumerator;
				// A fresh bgm sharing mhz is made unless this one is unstarted and is being asked
				// for on its creating thread.
				if (state == -2 && initialThreadId == Environment.CurrentManagedThreadId)
				{
					state = 0;
					enumerator = this;
				}
				else
				{
					enumerator = new bgm(0);
					enumerator.mhz = mhz;
				}
				return enumerator;
			}

			[DebuggerHidden]
			IEnumerator IEnumerable.GetEnumerator()
			{
				return ((IEnumerable<double>)this).GetEnumerator();
			}
		}

		private sealed class bgo : IEnumerable<jni>, IEnumerable, IEnumerator<jni>, IDisposable, IEnumerator
		{
			private int state;

			private jni current;

			private int initialThreadId;

			public j0F<j0Y> min;

			private IEnumerator<JnP> items;

			[DebuggerHidden]
			public bgo(int initialState)
			{
				this.state = initialState;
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
						DisposeItems();
					}
				}
			}

			bool IEnumerator.MoveNext()
			{
				bool finished = false;
				try
				{
					j0F<j0Y> owner = min;
					switch (this.state)
					{
					case 0:
						state = -1;
						// Hsyk() is called only on the first MoveNext; later steps keep using the
						// enumerator obtained here.
						items = owner.Hsyk().Items.GetEnumerator();
						state = -3;
						break;
					case 1:
						state = -3;
						break;
					default:
						finished = true;
						return false;
					}
					if (((IEnumerator)items).MoveNext())
					{
						JnP item = items.Current;
						// The cast through object is checked at run time, so a non-null item that
						// is not a jni throws InvalidCastException. finished is still false at
						// that point, so the finally block disposes items.
						current = (jni)(object)item;
						state = 1;
						finished = true;
						return true;
					}
					DisposeItems();
					// Clearing items drops the spent enumerator after it is disposed.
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

			private void DisposeItems()
			{
				state = -1;
				// items is null before the first MoveNext has obtained it and after it has been
				// cleared.
				if (items != null)
				{
					items.Dispose();
				}
			}

			jni IEnumerator<jni>.Current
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
			IEnumerator<jni> IEnumerable<jni>.GetEnumerator()
			{
				bgo enumerator;
				// The reuse rule is the same as in the other iterators, with min copied into any
				// fresh instance.
				if (state == -2 && initialThreadId == Environment.CurrentManagedThreadId)
				{
					state = 0;
					enumerator = this;
				}
				else
				{
					enumerator = new bgo(0);
					enumerator.min = min;
				}
				return enumerator;
			}

			[DebuggerHidden]
			IEnumerator IEnumerable.GetEnumerator()
			{
				return ((IEnumerable<jni>)this).GetEnumerator();
			}
		}
	}
}
