/*
 * Implements two lazy enumerators as explicit state machines. afl walks a widget list in two
 * passes. The first pass yields one zIfb per widget, followed by the items of a nested hhb.VIGZ
 * enumeration over that widget's own widgets when LNN() is true. The second pass expands BVU
 * master widgets into their master diagram's items, shifted into this coordinate space.
 * excludedMasters is handed to every nested enumeration and grows as masters are expanded. afm
 * turns a Guid sequence into p1z values one at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

using Quaratia.Document;
using cUB;
using fUx;
using EgS;
using hI3T;
using JcJ;
using KVO;
using WIw;
using zVPW;
using kIS;

namespace eI3b
{
	public partial class LI3j : EI3H
	{
		private sealed partial class afl : IEnumerable<zIfb>, IEnumerator<zIfb>
		{
			bool IEnumerator.MoveNext()
			{
				// Any exception disposes the open enumerators before it is rethrown.
				try
				{
					// Positive states record the last yield point; -3 is the first pass, -4 the
					// child loop, -5 the master scan and -6 the master-item loop.
					switch (hgt)
					{
						case 0:
							hgt = -1;
							hhf = new List<ogZ>(rpWidgets);
							List<ogZ> allWidgets = new List<ogZ>(WIZ.AIu(rpWidgets, true, false, false, false, false, new PVPe<p1z>()));
							// The footnote prefix is requested from prefixGen only if some widget
							// from WIZ.AIu has kN9() of zero or more; otherwise hhg stays null.
							bool hasFootnotes = false;
							foreach (ogZ footnoteCandidate in allWidgets)
							{
								if (footnoteCandidate.kN9() >= 0)
								{
									hasFootnotes = true;
									break;
								}
							}
							hhg = null;
							if (hasFootnotes)
							{
								hhg = prefixGen.fIfL();
							}
							hhh = hhf.GetEnumerator();
							hgt = -3;
							break;
						case 1:
							hgt = -3;
							// The yielded item becomes the parent and origin (bIfd, RIfo) of its
							// nested widgets, and HIf9(true) stays set until they are exhausted.
							if (hhi.LNN())
							{
								prefixGen.HIf9(true);
								hhk = hhb.VIGZ(hhi.Widgets, includeRDOs, prefixGen, hhj.bIfd(), hhj.RIfo(), hhj, firstUseOnly, excludedMasters).GetEnumerator();
								hgt = -4;
							}
							else
							{
								hhj = null;
								hhi = null;
							}
							break;
						case 2:
							hgt = -4;
							break;
						case 3:
							hgt = -6;
							break;
						default:
							return false;
					}

					if (hgt == -4)
					{
						while (hhk.MoveNext())
						{
							zIfb child = hhk.Current;
							// Under a TreeNodeWidget, only nested items whose yIfE() is a
							// TreeNodeWidget or Cc8 are passed on.
							if (hhi is TreeNodeWidget && !(child.yIfE() is TreeNodeWidget) && !(child.yIfE() is Cc8))
							{
								continue;
							}
							hgu = child;
							hgt = 2;
							return true;
						}
						// hhn sets state -3, so control falls through to the first-pass block and
						// the next widget.
						hhn();
						hhk = null;
						prefixGen.HIf9(false);
						hhj = null;
						hhi = null;
					}

					if (hgt == -3)
					{
						if (hhh.MoveNext())
						{
							hhi = hhh.Current;
							zIfb item = new zIfb();
							item.Footnote = LI3j.cIGS(hhg, hhi);
							item.TIfB(hhg);
							item.kIfw(hhi);
							// A widget at X 40 with x 100 gets X 140; width and height are copied
							// unchanged.
							item.zIfm(hhi.Rectangle.X + x);
							item.UIfQ(hhi.Rectangle.Y + y);
							item.Height = hhi.Rectangle.Height;
							item.Width = hhi.Rectangle.Width;
							item.BIfX(parent);
							item.Placed = hhi.Placed;
							hhj = item;
							hgu = hhj;
							hgt = 1;
							return true;
						}
						// The first pass has ended, so the list enumerator is disposed and
						// restarted over the same copy hhf.
						hhm();
						hhh = default(List<ogZ>.Enumerator);
						hhh = hhf.GetEnumerator();
						hgt = -5;
					}

					while (true)
					{
						if (hgt == -6)
						{
							if (hhk.MoveNext())
							{
								hgu = hhk.Current;
								hgt = 3;
								return true;
							}
							hhp();
							hhk = null;
							// The key is added once the master's items are exhausted, even without
							// firstUseOnly, so later checks sharing this set see it.
							excludedMasters.Add(hhl.mVq().yrp());
							hhl = null;
						}

						if (!hhh.MoveNext())
						{
							break;
						}
						ogZ masterWidget = hhh.Current;
						// Only BVU widgets are expanded, and none when includeRDOs is false.
						if (!includeRDOs || !(masterWidget is BVU))
						{
							continue;
						}
						hhl = (BVU)masterWidget;
						// With firstUseOnly, a master whose yrp() key is already in
						// excludedMasters, possibly added by a nested enumeration, is skipped.
						if (hhl.mVq() == null || firstUseOnly && excludedMasters.Contains(hhl.mVq().yrp()))
						{
							hhl = null;
							continue;
						}
						BUi masterBounds = hhl.mVq().Diagram.Qry();
						double left = masterWidget.Rectangle.X + x;
						double top = masterWidget.Rectangle.Y + y;
						// Normal mode subtracts the master diagram's bounds origin; widget X 100,
						// x 10 and bounds X 30 give left 80. Modes not listed keep the plain
						// offset.
						switch (hhl.vVs())
						{
							case RPMasterMode.Normal:
								left = left - masterBounds.X;
								top = top - masterBounds.Y;
								break;
							case RPMasterMode.Background:
								left = left + hhl.Rectangle.X;
								top = top + hhl.Rectangle.Y;
								break;
						}
						hhk = hhb.VIGZ(hhl.mVq().Diagram.Widgets, includeRDOs, prefixGen, left, top, parent, firstUseOnly, excludedMasters).GetEnumerator();
						hgt = -6;
					}
					hho();
					hhh = default(List<ogZ>.Enumerator);
					return false;
				}
				catch
				{
					((IDisposable)this).Dispose();
					throw;
				}
			}

			private void hhm()
			{
				hgt = -1;
				hhh.Dispose();
			}

			private void hhn()
			{
				hgt = -3;
				if (hhk != null)
				{
					hhk.Dispose();
				}
			}

			private void hho()
			{
				hgt = -1;
				hhh.Dispose();
			}

			private void hhp()
			{
				hgt = -5;
				if (hhk != null)
				{
					hhk.Dispose();
				}
			}

			zIfb IEnumerator<zIfb>.Current
			{
				[DebuggerHidden]
				get
				{
					return hgu;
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
					return hgu;
				}
			}

			[DebuggerHidden]
			IEnumerator<zIfb> IEnumerable<zIfb>.GetEnumerator()
			{
				afl enumerator;
				// The object serves as its own enumerator only on the first request from its
				// creating thread; later requests get a fresh instance at state 0.
				if (hgt == -2 && hgv == Environment.CurrentManagedThreadId)
				{
					hgt = 0;
					enumerator = this;
				}
				else
				{
					enumerator = new afl(0);
					enumerator.hhb = hhb;
				}
				enumerator.rpWidgets = hgw;
				enumerator.includeRDOs = hhc;
				enumerator.prefixGen = hgx;
				enumerator.x = hgy;
				enumerator.y = hgz;
				enumerator.parent = hha;
				enumerator.firstUseOnly = hhd;
				enumerator.excludedMasters = hhe;
				return enumerator;
			}

			[DebuggerHidden]
			IEnumerator IEnumerable.GetEnumerator()
			{
				return ((IEnumerable<zIfb>)this).GetEnumerator();
			}
		}

		private sealed class afm : IEnumerable<p1z>, IEnumerator<p1z>
		{
			private int state;
			private p1z current;
			private int initialThreadId;
			private IEnumerable<Guid> vals;
			public IEnumerable<Guid> hht;
			private IEnumerator<Guid> valueEnumerator;

			[DebuggerHidden]
			public afm(int state)
			{
				this.state = state;
				initialThreadId = Environment.CurrentManagedThreadId;
			}

			[DebuggerHidden]
			void IDisposable.Dispose()
			{
				// Only states -3 and 1 hold an open Guid enumerator.
				if (state == -3 || state == 1)
				{
					DisposeValueEnumerator();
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
							valueEnumerator = vals.GetEnumerator();
							state = -3;
							break;
						case 1:
							state = -3;
							break;
						default:
							return false;
					}
					if (valueEnumerator.MoveNext())
					{
						// An empty sequence yields nothing and releases its enumerator at once.
						current = new p1z(valueEnumerator.Current);
						state = 1;
						return true;
					}
					DisposeValueEnumerator();
					valueEnumerator = null;
					return false;
				}
				catch
				{
					((IDisposable)this).Dispose();
					throw;
				}
			}

			private void DisposeValueEnumerator()
			{
				// Setting state -1 first makes later MoveNext calls return false.
				state = -1;
				if (valueEnumerator != null)
				{
					valueEnumerator.Dispose();
				}
			}

			p1z IEnumerator<p1z>.Current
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
			IEnumerator<p1z> IEnumerable<p1z>.GetEnumerator()
			{
				afm enumerator;
				if (state == -2 && initialThreadId == Environment.CurrentManagedThreadId)
				{
					state = 0;
					enumerator = this;
				}
				else
				{
					enumerator = new afm(0);
				}
				enumerator.vals = hht;
				return enumerator;
			}

			[DebuggerHidden]
			IEnumerator IEnumerable.GetEnumerator()
			{
				return ((IEnumerable<p1z>)this).GetEnumerator();
			}
		}
	}
}
