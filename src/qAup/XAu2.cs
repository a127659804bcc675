/*
 * Describes a rectangle that may have rounded corners, with its x and y corner radii in iAKr and
 * cAKg. jFNo turns the bounds into path points: either four sharp corners, or a rounded outline
 * with curve handles. xAKx writes the rectangle out as an SVG group element, and yAuz merges the
 * two radii, after scaling, into one value.
 */
using Size2D = global::Geometry.Size2D;
using oMML;
using pA5n = global::Geometry.Rect;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;
using dAPE = global::Quaratia.Geometry.Vector2D;
using zAia;
using Quaratia.Platform.Drawing;

namespace qAup
{
	public class XAu2 : xAlO.lAlU
	{
		/// <summary>
		/// A NaN radius takes the other's value. Rounding needs both radii at least 1e-5, so zero
		/// (which the first constructor leaves in place) or NaN gives sharp corners.
		/// </summary>
		protected override IEnumerable<PathAdjuster> jFNo(pA5n rect)
		{
			if (!global::Utilities.Numerics.NumericExtensions.IsNaN(this.iAKr) && global::Utilities.Numerics.NumericExtensions.IsNaN(this.cAKg))
			{
				this.cAKg = this.iAKr;
			}
			if (!global::Utilities.Numerics.NumericExtensions.IsNaN(this.cAKg) && global::Utilities.Numerics.NumericExtensions.IsNaN(this.iAKr))
			{
				this.iAKr = this.cAKg;
			}
			if (!global::Utilities.Numerics.NumericExtensions.IsNaN(this.iAKr) && this.cAKg >= 1E-05 && this.iAKr >= 1E-05)
			{
				// Each radius is capped at half its side, e.g. a 100 by 40 rectangle with both
				// radii 30 uses 30 across and 20 down, giving handles 16.8 and 11.2 long.
				double radiusX = Math.Min(this.iAKr, rect.Width * 0.5);
				double radiusY = Math.Min(this.cAKg, rect.Height * 0.5);
				double innerLeft = rect.Left + radiusX;
				double innerRight = rect.Right - radiusX;
				double handleX = radiusX * 0.56;
				double leftControl = innerLeft - handleX;
				double rightControl = innerRight + handleX;
				double innerTop = rect.Top + radiusY;
				double innerBottom = rect.Bottom - radiusY;
				double handleY = radiusY * 0.56;
				double topControl = innerTop - handleY;
				double bottomControl = innerBottom + handleY;
				// Twenty-four points run along the top, down the right side, back along the bottom
				// and up the left side. Each side's two straight-edge end points have two NaN
				// entries between them, followed by two handle points for the corner.
				List<dAPE> vertices = new List<dAPE>
				{
					new dAPE(innerLeft, rect.Top),
					dAPE.NaN,
					dAPE.NaN,
					new dAPE(innerRight, rect.Top),
					new dAPE(rightControl, rect.Top),
					new dAPE(rect.Right, topControl),
					new dAPE(rect.Right, innerTop),
					dAPE.NaN,
					dAPE.NaN,
					new dAPE(rect.Right, innerBottom),
					new dAPE(rect.Right, bottomControl),
					new dAPE(rightControl, rect.Bottom),
					new dAPE(innerRight, rect.Bottom),
					dAPE.NaN,
					dAPE.NaN,
					new dAPE(innerLeft, rect.Bottom),
					new dAPE(leftControl, rect.Bottom),
					new dAPE(rect.Left, bottomControl),
					new dAPE(rect.Left, innerBottom),
					dAPE.NaN,
					dAPE.NaN,
					new dAPE(rect.Left, innerTop),
					new dAPE(rect.Left, topControl),
					new dAPE(leftControl, rect.Top)
				};
				return PathAdjuster.CreateForStartingList(vertices);
			}
			// Sharp corners: four points from top-left round to bottom-left, each built with the
			// true flag.
			PathAdjuster topLeft = new PathAdjuster(new dAPE(rect.Left, rect.Top), true);
			PathAdjuster topRight = new PathAdjuster(new dAPE(rect.Right, rect.Top), true);
			PathAdjuster bottomRight = new PathAdjuster(new dAPE(rect.Right, rect.Bottom), true);
			PathAdjuster bottomLeft = new PathAdjuster(new dAPE(rect.Left, rect.Bottom), true);
			List<PathAdjuster> list = new List<PathAdjuster>();
			list.Add(topLeft);
			list.Add(topRight);
			list.Add(bottomRight);
			list.Add(bottomLeft);
			return list;
		}

