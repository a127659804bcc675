/*
 * Part of a control class that paints its own frame and background, then raises weak paint
 * handlers, then paints its children. It also sends redraws, focus changes, drags and context
 * menus through Host, and keeps a set of weak events that are created on first subscription.
 * Children come from mOsB(), and several methods recurse through them. Focus, COF5 and IFxS work
 * as a group: IFxS finds the focused control in this subtree, and the other two raise lost-focus
 * and got-focus events and redraw around each change. XOF4, MOF8, NOFJ and IFxS dereference Host
 * without a null check.
 */
using System.Collections.Generic;
using System.Linq;
using Wintellect.PowerCollections;
using System;
using lIy9;
using f1JK;
using pIyO;
using BMwZ;
using S18i;
using j1J6;
using B148;
using KABK;
using AxShape;
using xOim = Quaratia.UI.Controls.ControlHost;
using pA5n = global::Geometry.Rect;
using dAPE = global::Quaratia.Geometry.Vector2D;
using JU8a;
using lMoT;
using Size2D = global::Geometry.Size2D;
namespace XOFN
{
	public partial class YOFg : IDisposable
	{
		public virtual void gLp4(string text)
		{
			JOb7 = text;
		}

		public fABu dOHF()
		{
			// The style is looked up again on every call, keyed by nLp5(), so BorderFill and fOHH
			// always reflect the current key.
			return gUig.yUir.zUBD().zUru(nLp5());
		}

		public gAlY.qAlB BorderFill
		{
			get
			{
				fABu style = dOHF();
				return style.PAB2();
			}
		}

		public AxLinePen fOHH()
		{
			fABu style = dOHF();
			return style.VABz(1d);
		}

		public virtual bool kLSk()
		{
			// Returning false skips only the frame and background; paint handlers and children are
			// still painted.
			return true;
		}

		public bool MOHj()
		{
			return jObD;
		}

		public void QOHb(bool value)
		{
			jObD = value;
		}

		public virtual void OnPaint(i1Ju e)
		{
			if (kLSk())
			{
				xAkU.PAk1 painter = e.a1Jl();
				uABq.BrushBase background = pOHq();
				AAfl.ShapePath frame;
				// The two branches differ only in the BoundingBox argument, which is 1 for
				// FixedSingle and 0 otherwise.
				if (IOs9() == Quaratia.Platform.BorderStyle.FixedSingle)
				{
					frame = AAfl.ShapePath.CreateRoundedRectangle(wO9U(), new BAW8.BoundingBox(1d), Quaratia.Platform.BoxModel.BorderBox, CornerRadius);
				}
				else
				{
					frame = AAfl.ShapePath.CreateRoundedRectangle(wO9U(), new BAW8.BoundingBox(0d), Quaratia.Platform.BoxModel.BorderBox, CornerRadius);
				}
				// The background is filled before any border is stroked, so the border is drawn on
				// top of it.
				if (background != null)
				{
					painter.QFgk(background, frame);
				}
				if (IOs9() == Quaratia.Platform.BorderStyle.FixedSingle)
				{
					painter.nFgu(new AxLinePen(BorderFill.gFN0(wO9U())), frame);
				}
				else if (MOHj())
				{
					fABu popupBorder = gUig.yUir.zUBD().PopupBorderColor;
					painter.tFgK(popupBorder.VABz(1d), wO9U());
				}
			}
			// The field is copied to a local so the null check and the Raise act on the same
			// object. Children are painted after the handlers, so they appear above everything
			// drawn before them.
			lIy9.WeakEvent<i1Ju> paintHandlers = hObg;
			paintHandlers?.Raise(this, e);
			global::Prototype.Library.Core.ControlExtensions.Paint(mOsB(), e.a1Jl(), e.Q1Jk());
		}

		public IEnumerable<YOFg> dOFR(dAPE area)
		{
			// Returns children whose wO9U() contains the given vector. The query is lazy and is
			// evaluated only when enumerated.
			return from n in mOsB()
				where n.wO9U().Contains(area)
				select n;
		}

		/// <summary>
		/// Will redraw this object through its host.
		/// </summary>
		/// <param name='recursive'>
		/// Also call redraw for child objects.
		/// </param>
		public void COF6(bool recursive = false, bool flag = false)
		{
			xOim host = Host;
			// The flag reaches only this control; the recursive call passes COF6(true), so every
			// descendant is invalidated with flag false.
			host?.InvalidateControl(this, flag);
			if (recursive)
			{
				foreach (YOFg item in mOsB())
				{
					item.COF6(true);
				}
			}
		}

