/*
 * Defines an abstract path segment type and the intersection record used with it. Axqg holds
 * overridable hooks that return null or NaN here, plus a test for whether two segments meet and
 * static helpers that close point lists into segment loops, classify a point against a loop, and
 * check how adjacent segment endpoints connect. AxqI stores one segment, a parameter and a point,
 * and can choose the best pair from several candidates.
 */
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using Bxqr;
using exQj;
using gxqi;
using GxQs;
using Kxq3;
using lxqe;
using NxqP;
using Oxq5;
using System;
using System.Collections.Generic;
using System.Linq;
using vxqL = global::Geometry.Vector2D;

namespace Oxq5
{
	public abstract class Axqg : mxqK
	{
		internal int mW0t;

		internal bool DW0h;

		/// <summary>
		/// TWT6 loops over the result of this method, so a subclass that reaches that loop must
		/// override it to return an array.
		/// </summary>
		internal virtual Axqg[] CCh2(double precision)
		{
			return null;
		}

		public virtual List<AxqI[]> zChR(Axqg other, bool option1, bool option2, bool option3 = false)
		{
			return null;
		}

		/// <summary>
		/// Returns false if either segment is Bezier. Otherwise it returns true if zChR finds any
		/// result for the whole pair, and then tries every pair of CCh2 pieces at the given
		/// precision.
		/// </summary>
		internal bool TWT6(Axqg other, double precision, bool option = false)
		{
			if (hChM() == PathDataType.Bezier)
			{
				return false;
			}
			if (other.hChM() == PathDataType.Bezier)
			{
				return false;
			}
			if (zChR(other, option, false).Any())
			{
				return true;
			}
			Axqg[] array = CCh2(precision);
			Axqg[] array2 = other.CCh2(precision);
			for (int i = 0; i < array.Length; i++)
			{
				Axqg axqg = array[i];
				for (int j = 0; j < array2.Length; j++)
				{
					Axqg axqg2 = array2[j];
					if (axqg.zChR(axqg2, option, false).Any())
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Builds a new list in reverse order, with each element replaced by its SCxP result. For
		/// example, [a,b,c] gives [c',b',a'].
		/// </summary>
		public static List<T> TWTr<T>(List<T> items) where T : mxqK
		{
			List<T> list = new List<T>();
			for (int num = items.Count - 1; num >= 0; num--)
			{
				list.Add((T)(object)((mxqK)items[num]).SCxP());
			}
			return list;
		}

		/// <summary>
		/// Callers must handle null, which is returned for types other than Line and TrueArc.
		/// </summary>
		internal IEnumerable<Axqg> bWTp(vxqL point)
		{
			PathDataType pathDataType = hChM();
			switch (pathDataType)
			{
			case PathDataType.Line:
				return ((txql)(object)this).jW0u(point);
			case PathDataType.TrueArc:
				return ((kxqV)(object)this).BW0C(point, double.NaN);
			default:
				return null;
			}
		}

		/// <summary>
		/// Seeding with the last point closes the loop, so [p0,p1,p2] gives segments p2→p0, p0→p1,
		/// p1→p2. An empty list throws from Last().
		/// </summary>
		internal static List<Axqg> UWTX(List<vxqL> points)
		{
			vxqL vxqL4 = points.Last();
			List<Axqg> list = new List<Axqg>();
			foreach (vxqL item in points)
			{
				list.Add(new txql(vxqL4, item));
				vxqL4 = item;
			}
			return list;
		}

		/// <summary>
		/// Returns -1 outside bounds and 0 as soon as any segment gives 0. Otherwise it tracks the
		/// min and max of the per-segment values: all 1 or all -1 gives 1, while 1,1,-1 gives min
		/// -1 and max 1, so -1. No segments also gives -1.
		/// </summary>
		internal static int NWTA(vxqL point, Qxqy bounds, IEnumerable<Axqg> segments)
		{
			if (!bounds.Contains(point))
			{
				return -1;
			}
			int num = 1;
			int num2 = -1;
			foreach (Axqg item in segments)
			{
				int num3;
				if (dxQC.Im6z(point, item.kWTe, 0.5))
				{
					num3 = 0;
				}
				else
				{
					// Segment types other than Line and TrueArc keep 0, which ends the method with
					// 0.
					num3 = 0;
					switch (item.hChM())
					{
					case PathDataType.Line:
						num3 = ((txql)(object)item).BW0B(point);
						break;
					case PathDataType.TrueArc:
						num3 = ((kxqV)(object)item).hW0K(point);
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

		public static void UWTj(IEnumerable<List<Axqg>> paths)
		{
			// Empty paths are skipped, as are segments whose start kWTe is NaN.
			foreach (List<Axqg> item in paths.Where((List<Axqg> x) => x.Any()))
			{
				foreach (Axqg item2 in item)
				{
					if (!item2.kWTe.IsNaN())
					{
						item2.VWT5.IsNaN();
					}
				}
			}
		}

		public static void aWTL(IEnumerable<List<Axqg>> paths)
		{
			foreach (List<Axqg> item in paths.Where((List<Axqg> x) => x.Any()))
			{
				WWTz(item);
			}
		}

		/// <summary>
		/// Pairs each segment's start with the previous segment's end, wrapping from last to first.
		/// An empty path throws from Last().
		/// </summary>
		public static void WWTz(List<Axqg> path)
		{
			Axqg axqg = path.Last();
			foreach (Axqg item in path)
			{
				dxQC.Im6z(item.kWTe, axqg.VWT5, 0.01);
				axqg = item;
			}
		}

		/// <summary>
		/// Like WWTz but open: the first segment is not paired with the last.
		/// </summary>
		public static void OW0w(IEnumerable<Axqg> segments)
		{
			Axqg axqg = null;
			foreach (Axqg item in segments)
			{
				if (axqg != null)
				{
					dxQC.Im6z(item.kWTe, axqg.VWT5, 0.01);
				}
				axqg = item;
			}
		}

		public virtual Axqg xChP(double value, bool flag)
		{
			return null;
		}

		internal virtual double KChD(vxqL point)
		{
			return double.NaN;
		}
	}
}
namespace Bxqr
{
	public class AxqI
	{
		public readonly mxqK aW0T;

		public readonly double BW00;

		public vxqL cW0v;

		internal AxqI(mxqK segment, double parameter, vxqL point)
		{
			aW0T = segment;
			BW00 = parameter;
			cW0v = point;
		}

		internal AxqI(jxAz source)
		{
			aW0T = source.CmYw;
			BW00 = source.AmY0;
			cW0v = source.NmYh;
		}

		/// <summary>
		/// With one candidate, it is returned unchecked. Otherwise the score adds how far each of
		/// the first two parameters lies outside [0,1]; for example, -0.2 and 1.3 score 0.5. A
		/// strict less-than keeps the earlier candidate on ties.
		/// </summary>
		internal static AxqI[] gW0M(List<AxqI[]> candidates)
		{
			if (candidates.Count == 1)
			{
				return candidates.First();
			}
			double num = 100000000.0;
			AxqI[] result = null;
			foreach (AxqI[] item in candidates)
			{
				double num2 = 0.0;
				if (item[0].BW00 < 0.0)
				{
					num2 -= item[0].BW00;
				}
				if (item[0].BW00 > 1.0)
				{
					num2 += item[0].BW00 - 1.0;
				}
				if (item[1].BW00 < 0.0)
				{
					num2 -= item[1].BW00;
				}
				if (item[1].BW00 > 1.0)
				{
					num2 += item[1].BW00 - 1.0;
				}
				if (num2 < num)
				{
					result = item;
					num = num2;
				}
			}
			return result;
		}

		/// <summary>
		/// True when the parameter is within 0.1 of either end of [0,1] or beyond it.
		/// </summary>
		internal bool RW0y()
		{
			if (BW00 < 0.1)
			{
				return true;
			}
			return BW00 > 0.9;
		}
	}
}
