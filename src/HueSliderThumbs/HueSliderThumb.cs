/*
 * Thumb for the hue slider: an 11-by-11 element that paints a white rectangular outline with a
 * black shadow, and repaints itself whenever it gains focus.
 */
using System;
using AAfl;
using eAZd;
using f1JK;
using GOAZ;
using HueSliders;
using KABK;
using AxShape;
using dAPE = global::Quaratia.Geometry.Vector2D;
using PointD = global::Quaratia.Geometry.Vector2D;

namespace HueSliderThumbs {
	internal class HueSliderThumb : Thumb {
		public HueSliderThumb() {
			Width = 11;
			Height = 11;
		}

		public override void OnGotFocus(EventArgs e) {
			base.OnGotFocus(e);
			Invalidate(true, false);
		}

		private Colors ThumbColor {
			get {
				return Colors.FromHsva(((HueSlider)GetSlider()).Hue, 1, 1, 1);
			}
		}

		public override void OnPaint(DrawingContext e) {
			base.OnPaint(e);
			var g = e.Graphics;
			var path = new BoxPath(0, Quaratia.Platform.BoxModel.BorderBox);
			var bounds = GetBounds();
			// The rectangle is shifted 1.5 units to the right before it is outlined, with its
			// width unchanged, so the outline is offset from the element's own bounds.
			bounds.X += 1.5;
			path.AddRectangle(bounds);
			using (GraphicsState.Push(g, default(PointD), double.NaN, double.NaN)) {
				g.SetShadow(0, 0, 4, Colors.Black, true);
				g.StrokePath(new Pen(Colors.White, 2.5), path);
			}
		}
	}
}