		public void uOFP(pA5n point)
		{
			xOim host = Host;
			host?.InvalidateBounds(point, this);
		}

		public void JOjU(EventHandler handler)
		{
			// The event is created on first subscription. Removing a handler before any Add is a
			// no-op because of the null-conditional.
			if (sObC == null)
			{
				sObC = new SimpleWeakEvent();
			}
			sObC.Add(handler, true);
		}

		public void YOjO(EventHandler handler)
		{
			SimpleWeakEvent handlers = sObC;
			handlers?.Remove(handler);
		}

		public virtual void OnGotFocus(EventArgs e)
		{
			SimpleWeakEvent handlers = sObC;
			handlers?.Raise(this, e);
		}

		public void OOjM(EventHandler handler)
		{
			if (PObR == null)
			{
				PObR = new SimpleWeakEvent();
			}
			PObR.Add(handler, true);
		}

		public void kOjq(EventHandler handler)
		{
			SimpleWeakEvent handlers = PObR;
			handlers?.Remove(handler);
		}

		public virtual void cLSa(EventArgs e)
		{
			SimpleWeakEvent handlers = PObR;
			handlers?.Raise(this, e);
		}

		protected virtual bool xLXk()
		{
			return true;
		}

		public virtual YOFg cLen()
		{
			return this;
		}

		public void Focus()
		{
			if (Host == null)
			{
				return;
			}
			// The previous holder is recorded before the host moves focus. It only gets cLSa and a
			// redraw if it is not an IU49 editor and actually lost focus.
			YOFg previous = Host.FocusedControl;
			Host.Focus(cLen());
			if (previous != null && !(previous is MU4H.IU49) && Host.FocusedControl != previous)
			{
				previous.cLSa(EventArgs.Empty);
				if (previous.xLXk())
				{
					previous.COF6();
				}
			}
			// Got-focus is raised on cLen(), which is this unless overridden. The redraw is
			// skipped when cLen() already held focus.
			if (Host.FocusedControl == cLen())
			{
				cLen().OnGotFocus(EventArgs.Empty);
				if (xLXk() && previous != cLen())
				{
					COF6();
				}
			}
		}

		public void COF5()
		{
			if (Host != null)
			{
				// IFxS searches this control and its descendants, so focus is cleared only if it
				// lies within this subtree. The redraw is gated by this control's xLXk(), not the
				// focused control's.
				YOFg focused = IFxS();
				if (focused != null)
				{
					focused.Host.ClearFocus();
					if (!(focused.cLen() is MU4H.IU49))
					{
						focused.cLen().cLSa(EventArgs.Empty);
					}
					if (xLXk())
					{
						focused.COF6(false, true);
					}
				}
			}
		}

		public virtual YOFg IFxS()
		{
			// The search is a depth-first preorder and returns the first match. Host must be
			// non-null here.
			if (Host.FocusedControl == cLen())
			{
				return this;
			}
			foreach (YOFg item in mOsB())
			{
				YOFg focused = item.IFxS();
				if (focused != null)
				{
					return focused;
				}
			}
			return null;
		}

		public bool tOHB()
		{
			if (Host != null)
			{
				return Host.FocusedControl == cLen();
			}
			return false;
		}

		public virtual mMwX Cursor
		{
			get
			{
				// A null stored cursor reads as mMwX.Default.
				return NOb6 ?? mMwX.Default;
			}
			set
			{
				if (NOb6 != value)
				{
					NOb6 = value;
					// The new cursor is pushed to the shared object only when it actually changed
					// and TOsR() is true.
					if (TOsR())
					{
						B12G.C123.O127().fL2m(NOb6);
					}
				}
			}
		}

		public virtual void yLu1()
		{
			// The base version only recurses, so an override that skips the base call stops the
			// walk for its own subtree.
			using (IEnumerator<YOFg> enumerator = mOsB().GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					enumerator.Current.yLu1();
				}
			}
		}

		public void yOjF(EventHandler<p18b> handler)
		{
			if (oObP == null)
			{
				oObP = new WeakEvent<p18b>();
			}
			oObP.Add(handler, true);
		}

		public void lOjs(EventHandler<p18b> handler)
		{
			WeakEvent<p18b> handlers = oObP;
			handlers?.Remove(handler);
		}

		protected internal virtual void OL0r(p18b e)
		{
			WeakEvent<p18b> handlers = oObP;
			handlers?.Raise(this, e);
		}

		public void FOjH(EventHandler<p18b> handler)
		{
			if (COb5 == null)
			{
				COb5 = new WeakEvent<p18b>();
			}
			COb5.Add(handler, true);
		}

