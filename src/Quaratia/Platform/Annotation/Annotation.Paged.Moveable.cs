/*
 * Handles Position.Center by keeping its own flags field, so that CenterHorizontal and
 * CenterVertical can be selected independently instead of through the base class's single bool.
 * UCMD and QCMc both use IsOverHorizontalAxis to decide which axis the pointer is on. The first
 * toggles that axis's flag, and the second tracks the hover axis for the tooltip and the hover
 * stroke. Painting fills the background, draws the hover stroke, then draws two crossing axis
 * lines, with the selected one on top.
 */
using System;

namespace Quaratia.Platform.Annotation
{
	internal class CenterPinHandle : PinHandle
	{
		public CenterPinHandle() : base(Position.Center)
		{
			VxDz.txDm.oWct5B();
		}

		protected override void UCMD(C20.a2t e)
		{
			if (!this.IsEffectivelyActive())
			{
				return;
			}
			// A location that passes neither WmrO check in IsOverHorizontalAxis falls through to
			// toggling CenterVertical.
			if (this.IsOverHorizontalAxis(e.LvgK()))
			{
				// XOR flips only this flag and keeps the other one. For example, None becomes
				// CenterHorizontal, and a later vertical toggle makes it
				// CenterHorizontal|CenterVertical.
				this.SelectedPosition ^= Position.CenterHorizontal;
			}
			else
			{
				this.SelectedPosition ^= Position.CenterVertical;
			}
		}

		private bool IsOverHorizontalAxis(global::Geometry.Vector2D location)
		{
			if (exQj.dxQC.WmrO(location, this.ClientRectangle.wChI(), this.ClientRectangle.Center, this.ClientRectangle.LChf()))
			{
				return true;
			}
			return exQj.dxQC.WmrO(location, this.ClientRectangle.dCh9(), this.ClientRectangle.Center, this.ClientRectangle.QChL());
		}

		public void SetCenterHorizontal(bool value)
		{
			// OR sets the flag and AND-NOT clears it, leaving the other centre flag unchanged
			// either way.
			this.SelectedPosition = value ? (this.SelectedPosition | Position.CenterHorizontal) : (this.SelectedPosition & ~Position.CenterHorizontal);
		}

		public void SetCenterVertical(bool value)
		{
			this.SelectedPosition = value ? (this.SelectedPosition | Position.CenterVertical) : (this.SelectedPosition & ~Position.CenterVertical);
		}

		public override Position SelectedPosition
		{
			get
			{
				return this.position;
			}
			protected set
			{
				// As in the base class, an unchanged value causes no repaint and raises no
				// SelectionChanged event.
				if (this.position == value)
				{
					return;
				}
				this.position = value;
				this.Invalidate(false, false);
				this.OnSelectionChanged();
			}
		}

		public override void Reset()
		{
			this.SelectedPosition = Position.None;
		}

		public Position HorizontalCenter
		{
			get
			{
				// Yields CenterHorizontal when that flag is set, and the zero value of Position
				// otherwise.
				return this.SelectedPosition & Position.CenterHorizontal;
			}
		}

		public Position VerticalCenter
		{
			get
			{
				return this.SelectedPosition & Position.CenterVertical;
			}
		}

		protected override void mC2Q(EventArgs e)
		{
			base.mC2Q(e);
			// When RsoB is false, both hover flags are cleared so that no hover stroke is painted.
			if (!this.RsoB())
			{
				this.hoverHorizontal = false;
				this.hoverVertical = false;
			}
			this.Invalidate(false, false);
		}

		public override void QCMc(QvZ.Sv4 mouse)
		{
			base.QCMc(mouse);
			bool wasHorizontal = this.hoverHorizontal;
			bool wasVertical = this.hoverVertical;
			this.hoverHorizontal = this.IsOverHorizontalAxis(mouse.Location);
			// After any move exactly one hover flag is true, and vertical is the fallback.
			this.hoverVertical = !this.hoverHorizontal;
			// The tooltip update, repaint and Reshow happen only when the hovered axis actually
			// changes.
			if (wasHorizontal == this.hoverHorizontal && wasVertical == this.hoverVertical)
			{
				return;
			}
			this.ToolTip = PinHandle.GetToolTip(this.hoverHorizontal ? Position.CenterHorizontal : Position.CenterVertical);
			this.Invalidate(false, false);
			GnV.JnP.Reshow();
		}

		public override void OnPaint(rvy.pvb graphics)
		{
			nxAg.NxAU background = norratra.HtN.avcn().SoftContrastUiColor;
			if (!this.IsEffectivelyActive())
			{
				// An inactive handle gets a background dimmed through KvQS, the same dimming
				// CreateAxisPen applies to disabled pens.
				background = norratra.HtN.avcn().KvQS(background);
			}
			graphics.uvkq().JCyH(background.lm7n(1d), this.ClientRectangle);
			if (this.IsEffectivelyActive() && this.hoverHorizontal)
			{
				graphics.uvkq().oCyy(this.HoverPen, this.ClientRectangle.eChK().Round(0, MidpointRounding.AwayFromZero) + new global::Geometry.Vector2D(2d, 0d), this.ClientRectangle.yChj().Round(0, MidpointRounding.AwayFromZero) - new global::Geometry.Vector2D(2d, 0d));
			}
			else if (this.IsEffectivelyActive() && this.hoverVertical)
			{
				graphics.uvkq().oCyy(this.HoverPen, this.ClientRectangle.hCho().Round(0, MidpointRounding.AwayFromZero) + new global::Geometry.Vector2D(0d, 2d), this.ClientRectangle.kChp().Round(0, MidpointRounding.AwayFromZero) - new global::Geometry.Vector2D(0d, 2d));
			}
			// Whichever axis is selected is drawn last so its wider accent line crosses over the
			// other. If both are selected, horizontal ends on top.
			if (PinHandle.AffectsHorizontalAxis(this.SelectedPosition))
			{
				DrawVerticalAxis();
				DrawHorizontalAxis();
			}
			else
			{
				DrawHorizontalAxis();
				DrawVerticalAxis();
			}

			void DrawHorizontalAxis()
			{
				global::Strokes.StrokePen pen = PinHandle.CreateAxisPen(PinHandle.AffectsHorizontalAxis(this.SelectedPosition), this.IsEffectivelyActive());
				// Both ends are inset by 3, unlike the edge handles' 3 and 1 insets.
				graphics.uvkq().oCyy(pen, this.ClientRectangle.eChK().Round(0, MidpointRounding.AwayFromZero) + new global::Geometry.Vector2D(3d, 0d), this.ClientRectangle.yChj().Round(0, MidpointRounding.AwayFromZero) - new global::Geometry.Vector2D(3d, 0d));
			}

			void DrawVerticalAxis()
			{
				global::Strokes.StrokePen pen = PinHandle.CreateAxisPen(PinHandle.AffectsVerticalAxis(this.SelectedPosition), this.IsEffectivelyActive());
				graphics.uvkq().oCyy(pen, this.ClientRectangle.hCho().Round(0, MidpointRounding.AwayFromZero) + new global::Geometry.Vector2D(0d, 3d), this.ClientRectangle.kChp().Round(0, MidpointRounding.AwayFromZero) - new global::Geometry.Vector2D(0d, 3d));
			}
		}

		private Position position;

		private bool hoverHorizontal;

		private bool hoverVertical;
	}
}
