/*
 * Abstract row element that turns pointer and key input into calls on its controller, reached
 * through Aes().GetController(). The point handlers VCRx, pCRG and ECRE hit-test against the
 * rectangles it keeps: hed for expansion, Le9 and the toggle rectangle for the selected state, FeV
 * for row buttons and Pef for the label tooltip. VCRx sets a flag that pCRG reads before the gHw
 * call. mCRh compares the hover state with fields kept from its previous call, so tooltips and
 * hover notices fire only on changes, and GCRd resets that state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia;
using Quaratia.Platform;
using nQS;
using gxqi;
using vxqL = global::Geometry.Vector2D;
using QvZ;
using Cvq;
using VTQ;
using tvx;
using tQX;
using Ix7j;
using norratra;
using fQd;
using Quaratia.Constants;

namespace EQe
{
	public abstract class wQK : jQM
	{
		/// <summary>
		/// When it has positive width and holds the point, VCRx flips expansion through xeq. ECRE
		/// ignores points inside it, and pCRG calls KC2e only for points outside it.
		/// </summary>
		protected Qxqy hed;

		/// <summary>
		/// pCRG flips the selected state on a hit here, and ECRE ignores such points, both only
		/// while Feg() holds.
		/// </summary>
		protected Qxqy Le9;

		/// <summary>
		/// Set by VCRx; while true, pCRG skips the gHw call.
		/// </summary>
		private bool editSuppressed;

		private bool mouseOver;

		/// <summary>
		/// Indexed like the marks read by pe4; a marked index counts as no hit for clicks.
		/// </summary>
		protected List<Qxqy> FeV;

		private Qxqy toggleBounds;

		internal Qxqy Pef;

		/// <summary>
		/// -1 means no button; mCRh acts only when this differs from lastHoveredButtonIndex.
		/// </summary>
		private int hoveredButtonIndex;

		private int lastHoveredButtonIndex;

		private bool wasOverActiveButton;

		private bool wasOverLabel;

		public wQK(ElementBase a)
			: base(a)
		{
			VxDz.txDm.oWct5B();
			FeV = new List<Qxqy>();
			hoveredButtonIndex = -1;
			lastHoveredButtonIndex = -1;
		}

		protected wQx cex()
		{
			return Aes().GetController();
		}

		protected bool Current => Aes().Current;

		public bool peW()
		{
			return Aes().IsExpanded();
		}

		protected bool Feg()
		{
			return Aes().qcS();
		}

		private bool IsEditSuppressed()
		{
			return editSuppressed;
		}

		private void SetEditSuppressed(bool value)
		{
			editSuppressed = value;
		}

		protected bool MouseOver
		{
			get
			{
				return mouseOver;
			}
			private set
			{
				mouseOver = value;
			}
		}

		private bool CanEdit()
		{
			return Aes().CanEdit();
		}

		private bool GetToggleState()
		{
			return Aes().IsSelected();
		}

		private void SetToggleState(bool value)
		{
			Aes().SetSelected(value);
		}

		public Qxqy DeC()
		{
			return toggleBounds;
		}

		protected void Yeb(Qxqy a)
		{
			toggleBounds = a;
		}

		protected int ce7()
		{
			return hoveredButtonIndex;
		}

		private void SetHoveredButtonIndex(int value)
		{
			hoveredButtonIndex = value;
		}

		internal override void VCRx(vxqL a)
		{
			wQx.u9z();
			bool handled = false;
			if (hed.Width > 0d && hed.Contains(a))
			{
				xeq();
				handled = true;
			}
			if (!HitsEnabledButton(a))
			{
				bool wasCurrent = Current;
				IEnumerable<ElementBase> selection = cex().nFk();
				if (Wgh.zgc.Count(selection) <= 1)
				{
					// Held back when this row is not the controller's selected item, so the same
					// click cannot reach gHw in pCRG.
					SetEditSuppressed((!wasCurrent && Current) || cex().GetSelectedItem() != Aes());
					cex().NFg(Aes());
				}
				else
				{
					// With several rows selected, editing is always held back and the selection
					// stays as it is if it includes this row; pCRG then calls NFg for it.
					SetEditSuppressed(true);
					if (!Wgh.zgc.zT4Q<ElementBase>(selection, Aes()))
					{
						cex().NFg(Aes());
					}
				}
			}
			// Sent on every call; handled is true only when the point hit hed.
			cex().NC2n(new WTA(Aes(), handled));
		}

		private bool HitsEnabledButton(vxqL a)
		{
			for (int i = 0; i < FeV.Count; i++)
			{
				// A marked button counts as not hit, so the point falls through to selection
				// handling.
				if (FeV[i].Contains(a) && !pe4(i))
				{
					return true;
				}
			}
			return false;
		}

		public void xeq()
		{
			if (peW())
			{
				cex().Collapse(Aes(), true, true);
			}
			else
			{
				cex().Expand(Aes(), true, true, true);
			}
			if (IsEffectivelyActive())
			{
				cex().NFg(Aes());
			}
		}

		protected bool pe4(int a)
		{
			return Aes().HasLevelMark(a);
		}

		protected void feO(jx7C a, Qxqy b)
		{
			norratra.HtN.Current.NvcD(a, b, !peW(), IsEffectivelyActive());
		}

		internal override void pCRG(vxqL a)
		{
			bool handled = false;
			if (Feg() && Le9.Contains(a) && MouseOver && IsEffectivelyActive())
			{
				SetToggleState(!GetToggleState());
				cex().EHm(Aes(), -1);
				handled = true;
			}
			// Only the first unmarked button holding the point gets HandleInput; later overlapping
			// ones are skipped.
			for (int i = 0; i < FeV.Count; i++)
			{
				Qxqy button = FeV[i];
				if (button.Contains(a) && !pe4(i))
				{
					Aes().HandleInput(i, button);
					handled = true;
					break;
				}
			}
			if (!handled)
			{
				IEnumerable<ElementBase> selection = cex().nFk();
				if (Wgh.zgc.Count(selection) > 1 && Wgh.zgc.zT4Q<ElementBase>(selection, Aes()))
				{
					cex().NFg(Aes());
				}
				else if (!IsEditSuppressed() && Current && CanEdit() && !cex().ReadOnly && IsEffectivelyActive())
				{
					Qxqy textBounds = tCRO();
					if (textBounds.Contains(a) && MouseOver)
					{
						cex().gHw(Aes());
					}
				}
			}
			if (!hed.Contains(a))
			{
				evs args = new evs(this);
				args.IvgF(handled);
				cex().KC2e(args);
			}
		}

		internal override void ECRE(vxqL a)
		{
			wQx.u9z();
			if (hed.Contains(a))
			{
				return;
			}
			if (Feg() && Le9.Contains(a))
			{
				return;
			}
			if (Feg() && DeC().Contains(a) && IsEffectivelyActive())
			{
				SetToggleState(!GetToggleState());
			}
			// NFg-free path: c9C and OnToggle run only when no unmarked button holds the point and
			// YCRk does not consume it.
			if (!Wgh.zgc.ITqg<Qxqy>(FeV, (Qxqy r, int i) => r.Contains(a) && !pe4(i)))
			{
				if (!YCRk(a))
				{
					cex().c9C(new evs(this));
					Aes().OnToggle();
				}
			}
		}

		/// <summary>
		/// Subclass hook; returning true stops ECRE from calling c9C and OnToggle.
		/// </summary>
		protected virtual bool YCRk(vxqL a)
		{
			return false;
		}

		public override void KCRy(vxqL a)
		{
			Rev(a);
		}

		// A press with another button selects the row and shows its comment, where it has one.
		protected void Rev(vxqL a)
		{
			cex().NFg(Aes());
			yxTX.GxTp size = cex().xCR9(Aes());
			if (size != null)
			{
				cex().OnCommentHover(Aes(), a, size);
			}
		}

		internal override void mCRh(vxqL a)
		{
			SetHoveredButtonIndex(-1);
			// Unlike the click tests, hover takes the first rectangle holding the point even if
			// pe4 marks it.
			for (int i = 0; i < FeV.Count; i++)
			{
				if (FeV[i].Contains(a))
				{
					SetHoveredButtonIndex(i);
					break;
				}
			}
			bool overLabel = Pef.Contains(a);
			if (Wgh.zgc.tTqa<char>(Aes().GetToolTip()))
			{
				if (overLabel)
				{
					if (!wasOverLabel)
					{
						cex().kHE(Aes(), Aes().GetToolTip(), true);
					}
				}
				else if (wasOverLabel)
				{
					cex().cHI();
				}
			}
			wasOverLabel = overLabel;
			Qxqy? activeButton = UeR();
			// Only X is compared, so any point at or right of the left edge counts: Left 120 and X
			// 130 gives true.
			bool overActiveButton = activeButton.HasValue && activeButton.Value.Left <= a.X;
			if (ce7() != lastHoveredButtonIndex)
			{
				cex().EHm(Aes(), -1);
				if (ce7() == -1)
				{
					cex().cHI();
				}
				else
				{
					string text = Aes().GetHoverText(ce7());
					if (!string.IsNullOrEmpty(text))
					{
						cex().kHE(Aes(), text, false);
					}
				}
				lastHoveredButtonIndex = ce7();
			}
			Qxqy bounds = Bounds.WWyQ();
			// Runs on entry, or when the point crosses into or out of the active-button zone; the
			// controller gets null inside that zone, else this row.
			if (bounds.Contains(a) && (!MouseOver || overActiveButton != wasOverActiveButton))
			{
				if (!MouseOver)
				{
					MouseOver = true;
					// Synthesized enter event with no buttons and zero deltas, since this comes
					// from a move.
					OnMouseEnter(new Sv4(AxMouseButtons.None, 0L, a, 0d, 0d, 0d, 0d, false));
				}
				cex().WCRW(overActiveButton ? null : Aes());
				cex().EHm(Aes(), -1);
			}
			wasOverActiveButton = overActiveButton;
		}

		protected Qxqy? UeR()
		{
			for (int i = 0; i < FeV.Count; i++)
			{
				// The first unmarked button whose AcceptsClick holds for the current hover state.
				if (!pe4(i) && Aes().AcceptsClick(i, MouseOver))
				{
					return FeV[i];
				}
			}
			return null;
		}

		internal override void GCRd()
		{
			// Resets both indexes so the next move compares against -1 again.
			if (lastHoveredButtonIndex != -1 || ce7() != -1)
			{
				cex().EHm(Aes(), -1);
				SetHoveredButtonIndex(lastHoveredButtonIndex = -1);
			}
			if (MouseOver)
			{
				MouseOver = false;
				jCMY(new EventArgs());
				cex().WCRW(null);
				cex().EHm(Aes(), -1);
			}
		}

		protected internal override void OnKeyStroke(gv7 a)
		{
			AxKeys key = a.ivPu();
			if (key == AxKeys.Space)
			{
				if (Feg() && IsEffectivelyActive())
				{
					SetToggleState(!GetToggleState());
					// Space is marked handled only when it flipped the state; F2 is always marked.
					a.RvPa(true);
				}
			}
			else if (key == AxKeys.F2)
			{
				cex().AHP(Aes());
				a.RvPa(true);
			}
		}
	}
}
