/*
 * An 86 by 86 edge picker: four bars along the sides each toggle one edge, and the chosen edges
 * form a Position flag value. A click goes through HitTest to the edge under the pointer, flips
 * that edge's flag, raises hbn and repaints. Mouse movement tracks the hovered edge, which drives
 * the tooltip and a highlight band in OnPaint. pCMd writes an incoming value into the four flags
 * while TbS is set, and nCMH rebuilds the value from those same flags.
 */
using System;
using Quaratia.Platform;
using Quaratia.Constants;

namespace AH9
{
	public class FHE : EHB.MHo
	{
		/// <summary>
		/// These four flags are the control's only selection state: UCMD toggles them, pCMd
		/// overwrites them, and nCMH and OnPaint read them.
		/// </summary>
		private bool topSelected;
		private bool leftSelected;
		private bool rightSelected;
		private bool bottomSelected;
		/// <summary>
		/// Set by QCMc and cleared to None by jCMY; OnPaint reads it to choose which edge gets the
		/// highlight band.
		/// </summary>
		private Position hoverPosition;
		private readonly string selectTooltip;
		private readonly string clearTooltip;

		public FHE(PName pname) : base(pname)
		{
			selectTooltip = hVv.VV2.DT1g(wxDc.FxDB.bJku(31546));
			clearTooltip = hVv.VV2.DT1g(wxDc.FxDB.bJku(31598));
			Value = Position.All;
			kb5(pname);
			// OnPaint uses fixed lengths (80 and 70) that fit this size: a vertical bar at margin
			// 3 spans 3 to 83 inside 86.
			global::Quaratia.SizeD size = new global::Quaratia.SizeD(86d, 86d);
			MinimumSize = size;
			Size = size;
			esGr(false);
			pCME(new EventHandler(AbV));
		}

		/// <summary>
		/// ORs one flag per selected edge, so Top and Left selected give Top | Left, and nothing
		/// selected gives None.
		/// </summary>
		public override object nCMH()
		{
			Position position = Position.None;
			if (topSelected)
			{
				position |= Position.Top;
			}
			if (bottomSelected)
			{
				position |= Position.Bottom;
			}
			if (leftSelected)
			{
				position |= Position.Left;
			}
			if (rightSelected)
			{
				position |= Position.Right;
			}
			return position;
		}

		protected override void UCMD(C20.a2t a2t0)
		{
			// Clicks are ignored while the control is inactive or while TbS is set during pCMd.
			if (!IsEffectivelyActive())
			{
				return;
			}
			if (TbS)
			{
				return;
			}
			Indeterminate = false;
			// A click that hits no edge still raises hbn and repaints, but changes no flag.
			Position position = HitTest(a2t0.LvgK());
			switch (position)
			{
			case Position.Left:
				leftSelected = !leftSelected;
				break;
			case Position.Top:
				topSelected = !topSelected;
				break;
			case Position.Right:
				rightSelected = !rightSelected;
				break;
			case Position.Bottom:
				bottomSelected = !bottomSelected;
				break;
			}
			hbn.Raise(this, EventArgs.Empty);
			Invalidate(false, false);
		}

		public override void QCMc(QvZ.Sv4 a)
		{
			base.QCMc(a);
			// The old hover edge is kept so the control repaints only when the pointer moves onto
			// a different edge.
			Position previousPosition = hoverPosition;
			hoverPosition = HitTest(a.Location);
			switch (hoverPosition)
			{
			case Position.Left:
				// Each edge's tooltip offers clearing when the edge is selected and selecting when
				// it is not.
				ToolTip = (leftSelected ? clearTooltip : selectTooltip);
				break;
			case Position.Top:
				ToolTip = (topSelected ? clearTooltip : selectTooltip);
				break;
			case Position.Right:
				ToolTip = (rightSelected ? clearTooltip : selectTooltip);
				break;
			case Position.Bottom:
				ToolTip = (bottomSelected ? clearTooltip : selectTooltip);
				break;
			default:
				// Outside all four edges, for example in the centre, the tooltip is empty.
				ToolTip = "";
				break;
			}
			if (hoverPosition != previousPosition)
			{
				Invalidate(false, false);
			}
		}

