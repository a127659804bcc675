/*
 * Paints the 11-by-11 thumb of an alpha slider as a white rectangular outline, 2.5 units wide,
 * with a black shadow around it.
 */
using System;
using AAfl;
using AlphaSliders;
using eAZd;
using f1JK;
using JOAu;
using KABK;
using AxShape;
using dAPE = global::Quaratia.Geometry.Vector2D;
using PointD = global::Quaratia.Geometry.Vector2D;

namespace AlphaSliderThumbs {
	internal class AlphaSliderThumb : PlatformComponentElement {
		public AlphaSliderThumb() {
			Width = 11;
			Height = 11;
		}

		private Colors ThumbColor {
			get {
				var color = ((AlphaSlider)GetSlider()).Color;
				return color.Blend(Colors.White, 1d / Math.Max(GetSlider().Value, 1d));
			}
		}

		public override void OnPaint(DrawingContext e) {
			// The base element paints first, so the outline and its shadow are drawn on top of
			// whatever it draws.
			base.OnPaint(e);
			var g = e.Graphics;
			var path = new BoxPath(0, Quaratia.Platform.BoxModel.BorderBox);
			var bounds = GetBounds();
			path.AddRectangle(bounds);
			using (GraphicsState.Push(g, default(PointD), double.NaN, double.NaN)) {
				g.SetShadow(0, 0, 4, Colors.Black, true);
				g.StrokePath(new Pen(Colors.White, 2.5), path);
			}
		}
	}
}
