/*
 * Base for path segments. Subclasses override Subdivide, Intersect, Offset and GetDistance, whose
 * defaults return null or NaN. Intersects, SplitAt and GetPointLocation switch on OFcH() and cast
 * to XAJd for lines and dAJX for true arcs. The static helpers build closed polygons and walk
 * loops or chains, pairing each segment's mAJg with the previous segment's SAJr.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PathGeometry.Intersections;
using Quaratia.Platform.Drawing;
using pA5n = global::Geometry.Rect;
using eAZd;
using iA8Z;
using dAPE = global::Quaratia.Geometry.Vector2D;
using hAJm;
using oAJZ;

namespace PathGeometry
{
	public abstract class PathSegment : nA8X
	{
		internal int SegmentIndex;

		internal bool Marked;

		internal virtual PathSegment[] Subdivide(double tolerance)
		{
			return null;
		}

		public virtual List<SegmentIntersection[]> Intersect(PathSegment other, bool extendThis, bool extendOther, bool includeAll = false)
		{
			return null;
		}

		/// <summary>
		/// A Bezier on either side answers false at once. A direct Intersect is tried first, and
		/// only when it finds nothing are both segments subdivided and every pair of pieces tested.
		/// Length is read on both Subdivide results, so each must be an array.
		/// </summary>
		internal bool Intersects(PathSegment other, double tolerance, bool extend = false)
		{
			if (OFcH() == PathDataType.Bezier)
			{
				return false;
			}
			if (other.OFcH() == PathDataType.Bezier)
			{
				return false;
			}
			if (Intersect(other, extend, false).Any())
			{
				return true;
			}
			PathSegment[] array = Subdivide(tolerance);
			PathSegment[] array2 = other.Subdivide(tolerance);
			for (int i = 0; i < array.Length; i++)
			{
				PathSegment part = array[i];
				for (int j = 0; j < array2.Length; j++)
				{
					PathSegment otherPart = array2[j];
					if (part.Intersect(otherPart, extend, false).Any())
					{
						return true;
					}
				}
			}
			return false;
		}

		public static List<T> ReverseAll<T>(List<T> segments) where T : nA8X
		{
			List<T> list = new List<T>();
			// The loop runs from the end, so the output is reversed, and each element is replaced
			// by its SFNb() result cast to T.
			for (int num = segments.Count - 1; num >= 0; num--)
			{
				list.Add((T)segments[num].SFNb());
			}
			return list;
		}

		internal IEnumerable<PathSegment> SplitAt(dAPE point)
		{
			// Only lines and true arcs can be split; any other type yields null.
			switch (OFcH())
			{
			case PathDataType.Line:
			{
				XAJd line = (XAJd)this;
				return line.nAJn(point);
			}
			case PathDataType.TrueArc:
			{
				dAJX arc = (dAJX)this;
				return arc.PAJ2(point, double.NaN);
			}
			default:
				return null;
			}
		}

		/// <summary>
		/// Closes the ring by starting from the last point, so A, B, C gives C-A, A-B, B-C; an
		/// empty list makes Last() throw.
		/// </summary>
		internal static List<PathSegment> CreatePolygon(List<dAPE> points)
		{
			dAPE previous = points.Last();
			List<PathSegment> list = new List<PathSegment>();
			foreach (dAPE item in points)
			{
				list.Add(new XAJd(previous, item));
				previous = item;
			}
			return list;
		}

		internal static int GetPointLocation(dAPE point, pA5n bounds, IEnumerable<PathSegment> segments)
		{
			if (!bounds.Contains(point))
			{
				return -1;
			}
			// Returns -1 outside bounds, and 0 on a match with mAJg within 0.5 or when a segment
			// reports 0, as any type other than line or arc does. Min starts at 1 and max at -1,
			// so all 1s or all -1s give 1, mixed values give -1, and no segments give -1.
			int num = 1;
			int num2 = -1;
			foreach (PathSegment item in segments)
			{
				if (point.cAZP(item.mAJg, 0.5))
				{
					return 0;
				}
				int num3 = 0;
				switch (item.OFcH())
				{
				case PathDataType.Line:
				{
					XAJd line = (XAJd)item;
					num3 = line.nAJf(point);
					break;
				}
				case PathDataType.TrueArc:
				{
					dAJX arc = (dAJX)item;
					num3 = arc.NAJR(point);
					break;
				}
				}
				if (num3 == 0)
				{
					return 0;
				}
				num = Math.Min(num, num3);
				num2 = Math.Max(num2, num3);
			}
			if (num != num2)
			{
				return -1;
			}
			return 1;
		}

		public static void ValidateEndpoints(IEnumerable<List<PathSegment>> loops)
		{
			foreach (List<PathSegment> item in loops.Where((List<PathSegment> list) => list.Any()))
			{
				using List<PathSegment>.Enumerator enumerator2 = item.GetEnumerator();
				while (enumerator2.MoveNext())
				{
					PathSegment current = enumerator2.Current;
					if (!current.mAJg.IsNaN)
					{
						_ = current.SAJr.IsNaN;
					}
				}
			}
		}

		public static void ConnectLoops(IEnumerable<List<PathSegment>> loops)
		{
			// Empty loops are skipped because ConnectLoop calls Last().
			foreach (List<PathSegment> item in loops.Where((List<PathSegment> list) => list.Any()))
			{
				ConnectLoop(item);
			}
		}

		public static void ConnectLoop(List<PathSegment> loop)
		{
			// Starting from the last segment makes the first comparison wrap around the loop.
			PathSegment previous = loop.Last();
			foreach (PathSegment item in loop)
			{
				item.mAJg.cAZP(previous.SAJr, 0.01);
				previous = item;
			}
		}

		public static void ConnectChain(IEnumerable<PathSegment> segments)
		{
			PathSegment previous = null;
			foreach (PathSegment item in segments)
			{
				// The first segment has no predecessor, so the chain stays open, unlike
				// ConnectLoop.
				if (previous != null)
				{
					item.mAJg.cAZP(previous.SAJr, 0.01);
				}
				previous = item;
			}
		}

		public virtual PathSegment Offset(double distance, bool flag)
		{
			return null;
		}

		internal virtual double GetDistance(dAPE point)
		{
			return double.NaN;
		}
	}
}
