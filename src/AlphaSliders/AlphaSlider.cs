/*
 * A slider for opacity that paints a checkerboard image under a gradient from its color, fully
 * opaque, to semi-transparent gray, clipped to a rounded rectangle of radius 3.
 */
using AAfl;
using eAZd;
using f1JK;
using fOO0;
using KABK;
using pU1q;
using VABn;
using dAPE = global::Quaratia.Geometry.Vector2D;
using PointD = global::Quaratia.Geometry.Vector2D;

namespace AlphaSliders {
	public class AlphaSlider : Slider {
		private Colors color;

		public Colors Color {
			get {
				return color;
			}
			set {
				color = value;
				// Changing the color invalidates the slider so the gradient is repainted with the
				// new color.
				Invalidate(true, false);
			}
		}

		public override void OnPaint(DrawingContext e) {
			var g = e.Graphics;
			var path = new BoxPath(0, Quaratia.Platform.BoxModel.BorderBox);
			path.AddRoundedRectangle(GetBounds(), 3, Quaratia.Platform.Position.All);
			using (GraphicsState.Push(g, default(PointD), double.NaN, double.NaN)) {
				g.SetClip(path, Quaratia.Platform.Drawing.CombineMode.Replace);
				var brush = new LinearGradientBrush(GetBounds(), Color.WithAlpha(255), Colors.Gray.WithAlpha(120), 180);
				g.DrawImage(Resources.transparency_checkerbox, GetBounds());
				g.FillPath(brush, path);
			}
			// The base paint runs last, so anything it draws sits above the checkerboard and the
			// gradient.
			base.OnPaint(e);
		}
	}
}
