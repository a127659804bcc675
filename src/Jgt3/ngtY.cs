/*
 * Draws one node row of an outline tree. The row holds a title label, or a placeholder label when
 * both title and condition text are empty, with an optional condition label under it, an edit
 * button and a toggle button. QLZI drives the layout in a fixed order: it refreshes texts through
 * Qgth, sets the width, picks the active title through LayoutTitle, places the buttons, sizes and
 * places the condition through Pgto, then takes the height from Igtm. Condition-label events
 * select the node or clear the cached egtB value when the label's height changes. The paint
 * overrides add vertical guide lines, a border and a background.
 */
using System;
using Ngb0;
using Dg9N;
using nUd5;
using Quaratia.Platform;
using A1Bk;
using pA5n = global::Geometry.Rect;
using b14t;
using m12L;
using iggh;
using XOFN;
using Xgix;
using Wg5P;
using oO6c;
using xAkU;
using OnPaintDelegate = f1JK.i1Ju;
using mggS;
using MouseEvent = b14t.c14w;
using oO6m;
using orZX;
using YgbA;
using EsWv;
using OytI;
using FLGE;
using c17M;
using GR6D;
using FontServices;
using nbVq;
using Wj49;
using fgtU;
using oO6y;
using mAac;
using nnGd;
using G1P6;
using mU7N;
using mGLn;

