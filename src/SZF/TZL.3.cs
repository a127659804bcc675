/*
 * Sizes the control against its host, routes mouse presses and moves to the segment under the
 * pointer, and handles click, Control-click and Shift-click selection. Two Guid anchors, read
 * through PuX and Fuu, are resolved to items by vZ9. Two static timers hold shared state: wK2
 * raises eKp when it ticks, and Hlr runs TZ2 for the instance and item Guid that LZJ recorded. GZp
 * is the entry point for item clicks and hands off to lLXA or ALXU when a modifier key is held.
 */
using System;

namespace SZF
{
	public partial class TZL : YOL6.TOLR
	{
		private void JZR()
		{
			// This is false when Host is null; otherwise it compares, by reference, this control
			// with the element WV7Y picks from Host.Controls.
			bool isLastChild = Host != null && (object)eVaz.mVap.WV7Y<XOFN.YOFg>(Host.Controls) == (object)this;
			double minimumHeight = Cuv() + BSP();
			global::Geometry.Size2D hostSize;

			if (isLastChild)
			{
				hostSize = Host.ViewportSize;
				// Takes the larger of the viewport width and MLWl(). For example, a viewport of
				// 300 and a MLWl() of 450 give 450, and that value is pushed into Host.ContentSize
				// below.
				Width = hostSize.Width > MLWl() ? Host.ViewportSize.Width : MLWl();
				hostSize = Host.ViewportSize;
				Height = hostSize.Height > minimumHeight ? Host.ViewportSize.Height : minimumHeight;
				Host.ContentSize = new global::Geometry.Size2D(Width, Height);
				return;
			}

			Height = minimumHeight;
			// In this branch the height stays at the minimum, and the width follows the viewport
			// only when Wrap(TuO()) holds.
			if (global::Quaratia.Platform.PlatformEnumExtensions.Wrap(TuO()))
			{
				hostSize = Host.ViewportSize;
				Width = hostSize.Width;
				return;
			}

			Width = MLWl();
		}

		private void kZ6(object sender, EventArgs e)
		{
			MZ5();
			YZD(true);
		}

		private static void hZP(object sender, object e)
		{
			// eKp turns true only on a tick, so it means wK2 has run a full interval since MZ5
			// last restarted it.
			eKp = true;
		}

		private static void MZ5()
		{
			wK2.Stop();
			eKp = false;
			wK2.Start();
		}

		protected override void OnResize(m12L.X12q e)
		{
			// YZD(false) runs before base.OnResize. sKv takes the new width afterwards, and only
			// when FKh is set.
			if (!HLWK())
			{
				YZD(false);
			}

			base.OnResize(e);

			if (FKh)
			{
				sKv.Width = Width;
			}
		}

		public override void gLX1(q1JU.P1J1 e)
		{
			if (e.J1JM() == Quaratia.Platform.AxMouseButtons.Left)
			{
				using (YVS5.dVSP scope = YVS5.dVSP.lVSp<bool>(new bVak.tVal<bool>(RSS), fOsN(), false))
				{
					global::Quaratia.Geometry.Vector2D zeroBasedLocation = e.Location;
					int index = oZZ(zeroBasedLocation.Y, false);
					// oZZ can return -1, so the index is checked against both ends of the range 0
					// to ySD() before FZi is called.
					if (index > -1 && index < ySD())
					{
						l7E.i7G segment = FZi(index);
						if (segment != null)
						{
							segment.nLZr(aZK(segment, e.Location));
							e.b1Jm(true);
						}
					}
				}
			}

			base.gLX1(e);
		}

		[System.Runtime.CompilerServices.SpecialName]
		protected System.Guid PuX()
		{
			return YKz;
		}

		[System.Runtime.CompilerServices.SpecialName]
		protected void xuZ(System.Guid value)
		{
			YKz = value;
		}

		[System.Runtime.CompilerServices.SpecialName]
		protected System.Guid Fuu()
		{
			return Clx;
		}

