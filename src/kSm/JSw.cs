/*
 * Paints a horizontal ruler strip. OnPaint fills the background and shades the areas outside the
 * page. With no open container, it shades from the first adaptive zone onward instead. It then
 * draws the bottom edge, the scaled ticks, the zone labels and lines, and the Pykr item when it is
 * vertical. Each paint resets hy3t, then stores the page's span in control coordinates there, and
 * GetTickColor uses it to colour ticks inside the page. GetDragData offers a horizontal RulerGuide
 * payload for dragging.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static pM1.mM5;

namespace kSm { 
    public class JSw : hKA.pKH { 
		/// <summary>
		/// Leaves out zones whose DyU5 is adaptive; OnPaint uses those only to find where shading
		/// starts.
		/// </summary>
		protected override IEnumerable<UWK> mCS0() { 
			return from zone in this.XykU().oy0C()
				where !zone.DyU5().IsAdaptive()
				select zone;
		}

		public override void OnPaint(rvy.pvb paintEventArgs) {
			// Reset on every paint, so GetTickColor uses the default colour unless an open page
			// sets a span below.
			this.hy3t = gxqi.Qxqy.rWyH;
			Ix7j.jx7C g = paintEventArgs.uvkq();
			g.tCym(new bxAi.MxAy(norratra.HtN.avcn().FCeg()), this.ClientRectangle);
			PM6.RMZ editor = this.Editor;
			YJv.oJ2 page = editor != null ? editor.GetOpenContainerWidget() : null;
			if (page != null) { 
				gxqi.Qxqy locationOnScreen = this.Editor.Fyt5;
				double scrollX = this.rykN().X;
				// Subtracting scroll X converts page edges to control coordinates. Example: page
				// Left 50 with scroll 80 gives end -30, and FillOutsidePage draws nothing.
				this.FillOutsidePage(g, 0.0, locationOnScreen.Left - scrollX);
				this.FillOutsidePage(g, locationOnScreen.Right - scrollX, this.ClientRectangle.Width);
				this.hy3t = new gxqi.Qxqy(locationOnScreen.Left - scrollX, 0.0, locationOnScreen.Width, this.ClientRectangle.Height);
				this.Gyk7(g);
			} else { 
				this.FillOutsidePage(g, 0.0, -this.rykN().X);
				IEnumerable<UWK> hiddenZones = from zone in this.XykU().oy0C()
					where zone.DyU5().IsAdaptive()
					select zone;
				if (hiddenZones.Any())
					this.FillOutsidePage(g, Math.Max(0.0, hiddenZones.First().GetBounds().pWTJ().X * this.EykX() - this.rykN().X), this.ClientRectangle.Width);
			}
			g.oCyy(this.Dyko(), 0.0, this.Bottom - 1.0, this.Width, this.Bottom - 1.0);
			this.DrawTicks(g);
			// Dividing by EykX turns the visible pixel range into zone units. Example: scroll 200,
			// width 400, EykX 2 gives 100 to 300.
			double visibleLeft = this.rykN().X / this.EykX();
			List<UWK> zones = this.LykI(visibleLeft, (this.rykN().X + this.Width) / this.EykX()).ToList();
			double lastLabel = double.NaN;
			foreach (UWK zone in zones) {
				// A label is skipped if it is closer than 6 pixels per character of the last
				// label. Example: with lastLabel 100 (3 chars, 18 px) and EykX 1, 110 is skipped
				// and 120 is drawn. The zone line is drawn either way.
				if (zone.eyUH() && (double.IsNaN(lastLabel) || !((zone.Value - lastLabel) * this.EykX() < 6.0 * lastLabel.ToString().Length))) {
					this.LCSg(g, zone);
					lastLabel = zone.Value;
				}
				this.DrawZoneLine(g, zone);
			}
			if (this.Pykr().Visible && G2e.a2K.Vertical(this.Pykr().Orientation)) { 
				this.LCSg(g, this.Pykr());
				this.DrawZoneLine(g, this.Pykr());
			}
			base.OnPaint(paintEventArgs);
		}

		private void FillOutsidePage(Ix7j.jx7C g, double start, double end) { 
			if (!(end > start))
				return;
			g.tCym(norratra.HtN.avcn().xCeW().Pm7S(), new gxqi.Qxqy(start, 0.0, end - start, this.ClientRectangle.Height));
		}

		private void DrawTicks(Ix7j.jx7C g) {
			foreach (hKA.pKH.YWz mark in this.NykL()) {
				double spacing = mark.nyj2() * this.EykX();
				// Doubling or halving keeps spacing within 100 to 200 pixels. Example: nyj2 10
				// with EykX 1.5 gives 15, then 30, 60, 120.
				while (spacing < 100.0) {
					spacing *= 2.0;
				}
				while (spacing > 200.0) {
					spacing /= 2.0;
				}
				double top = this.Height - mark.Height * this.Height;
				double previous = double.MinValue;
				global::Geometry.Vector2D scroll = this.rykN();
				double origin = scroll.X + this.Editor.GetContainerPaddingOffset().X * this.EykX();
				foreach (double position in hKA.pKH.NykC(origin, origin + this.Width, spacing)) {
					double x = position - origin;
					if (previous != double.MinValue) {
						// Draws nine minor ticks between each pair of major ticks, rounded to
						// whole pixels. The fifth starts at y 10 and the others at 14, so the
						// middle one is longer.
						double step = (x - previous) / 10.0;
						for (int i = 1; i < 10; i++) {
							double minorX = global::Shared.Numerics.NumberExtensions.Round(previous + i * step, 0, MidpointRounding.AwayFromZero);
							nxAg.NxAU minorColor = this.GetTickColor(minorX);
							g.oCyy(minorColor.lm7n(1.0), minorX, (double)((i == 5) ? 10 : 14), minorX, this.Height);
						}
					}
					nxAg.NxAU color = this.GetTickColor(x);
					g.oCyy(color.lm7n(1.0), x, top, x, this.Height);
					if (!string.IsNullOrEmpty(mark.tyje())) {
						// The label shows the unscaled position, formatted with tyje, 4 pixels
						// right of the tick.
						g.fCxL((position / this.EykX()).ToString(mark.tyje()), hKA.pKH.my3w, color.Pm7S(), new gxqi.Qxqy(x + 4.0, 1.0, this.Width, this.Height));
					}
					previous = x;
				}
			}
		}

		private nxAg.NxAU GetTickColor(double horizontal) { 
			// An empty hy3t or a false Vykd always gives PCer.
			if (this.Vykd() && !this.hy3t.aWyE() && horizontal >= this.hy3t.Left && horizontal < this.hy3t.Right)
				return norratra.HtN.avcn().VCeA();
			return norratra.HtN.avcn().PCer();
		}

		public override void qCSW(global::Geometry.Vector2D offset) {
			this.Invalidate(false, false);
			base.qCSW(offset);
		}

		private void DrawZoneLine(Ix7j.jx7C g, UWK zone) { 
			gxqi.Qxqy bounds = zone.GetBounds().pWTJ();
			double x = bounds.Location.X * this.EykX() - this.rykN().X;
			global::Strokes.StrokePen pen = new global::Strokes.StrokePen(zone.Color, 1.0);
			g.oCyy(pen, x, 0.0, x, this.Height);
		}

		protected override void LCSg(Ix7j.jx7C g, UWK zone) {
			Qx74.Nx7L state = g.Save();
			// The translation makes base.LCSg draw at the zone's x; restoring the state keeps
			// later drawing unshifted.
			g.BCxN(zone.GetBounds().pWTJ().X * this.EykX() - this.rykN().X, 0.0);
			base.LCSg(g, zone);
			g.kCyG(state);
		}

		protected override I2Z.b24 GetDragData() {
			// Returns null while lMj8 is true, so nothing is offered for dragging.
			if (this.Editor.lMj8())
				return null;
			I2Z.b24 rulerSettings = new I2Z.b24(false);
			rulerSettings.dvRq(new TYi.RulerGuide(this.Editor.Diagram.Vmsi(), Quaratia.Platform.Orientation.Horizontal, 0, WwO.Gw0.ItemId(this.Editor.Client.rCA5().bm09()), WwO.Gw0.BinId(this.Editor.Client.rCA5().CurrentAdaptiveView), false));
			return rulerSettings;
		}
	}
}
