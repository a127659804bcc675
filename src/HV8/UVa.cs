/*
 * Lays out and paints one tree row, with an optional checkbox, an indent or expander area, an
 * icon, a text run, and a row of buttons packed against the right edge. oFml performs layout in a
 * fixed order: LayoutCheckbox, LayoutIndent, LayoutIcon and LayoutText each read the rectangles
 * (uak, tad, fa9) set by the steps before them, and iFmC then fills yas with the button
 * rectangles. Render depends on those rectangles, so layout must run before painting. It clips to
 * the area left of the buttons, draws the parts that are enabled, restores the clip, and then
 * paints the buttons.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using Quaratia.Platform.RichTextServices;
using l50;
using lrbk;
using MathUtilities;

namespace HV8
{
	public class UVa : RVZ.eVB
	{
		[System.Runtime.CompilerServices.SpecialName]
		private ButtonState GetCheckState()
		{
			return JM0().MHf();
		}

		[System.Runtime.CompilerServices.SpecialName]
		private bool HasIcon()
		{
			return JM0().lHx();
		}

		[System.Runtime.CompilerServices.SpecialName]
		private bool IsSelected()
		{
			return JM0().rHe();
		}

		private int Indent => JM0().Indent;

		[System.Runtime.CompilerServices.SpecialName]
		private int ButtonCount()
		{
			return JM0().LVE();
		}

		/// <summary>
		/// Set once in the static constructor to the height of a text run measured in the default
		/// tree text style, truncated to int.
		/// </summary>
		public static readonly int Maz;

		[System.Runtime.CompilerServices.SpecialName]
		public bool qaC()
		{
			return JM0().fFmN();
		}

		static UVa()
		{
			Lraj.eraw.uYtZJ6();
			xrnm.wrnp size = P5x.t5b.oqeM(fraD.xraI.qESJ(33154), uVm.TreeTextRunStyleExtensions.DefaultStyle).Oq1F(LineHeightOptions.Default);
			Maz = (int)size.Height;
		}

		internal static UVa kqL;

		/// <summary>
		/// Only tests kqL for null; wqF returns the field without any check.
		/// </summary>
		internal static bool rqT()
		{
			return kqL == null;
		}

		internal static UVa wqF()
		{
			return kqL;
		}

		[System.Runtime.CompilerServices.SpecialName]
		private bool IsExpanded()
		{
			return JM0().HasChildren();
		}

		[System.Runtime.CompilerServices.SpecialName]
		private bool IsFocused()
		{
			return JM0().HH4();
		}

		private t5S.a5n RenderString => JM0().RenderString;

		/// <summary>
		/// The left edge is clamped so it never lies left of the host's yFxh().X, and the width
		/// runs to the host's RFxg width less the bFmk margin, e.g. origin 0, host width 300, left
		/// 40, bFmk 8 gives 252.
		/// </summary>
		public override DrxM.prxs TFmD()
		{
			DrxM.prxs bounds = QaF();
			double left = Math.Max(bounds.X, Host.yFxh().X);
			double top = QaF().Y;
			double width = Host.RFxg().Width - (left - Host.yFxh().X + JM0().bFmk());
			return new DrxM.prxs(left, top, width, QaF().Height);
		}

		public UVa(jVJ.OVo a) : base(a)
		{
			Lraj.eraw.uYtZJ6();
		}

		public override void OnPaint(N7s.v7P a)
		{
			Render(a.OqSN());
			base.OnPaint(a);
		}

		public override void Render(FrbA a)
		{
			// Either early return also skips DrawButtons.
			if (JM0().QV4())
			{
				return;
			}
			if (JM0().GetIsHeader())
			{
				return;
			}
			ControlState state = ControlState.Normal;
			// The row is drawn disabled if either the node check or the JM0 check fails.
			if (!Qa2().yYLP() || !JM0().eHA())
			{
				state |= ControlState.Disabled;
			}
			if (MouseOver)
			{
				state |= ControlState.MouseOver;
			}
			Brbv.Jrbh saved = a.Save();
			DrxM.prxs? buttonsBounds = JaO();
			// A left edge of 0 clips to the full width; otherwise clipping stops 3 units before
			// the button area, e.g. buttons at 250 give a clip width of 247.
			DrxM.prxs clip = buttonsBounds.HasValue ? buttonsBounds.GetValueOrDefault() : DrxM.prxs.Pc7C;
			a.gFQB(new DrxM.prxs(0.0, 0.0, (clip.Left == 0.0) ? xYLk().Width : (clip.Left - 3.0), xYLk().Height), CombineMode.Replace);
			if (JM0().QFmT())
			{
				saG(a, tad);
			}
			if (faY())
			{
				// State keeps accumulating, so the Selected flag added here also reaches the text
				// drawn below.
				if (GetCheckState() == ButtonState.Selected)
				{
					state |= ControlState.Selected;
				}
				g7i.Q7X checkbox = new g7i.Q7X();
				checkbox.PqsL(ControlContext.Panel);
				checkbox.Pqsx(ControlType.Checkbox);
				checkbox.nqsK(ControlSize.Regular);
				checkbox.Iqsw(uak);
				checkbox.State = state;
				B7o.O78.cq50().WqMc(a, checkbox);
			}
			if (HasIcon())
			{
				// Either the node paints its own icon into fa9, or the current renderer draws the
				// gFmJ image there.
				if (JM0().IFmi())
				{
					JM0().wFms(a, fa9);
				}
				else
				{
					hOX.TOf.Current.AqMk(a, fa9, JM0().gFmJ());
				}
			}
			if (IsSelected() && Current)
			{
				state |= ControlState.Normal;
			}
			if (IsFocused())
			{
				state |= ControlState.Focused;
			}
			if (!qaC())
			{
				hOX.TOf renderer = hOX.TOf.Current;
				g7i.Q7X text = new g7i.Q7X();
				text.Iqsw(QaF());
				text.State = state;
				text.RenderString = RenderString;
				TreeNodeFit fit = Qa2().JZj();
				renderer.tqa3(a, text, fit, Qa2().uZH() ? AxStringAlignment.Near : AxStringAlignment.Far);
			}
			// The clip is restored first so buttons placed past the clip edge remain visible.
			a.MF5f(saved);
			DrawButtons(a);
		}

		private void DrawButtons(FrbA a)
		{
			for (int index = 0; index < yas.Count; index++)
			{
				// Buttons for which Pa7 is true are skipped but keep their index, matching the
				// index passed to BFmd.
				if (Pa7(index))
				{
					continue;
				}
				DrxM.prxs bounds = yas[index];
				Brbv.Jrbh saved = a.Save();
				// Each button is drawn with its origin moved to its rectangle; Save and MF5f stop
				// translations from piling up.
				a.jFQu(bounds.X, bounds.Y);
				JM0().BFmd(a, index, MouseOver, Lay());
				a.MF5f(saved);
			}
		}

		private void PaintDecorations(FrbA a)
		{
		}

		/// <summary>
		/// If LFrZ is true, the left edge is uak.Right plus the offset minus 2, floored at 0 (e.g.
		/// 23 + 32 - 2 = 53). Otherwise the offset is ignored and left is uak.Right + 2. The result
		/// is passed to Center with a fixed slot 26 units high.
		/// </summary>
		protected virtual DrxM.prxs LFmu(int a)
		{
			xrnm.wrnp size = hOX.TOf.Current.jqDF();
			double left;
			if (Qa2().LFrZ())
			{
				left = MathExtensions.Max(uak.Right + a - 2.0, 0.0);
			}
			else
			{
				left = uak.Right + 2.0;
			}
			return lrVk.hrVA.Center(size, new DrxM.prxs(left, 0.0, size.Width, 26.0));
		}

		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		private struct LayoutState
		{
			public UVa owner;

			public double nodeHeight;
		}

		public override void oFml()
		{
			LayoutState a = default(LayoutState);
			a.owner = this;
			eVe.AVr node = Qa2();
			iw7.tw5 host = (node != null) ? node.Host : null;
			// Without a node or host nothing is laid out and the previous sizes stay.
			if (host == null)
			{
				return;
			}
			a.nodeHeight = JM0().GetRowHeight();
			LayoutCheckbox(ref a);
			LayoutIndent(ref a);
			LayoutIcon(ref a);
			LayoutText(ref a);
			// The row is at least the node's row height, or 5 units taller than the text bounds.
			Height = Math.Max(a.nodeHeight, QaF().Height + 5.0);
			Width = Math.Max(0, (int)(QaF().Right + JM0().bFmk()));
			iFmC();
		}

		private int GetIndentOffset()
		{
			// When LFrZ is true, each indent level costs 16 units (Indent 3 gives 48), and the
			// iFmA() - 2 fallback applies only at level 0 without an expander.
			if (!Qa2().LFrZ())
			{
				return JM0().iFmA();
			}
			if (Indent != 0 || JM0().LHI())
			{
				return Indent * 16;
			}
			return JM0().iFmA() - 2;
		}

		protected virtual void iFmC()
		{
			double right = zFmg();
			yas = new List<DrxM.prxs>();
			// Runs from the last slot down, so yas[0] is the leftmost. E.g. right 300, gFmM 10,
			// width 13, spacing 6, two buttons: index 2 gives 300-10-26-6=258, and index 1 gives
			// 277.
			for (int index = ButtonCount(); index > 0; index--)
			{
				xrnm.wrnp size = WFmh(index - 1);
				double left = right - gFmM() - (index - CountHiddenButtons(index)) * size.Width - (index - CountHiddenButtons(index) - 1) * bFmF();
				yas.Add(new DrxM.prxs(left, (double)gFme(index), size));
			}
		}

		protected virtual double zFmg()
		{
			double origin = Qa2().Host.yFxh().X;
			double width;
			// Wrapping layouts narrower than the host end at the node's own width; otherwise the
			// edge is the host width less yYQp().X.
			if ((i5Q.Wrap(Qa2().JZj()) || i5Q.sq3i(Qa2().JZj())) && Qa2().Width < Qa2().Host.RFxg().Width)
			{
				width = Qa2().Width;
			}
			else
			{
				width = Qa2().Host.RFxg().Width - Qa2().yYQp().X;
			}
			return origin + width;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public virtual int gFmM()
		{
			return JM0().iFmA();
		}

		[System.Runtime.CompilerServices.SpecialName]
		public virtual int bFmF()
		{
			return 6;
		}

		protected virtual xrnm.wrnp WFmh(int a)
		{
			return new xrnm.wrnp(13.0, 13.0);
		}

		protected virtual int gFme(int a)
		{
			return 6;
		}

		private int CountHiddenButtons(int a)
		{
			int count = 0;
			// Counts hidden buttons to the right of slot a, so visible ones slide right into the
			// freed space. With 3 buttons and a=3, Pa7(1) and Pa7(2) are checked.
			for (int offset = a - 1; offset > 0; offset--)
			{
				if (Pa7(ButtonCount() - offset))
				{
					count++;
				}
			}
			return count;
		}

		private void LayoutCheckbox(ref LayoutState a)
		{
			xrnm.wrnp size = hOX.TOf.Current.UqD5();
			if (Qa2().VT0())
			{
				// The checkbox is vertically centered. For example, a row height of 26 and a box
				// of 13 give a top of 6.5 before MathExtensions.Floor is applied.
				uak = new DrxM.prxs(10.0, MathExtensions.Floor((a.nodeHeight - size.Height) / 2.0), size.Width, size.Height);
			}
			else
			{
				// The zero width makes LayoutText pass over the checkbox, and LFmu measures from
				// x=0.
				uak = new DrxM.prxs(0.0, 0.0, 0.0, a.nodeHeight);
			}
		}

		private void LayoutIndent(ref LayoutState a)
		{
			int offset = GetIndentOffset();
			if (JM0().LHI())
			{
				tad = LFmu(offset);
			}
			else
			{
				// The zero width makes LayoutText ignore this offset, though LayoutIcon still
				// places the icon at offset + 2.
				tad = new DrxM.prxs((double)offset, 0.0, 0.0, a.nodeHeight);
			}
		}

		private void LayoutIcon(ref LayoutState a)
		{
			if (HasIcon())
			{
				xrnm.wrnp size = JM0().AHM();
				// Centered vertically without flooring, unlike the checkbox.
				fa9 = new DrxM.prxs(tad.Right + 2.0, (a.nodeHeight - size.Height) / 2.0, size);
			}
			else
			{
				fa9 = DrxM.prxs.Pc7C;
			}
		}

		private void LayoutText(ref LayoutState a)
		{
			// Text falls back through icon (+8), expander (+2), checkbox (+5) and iFmA. With only
			// a checkbox at x=10 and 13 wide, text starts at 28.
			double left = (fa9.Width > 0.0) ? (fa9.Right + 8.0) : 0.0;
			if (left == 0.0)
			{
				left = (tad.Width > 0.0) ? (tad.Right + 2.0) : 0.0;
			}
			if (left == 0.0)
			{
				left = (uak.Width > 0.0) ? (uak.Right + 5.0) : 0.0;
			}
			if (left == 0.0)
			{
				left = JM0().iFmA();
			}
			xrnm.wrnp textSize;
			if (i5Q.Wrap(Qa2().JZj()) || i5Q.sq3i(Qa2().JZj()))
			{
				// Wrapped text is measured against the width left after the start position and the
				// bFmk margin, never less than 0.
				double maxWidth = Math.Max(0.0, Qa2().Width - left - JM0().bFmk());
				textSize = B7o.O78.Lq5U(RenderString, LineHeightOptions.Default).xF8j(maxWidth, true).Size;
			}
			else
			{
				textSize = B7o.O78.Lq5U(RenderString, LineHeightOptions.Default).QYXR(true);
			}
			// The text rectangle is inset by PFmU at the top and bottom of the row.
			double height = a.nodeHeight - JM0().PFmU() * 2;
			haS(new DrxM.prxs(left, (double)JM0().PFmU(), textSize.Width, height));
		}
	}
}
