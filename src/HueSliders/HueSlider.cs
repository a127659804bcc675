/*
 * A slider whose value is a hue, painted as a vertical spectrum of one horizontal line per pixel
 * row and clipped to a rounded rectangle.
 */
using AAfl;
using eAZd;
using f1JK;
using fOO0;
using KABK;
using AxShape;
using dAPE = global::Quaratia.Geometry.Vector2D;
using PointD = global::Quaratia.Geometry.Vector2D;

namespace HueSliders {
	public class HueSlider : Slider {
		public double Hue {
			get {
				return Value;
			}
			set {
				// Hue reads and writes the slider's Value directly; the setter also invalidates
				// the control to force a repaint.
				Value = value;
				Invalidate(true, false);
			}
		}

		public override void OnPaint(DrawingContext e) {
			var g = e.Graphics;
			var path = new BoxPath(null, Quaratia.Platform.BoxModel.BorderBox);
			path.AddRoundedRectangle(GetBounds(), 3, Quaratia.Platform.Position.All);
			using (GraphicsState.Push(g, default(PointD), double.NaN, double.NaN)) {
				g.SetClip(path, Quaratia.Platform.Drawing.CombineMode.Replace);
				for (var y = 0; y < Height; y++) {
					// Each row's hue is y divided by Height, and each line runs from the right
					// edge to the left.
					var pen = new Pen(Colors.FromHsva(y / Height, 1, 1, 1));
					g.DrawLine(pen, new PointD(GetBounds().Right, y), new PointD(GetBounds().Left, y));
				}
			}

			base.OnPaint(e);
		}
	}
}