namespace Jgt3
{
	public class ngtY : Ngb0.igbn<Dg9N.Dg9g>
	{
		/// <summary>
		/// The constructor adds all five child controls and wires the condition-label handlers,
		/// then calls QLZI once so the row is laid out before first use.
		/// </summary>
		public ngtY(fD0.rDe a) : base(a)
		{
			dLvA.DLvO.MTTr();
			this.egtW = new yUdP(a.Text, GetTitleFont(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			this.egtW.Trimming = AxStringTrimming.EllipsisCharacter;
			this.egtW.jLZp(lLQ0.ELQe.ULf1(92244));
			this.conditionLabel = new yUdP("", this.GetConditionFont(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			this.conditionLabel.Cursor = BMwZ.mMwX.wMwR();
			this.Hgtu = this.egbu(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(92286)));
			this.Hgtu.GOLJ(this.OnEditButtonClick);
			this.Hgtu.Visible = false;
			this.placeholderLabel = new yUdP(string.Concat(lLQ0.ELQe.ULf1(52480), Quaratia.DocumentModel.Interaction.IxCase.A1gb, lLQ0.ELQe.ULf1(21124)), GetTitleFont(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			this.placeholderLabel.jLZp(lLQ0.ELQe.ULf1(92316));
			this.placeholderLabel.Visible = false;
			this.toggleButton = new Xgix.bgbz(this);
			this.WOFX(new XOFN.YOFg[] {this.egtW, this.placeholderLabel, this.conditionLabel, this.Hgtu, this.toggleButton});
			this.conditionLabel.GOLJ(this.OnConditionClick);
			this.conditionLabel.QOHh(this.OnConditionResized);
			this.conditionLabel.jOTf(this.OnConditionStateChanged);
			this.QLZI();
		}

		public readonly yUdP egtW;
		private readonly yUdP placeholderLabel;
		/// <summary>
		/// Holds whichever of egtW or placeholderLabel LayoutTitle made visible. It is set only
		/// there, and dLZ1, QLZI and the condition placement read its geometry.
		/// </summary>
		private yUdP activeTitleLabel;
		private readonly yUdP conditionLabel;
		public readonly YOL6.TOLR Hgtu;
		private readonly Xgix.bgbz toggleButton;
		/// <summary>
		/// Starts at 0, so the first nonzero condition height counts as a change in
		/// OnConditionResized.
		/// </summary>
		private double lastConditionHeight;

		[System.Runtime.CompilerServices.SpecialName]
		public fgtU.jgt1 bgtQ()
		{
			return (fgtU.jgt1)(object)this.h7t();
		}

		public override global::Geometry.Rect dLZ1()
		{
			// The width comes from ygtH rather than from the label's own width, matching the width
			// QLZI gives the title.
			return new global::Geometry.Rect(this.activeTitleLabel.X, this.activeTitleLabel.Y, this.bgtQ().ygtH(), this.activeTitleLabel.Height);
		}

		[System.Runtime.CompilerServices.SpecialName]
		private static FontServices.FontSpec GetTitleFont()
		{
			return B12G.C123.v128().cUYj();
		}

		public override mggS.yggZ sLKY()
		{
			return new iggh.Eggm(this.bgtQ());
		}

		[System.Runtime.CompilerServices.SpecialName]
		private FontServices.FontSpec GetConditionFont()
		{
			return gUig.yUir.Current.iUY9();
		}

		protected override bool LLZM(global::Quaratia.Geometry.Vector2D a)
		{
			// Only the toggle button's bounds count as a hit, and only while it is visible. Any
			// other point, or a hidden toggle, returns false.
			if (this.toggleButton.Visible)
			{
				return this.toggleButton.GO90().Contains(a);
			}
			return false;
		}

		public override void XLKS()
		{
			base.XLKS();
			// The edit button shows only when there is no condition text, tLZQ is false and i7m is
			// true. FLKu hides it again.
			this.Hgtu.Visible = EVXj.StringExtensions.IsNullOrEmpty(this.conditionLabel.Text) && (this.bgtQ().tLZQ() == false) && this.i7m();
		}

		protected override void FLKu()
		{
			base.FLKu();
			this.Hgtu.Visible = false;
		}

		private void OnConditionStateChanged(object a, System.EventArgs b)
		{
			// Nothing happens with no host or while xOsn is true.
			if ((this.Host != null) && (!this.xOsn()))
			{
				yUdP uUd = this.conditionLabel;
				uUd.zUd4((this.conditionLabel.YOs7() && this.CO95()));
				this.conditionLabel.COF6(false, false);
			}
		}

		private void OnEditButtonClick(object a, MouseEvent b)
		{
			// If the node is not current, Cu9 is called on it first, so EditNode acts on this row.
			if (!this.h7t().Current)
			{
				this.c7X().Cu9(this.h7t());
			}
			((orZX.OutlineTreeControl)(object)this.c7X()).EditNode();
		}

		private void OnConditionClick(object a, MouseEvent b)
		{
			// Here the node is made current only when CO95 also holds. The ug9Y call runs either
			// way.
			if (!this.h7t().Current && this.CO95())
			{
				this.c7X().Cu9(this.h7t());
			}
			this.dgba().ug9Y(this.bgtQ().IxCase, false);
		}

		private void OnConditionResized(object a, System.EventArgs b)
		{
			// An unchanged height returns early, so egtB is cleared only on a real height change.
			if (this.lastConditionHeight == this.conditionLabel.Height)
			{
				return;
			}
			this.lastConditionHeight = this.conditionLabel.Height;
			this.bgtQ().egtB = null;
		}

		public sealed override void QLZI()
		{
			if (this.h7t().XLZD())
			{
				return;
			}
			this.bgtQ().egtB = null;
			this.Qgth();
			// Example: with a tree width of 300 and PaddingSize of 20, the row is 280 wide.
			this.Width = this.c7X().Width - this.bgtQ().PaddingSize();
			this.LayoutTitle();
			double toggleSize = 20;
			// The toggle is a fixed 20 by 20 square at x 8, placed 2 below the top margin.
			this.toggleButton.JO9W(new global::Geometry.Rect(8d, this.fgbK().TopMargin() + 2, toggleSize, toggleSize));
			if (!EVXj.StringExtensions.IsNotNullOrEmpty(this.conditionLabel.Text))
			{
				// With no condition text, the edit button is pinned to the tree's right edge,
				// inset by BottomPadding, and centred through IgbS. Otherwise it is hidden.
				this.Hgtu.Location = new global::Quaratia.Geometry.Vector2D(this.c7X().Width - this.Hgtu.Width - this.bgtQ().BottomPadding(), this.IgbS(this.Hgtu.Height));
			}
			else
			{
				this.Hgtu.Visible = false;
			}
			// The title width is reset only when it differs from ygtH.
			if (this.activeTitleLabel.eUmF() != this.bgtQ().ygtH())
			{
				this.activeTitleLabel.BUms(this.bgtQ().ygtH());
			}
			this.Ygb8(this.bgtQ().LLKT());
			if (EVXj.StringExtensions.IsNotNullOrEmpty(this.conditionLabel.Text))
			{
				// Pgto must run before placement, because it may shrink the label and change its
				// height, which Igtm then reads.
				this.Pgto();
				this.conditionLabel.X = this.activeTitleLabel.X;
				this.conditionLabel.Y = this.activeTitleLabel.Bottom + 2d;
			}
			this.Height = this.Igtm();
			if (this.fgbp != null)
			{
				// fgbp is pinned to the row's bottom edge and spans the full tree width.
				this.fgbp.Location = new global::Quaratia.Geometry.Vector2D(0d, this.Height - this.fgbp.Height);
				this.fgbp.Width = this.c7X().Width;
			}
		}

		private void LayoutTitle()
		{
			// The placeholder replaces the title only when both title and condition text are
			// empty.
			if (EVXj.StringExtensions.IsNullOrEmpty(this.egtW.Text) && EVXj.StringExtensions.IsNullOrEmpty(this.conditionLabel.Text))
			{
				this.placeholderLabel.Visible = true;
				this.egtW.Visible = false;
				this.activeTitleLabel = this.placeholderLabel;
			}
			else
			{
				this.placeholderLabel.Visible = false;
				this.egtW.Visible = true;
				this.activeTitleLabel = this.egtW;
			}
			this.activeTitleLabel.X = this.bgtQ().bLKv() + 13;
			this.activeTitleLabel.Y = this.IgbS(this.activeTitleLabel.Height);
		}

		public double Igtm()
		{
			// Example: with VerticalMargin at 10 and a 30-high visible condition, the height is 23 + 10 + 32
			// = 65; a hidden condition adds nothing.
			return (23 + this.bgtQ().VerticalMargin() + (this.conditionLabel.lO9a() ? (this.conditionLabel.Height + 2) : 0));
		}

		public override global::Geometry.Rect pLK3()
		{
			return new global::Geometry.Rect(0, this.bgtQ().TopMargin(), this.Width, this.Height - this.bgtQ().VerticalMargin());
		}

		public void Qgth()
		{
			this.egtW.Text = this.h7t().Text;
			// A null result empties and hides the condition label. QLZI and XLKS then test that
			// empty text to hide or show the edit button.
			c17M.P17A conditionText = this.bgtQ().IxCase.k1g1(this.CO95());
			if (conditionText == null)
			{
				this.conditionLabel.Text = "";
				this.conditionLabel.Visible = false;
			}
			else
			{
				this.conditionLabel.Visible = true;
				this.conditionLabel.AttributedString = conditionText;
			}
		}

		public void Pgto()
		{
			this.conditionLabel.vUd2();
			// A label wider than ygtH is clamped to it and then resized to PO9q, so long
			// conditions keep the same width limit as the title.
			if (this.conditionLabel.Width > this.bgtQ().ygtH())
			{
				this.conditionLabel.Width = this.bgtQ().ygtH();
				this.conditionLabel.Size = this.conditionLabel.PO9q();
			}
		}

		public override void OnPaint(f1JK.i1Ju a)
		{
			// Rows for which pRN or XLZD returns true are not painted.
			if (this.h7t().pRN())
			{
				return;
			}
			else if (this.h7t().XLZD())
			{
				return;
			}
			base.OnPaint(a);
		}

		public override void NLKG(xAkU.PAk1 a)
		{
			this.pLK3();
			AxShape.AxLinePen pen = new AxShape.AxLinePen(gUig.yUir.zUBD().TL8S(), 1.0, AxDashStyle.Solid);
			// A thin solid line at x 4 runs the full height of the row.
			a.GFgX(pen, new global::Quaratia.Geometry.Vector2D(4.0, this.GO90().Y), new global::Quaratia.Geometry.Vector2D(4, this.GO90().Bottom));
			if (this.i7m())
			{
				pen.Color = this.bgtQ().ngtL();
				// When i7m holds, a second line in the ngtL color runs at x 12 from 15 below the
				// top.
				a.GFgX(pen, new global::Quaratia.Geometry.Vector2D(12, this.GO90().Y + 15), new global::Quaratia.Geometry.Vector2D(12, this.GO90().Bottom));
			}
		}

		protected override void XLKE(xAkU.PAk1 a, AxShape.AxLinePen b, pVaY.jVai<YgbA.ugbU<Dg9N.Dg9g>> c)
		{
			// When the predicate accepts fgbK, CgbZ gets true and !QCn. Otherwise it gets false,
			// with the QCn test also gated by tLKX.
			if (c.Invoke(this.fgbK()))
			{
				this.CgbZ(a, b, this.GO90(), true, !this.h7t().QCn(), true, true);
				return;
			}
			this.CgbZ(a, b, this.GO90(), false, this.fgbK().tLKX() && !this.h7t().QCn(), true, true);
		}

		protected override void mLKw(xAkU.PAk1 a, pVaY.jVai<YgbA.ugbU<Dg9N.Dg9g>> b)
		{
			// The row's full bounds are filled with a single theme color.
			a.aFg7(gUig.yUir.zUBD().BL8Z().pABp(), this.GO90());
		}
	}
}
