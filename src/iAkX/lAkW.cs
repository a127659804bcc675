using System;
using System.Collections.Generic;
using System.Linq;
using AAl4;
using gAlY;
using mAlW;
using NA5v;
using uABq;
using dAPE = global::Quaratia.Geometry.Vector2D;
using pA5n = global::Geometry.Rect;

namespace iAkX
{
    /// <summary>
    /// Build A's gradient spanned by three control points (the center and two axis ends). Build
    /// C holds the same class as Jx7p.ThreePointGradient; its brush is jABW.vAB0.
    /// </summary>
    public class lAkW : zAl0
    {
        /// <summary>Points must hold at least three entries, because nFNu reads index 2.</summary>
        public lAkW(params dAPE[] points)
        {
            nFNu(points);
        }

        protected override int bFNS()
        {
            return 3;
        }

        public override void nFNu(dAPE[] points)
        {
            base.nFNu(points);
            oAlP[2] = points[2];
        }

        public override BrushBase AFNe(GA5f target, bool force = false)
        {
            // Unlike gFN0, which passes zero, this keeps the box's rotation in the brush.
            pA5n bounds = force ? target.mFcV() : target.mFcV().FitDefault();
            return CreateBrush(new FA45.EA4P(bounds, target.Rotation), lAlK().ToList(), oAlP);
        }

        public override BrushBase gFN0(pA5n target)
        {
            // Stops are forced to alpha 255 for this brush.
            return CreateBrush(new FA45.EA4P(target.FitDefault(), 0d), lAlK().Select(stop => stop.WithAlpha(255)).ToList(), oAlP);
        }

        private static jABW.vAB0 CreateBrush(FA45.EA4P box, IEnumerable<DAl5> stops, dAPE[] points)
        {
            var brush = new jABW.vAB0();
            brush.Points = points;
            brush.SetElements(stops);
            brush.SetMatrix(box);
            return brush;
        }

        public override qAlB iFNW()
        {
            // wAlX stores a copy of each stop, so the copy and the original share no stops.
            lAkW copy = new lAkW(oAlP);
            foreach (DAl5 stop in lAlK())
                copy.wAlX(stop);
            return copy;
        }

        public override bool Equals(object obj)
        {
            lAkW other = obj as lAkW;
            if (other == null)
                return false;
            if (!oAlP.SequenceEqual(other.oAlP))
                return false;
            return lAlK().SequenceEqual(other.lAlK());
        }

        public override int GetHashCode()
        {
            return lAlK().Aggregate(0, (hash, stop) => (hash * 397) ^ stop.GetHashCode());
        }

        public override void PFNK()
        {
            if (GAlS(out dAPE center, out dAPE end))
                return;
            dAPE delta = end - center;
            double newLength = delta.LengthSquared();
            // The old extent is measured from the current Center before Center is overwritten.
            delta = FAlD() - Center;
            double scale = Math.Sqrt(newLength / delta.LengthSquared());
            // The third point keeps its offset from the center, scaled like the axis.
            dAPE offset = (oAlP[2] - Center) * scale;
            Center = center;
            rAlC(end);
            oAlP[2] = center + offset;
        }
    }
}
