/*
 * Records where a path segment meets another curve: the segment, a parameter along it and the
 * point. SelectBest picks the candidate pair whose parameters stray least outside 0 to 1, and
 * IsNearEnd flags parameters near either end.
 */
using System.Linq;
using System.Collections.Generic;
using PathGeometry;
using System.Drawing;
using YAWH;
using dAPE = global::Quaratia.Geometry.Vector2D;
using iA8Z;

namespace PathGeometry.Intersections
{
	public class SegmentIntersection
	{
		public readonly nA8X Segment;

		public readonly double Parameter;

		public dAPE Point;

		public SegmentIntersection(nA8X segment, double parameter, dAPE point)
		{
			Segment = segment;
			Parameter = parameter;
			Point = point;
		}

		internal SegmentIntersection(vAW9 source)
		{
			Segment = source.bAWX;
			Parameter = source.UAWa;
			Point = source.dAWS;
		}

		/// <summary>
		/// A lone candidate is returned unchecked. Otherwise each pair scores how far its first two
		/// parameters fall outside 0 to 1, so -0.2 and 1.3 score 0.5. The strict comparison keeps
		/// the earliest lowest score, and an empty list yields null.
		/// </summary>
		internal static SegmentIntersection[] SelectBest(List<SegmentIntersection[]> candidates)
		{
			if (candidates.Count == 1)
			{
				return candidates.First();
			}
			double num = 1E+08;
			SegmentIntersection[] result = null;
			foreach (SegmentIntersection[] item in candidates)
			{
				double num2 = 0.0;
				if (item[0].Parameter < 0.0)
				{
					num2 -= item[0].Parameter;
				}
				if (item[0].Parameter > 1.0)
				{
					num2 += item[0].Parameter - 1.0;
				}
				if (item[1].Parameter < 0.0)
				{
					num2 -= item[1].Parameter;
				}
				if (item[1].Parameter > 1.0)
				{
					num2 += item[1].Parameter - 1.0;
				}
				if (num2 < num)
				{
					result = item;
					num = num2;
				}
			}
			return result;
		}

		internal bool IsNearEnd()
		{
			// Values below 0.1 or above 0.9 count as near an end, including values outside 0 to 1.
			if (Parameter < 0.1)
			{
				return true;
			}
			return Parameter > 0.9;
		}
	}
}
