/*
 * Lazily flattens a widget list into a sequence of QYj entries, and separately turns a sequence of
 * Guids into eey values. The kYa.afv enumerator makes two passes over a snapshot of the widgets.
 * The first pass yields one positioned entry per widget, each followed by that widget's own child
 * entries, which come from a recursive owner.d2Zy call. The second pass, when includeRDOs is set,
 * expands each KW widget's TO2() diagram through d2Zy, so masters already recorded in
 * excludedMasters can be skipped. The bYo class is a plain holder of six boolean flags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Quaratia.Document;
using BGc;
using Der;
using DYZ;
using iJ;
using kw;
using Lrm;
using o1;
using PrP;
using Sex;

namespace QY8
{
	public partial class kYa : wYB
	{
		private sealed partial class afv : IEnumerable<QYj>, IEnumerable, IEnumerator<QYj>, IEnumerator, IDisposable
		{
			/// <summary>
			/// Resumable step function keyed by hhn: 0 starts, 1–3 resume after a yield, -3 is the
			/// first pass, -4 the current widget's children, -5 the second pass and -6 a master's
			/// widgets. If an exception escapes, completed stays false and the finally block
			/// disposes the enumerator.
			/// </summary>
			bool IEnumerator.MoveNext()
			{
				bool completed = false;
				try
				{
					kYa owner = this.hhw;
					switch (this.hhn)
					{
					case 0:
					{
						this.hhn = -1;
						// The copy fixes the widget set that both passes walk, even if rpWidgets
						// changes while enumeration is suspended.
						this.hib = new List<ao>(this.rpWidgets);
						bool hasFootnotes = false;
						// A footnote prefix is drawn from prefixGen only when at least one widget
						// returned by Wrp.k2c has C7h() >= 0; otherwise hic stays null and every
						// entry gets a null prefix.
						foreach (ao widget in new List<ao>(Wrp.k2c(this.rpWidgets, true, false, false, false, false, new IGt<eey>())))
						{
							if (widget.C7h() >= 0)
							{
								hasFootnotes = true;
								break;
							}
						}
						this.hic = null;
						if (hasFootnotes)
						{
							this.hic = this.prefixGen.a2Dk();
						}
						this.hid = this.hib.GetEnumerator();
						this.hhn = -3;
						break;
					}
					case 1:
						this.hhn = -3;
						// Runs after the widget's own entry was yielded. If m7y() is true, its
						// children are laid out relative to that entry's coordinates with the
						// entry as parent; X2Ds(true) here is paired with X2Ds(false) when the
						// child sequence ends.
						if (this.hie.m7y())
						{
							this.prefixGen.X2Ds(true);
							IEnumerable<QYj> enumerable = owner.d2Zy(this.hie.Widgets, this.includeRDOs, this.prefixGen, this.hif.k2DZ(), this.hif.o2Dw(), this.hif, this.firstUseOnly, this.excludedMasters);
							this.hig = enumerable.GetEnumerator();
							this.hhn = -4;
						}
						else
						{
							this.hif = null;
							this.hie = null;
						}
						break;
					case 2:
						this.hhn = -4;
						break;
					case 3:
						this.hhn = -6;
						break;
					default:
						completed = true;
						return false;
					}

					while (true)
					{
						switch (this.hhn)
						{
						case -3:
						{
							if (!this.hid.MoveNext())
							{
								this.hij();
								this.hid = default(List<ao>.Enumerator);
								this.hid = this.hib.GetEnumerator();
								this.hhn = -5;
								break;
							}
							this.hie = this.hid.Current;
							QYj entry = new QYj();
							entry.Footnote = kYa.r2ZJ(this.hic, this.hie);
							entry.h2DQ(this.hic);
							entry.X2Df(this.hie);
							// Entry coordinates are the widget rectangle shifted by this
							// enumerator's x/y offset, so nested calls accumulate offsets down the
							// tree.
							entry.L2DP(this.hie.Rectangle.X + this.x);
							entry.r2DM(this.hie.Rectangle.Y + this.y);
							entry.Height = this.hie.Rectangle.Height;
							entry.Width = this.hie.Rectangle.Width;
							entry.O2DX(this.parent);
							entry.Placed = this.hie.Placed;
							this.hif = entry;
							this.hho = this.hif;
							this.hhn = 1;
							completed = true;
							return true;
						}
						case -4:
						{
							if (!this.hig.MoveNext())
							{
								this.hik();
								this.hig = null;
								this.prefixGen.X2Ds(false);
								this.hif = null;
								this.hie = null;
								break;
							}
							QYj child = this.hig.Current;
							// Under a tr4 widget, only children that are themselves tr4 or Sc are
							// yielded; the rest are skipped and the loop pulls the next child.
							if (this.hie is tr4 && !(child.J2DK() is tr4) && !(child.J2DK() is Sc))
							{
								break;
							}
							this.hho = child;
							this.hhn = 2;
							completed = true;
							return true;
						}
						case -5:
						{
							if (!this.hid.MoveNext())
							{
								this.hil();
								this.hid = default(List<ao>.Enumerator);
								completed = true;
								return false;
							}
							ao widget = this.hid.Current;
							// The second pass yields nothing unless includeRDOs is set. It also
							// skips any widget that is not a KW.
							if (!this.includeRDOs)
							{
								break;
							}
							if (!(widget is KW))
							{
								break;
							}
							this.hih = (KW)widget;
							// A KW with no TO2() is skipped, as is one whose HjA() is already in
							// excludedMasters when firstUseOnly is set.
							if (this.hih.TO2() == null || (this.firstUseOnly && this.excludedMasters.Contains(this.hih.TO2().HjA())))
							{
								this.hih = null;
								break;
							}
							ieb origin = this.hih.TO2().Diagram.Aa();
							double left = widget.Rectangle.X + this.x;
							double top = widget.Rectangle.Y + this.y;
							RPMasterMode mode = this.hih.yOY();
							// Normal subtracts the diagram origin. Background adds the KW
							// rectangle a second time, because hih is the same object as widget.
							// With X=100, x=10 and origin X=20, Normal gives 90 and Background
							// gives 210; any other mode gives 110.
							if (mode == RPMasterMode.Normal)
							{
								left -= origin.X;
								top -= origin.Y;
							}
							else if (mode == RPMasterMode.Background)
							{
								left += this.hih.Rectangle.X;
								top += this.hih.Rectangle.Y;
							}
							IEnumerable<QYj> masterWidgets = owner.d2Zy(this.hih.TO2().Diagram.Widgets, this.includeRDOs, this.prefixGen, left, top, this.parent, this.firstUseOnly, this.excludedMasters);
							this.hig = masterWidgets.GetEnumerator();
							this.hhn = -6;
							break;
						}
						case -6:
							if (!this.hig.MoveNext())
							{
								this.him();
								this.hig = null;
								// The master is recorded after its widgets are exhausted, whether
								// or not firstUseOnly is set. The same set is passed into the
								// recursive d2Zy calls, so the record is seen across all levels.
								this.excludedMasters.Add(this.hih.TO2().HjA());
								this.hih = null;
								break;
							}
							this.hho = this.hig.Current;
							this.hhn = 3;
							completed = true;
							return true;
						}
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

			/// <summary>
			/// Ends the first pass: marks the state as running and releases the list enumerator
			/// before it is reopened for the second pass.
			/// </summary>
			private void hij()
			{
				this.hhn = -1;
				this.hid.Dispose();
			}

			/// <summary>
			/// Returns to the first-pass state and releases the child enumerator; hig can be null
			/// here, hence the check.
			/// </summary>
			private void hik()
			{
				this.hhn = -3;
				if (this.hig != null)
				{
					this.hig.Dispose();
				}
			}

			private void hil()
			{
				this.hhn = -1;
				this.hid.Dispose();
			}

			/// <summary>
			/// Returns to the second-pass state after a master's widgets are done or when disposing
			/// mid-master.
			/// </summary>
			private void him()
			{
				this.hhn = -5;
				if (this.hig != null)
				{
					this.hig.Dispose();
				}
			}

			QYj IEnumerator<QYj>.Current
			{
				[DebuggerHidden]
				get
				{
					return this.hho;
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
					return this.hho;
				}
			}

			[DebuggerHidden]
			IEnumerator<QYj> IEnumerable<QYj>.GetEnumerator()
			{
				kYa.afv afv;
				// The instance serves as its own enumerator only once, in state -2, and only on
				// its creating thread; any other call gets a fresh copy, so each enumeration
				// starts from state 0 with its own parameters.
				if (this.hhn == -2 && this.hhp == Environment.CurrentManagedThreadId)
				{
					this.hhn = 0;
					afv = this;
				}
				else
				{
					afv = new kYa.afv(0);
					afv.hhw = this.hhw;
				}
				afv.rpWidgets = this.hhq;
				afv.includeRDOs = this.hhx;
				afv.prefixGen = this.hhr;
				afv.x = this.hht;
				afv.y = this.hhu;
				afv.parent = this.hhv;
				afv.firstUseOnly = this.hhz;
				afv.excludedMasters = this.hia;
				return afv;
			}

			[DebuggerHidden]
			IEnumerator IEnumerable.GetEnumerator()
			{
				return ((IEnumerable<QYj>)this).GetEnumerator();
			}
		}

		/// <summary>
		/// Yields one new eey for each Guid in hiq, in order.
		/// </summary>
		private sealed class afw : IEnumerable<eey>, IEnumerable, IEnumerator<eey>, IEnumerator, IDisposable
		{
			[DebuggerHidden]
			public afw(int state)
			{
				this.state = state;
				this.initialThreadId = Environment.CurrentManagedThreadId;
			}

			[DebuggerHidden]
			void IDisposable.Dispose()
			{
				// Only states -3 and 1 hold an open Guid enumerator, so those are the only states
				// where Dispose releases anything.
				int num = this.state;
				if (num == -3 || num == 1)
				{
					try
					{
					}
					finally
					{
						this.DisposeValueEnumerator();
					}
				}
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
						this.valueEnumerator = this.vals.GetEnumerator();
						this.state = -3;
						break;
					case 1:
						this.state = -3;
						break;
					default:
						completed = true;
						return false;
					}
					if (this.valueEnumerator.MoveNext())
					{
						Guid current = this.valueEnumerator.Current;
						this.current = new eey(current);
						this.state = 1;
						completed = true;
						return true;
					}
					// On exhaustion the inner enumerator is disposed and cleared, leaving state
					// -1, so later MoveNext calls return false.
					this.DisposeValueEnumerator();
					this.valueEnumerator = null;
					completed = true;
					return false;
				}
				finally
				{
					if (!completed)
					{
						((IDisposable)this).Dispose();
					}
				}
			}

			private void DisposeValueEnumerator()
			{
				this.state = -1;
				if (this.valueEnumerator != null)
				{
					this.valueEnumerator.Dispose();
				}
			}

			eey IEnumerator<eey>.Current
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
			IEnumerator<eey> IEnumerable<eey>.GetEnumerator()
			{
				kYa.afw afw;
				// The same single-use rule as afv: the sequence object is reused only for the
				// first enumeration on its creating thread.
				if (this.state == -2 && this.initialThreadId == Environment.CurrentManagedThreadId)
				{
					this.state = 0;
					afw = this;
				}
				else
				{
					afw = new kYa.afw(0);
				}
				afw.vals = this.hiq;
				return afw;
			}

			[DebuggerHidden]
			IEnumerator IEnumerable.GetEnumerator()
			{
				return ((IEnumerable<eey>)this).GetEnumerator();
			}

			private int state;

			private eey current;

			private int initialThreadId;

			private IEnumerable<Guid> vals;

			public IEnumerable<Guid> hiq;

			private IEnumerator<Guid> valueEnumerator;
		}
	}
}

namespace DYJ
{
	/// <summary>
	/// Stores six independent booleans, each with a setter/getter pair; all start false.
	/// </summary>
	public class bYo
	{
		private bool flag1;

		private bool flag2;

		private bool flag3;

		private bool flag4;

		private bool flag5;

		private bool flag6;

		[SpecialName]
		public void M2Pu(bool a)
		{
			this.flag1 = a;
		}

		[SpecialName]
		public bool p2P1()
		{
			return this.flag1;
		}

		[SpecialName]
		public void K2Pi(bool a)
		{
			this.flag2 = a;
		}

		[SpecialName]
		public bool S2PR()
		{
			return this.flag2;
		}

		[SpecialName]
		public void p2PS(bool a)
		{
			this.flag3 = a;
		}

		[SpecialName]
		public bool s2PF()
		{
			return this.flag3;
		}

		[SpecialName]
		public void h2PJ(bool a)
		{
			this.flag4 = a;
		}

		[SpecialName]
		public bool l2Py()
		{
			return this.flag4;
		}

		[SpecialName]
		public void v2Pk(bool a)
		{
			this.flag5 = a;
		}

		[SpecialName]
		public bool C2Pd()
		{
			return this.flag5;
		}

		[SpecialName]
		public void l2Ps(bool a)
		{
			this.flag6 = a;
		}

		[SpecialName]
		public bool z2P6()
		{
			return this.flag6;
		}
	}
}
