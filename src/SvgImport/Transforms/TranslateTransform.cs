/*
 * Translates by an offset given as a size or as a vector. The matrix is built from the offset,
 * while TransformPoint adds the offset directly. FormatTranslate puts the invariant-formatted
 * offset between two fixed strings.
 */
using System.Globalization;
using kVK3 = global::Geometry.Matrix;
using lLQ0;
using Size2D = global::Geometry.Size2D;
using dAPE = global::Quaratia.Geometry.Vector2D;

namespace SvgImport.Transforms
{
	public class TranslateTransform : SvgTransform
	{
		public dAPE Offset;

		/// <summary>
		/// Width becomes the X offset and Height becomes the Y offset.
		/// </summary>
		public TranslateTransform(Size2D size, SvgTransform parent = null)
			: base(parent)
		{
			Offset = new dAPE(size.Width, size.Height);
			Matrix = kVK3.eVKd(size.Width, size.Height);
		}

		public TranslateTransform(dAPE offset, SvgTransform parent = null)
			: base(parent)
		{
			Offset = offset;
			Matrix = kVK3.eVKd(offset.X, offset.Y);
		}

		protected override string Describe()
		{
			return string.Format(CultureInfo.InvariantCulture, ELQe.ULf1(522052), Offset.X, Offset.Y);
		}

		public override dAPE TransformPoint(dAPE point)
		{
			// Ignores Parent. For example, an offset of (5, -2) moves (1, 1) to (6, -1).
			return point + Offset;
		}

		public override SvgTransform Clone()
		{
			// Always uses the vector constructor, whichever constructor built this instance.
			return new TranslateTransform(Offset, CloneParent());
		}

		public static string FormatTranslate(dAPE offset)
		{
			return ELQe.ULf1(522094) + offset.FormatInvariant() + ELQe.ULf1(21124);
		}
	}
}