		public XAu2(pA5n boundingRect, double rotation, kMMq borderStyle, double[] dashPattern, kMMq fillStyle, FillRuleSvg fillRule) : base(boundingRect, rotation, borderStyle, dashPattern, fillStyle, fillRule)
		{
		}

		public XAu2(dAPE center, global::Geometry.Size2D size, double rotation = double.NaN, kMMq borderStyle = null, double[] dashPattern = null, kMMq fillStyle = null, double rectangleRadiusX = double.NaN, double rectangleRadiusY = double.NaN) : base(center, size, rotation, borderStyle, dashPattern, fillStyle, FillRuleSvg.Unspecified)
		{
			this.iAKr = rectangleRadiusX;
			this.cAKg = rectangleRadiusY;
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "ELLIPSE {0}", this.Bounds);
		}

		public XElement xAKx(out XElement sizeNode)
		{
			// Writes a fill rule only when one is set. It then adds the fill attributes, which
			// also hand back sizeNode, then the x, y, width and height of Bounds in invariant form
			// and the transform, all on one g element.
			XElement result = new XElement(SvgElements.SvgElement.SvgNamespace + "g");
			if (this.FillRule != FillRuleSvg.Unspecified)
			{
				SvgShapes.SvgShape.WriteFillRule(result, this.FillRule);
			}
			Dictionary<string, string> attributes = this.GetFillAttributes(out sizeNode);
			attributes["x"] = EVXj.StringExtensions.ToInvariantString(this.Bounds.X);
			attributes["y"] = EVXj.StringExtensions.ToInvariantString(this.Bounds.Y);
			attributes["width"] = EVXj.StringExtensions.ToInvariantString(this.Bounds.Width);
			attributes["height"] = EVXj.StringExtensions.ToInvariantString(this.Bounds.Height);
			this.AddTransformAttribute(attributes);
			SvgShapes.SvgShape.WriteAttributes(attributes, result);
			return result;
		}

		/// <summary>
		/// Scales each radius by its factor, then merges them. If one is NaN the other is used (0
		/// if both are NaN); near-equal values give the x one; a scaled x below 1e-5 gives 0.
		/// Otherwise the result is the geometric mean, e.g. radii 4 and 4 scaled by 2 and 0.5 give
		/// 8 and 2, so sqrt(16) = 4.
		/// </summary>
		public double yAuz(double rx, double ry)
		{
			double scaledX = this.iAKr * rx;
			double scaledY = this.cAKg * ry;
			if (global::Utilities.Numerics.NumericExtensions.IsNaN(scaledX))
			{
				if (global::Utilities.Numerics.NumericExtensions.IsNaN(scaledY))
				{
					return 0.0;
				}
				return scaledY;
			}
			if (global::Utilities.Numerics.NumericExtensions.IsNaN(scaledY))
			{
				return scaledX;
			}
			if (global::Utilities.Numerics.NumericExtensions.IsNear(scaledX, scaledY, 1E-05))
			{
				return scaledX;
			}
			if (scaledX < 1E-05)
			{
				return 0.0;
			}
			return Math.Sqrt(scaledX * scaledY);
		}

		/// <summary>
		/// NaN means unset; the first constructor leaves both radii at 0.
		/// </summary>
		public double iAKr;

		public double cAKg;
	}
}
