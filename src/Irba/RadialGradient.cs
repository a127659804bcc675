/*
 * A radial gradient fill whose three-point set holds the centre, the end and the focus, with the
 * third point exposed as Offset. The geometry methods wrap a rectangle and the stops into a radial
 * brush geometry; one honours rotation, and the other forces every stop opaque. Copying, equality
 * and conversion to a linear gradient all read the same point array and stop sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rect = zrxP.Erx4;
using Point = irxv.srxh;
using LineStops = GrVt.WrVD;
using BrushGeometry = PrKP.xrK4;
using XRectangle = DrxM.prxs;
using RotatedRectangle = qrxm.Irxp;
using RadialBrushGeometry = FrK8.RadialGradient;
using GradientStop = jrVc.SrVL;
using Fill = GrVi.drVX;
using LinearGradient = UrbB.lrb0;

namespace Irba
{
    public class RadialGradient : LineStops
    {
        /// <summary>
        /// Shared point set for new instances: the centre, the end and the focus, in the unit
        /// square of the filled shape.
        /// </summary>
        public static Point[] DefaultPoints = { new Point(0.5, 0.5), new Point(0.0, 0.5), new Point(0.5, 0.0) };

        public RadialGradient(params Point[] points)
        {
            // nFQq reads points[2], so passing fewer than three points throws an
            // IndexOutOfRangeException.
            nFQq(points);
        }

        protected override int qFQG()
        {
            return 3;
        }

        public override void nFQq(Point[] points)
        {
            base.nFQq(points);
            Offset = points[2];
        }

        public override BrushGeometry CFQa(Rect rotationsrect, bool rorate = false)
        {
            var rec = rotationsrect.pFWB();
            var dpoint = rorate
                ? rec
                : rec.Gc7G();
            return BuildGeometry(new RotatedRectangle(dpoint, rotationsrect.Rotation), TnN9().ToList(), EnNT);
        }

        public override BrushGeometry YFQf(XRectangle db)
        {
            XRectangle dpoint = db.Gc7G();
            // Each stop keeps its gnNW value but has its alpha set to 255, so this geometry
            // ignores stop transparency.
            var opaqueStops = TnN9().Select(stop => new GradientStop(stop.gnNW(), stop.Color.WithAlpha(255))).ToList();
            return CreateGeometry(dpoint, opaqueStops, EnNT);
        }

        private static RadialBrushGeometry CreateGeometry(XRectangle rec, IEnumerable<GradientStop> stops, object points)
        {
            return BuildGeometry(new RotatedRectangle(rec, 0d), stops, points);
        }

        private static RadialBrushGeometry BuildGeometry(object bounds, IEnumerable<GradientStop> stops, object points)
        {
            var r = new RadialBrushGeometry
            {
                MnUv = (Point[])points
            };
            r.vnUH(stops);
            // The cast succeeds because both callers build a RotatedRectangle.
            r.nnUw((RotatedRectangle)bounds);
            return r;
        }

        public override Fill mFQ4()
        {
            var r = new RadialGradient(EnNT);
            foreach (var stop in TnN9())
                r.inNA(stop.cnNP());
            return r;
        }

        public LinearGradient ToLinearGradient()
        {
            // The focus is dropped: the linear gradient runs from the first point to the second.
            var r = new LinearGradient(new[] { EnNT[0], EnNT[1] });
            r.GnNm(TnN9());
            return r;
        }

        public Point Offset
        {
            get => EnNT[2];
            set => EnNT[2] = value;
        }

        public override bool Equals(object obj)
        {
            var other = obj as RadialGradient;
            // A null or non-RadialGradient argument is unequal; otherwise points and stops must
            // match in order.
            if (!(other != null))
                return false;
            if (!EnNT.SequenceEqual(other.EnNT))
                return false;
            return TnN9().SequenceEqual(other.TnN9());
        }

        public override int GetHashCode()
        {
            // Only stops feed the hash, so gradients that differ only in their points collide,
            // which still agrees with Equals. Two stops with hashes a and b give a*397^b.
            return TnN9().Aggregate(0, (hash, stop) => hash * 397 ^ stop.GetHashCode());
        }

        public override string ToString()
        {
            return base.ToString() + TnN9().Aggregate(
                       "",
                       (current, stop) => current + Environment.NewLine + stop);
        }

        public override void FFQz()
        {
            // When QnNs returns true the gradient is left unchanged.
            if (QnNs(out var mm, out var mx)) return;
            var pmm = mx - mm;
            // Computed before Center moves, so the ratio uses the old centre-to-xnNh distance.
            var wscale = Math.Sqrt(pmm.Vcji() / (xnNh() - Center).Vcji());
            // The focus offset from the old centre is scaled by wscale and re-anchored at the new
            // centre on the last line.
            var hprs = (Offset - Center) * wscale;
            Center = mm;
            BnNo(mx);
            Offset = mm + hprs;
        }
    }
}
