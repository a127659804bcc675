/*
 * Paints a vertical ruler strip and supplies drag data for creating guides from it. OnPaint draws,
 * in order: the background, shading outside a band when the editor has an open dynamic panel or
 * repeater, a right-edge line, the scale marks, guide ticks with thinned labels, and one extra
 * guide from Pykr() when it is visible and not vertical. Each paint sets hy3t, which GetMarkColor
 * reads to pick a highlight colour for marks inside the band. GetDragData returns a vertical
 * RulerGuide item unless Editor.lMj8() is true.
 */
using System;
using System.Collections.Generic;
using Ix7j;
using Qx74;
using vxqL = global::Geometry.Vector2D;
using yxAb;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using UxuM = global::Quaratia.SizeD;
using gxqi;
using nxAg;
using static pM1.mM5;
using pxsC;
using rvy;
using zxA9 = global::Strokes.StrokePen;
using hKA;

namespace kKT
{
	public class rKG : pKH
	{
		public rKG()
		{
			VxDz.txDm.oWct5B();
		}

		protected override IEnumerable<UWK> mCS0()
		{
			return this.XykU().wy0l();
		}

		public override void OnPaint(pvb paintContext)
		{
			// Reset on every paint, so marks are highlighted only when a panel or repeater is open
			// during this paint.
			this.hy3t = Qxqy.rWyH;
			jx7C graphics = paintContext.uvkq();
			Nx7L state = graphics.Save();
			graphics.UCx7(new Qxqy(0.0, 0.0, this.Width, this.Height), CombineMode.Union);
			GxAR background = new bxAi.MxAy(norratra.HtN.avcn().FCeg());
			graphics.tCym(background, this.ClientRectangle);
			bool hasSelection = this.Editor != null && (this.Editor.GetOpenDynamicPanel() != null || this.Editor.GetOpenRepeater() != null);
			if (hasSelection)
			{
				Qxqy selection = this.Editor.Fyt5;
				double scroll = this.rykN().Y;
				// The band's document coordinates are turned into view coordinates by subtracting
				// the vertical scroll.
				this.FillOutsideSelection(graphics, 0.0, selection.Top - scroll);
				this.FillOutsideSelection(graphics, selection.Bottom - scroll, this.ClientRectangle.Height);
				this.hy3t = new Qxqy(0.0, selection.Top - scroll, this.ClientRectangle.Width, selection.Height);
				this.Gyk7(graphics);
			}
			else
			{
				// Shades only the area above the document origin: with a scroll Y of -20, rows 0
				// to 20 are filled. FillOutsideSelection draws nothing once the scroll is zero or
				// positive.
				this.FillOutsideSelection(graphics, 0.0, -this.rykN().Y);
			}
			graphics.oCyy(this.Dyko(), this.Right - 1.0, 0.0, this.Right - 1.0, this.Height);
			this.DrawMarks(graphics);
			double top = this.rykN().Y;
			List<UWK> guides = Wgh.zgc.ITqD<UWK>(this.jykl(top / this.EykX(), (top + this.Height) / this.EykX()));
			double lastLabel = double.NaN;
			foreach (UWK guide in guides)
			{
				if (guide.eyUH())
				{
					// A label is skipped when (lastLabel - Value) * scale is under 6 pixels per
					// character of lastLabel's text. For example, 120 followed by 110 at scale 1
					// gives 10 < 18, so the label is skipped. The tick below is still drawn.
					bool tooClose = !double.IsNaN(lastLabel) && (lastLabel - guide.Value) * this.EykX() < 6.0 * lastLabel.ToString().Length;
					if (!tooClose)
					{
						this.LCSg(graphics, guide);
						lastLabel = guide.Value;
					}
				}
				this.DrawGuideTick(graphics, guide);
			}
			if (this.Pykr().Visible && !G2e.a2K.Vertical(this.Pykr().Orientation))
			{
				this.LCSg(graphics, this.Pykr());
				this.DrawGuideTick(graphics, this.Pykr());
			}
			graphics.kCyG(state);
			base.OnPaint(paintContext);
		}

		private void FillOutsideSelection(jx7C graphics, double top, double bottom)
		{
			if (bottom > top)
			{
				NxAU color = norratra.HtN.avcn().xCeW();
				graphics.tCym(color.Pm7S(), new Qxqy(0.0, top, this.ClientRectangle.Width, bottom - top));
			}
		}