		private Position HitTest(global::Geometry.Vector2D point)
		{
			// Edges are tested in the order Top, Bottom, Left, Right, and the first match wins.
			// Each test passes the point and three points built from the client rectangle, one of
			// them set 20 units inward from that side.
			if (exQj.dxQC.WmrO(point, ClientRectangle.wChI(), new global::Geometry.Vector2D(ClientRectangle.fWyR(), 20d), ClientRectangle.dCh9()))
			{
				return Position.Top;
			}
			if (exQj.dxQC.WmrO(point, ClientRectangle.LChf(), new global::Geometry.Vector2D(ClientRectangle.fWyR(), ClientRectangle.Height - 20d), ClientRectangle.QChL()))
			{
				return Position.Bottom;
			}
			if (exQj.dxQC.WmrO(point, ClientRectangle.wChI(), ClientRectangle.eChK() + new global::Geometry.Vector2D(20d, 0d), ClientRectangle.LChf()))
			{
				return Position.Left;
			}
			if (exQj.dxQC.WmrO(point, ClientRectangle.dCh9(), ClientRectangle.yChj() - new global::Geometry.Vector2D(20d, 0d), ClientRectangle.QChL()))
			{
				return Position.Right;
			}
			return Position.None;
		}

		public override void jCMY(EventArgs a)
		{
			// Runs when the pointer leaves; clearing the hover state removes the highlight band
			// and the tooltip logic's edge.
			hoverPosition = Position.None;
			Invalidate(false, false);
		}

		public override void pCMd(dxd7.PropertyValue a)
		{
			// SetUpdating is passed to a guard together with the current TbS for the span of the
			// block; while TbS is true, UCMD ignores clicks.
			using (Disposables.DisposableAction scope = Disposables.DisposableAction.Guard(new ugr.Callback<bool>(SetUpdating), TbS))
			{
				Indeterminate = a.Indeterminate;
				// The cast goes through object, so an argument that is not a Cxdq<Position> throws
				// InvalidCastException.
				Position position = ((yxda.Cxdq<Position>)(object)a).Value;
				topSelected = G2e.a2K.Rvx6(position);
				bottomSelected = G2e.a2K.HvxA(position);
				leftSelected = G2e.a2K.HvxU(position);
				rightSelected = G2e.a2K.ivxp(position);
				hbn.Raise(this, EventArgs.Empty);
			}
		}

		protected yxAb.GxAR HoverColor
		{
			get
			{
				nxAg.NxAU color;
				if (AppRuntime.AppHost.Assets.OvcY())
				{
					color = nxAg.NxAU.NmVi().WithAlpha(0.5);
				}
				else
				{
					color = norratra.HtN.avcn().HighlightColor;
				}
				return color.Pm7S();
			}
		}

		protected static yxAb.GxAR GetEdgeColor(bool selected, bool enabled, bool hovered)
		{
			// A disabled control draws every bar in the same dim colour at alpha 100; an enabled
			// one separates selected bars from unselected ones.
			nxAg.NxAU color = norratra.HtN.avcn().FvEm().WithAlpha(100);
			if (enabled)
			{
				color = (selected ? norratra.HtN.avcn().QvET() : norratra.HtN.avcn().StrongContrastUiColor);
			}
			return color.Pm7S();
		}

