/*
 * An SVG transform that holds an arbitrary matrix. It is built from a six-value array or from a
 * given matrix, or left at the default value. Clone copies the matrix onto a new instance whose
 * parent chain is also cloned. FormatMatrix writes six matrix components through an
 * invariant-culture format string.
 */
using System;
using System.Globalization;
using AIVB;
using EVXj;
using kVK3 = global::Geometry.Matrix;
using lLQ0;

namespace SvgImport.Transforms
{
	public partial class MatrixTransform : SvgTransform
	{
		public MatrixTransform(SvgTransform parent = null)
			: base(parent)
		{
			dLvA.DLvO.MTTr();
			// Starts as the default matrix; the other constructors overwrite it.
			Matrix = default(kVK3);
		}

		public MatrixTransform(double[] values, SvgTransform parent = null)
			: this(parent)
		{
			if (values == null)
			{
				throw new ArgumentNullException(ELQe.ULf1(298832));
			}
			// Exactly six values are required, and any other length throws ArgumentException.
			if (values.Length != 6)
			{
				throw new ArgumentException(sIVi.UIVh(ELQe.ULf1(521904)));
			}
			kVK3 matrix = default(kVK3);
			matrix.lVKv(values[0]);
			matrix.jVKZ(values[1]);
			matrix.OVK0(values[2]);
			matrix.XVKK(values[3]);
			matrix.vVKk(values[4]);
			matrix.HVKC(values[5]);
			Matrix = matrix;
		}

		public MatrixTransform(kVK3 matrix, SvgTransform parent = null)
			: this(parent)
		{
			Matrix = matrix;
		}

		protected override string Describe()
		{
			return string.Format(CultureInfo.InvariantCulture, ELQe.ULf1(521958), Array.Empty<object>());
		}

		public override SvgTransform Clone()
		{
			// The constructor that takes a parent sets the default matrix, so Clone copies Matrix
			// over it afterwards.
			MatrixTransform clone = new MatrixTransform(CloneParent());
			clone.Matrix = Matrix;
			return clone;
		}

		public static string FormatMatrix(kVK3 matrix)
		{
			return StringExtensions.FormatInvariant(ELQe.ULf1(521984), matrix.jVKf(), matrix.iVKX(), matrix.NVKe(), matrix.UVKu(), matrix.DVKa(), matrix.mVKD());
		}
	}
}
