/*
 * Models a chain of matrix transforms linked through Parent, where each node holds its own Matrix.
 * ToString joins the chain's descriptions, and GetCombinedMatrix multiplies the matrices of this
 * node and its ancestors into one product, which it caches. TransformPolygons maps each polygon's
 * points through that combined product, while TransformPoint applies only this node's Matrix.
 * ChainTo hangs a new parent above the existing chain rather than replacing it.
 */
using System.Collections.Generic;
using eVaz;
using kVK3 = global::Geometry.Matrix;
using lLQ0;
using dAPE = global::Quaratia.Geometry.Vector2D;
using zAia;

namespace SvgImport.Transforms
{
	/// <summary>
	/// A matrix.
	/// </summary>
	public abstract class SvgTransform
	{
		public kVK3 Matrix;

		internal SvgTransform Parent;
		/// <summary>
		/// Holds the combined product of the chain; GetCombinedMatrix fills it.
		/// </summary>
		private kVK3 combinedMatrix;

		/// <summary>
		/// The raw string representation of the matrix.
		/// </summary>
		protected abstract string Describe();

		/// <summary>
		/// Clone this matrix.
		/// </summary>
		public abstract SvgTransform Clone();

		protected SvgTransform(SvgTransform parent = null)
		{
			Parent = parent;
			combinedMatrix = kVK3.qVKz;
		}

		public override string ToString()
		{
			string text = Describe();
			if (Parent != null)
			{
				SvgTransform parent = Parent;
				string parentText = parent?.ToString();
				// The parent text is put first, so the result reads from the outermost parent down
				// to this transform.
				text = parentText + ELQe.ULf1(3272) + text;
			}
			return text;
		}

		internal kVK3 GetCombinedMatrix()
		{
			if (!combinedMatrix.JVKE())
			{
				return combinedMatrix;
			}
			// Each pass left-multiplies by the next ancestor. For the chain this→A→B the result is
			// B.Matrix * A.Matrix * this.Matrix, applied to the starting value.
			combinedMatrix = kVK3.BVK6();
			for (SvgTransform transform = this; transform != null; transform = transform.Parent)
			{
				combinedMatrix = transform.Matrix * combinedMatrix;
			}
			return combinedMatrix;
		}

		public virtual dAPE TransformPoint(dAPE point)
		{
			// Ignores Parent; only the combined path in ApplyCombinedMatrix applies ancestors.
			return Matrix * point;
		}

		public List<PathAdjuster> TransformPolygons(IEnumerable<PathAdjuster> polygons)
		{
			return mVap.lVD1(mVap.Select<PathAdjuster, PathAdjuster>(polygons, TransformPolygon));
		}

		public void ChainTo(SvgTransform parent)
		{
			if (parent == null)
			{
				return;
			}
			SvgTransform last = this;
			// Walks to the chain's end so that existing parents are kept and the new parent goes
			// above them.
			while (last.Parent != null)
			{
				last = last.Parent;
			}
			last.Parent = parent;
		}

		/// <summary>
		/// Get a clone of the parent matrix.
		/// </summary>
		public SvgTransform CloneParent()
		{
			SvgTransform parent = Parent;
			if (parent != null)
			{
				return parent.Clone();
			}
			return null;
		}

		internal static void WriteCoordinates(object target, dAPE point, object xKey, object yKey)
		{
			Quaratia.Platform.SVGRenderer.AddNumberAttribute(target, xKey, point.X);
			Quaratia.Platform.SVGRenderer.AddNumberAttribute(target, yKey, point.Y);
		}

		private PathAdjuster TransformPolygon(PathAdjuster polygon)
		{
			return polygon.Transform(ApplyCombinedMatrix);
		}

		private dAPE ApplyCombinedMatrix(dAPE point)
		{
			return GetCombinedMatrix() * point;
		}
	}
}