		public override void OnPaint(rvy.pvb a)
		{
			int margin = 3;
			// margin is 3 and inset is 8, so the right bar starts 8 left of the right side and
			// horizontal bars start 8 from the left.
			int inset = margin + 5;
			Ix7j.jx7C graphics = a.uvkq();
			graphics.tCym(GetEdgeColor(leftSelected, IsEffectivelyActive(), G2e.a2K.HvxU(hoverPosition)), new gxqi.Qxqy(ClientRectangle.wChI() + new global::Geometry.Vector2D(margin, margin), new global::Quaratia.SizeD(5d, 80d)));
			graphics.tCym(GetEdgeColor(rightSelected, IsEffectivelyActive(), G2e.a2K.ivxp(hoverPosition)), new gxqi.Qxqy(ClientRectangle.dCh9() + new global::Geometry.Vector2D(-inset, margin), new global::Quaratia.SizeD(5d, 80d)));
			graphics.tCym(GetEdgeColor(topSelected, IsEffectivelyActive(), G2e.a2K.Rvx6(hoverPosition)), new gxqi.Qxqy(ClientRectangle.wChI() + new global::Geometry.Vector2D(inset, margin), new global::Quaratia.SizeD(70d, 5d)));
			graphics.tCym(GetEdgeColor(bottomSelected, IsEffectivelyActive(), G2e.a2K.HvxA(hoverPosition)), new gxqi.Qxqy(ClientRectangle.LChf() + new global::Geometry.Vector2D(inset, -inset), new global::Quaratia.SizeD(70d, 5d)));
			// The 11-wide band is painted first, then that edge's bar is drawn again on top so the
			// band does not cover it.
			if (IsEffectivelyActive())
			{
				switch (hoverPosition)
				{
				case Position.Left:
					graphics.tCym(HoverColor, new gxqi.Qxqy(ClientRectangle.wChI(), new global::Quaratia.SizeD(11d, Size.Height)));
					graphics.tCym(GetEdgeColor(leftSelected, IsEffectivelyActive(), G2e.a2K.HvxU(hoverPosition)), new gxqi.Qxqy(ClientRectangle.wChI() + new global::Geometry.Vector2D(margin, margin), new global::Quaratia.SizeD(5d, 80d)));
					break;
				case Position.Top:
					graphics.tCym(HoverColor, new gxqi.Qxqy(ClientRectangle.wChI() + new global::Geometry.Vector2D(inset, 0d), new global::Quaratia.SizeD(70d, 11d)));
					graphics.tCym(GetEdgeColor(topSelected, IsEffectivelyActive(), G2e.a2K.Rvx6(hoverPosition)), new gxqi.Qxqy(ClientRectangle.wChI() + new global::Geometry.Vector2D(inset, margin), new global::Quaratia.SizeD(70d, 5d)));
					break;
				case Position.Right:
					graphics.tCym(HoverColor, new gxqi.Qxqy(ClientRectangle.dCh9() - new global::Geometry.Vector2D(11d, 0d), new global::Quaratia.SizeD(11d, Size.Height)));
					graphics.tCym(GetEdgeColor(rightSelected, IsEffectivelyActive(), G2e.a2K.ivxp(hoverPosition)), new gxqi.Qxqy(ClientRectangle.dCh9() + new global::Geometry.Vector2D(-inset, margin), new global::Quaratia.SizeD(5d, 80d)));
					break;
				case Position.Bottom:
					graphics.tCym(HoverColor, new gxqi.Qxqy(ClientRectangle.LChf() + new global::Geometry.Vector2D(inset, -11d), new global::Quaratia.SizeD(70d, 11d)));
					graphics.tCym(GetEdgeColor(bottomSelected, IsEffectivelyActive(), G2e.a2K.HvxA(hoverPosition)), new gxqi.Qxqy(ClientRectangle.LChf() + new global::Geometry.Vector2D(inset, -inset), new global::Quaratia.SizeD(70d, 5d)));
					break;
				}
			}
			yxAb.GxAR textColor = (IsEffectivelyActive() ? nxAg.NxAU.BmFU().Pm7S() : norratra.HtN.avcn().DisabledTextColor.Pm7S());
			// The label sits in a box at x 11, y 8, 64 wide (80 minus 2 times 8) and 69 high,
			// between the four bars.
			graphics.fCxL(hVv.VV2.DT1g(wxDc.FxDB.bJku(31652)), norratra.HtN.Current.ovNQ(), textColor, new gxqi.Qxqy(11d, (double)inset, (double)(80 - 2 * inset), 69d), bxAt.VxAv.cmSk());
		}

		private void SetUpdating(bool updating)
		{
			TbS = updating;
		}
	}
}