		public void AOjT(EventHandler<p18b> handler)
		{
			WeakEvent<p18b> handlers = COb5;
			handlers?.Remove(handler);
		}

		protected internal virtual void mLKC(p18b e)
		{
			WeakEvent<p18b> handlers = COb5;
			handlers?.Raise(this, e);
		}

		public void tOjb(EventHandler<r1JR> handler)
		{
			if (bOb4 == null)
			{
				bOb4 = new WeakEvent<r1JR>();
			}
			bOb4.Add(handler, true);
		}

		public void LOji(EventHandler<r1JR> handler)
		{
			WeakEvent<r1JR> handlers = bOb4;
			handlers?.Remove(handler);
		}

		protected internal virtual void GLaE(r1JR e)
		{
			WeakEvent<r1JR> handlers = bOb4;
			handlers?.Raise(this, e);
		}

		public void nOjY(EventHandler<p18b> handler)
		{
			if (wOb8 == null)
			{
				wOb8 = new WeakEvent<p18b>();
			}
			wOb8.Add(handler, true);
		}

		public void aOj3(EventHandler<p18b> handler)
		{
			WeakEvent<p18b> handlers = wOb8;
			handlers?.Remove(handler);
		}

		protected internal virtual void FFrL(p18b e)
		{
			WeakEvent<p18b> handlers = wOb8;
			handlers?.Raise(this, e);
		}

		public void XOF4(Popup item)
		{
			// The popup's Host is set to this before the drag begins.
			item.Host = this;
			Host.BeginDrag(item);
		}

		public void MOF8(dAPE size, MMoH options)
		{
			Host.ShowContextMenu(this, size, options);
		}

		public void NOFJ(MMoH options)
		{
			Host.ShowContextMenu(this, wO9U(), options);
		}

		public void SOF2()
		{
			xOim host = Host;
			host?.EndDrag();
		}

		protected virtual int hLK8()
		{
			// With these defaults, kLzV places the editor at wO9U() combined with a Size2D of (-3,
			// 0), then a vector of (0, 0).
			return -3;
		}

		protected virtual int wLK4()
		{
			return 0;
		}

		protected virtual int oLKJ()
		{
			return 0;
		}

		protected virtual int HLK2()
		{
			return 0;
		}

		public virtual bool zLXd()
		{
			return zOb2;
		}

		private void uOH3(bool value)
		{
			zOb2 = value;
		}

		/// <summary>
		/// Creates an inline edit box over the given object, filled with the given text.
		/// </summary>
		/// <param name="parentNode"></param>
		/// <param name="text"></param>
		public virtual void kLzV(YOFg parentNode, string text)
		{
			// The edit box gets the text, pOHI() and, if the parent implements IFontSource, its
			// font. It is then wrapped in an IU49 editor and added to parentNode. After that the
			// editor is focused, zOb2 is set (read by zLXd), the text is selected and handlers are
			// wired.
			xU7g.jU7r editBox = B12G.C123.O127().ALpy<xU7g.jU7r>(false, null, false);
			editBox.iLz7(false, true, false, true);
			editBox.Text = text;
			editBox.wLz6(parentNode.pOHI());
			Contracts.IFontSource styledParent = parentNode as Contracts.IFontSource;
			if (styledParent != null)
			{
				editBox.Font = styledParent.Font;
			}
			pA5n location = parentNode.wO9U() + new Size2D(hLK8(), wLK4());
			location = location + new dAPE(oLKJ(), HLK2());
			MU4H.IU49 editor = new MU4H.IU49();
			editor.CU4Q(editBox);
			editor.JO9W(location);
			editor.DLlo(lLQ0.ELQe.ULf1(405788));
			parentNode.vOFS(editor, true);
			editor.Focus();
			uOH3(true);
			editBox.SelectAll();
			TLzI(editor);
		}

		protected virtual void TLzI(MU4H.IU49 editor)
		{
			// TLzI subscribes OOFz, AFrF and rLl1, and tLzy removes the same three, so an override
			// of one should keep the other matched.
			editor.OOjM(OOFz);
			editor.TU4Z(AFrF);
			editor.yOjF(rLl1);
		}

		protected virtual void tLzy(MU4H.IU49 editor)
		{
			editor.kOjq(OOFz);
			editor.lOjs(rLl1);
			editor.jU4S(AFrF);
		}

		public void sOjE(EventHandler<r144> handler)
		{
			if (HObp == null)
			{
				HObp = new WeakEvent<r144>();
			}
			HObp.Add(handler, true);
		}

		public void POjw(EventHandler<r144> handler)
		{
			WeakEvent<r144> handlers = HObp;
			handlers?.Remove(handler);
		}
	}
}