		[System.Runtime.CompilerServices.SpecialName]
		protected void zuK(System.Guid value)
		{
			Clx = value;
		}

		[System.Runtime.CompilerServices.SpecialName]
		protected fD0.rDe eua()
		{
			return vZ9(PuX());
		}

		[System.Runtime.CompilerServices.SpecialName]
		protected fD0.rDe ju7()
		{
			return vZ9(Fuu());
		}

		protected override void GL0S(b14t.c14w e)
		{
			// Drags are not forwarded while bK4 is set or while Control or Shift is held.
			if (bK4 || kZ4())
			{
				return;
			}

			global::Quaratia.Geometry.Vector2D locationInControlSpace = e.g14h();
			int mouseValue = oZZ(locationInControlSpace.Y, false);
			int currentIndex = oZZ(bOLz.Y, false);
			// The move goes to the segment only while the pointer stays on the same index as bOLz.
			// A press on row 2 followed by a move into row 3 returns here.
			if (mouseValue != currentIndex)
			{
				return;
			}

			if (mouseValue < 0 || mouseValue >= ySD())
			{
				return;
			}

			l7E.i7G segment = FZi(mouseValue);
			if (segment != null)
			{
				segment.nLZx(aZK(segment, locationInControlSpace));
			}
		}

		private static bool kZ4()
		{
			if (!global::Quaratia.Constants.AxKeysExtensions.KeyCombination(B12G.C123.O127().UL2D(), Quaratia.Constants.AxKeys.Control))
			{
				return global::Quaratia.Constants.AxKeysExtensions.KeyCombination(B12G.C123.O127().UL2D(), Quaratia.Constants.AxKeys.Shift);
			}

			return true;
		}

		internal static void FZ8()
		{
			Hlr.Stop();
			HlN = null;
		}

		internal void LZJ(fD0.rDe item)
		{
			// HlN and clg are static, so a second LZJ call replaces the pending request. GZp
			// cancels any pending request through FZ8 before it does anything else.
			HlN = this;
			clg = item.XLZw();
			Hlr.Start();
		}

		private static void TZ2(object sender, object e)
		{
			// This runs on the Hlr tick and dereferences HlN. That works because FZ8, which clears
			// HlN, also stops Hlr.
			fD0.rDe found = eVaz.mVap.vV7G<fD0.rDe>(HlN.SSl(), new pVaY.jVai<fD0.rDe>(TZL.eb.ctt.cuj));
			if (found != null)
			{
				HlN.tSH(found);
			}

			FZ8();
		}

		protected virtual void SelectAll()
		{
			if (!HLWZ())
			{
				return;
			}

			if (!SLWu())
			{
				// Unless SLWu() is true, the Guid of every item in HKn, mapped through cuk, is
				// passed to xLW7.
				this.xLW7(eVaz.mVap.lVD1<System.Guid>(eVaz.mVap.Select<fD0.rDe, System.Guid>((System.Collections.Generic.IEnumerable<fD0.rDe>)this.HKn, new LVaf.gVah<fD0.rDe, System.Guid>(TZL.eb.ctt.cuk))));
			}

			this.COF6(false, false);
		}

		protected internal void GZp(fD0.rDe item, q1JU.P1J1 e, bool c = false)
		{
			FZ8();

			l7E.i7G segment = LZs(item);
			if (segment == null)
			{
				return;
			}

			global::Quaratia.Geometry.Vector2D locationInFormatSpace = aZK(segment, e.Location);

			if (e.J1JM() != Quaratia.Platform.AxMouseButtons.Left)
			{
				e.b1Jm(true);
				this.xuZ(item.XLZw());
				this.zuK(item.XLZw());
				segment.XLZg(locationInFormatSpace);
				return;
			}

			// Passing c as true skips the Control and Shift handling, so the click acts as a plain
			// click.
			if (HLWZ() && !c)
			{
				if (global::Quaratia.Constants.AxKeysExtensions.HasControlKey(B12G.C123.O127().UL2D()))
				{
					this.lLXA(item);
					return;
				}

				if (global::Quaratia.Constants.AxKeysExtensions.HasShiftKey(B12G.C123.O127().UL2D()))
				{
					// Without a usable anchor, a Shift-click falls through to a plain click.
					if (eua() != null || eVaz.mVap.yV7Q<System.Guid>(zuB()))
					{
						this.ALXU(item);
						return;
					}
				}
			}

			this.xuZ(item.XLZw());
			this.zuK(item.XLZw());
			segment.KLZN(locationInFormatSpace);
			this.VSV(item, -1);
		}

