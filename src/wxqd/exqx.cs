using System.Collections.Generic;

namespace wxqd
{
    /// <summary>
    /// Build C's stretch of one curve between two crossings, with EWwE no greater than VWwI,
    /// linked to its neighbours through rWw7 (next) and xWwo (previous). Build A holds the same
    /// class as CurveIntervals.CurveInterval.
    /// </summary>
    internal class exqx
    {
        internal LxAn.xxAf lWwG;
        internal double EWwE;
        internal double VWwI;
        internal Cx7w.xx7n UWwl;
        internal Cx7w.xx7n vWwZ;
        internal bool kWwC;
        internal Quaratia.Platform.Drawing.CurveIntervalStatus dWwb;
        internal bool sWwD;
        internal exqx rWw7;
        internal exqx xWwo;

        internal exqx()
        {
            dWwb = Quaratia.Platform.Drawing.CurveIntervalStatus.WhatIsThis;
        }

        /// <summary>
        /// Orders the two crossings by parameter so EWwE &lt;= VWwI, while kWwC still comes from
        /// the first argument.
        /// </summary>
        internal exqx(Cx7w.xx7n first, Cx7w.xx7n second)
        {
            if (first.EWwB <= second.EWwB)
            {
                UWwl = first;
                vWwZ = second;
            }
            else
            {
                UWwl = second;
                vWwZ = first;
            }
            EWwE = UWwl.EWwB;
            VWwI = vWwZ.EWwB;
            lWwG = first.qWws;
            kWwC = first.UWwu;
            dWwb = Quaratia.Platform.Drawing.CurveIntervalStatus.WhatIsThis;
        }

        /// <summary>
        /// With no start node, or a previous interval on another curve, it always counts as
        /// detached; otherwise EWwE must match xWwo.VWwI within 1E-05.
        /// </summary>
        internal bool aWwk()
        {
            if (UWwl == null || lWwG != xWwo.lWwG)
            {
                return true;
            }
            return !global::Shared.Numerics.NumberExtensions.IsNear(EWwE, xWwo.VWwI, 1e-05);
        }

        internal bool qWw3()
        {
            if (vWwZ == null || lWwG != rWw7.lWwG)
            {
                return true;
            }
            return !global::Shared.Numerics.NumberExtensions.IsNear(VWwI, rWw7.EWwE, 1e-05);
        }

        /// <summary>
        /// Each free end is moved out by margin divided by the Manhattan length of the tangent
        /// there, clamped to 0..1; ends within 1E-05 of 0 or 1 stay put.
        /// </summary>
        internal LxAn.xxAf RWw1(double margin)
        {
            double start = EWwE;
            double end = VWwI;
            if (!global::Shared.Numerics.NumberExtensions.IsZero(margin, 1e-05))
            {
                if (!global::Shared.Numerics.NumberExtensions.IsZero(start, 1e-05))
                {
                    start = System.Math.Max(0d, start - margin / lWwG.xCxM(start).ManhattanLength());
                }
                if (!global::Shared.Numerics.NumberExtensions.IsOne(end, 1e-05))
                {
                    end = System.Math.Min(1d, end + margin / lWwG.xCxM(end).ManhattanLength());
                }
            }
            return lWwG.nmn7(start, end);
        }

        /// <summary>
        /// The stretch, extended by margin, offset by offset on the side of its own curve; an
        /// extended stretch that SCxS(0.0001) finds to be a point gives an empty list.
        /// </summary>
        internal List<Oxq5.Axqg> SWwK(double offset, double margin)
        {
            XxAm.OffsetCurve edge = new XxAm.OffsetCurve(RWw1(margin));
            if (edge.SCxS(0.0001))
            {
                return new List<Oxq5.Axqg>();
            }
            edge.AttachMarginNodes(edge, 1);
            Txq7.OffsetSegment.OffsetAt(edge, offset, 0, ((XxAm.OffsetCurve)lWwG).side == 1);
            return edge.CollectNodes(false, 0);
        }
    }
}
