/*
 * Nodes where segments from two shapes meet: each holds one segment per shape with a parameter
 * along it, plus maps keyed by ExitDirection. Hmj9 and imjH build one node per segment for shape 1
 * or shape 2 groups, linking each node to the segment before it. rmjd sorts a node's four exits
 * and records a cyclic next and previous exit for each. fmjV and vmj2 test whether a segment
 * belongs to the node on each shape's side.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using Quaratia.Platform.Drawing;
using Bxqr;
using lxqe;
using vxqL = global::Geometry.Vector2D;
using Wgh;

namespace rx7U
{
	[DebuggerDisplay("{_Location} - {_Curve1.SegmentID}")]
	public partial class Jx7X
	{
		private readonly Dictionary<ExitDirection, int> fmzv;

		private readonly Dictionary<ExitDirection, int> fmzs;

		private bool Tmzm;

		private bool SmzW;

		private Jx7X zmzB;

		private readonly Dictionary<ExitDirection, bool> HmzJ;

		private readonly Dictionary<ExitDirection, RelativeOrientation> ymzu;

		private readonly Dictionary<ExitDirection, Jx7X> qmzq;

		private readonly Dictionary<ExitDirection, mxqK> imz4;

		private double OmzO;

		private double zmzR;

		private mxqK Fmzx;

		private mxqK nmza;

		private mxqK Umzi;

		private mxqK Jmzg;

		internal vxqL ymzP;

		private bool Tmzk;

		private bool Rmz3;

		/// <summary>
		/// The next exit in rmjd's sorted cyclic order.
		/// </summary>
		private readonly Dictionary<ExitDirection, ExitDirection> ymz1;

		/// <summary>
		/// The previous exit in rmjd's sorted cyclic order, the inverse of ymz1.
		/// </summary>
		private readonly Dictionary<ExitDirection, ExitDirection> amzK;

		private readonly Dictionary<ExitDirection, int> VmzQ;

		internal static readonly Dictionary<ExitDirection, ExitDirection> BmzG;

		internal static readonly List<ExitDirection> xmzE;

		internal static readonly List<ExitDirection> mmzI;

		internal static Jx7X RdJA;

		private void rmjd()
		{
			// Lower exits use SCxP() of each segment at the complementary parameter 1 - OmzO or 1
			// - zmzR; higher exits use the segment itself at OmzO or zmzR.
			AxqI shape1Lower = new AxqI(Fmzx.SCxP(), 1.0 - OmzO, vxqL.NaN);
			AxqI shape2Lower = new AxqI(nmza.SCxP(), 1.0 - zmzR, vxqL.NaN);
			AxqI shape1Higher = new AxqI(Fmzx, OmzO, vxqL.NaN);
			AxqI shape2Higher = new AxqI(nmza, zmzR, vxqL.NaN);
			// Maps each built exit back to its direction, so the sorted order can be turned into
			// direction links.
			Dictionary<AxqI, ExitDirection> dictionary = new Dictionary<AxqI, ExitDirection>();
			dictionary[shape1Lower] = ExitDirection.Shape1Lower;
			dictionary[shape1Higher] = ExitDirection.Shape1Higher;
			dictionary[shape2Lower] = ExitDirection.Shape2Lower;
			dictionary[shape2Higher] = ExitDirection.Shape2Higher;
			List<AxqI> list = dictionary.Keys.ITqD();
			list.Sort(new WxjM());
			// Starting from the last item makes the walk cyclic: sorted [A,B,C,D] gives links D→A,
			// A→B, B→C and C→D.
			AxqI previous = zgc.Last(list);
			foreach (AxqI current in list)
			{
				ymz1[dictionary[previous]] = dictionary[current];
				amzK[dictionary[current]] = dictionary[previous];
				previous = current;
			}
			// Null maps to itself, so a lookup of Null in either map finds an entry.
			ymz1[ExitDirection.Null] = ExitDirection.Null;
			amzK[ExitDirection.Null] = ExitDirection.Null;
		}

		/// <summary>
		/// Each node sits at parameter 0 of its segment; Umzi is the preceding segment in the
		/// group, and the first segment gets the last. Shape 2's parameter is NaN.
		/// </summary>
		private static void Hmj9<TSegment>(List<List<TSegment>> groups, List<Jx7X> result) where TSegment : mxqK
		{
			foreach (List<TSegment> segments in groups)
			{
				TSegment previous = zgc.Last(segments);
				foreach (TSegment segment in segments)
				{
					Jx7X node = new Jx7X
					{
						ymzP = segment.kWTe,
						Fmzx = segment,
						Umzi = previous,
						OmzO = 0.0,
						zmzR = double.NaN,
						Tmzm = false,
						Tmzk = true,
						Rmz3 = false
					};
					result.Add(node);
					previous = segment;
				}
			}
		}

		/// <summary>
		/// Mirrors Hmj9 for shape 2, setting shape 1's parameter to NaN.
		/// </summary>
		private static void imjH<TSegment>(List<List<TSegment>> groups, List<Jx7X> result) where TSegment : mxqK
		{
			foreach (List<TSegment> segments in groups)
			{
				TSegment previous = zgc.Last(segments);
				foreach (TSegment segment in segments)
				{
					Jx7X node = new Jx7X
					{
						ymzP = segment.kWTe,
						nmza = segment,
						Jmzg = previous,
						zmzR = 0.0,
						OmzO = double.NaN,
						Tmzm = false,
						Tmzk = false,
						Rmz3 = true
					};
					result.Add(node);
					previous = segment;
				}
			}
		}

		/// <summary>
		/// True only for Shape1Higher and Shape1Lower.
		/// </summary>
		internal static bool HmjF(ExitDirection direction)
		{
			if (direction != ExitDirection.Shape1Higher)
			{
				return direction == ExitDirection.Shape1Lower;
			}
			return true;
		}

		private Jx7X()
		{
			VxDz.txDm.oWct5B();
			imz4 = new Dictionary<ExitDirection, mxqK>();
			ymzu = new Dictionary<ExitDirection, RelativeOrientation>();
			qmzq = new Dictionary<ExitDirection, Jx7X>();
			HmzJ = new Dictionary<ExitDirection, bool>();
			ymz1 = new Dictionary<ExitDirection, ExitDirection>();
			amzK = new Dictionary<ExitDirection, ExitDirection>();
			fmzv = new Dictionary<ExitDirection, int>();
			fmzs = new Dictionary<ExitDirection, int>();
			VmzQ = new Dictionary<ExitDirection, int>();
		}

		/// <summary>
		/// When Tmzk is set, as Hmj9 does, the preceding segment Umzi also counts.
		/// </summary>
		private bool fmjV(mxqK segment)
		{
			if (segment == Fmzx)
			{
				return true;
			}
			if (Tmzk)
			{
				return segment == Umzi;
			}
			return false;
		}

		/// <summary>
		/// When Rmz3 is set, as imjH does, the preceding segment Jmzg also counts.
		/// </summary>
		private bool vmj2(mxqK segment)
		{
			if (segment == nmza)
			{
				return true;
			}
			if (Rmz3)
			{
				return segment == Jmzg;
			}
			return false;
		}
	}
}
