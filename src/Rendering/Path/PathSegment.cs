/*
 * Abstract base for path segments, where line and true-arc segments are told apart by HFW8() and
 * cast to their concrete types. Virtual hooks for subdividing, intersecting, offsetting and
 * parameter lookup return null or NaN unless a subclass overrides them. Static helpers build a
 * closed polygon from points, classify a point against a segment ring, reverse segment lists and
 * pair each segment's start with the previous segment's end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform.Drawing;
using Trxu;

namespace Rendering.Path
{
	public abstract class PathSegment : vrx0.CrxQ
	{
		internal int index;

		internal bool visited;

		internal virtual PathSegment[] Subdivide(double tolerance)
		{
			return null;
		}

		public virtual List<xrx6[]> GetIntersections(PathSegment other, bool option, bool secondOption, bool thirdOption = false)
		{
			return null;
		}

		/// <summary>
		/// Bezier on either side gives false at once. Otherwise a direct intersection is tried
		/// first, then every pair of subdivided parts. Non-Bezier subclasses must override
		/// Subdivide, since the base returns null and the loop would throw.
		/// </summary>
		internal bool IntersectsWith(PathSegment other, double tolerance, bool option = false)
		{
			if (HFW8() == PathDataType.Bezier)
			{
				return false;
			}
			if (other.HFW8() == PathDataType.Bezier)
			{
				return false;
			}
			if (GetIntersections(other, option, false).Any())
			{
				return true;
			}
			PathSegment[] ownParts = Subdivide(tolerance);
			PathSegment[] otherParts = other.Subdivide(tolerance);
			// Checks all pairs, so 4 own parts and 3 other parts give up to 12 intersection calls.
			foreach (PathSegment ownPart in ownParts)
			{
				foreach (PathSegment otherPart in otherParts)
				{
					if (ownPart.GetIntersections(otherPart, option, false).Any())
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Walks from last to first and stores each item's VFQb() result, so [a, b, c] yields [c',
		/// b', a'].
		/// </summary>
		public static List<T> ReversePath<T>(List<T> items) where T : vrx0.CrxQ
		{
			List<T> result = new List<T>();
			for (int i = items.Count - 1; i >= 0; i--)
			{
				result.Add((T)(object)items[i].VFQb());
			}
			return result;
		}

		/// <summary>
		/// Only Line and TrueArc can be split; any other type gives null.
		/// </summary>
		internal IEnumerable<PathSegment> SplitAt(irxv.srxh point)
		{
			switch (HFW8())
			{
			case PathDataType.Line:
				return ((BrxG.Trxq)this).TcOs(point);
			case PathDataType.TrueArc:
				return ((Vrxd.Qrx3)this).UcOD(point, double.NaN);
			default:
				return null;
			}
		}

		/// <summary>
		/// Starting from the last point closes the ring: points [A, B, C] give segments C→A, A→B,
		/// B→C. An empty list throws in Last().
		/// </summary>
		internal static List<PathSegment> CreatePolygon(List<irxv.srxh> points)
		{
			irxv.srxh previous = points.Last();
			List<PathSegment> list = new List<PathSegment>();
			foreach (irxv.srxh point in points)
			{
				list.Add(new BrxG.Trxq(previous, point));
				previous = point;
			}
			return list;
		}

		/// <summary>
		/// Returns -1 outside bounds or when segments disagree on side, 0 on a boundary hit, and 1
		/// when every side agrees. Sides 1, 1, 1 give 1; sides 1, -1 give -1.
		/// </summary>
		internal static int GetPointLocation(irxv.srxh point, DrxM.prxs bounds, IEnumerable<PathSegment> segments)
		{
			if (!bounds.Contains(point))
			{
				return -1;
			}
			// These start values are inverted so the first side sets both. With no segments they
			// stay unequal and the result is -1.
			int minSide = 1;
			int maxSide = -1;
			foreach (PathSegment segment in segments)
			{
				if (lrVk.hrVA.pnXl(point, segment.ucO7, 0.5))
				{
					return 0;
				}
				int side = 0;
				PathDataType pathDataType = segment.HFW8();
				// Segment types other than Line and TrueArc keep side 0, which makes the point
				// count as on the boundary.
				if (pathDataType != PathDataType.Line)
				{
					if (pathDataType == PathDataType.TrueArc)
					{
						side = ((Vrxd.Qrx3)segment).ScOP(point);
					}
				}
				else
				{
					side = ((BrxG.Trxq)segment).wcOA(point);
				}
				if (side == 0)
				{
					return 0;
				}
				minSide = Math.Min(minSide, side);
				maxSide = Math.Max(maxSide, side);
			}
			if (minSide != maxSide)
			{
				return -1;
			}
			return 1;
		}

		public static void CheckPathEndpoints(IEnumerable<List<PathSegment>> paths)
		{
			// Empty paths are skipped. UcOj.Kcjm() runs only when ucO7.Kcjm() returns false.
			foreach (List<PathSegment> path in paths.Where(x => x.Any()))
			{
				foreach (PathSegment segment in path)
				{
					if (!segment.ucO7.Kcjm())
					{
						segment.UcOj.Kcjm();
					}
				}
			}
		}

		public static void ConnectClosedPaths(IEnumerable<List<PathSegment>> paths)
		{
			foreach (List<PathSegment> path in paths.Where(x => x.Any()))
			{
				ConnectClosedPath(path);
			}
		}

		public static void ConnectClosedPath(List<PathSegment> path)
		{
			// Seeding with the last segment pairs the first segment with the path's end. An empty
			// list throws.
			PathSegment previous = path.Last();
			foreach (PathSegment segment in path)
			{
				lrVk.hrVA.pnXl(segment.ucO7, previous.UcOj, 0.01);
				previous = segment;
			}
		}

		public static void ConnectOpenPath(IEnumerable<PathSegment> path)
		{
			PathSegment previous = null;
			foreach (PathSegment segment in path)
			{
				// The first segment has no predecessor, so an open path's start is left alone.
				if (previous != null)
				{
					lrVk.hrVA.pnXl(segment.ucO7, previous.UcOj, 0.01);
				}
				previous = segment;
			}
		}

		public virtual PathSegment CreateOffset(double distance, bool option)
		{
			return null;
		}

		internal virtual double GetParameterAt(irxv.srxh point)
		{
			return double.NaN;
		}

		protected PathSegment()
		{
		}
	}
}