		protected virtual void ALXU(fD0.rDe item)
		{
			// If the anchor is no longer among the selected Guids, the first selected Guid becomes
			// the anchor. The range is refused when the anchor and the item have different yLZt().
			if (zuB().Count > 0)
			{
				if (!zuB().Contains(PuX()))
				{
					xuZ(zuB()[0]);
				}

				if ((object)eua().yLZt() != (object)item.yLZt())
				{
					return;
				}
			}

			zVPW.PVPe<System.Guid> selection = new zVPW.PVPe<System.Guid>();
			fD0.rDe first = eua();
			fD0.rDe last = item;
			fD0.rDe swap;

			bool nested = FSx(eua(), item);
			if (!nested)
			{
				nested = FSx(last, first);
				if (nested)
				{
					swap = first;
					first = last;
					last = swap;
				}
			}

			if (nested)
			{
				// The walk goes up the yLZt() chain from last and stops at first's yLZt(). For a
				// chain last→p→first, it adds last, p and first.
				for (fD0.rDe current = last; (object)current != (object)first.yLZt(); current = current.yLZt())
				{
					selection.Add(current.XLZw());
				}
			}
			else if (first.yLZt() == null ? last.yLZt() == null : eVaz.mVap.IVRU<fD0.rDe>(first.yLZt().cC0(), last))
			{
				// Items are put in FC8 order, and lastIndex−firstIndex+1 Guids are added. For
				// example, 4 and 7 give four entries. Items whose yLZt() is null are advanced by
				// scanning HKn for the next item that also has a null yLZt().
				int firstIndex = first.FC8();
				int lastIndex = last.FC8();
				if (lastIndex < firstIndex)
				{
					swap = first;
					first = last;
					last = swap;
					firstIndex = first.FC8();
					lastIndex = last.FC8();
				}

				fD0.rDe current = first;
				for (; firstIndex <= lastIndex; firstIndex++)
				{
					selection.Add(current.XLZw());
					if (current.yLZt() != null)
					{
						current = current.CC2();
					}
					else
					{
						foreach (fD0.rDe candidate in eVaz.mVap.qVCM<fD0.rDe>(HKn, HKn.EVxL(current) + 1))
						{
							if ((object)candidate.yLZt() == (object)current.yLZt())
							{
								current = candidate;
								break;
							}
						}
					}
				}
			}
			else
			{
				selection.Add(first.XLZw());
				selection.Add(last.XLZw());
			}

			yLWR();
			xLW7(eVaz.mVap.lVD1<System.Guid>(selection));
			yLWR();
			// Only the Fuu anchor moves, so repeated Shift-clicks extend from the same PuX anchor.
			zuK(item.XLZw());
		}

		protected virtual bool TLXO(fD0.rDe item)
		{
			return true;
		}

		protected virtual void lLXA(fD0.rDe item)
		{
			if (zuB().Contains(item.XLZw()))
			{
				// A Control-click on an item that is already selected removes it only when others
				// remain, so this path never leaves the selection empty.
				if (zuB().Count > 1)
				{
					kLWC(item.XLZw());
				}

				return;
			}

			if (zuB().Count <= 0 || !TLXO(item))
			{
				return;
			}

			// When SLWu() holds, added items must share yLZt() with the first selected item.
			if (SLWu() && (object)vZ9(zuB()[0]).yLZt() != (object)item.yLZt())
			{
				return;
			}

			oLWD(item.XLZw());
			xuZ(item.XLZw());
			zuK(item.XLZw());
		}
	}
}
