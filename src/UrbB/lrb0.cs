using System;
using System.Collections.Generic;
using System.Linq;
using GrVi;
using GrVt;
using irxv;
using jrVc;

namespace UrbB
{
    /// <summary>
    /// Build B's linear gradient fill (build C's Gx7D.LinearGradient): the colour runs along the
    /// axis from the centre (point 0) to the end point (point 1), both in the unit square of the
    /// filled shape.
    /// </summary>
    public class lrb0 : WrVD
    {
        /// <summary>The default axis: top middle to bottom middle.</summary>
        public static readonly srxh[] Bn0M = new[] { new srxh(0.5, 0.0), new srxh(0.5, 1.0) };

        /// <summary>The size of the shape the fill was last given (GroupElement sets it with the element's size).</summary>
        public xrnm.wrnp Qn0H;

        /// <summary>
        /// The angle in degrees at which the axis is to be laid over the shape, kept until En0f
        /// turns it into the axis points; NaN when none is pending (C: LinearGradient.Length).
        /// </summary>
        private double length = double.NaN;

        public double hn0P()
        {
            return length;
        }

        public void zn0W(double value)
        {
            length = value;
        }

        /// <summary>
        /// Lays the axis through the shape at the pending angle, mapped back into the unit square
        /// of the shape, and clears the angle so it is not applied twice (C: ApplyLength).
        /// </summary>
        public void En0f(zrxP.Erx4 frame)
        {
            if (double.IsNaN(length))
            {
                return;
            }
            srxh center;
            srxh end;
            lrVk.hrVA.InXr(frame, length, out center, out end);
            NU7.LU5 inverse = frame.qFWI().D2c8();
            Center = inverse * center;
            BnNo(inverse * end);
            length = double.NaN;
        }

        /// <summary>A gradient over the default axis with the given stops.</summary>
        public lrb0(params SrVL[] stops) : this(Bn0M)
        {
            foreach (SrVL stop in stops)
            {
                inNA(stop);
            }
        }

        /// <summary>A gradient from points[0] (the centre) to points[1], with no stops yet.</summary>
        public lrb0(params srxh[] points)
        {
            nFQq(points);
        }

        /// <summary>The brush over the shape; unless raw, over the shape's unturned rect.</summary>
        public override PrKP.xrK4 CFQa(zrxP.Erx4 a, bool raw = false)
        {
            return new crKZ.LinearGradient(raw ? a : a.pFWB(), TnN9(), EnNT);
        }

        /// <summary>The brush over the rect, with every stop fully opaque.</summary>
        public override PrKP.xrK4 YFQf(DrxM.prxs a)
        {
            return new crKZ.LinearGradient(a.Gc7G(), TnN9().Select(stop => new SrVL(stop.gnNW(), stop.Color.WithAlpha(255))).ToList(), EnNT);
        }

        public override drVX mFQ4()
        {
            lrb0 copy = new lrb0(EnNT);
            copy.Qn0H = Qn0H;
            copy.length = length;
            foreach (SrVL stop in TnN9())
            {
                copy.inNA(stop);
            }
            return copy;
        }

        /// <summary>Points first, then stops; the size plays no part.</summary>
        public override bool Equals(object obj)
        {
            lrb0 other = obj as lrb0;
            return other != null && EnNT.SequenceEqual(other.EnNT) && TnN9().SequenceEqual(other.TnN9());
        }

        /// <summary>The stops only; equal gradients have equal stops.</summary>
        public override int GetHashCode()
        {
            return TnN9().Aggregate(0, (hash, stop) => (hash * 397) ^ stop.GetHashCode());
        }

        public override string ToString()
        {
            return base.ToString() + TnN9().Aggregate("", (text, stop) => text + Environment.NewLine + stop);
        }

        /// <summary>Moves the axis to the outermost stops, which are rescaled to 0..1.</summary>
        public override void FFQz()
        {
            srxh center;
            srxh end;
            if (QnNs(out center, out end))
            {
                return;
            }
            Center = center;
            BnNo(end);
        }
    }
}