		private void DrawMarks(jx7C graphics)
		{
			foreach (pKH.YWz unit in this.NykL())
			{
				// The major step in pixels is doubled or halved until it falls within 100 to 200:
				// a step of 30 becomes 60 and then 120.
				double step = unit.nyj2() * this.EykX();
				while (step < 100.0)
				{
					step *= 2.0;
				}
				while (step > 200.0)
				{
					step /= 2.0;
				}
				// The major line starts at a fraction of the width given by unit.Height, measured
				// from the right edge.
				double lineStart = this.Width - unit.Height * this.Width;
				double previous = double.MinValue;
				double offset = this.rykN().Y + this.Editor.GetContainerPaddingOffset().Y * this.EykX();
				foreach (double mark in pKH.NykC(offset, offset + this.Height, step))
				{
					double position = mark - offset;
					if (previous != double.MinValue)
					{
						// Each gap between major marks gets nine minor lines. The fifth starts at
						// x=10, and the others start at x=14, so the fifth is longer.
						double minorStep = (position - previous) / 10.0;
						for (int index = 1; index < 10; index++)
						{
							double minorPosition = global::Shared.Numerics.NumberExtensions.Round(previous + index * minorStep, 0, MidpointRounding.AwayFromZero);
							NxAU minorColor = this.GetMarkColor(minorPosition);
							double minorStart = index != 5 ? 14.0 : 10.0;
							graphics.oCyy(minorColor.lm7n(1.0), minorStart, minorPosition, this.Width, minorPosition);
						}
					}
					NxAU color = this.GetMarkColor(position);
					graphics.oCyy(color.lm7n(1.0), lineStart, position, this.Width, position);
					if (!string.IsNullOrEmpty(unit.tyje()))
					{
						// Dividing by the scale turns the pixel mark back into a document value.
						string text = (mark / this.EykX()).ToString(unit.tyje());
						UxuM size = graphics.XCxp(text, pKH.my3w, 65000.0, true);
						Nx7L state = graphics.Save();
						// Translates below the mark by the text width plus 4 and rotates by -90,
						// so the label reads upward and ends at the mark.
						graphics.BCxN(0.0, position + size.Width + 4.0);
						graphics.MCyz(-90.0);
						graphics.fCxL(text, pKH.my3w, color.Pm7S(), new Qxqy(0.0, 1.0, size.Width + 4.0, size.Height));
						graphics.kCyG(state);
					}
					previous = position;
				}
			}
		}

		private NxAU GetMarkColor(double position)
		{
			// A position is in the band when Vykd() holds, hy3t is not aWyE(), and Top <= position
			// < Bottom.
			bool inSelection = this.Vykd() && !this.hy3t.aWyE() && position >= this.hy3t.Top && position < this.hy3t.Bottom;
			if (inSelection)
			{
				return norratra.HtN.avcn().VCeA();
			}
			return norratra.HtN.avcn().PCer();
		}

		public override void qCSW(vxqL location)
		{
			this.Invalidate(false, false);
			base.qCSW(location);
		}

		private void DrawGuideTick(jx7C graphics, UWK guide)
		{
			Qxqy bounds = guide.GetBounds().pWTJ();
			vxqL location = bounds.Location;
			// Converts the guide's document Y into a view row, the same way LCSg does, so the tick
			// and its label line up.
			double position = location.Y * this.EykX() - this.rykN().Y;
			zxA9 pen = new zxA9(guide.Color, 1.0);
			graphics.oCyy(pen, 0.0, position, this.Width, position);
		}

		protected override void LCSg(jx7C graphics, UWK guide)
		{
			Nx7L state = graphics.Save();
			double position = guide.GetBounds().pWTJ().Y * this.EykX() - this.rykN().Y;
			graphics.BCxN(0.0, position + 1.0);
			graphics.MCyz(-90.0);
			base.LCSg(graphics, guide);
			graphics.kCyG(state);
		}

		protected override I2Z.b24 GetDragData()
		{
			if (this.Editor.lMj8())
			{
				return null;
			}
			// Holds one RulerGuide item with vertical orientation and position 0, for the editor's
			// current item and adaptive view.
			I2Z.b24 menu = new I2Z.b24(false);
			menu.dvRq(new TYi.RulerGuide(this.Editor.Diagram.Vmsi(), Quaratia.Platform.Orientation.Vertical, 0, WwO.Gw0.ItemId(this.Editor.Client.rCA5().bm09()), WwO.Gw0.BinId(this.Editor.Client.rCA5().CurrentAdaptiveView), false));
			return menu;
		}
	}
}
