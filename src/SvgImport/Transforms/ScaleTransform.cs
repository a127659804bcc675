/*
 * Scales each axis by its own factor. The matrix receives Width and Height, while TransformPoint
 * multiplies the coordinates directly.
 */
using System.Globalization;
using kVK3 = global::Geometry.Matrix;
using lLQ0;
using Size2D = global::Geometry.Size2D;
using dAPE = global::Quaratia.Geometry.Vector2D;

namespace SvgImport.Transforms
{
	public class ScaleTransform : SvgTransform
	{
		public Size2D Factor;

		public ScaleTransform(Size2D factor, SvgTransform parent = null)
			: base(parent)
		{
			Factor = factor;
			kVK3 matrix = default(kVK3);
			matrix.lVKv(factor.Width);
			matrix.XVKK(factor.Height);
			Matrix = matrix;
		}

		protected override string Describe()
		{
			return string.Format(CultureInfo.InvariantCulture, ELQe.ULf1(522118), Factor.Width, Factor.Height);
		}

		public override dAPE TransformPoint(dAPE point)
		{
			// Uses only this Factor and ignores both Matrix and Parent. For example, a factor of
			// (2, 3) maps (1, 1) to (2, 3).
			return new dAPE(Factor.Width * point.X, Factor.Height * point.Y);
		}

		public override SvgTransform Clone()
		{
			return new ScaleTransform(Factor, CloneParent());
		}
	}
}
