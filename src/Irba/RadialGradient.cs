using System;
using System.Collections.Generic;
using System.Linq;
using Rect = global::gxqi.Qxqy;

namespace Irba
{
    public class RadialGradient : LineStops
    {
        /// <summary>
        /// Shared point set for new instances; this class never assigns it, so it is null unless
        /// set elsewhere.
        /// </summary>
        public static Point[] DefaultPoints;

        public RadialGradient(params Point[] points)
        {
            SetPoints(points);
        }

        /// <summary>
        /// Three points: index 0 and 1 are the ones the linear conversion uses, index 2 is the
        /// focus (Offset).
        /// </summary>
        protected override int GetPointsCount()
        {
            return 3;
        }

        public override void SetPoints(Point[] points)
        {
            base.SetPoints(points);
            // Reassigns Points[2] to itself through Offset; points must hold at least three
            // entries or this throws.
            Offset = points[2];
        }

        public override BrushGeometry GetGeometry(Rect rotationsrect, bool rorate = false)
        {
            var rec = rotationsrect.ToXrectangle();
            var dpoint = rorate
                ? rec
                : rec.Normalized();
            return BuildGeometry(new RotatedRectangle(dpoint, rotationsrect.Rotation), GetStops().ToList(), Points);
        }

        public override BrushGeometry GetGeometry(XRectangle db)
        {
            XRectangle dpoint = db.Normalized();
            // Stops are forced fully opaque with alpha 255 for this overload only; the rotated
            // overload keeps their alpha.
            var opaqueStops = GetStops().Select(stop => stop.WithAlpha(255)).ToList();
            return CreateGeometry(dpoint, opaqueStops, Points);
        }

        private static RadialBrushGeometry CreateGeometry(XRectangle rec, IEnumerable<GradientStop> stops, object points)
        {
            return BuildGeometry(new RotatedRectangle(rec, 0d), stops, points);
        }

        private static RadialBrushGeometry BuildGeometry(object bounds, IEnumerable<GradientStop> stops, object points)
        {
            var r = new RadialBrushGeometry
            {
                Points = (Point[])points
            };
            r.SetStops(stops);
            r.SetBounds((RotatedRectangle)bounds);
            return r;
        }

        public override Fill Clone()
        {
            var r = new RadialGradient(Points);
            foreach (var stop in GetStops())
                r.AddStop(stop.Clone());
            return r;
        }

        public LinearGradient ToLinearGradient()
        {
            // The focus point is dropped, so converting back to radial cannot restore it.
            var r = new LinearGradient(new[] { Points[0], Points[1] });
            r.SetStops(GetStops());
            return r;
        }

        public Point Offset
        {
            get => Points[2];
            set => Points[2] = value;
        }

        public override bool Equals(object obj)
        {
            var other = obj as RadialGradient;
            if (!(other != null))
                return false;
            if (!Points.SequenceEqual(other.Points))
                return false;
            return GetStops().SequenceEqual(other.GetStops());
        }

        public override int GetHashCode()
        {
            // Hash uses stops only, while Equals also compares points; equal objects still hash
            // alike.
            return GetStops().Aggregate(0, (hash, stop) => hash * 397 ^ stop.GetHashCode());
        }

        public override string ToString()
        {
            return base.ToString() + GetStops().Aggregate(
                       "",
                       (current, stop) => current + Environment.NewLine + stop);
        }

        public override void Normalize()
        {
            if (!GetAABBRect(out var mm, out var mx)) return;
            var pmm = mx - mm;
            // Throws nothing on a zero-length End - Center; the division gives an infinite or NaN
            // scale.
            var wscale = Math.Sqrt(pmm.LengthSquared() / (End - Center).LengthSquared());
            // Focus keeps its direction from Center, scaled by box diagonal over old radius:
            // radius 5, diagonal 10 doubles the focus offset.
            var hprs = (Offset - Center) * wscale;
            Center = mm;
            End = mx;
            Offset = mm + hprs;
        }
    }
}
