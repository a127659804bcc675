using System;
using System.Collections.Generic;
using Quaratia.Platform;

namespace Quaratia.DocumentModel.Objects
{
    public partial class VectorShape : TextRectObject
    {
        public bool DypJ()
        {
            var sg = Shape;
            // A rectangle is open only when some of its borders are hidden.
            if (sg == Shape.Rectangle)
                return BorderVisibility != Position.All;
            if (sg == Shape.Vector)
                return pyp2();
            // Of the open shapes only the two lines are values of this Shape enum (Line, Arrow, Arc,
            // Brace, the connector, polyline, curve and sketch shapes are not).
            return sg is Shape.HorizontalLine or Shape.VerticalLine;
        }

        public bool pyp2()
        {
            var paths = MultipleControlPoints(0);
            if (paths == null)
                return false;
            return eVaz.mVap.AV7e(paths, iypM);
        }

        /// <summary>A path is open when one of its points has no segment after it.</summary>
        private static bool iypM(List<CxA6.lxAZ> path)
        {
            return eVaz.mVap.AV7e(path, point => !point.HigherSegmentExists);
        }

        public bool bypp()
        {
            var sg = Shape;
            if (sg == Shape.Vector)
                return pyp2();
            return sg is Shape.HorizontalLine or Shape.VerticalLine or Shape.Actor;
        }

        public SxqS.SxqM LineRectangle()
        {
            var path  = eVaz.mVap.First(MultipleControlPoints(0));
            // Assumes the first path has at least two segments; only the first two points define
            // the marker direction.
            var start = ToAbsolute(path[0].Mm7B, SizingRect);
            var end   = ToAbsolute(path[1].Mm7B, SizingRect);
            return LineRectangle(start, end);
        }

        public SxqS.SxqM LineRectangle(global::Geometry.Vector2D start, global::Geometry.Vector2D end)
        {
            // Marker radius is half the border but never below 1, so a 6-wide border gives radius
            // 3 and a 0.5 border still gives 1.
            double radius = Math.Max(1.0, BorderWidth * 0.5);
            return SxqS.SxqM.wWyY((start + end) * 0.5, start, radius);
        }

        internal void Uyzg()
        {
            // Resets rotation of each rotatable styled part to cancel its current angle, e.g. a
            // part at 90 gets 270.
            foreach (Jm8.Pma item in RFO.SF0.J0xZ(this))
            {
                if (AdaptiveStyle(item)[Quaratia.Constants.PName.ROTATION]?.EffectiveOverride == true)
                    N0Mu(Quaratia.Constants.PName.ROTATION, global::Utilities.Numerics.NumericExtensions.PositiveModulo(360.0 - ((yxda.Cxdq<double>)q0Ma(item)[Quaratia.Constants.PName.ROTATION]).Value, 360), item);
            }
        }

        internal void xyzN(double angle)
        {
            foreach (Jm8.Pma item in RFO.SF0.J0xZ(this))
            {
                // Default parts rotate even when their style would not otherwise allow it; angles
                // wrap into the 0 to 360 range.
                if (AdaptiveStyle(item)[Quaratia.Constants.PName.ROTATION]?.EffectiveOverride == true || item.Default)
                    N0Mu(Quaratia.Constants.PName.ROTATION, global::Utilities.Numerics.NumericExtensions.PositiveModulo(angle + ((yxda.Cxdq<double>)q0Ma(item)[Quaratia.Constants.PName.ROTATION]).Value, 360), item);
            }
        }

        private CxA6.lxAZ TransformSegment(CxA6.lxAZ segment)
        {
            return segment.PmDp(p => ToAbsolute(p, SizingRect));
        }

        private static CxA6.lxAZ TransformSegmentToSizing(CxA6.lxAZ segment, object sizing)
        {
            var sizingToUse = (nxqb.IPointQuad)sizing;
            return segment.PmDp(pt => ToAbsolute(pt, sizingToUse));
        }

        private static IEnumerable<CxA6.lxAZ> TransformSegmentsToSizing(IEnumerable<CxA6.lxAZ> segments, object sizing)
        {
            var sizingToUse = (nxqb.IPointQuad)sizing;
            return eVaz.mVap.Select(segments, segment => TransformSegmentToSizing(segment, sizingToUse));
        }
    }
}
