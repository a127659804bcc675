/*
 * Models a radial gradient described by three points: the Center, an end point, and a second
 * radius point stored in Points[2]. Brushes are built by one shared helper from either a rotated
 * frame or a plain rectangle. Normalize moves the first two points to their normalized positions
 * and scales the second radius by the same factor as the first. ToAngularGradient drops the third
 * point to produce a linear gradient with the same stops.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Math2D;
using Quaratia.Utilities;
using QuaratiaRP.Model;
using RectangleD = global::Geometry.Rect;

namespace QuaratiaRP.Model.AxGradient.Sk
{
    public class RadialGradient : AbsGradient
    {
        /// <summary>
        /// Centre in the middle of the unit square, with one point on the left edge and one on the
        /// top edge.
        /// </summary>
        public static readonly VectorD[] DefaultPoints = { new VectorD(0.5, 0.5), new VectorD(0, 0.5), new VectorD(0.5, 0) };

        public RadialGradient(params VectorD[] points)
        {
            WritePoints(points);
        }

        /// <summary>
        /// Reports three points to the base class, one more than the angular gradient uses.
        /// </summary>
        protected override int GetPointCount()
        {
            return 3;
        }

        public override void WritePoints(VectorD[] a)
        {
            base.WritePoints(a);
            // The array must hold at least three points, otherwise indexing a[2] throws.
            SecondRadiusPoint = a[2];
        }

        public VectorD SecondRadiusPoint
        {
            get => Points[2];
            set => Points[2] = value;
        }

        public override GradientBrush GetBrush(FrameD frame, bool absolute = false)
        {
            // The frame's rotation is kept by wrapping the bounds in a RotatedRectangleD.
            var bounds = absolute ? frame.GetBounds() : frame.GetBounds().Normalized();
            return CreateBrush(new RotatedRectangleD(bounds, frame.Rotation), ReadStops().ToList(), Points);
        }

        public override GradientBrush GetOpaqueBrush(RectangleD rect)
        {
            var normalized = rect.Normalized();
            // Every stop's alpha is forced to 255.
            return CreateBrush(normalized, ReadStops().Select(stop => stop.WithAlpha(255)).ToList(), Points);
        }

        private static RadialGradientBrush CreateBrush(RectangleD rect, IEnumerable<ColorGradientStopD> stops, VectorD[] points)
        {
            // A plain rectangle is treated as a rotated one with zero rotation, so both brush
            // paths share one builder.
            return CreateBrush(new RotatedRectangleD(rect, 0d), stops, points);
        }

        private static RadialGradientBrush CreateBrush(RotatedRectangleD bounds, IEnumerable<ColorGradientStopD> stops, VectorD[] points)
        {
            var brush = new RadialGradientBrush();
            brush.Points = points;
            brush.SetStops(stops);
            brush.SetBounds(bounds);
            return brush;
        }

        public override PaintBase Clone()
        {
            // Points and stops are copied, with each stop cloned before it is added.
            var copy = new RadialGradient(Points);
            foreach (var stop in ReadStops())
                copy.AddStop(stop.Clone());
            return copy;
        }

        public AngularGradient ToAngularGradient()
        {
            // Only the centre and the first radius point carry over, so the second radius is lost.
            var gradient = new AngularGradient(new[] { Points[0], Points[1] });
            gradient.WriteStops(ReadStops());
            return gradient;
        }

        public override bool Equals(object obj)
        {
            var other = obj as RadialGradient;
            if (other != null)
            {
                if (CollectionUtil.ItemsEqual(Points, other.Points, true))
                    return CollectionUtil.ItemsEqual(ReadStops(), other.ReadStops(), true);
                return false;
            }
            return false;
        }

        public override int GetHashCode()
        {
            // Only the stops are hashed, matching Equals, which also requires equal stops.
            return ReadStops().Aggregate(0, (hash, stop) => hash * 397 ^ stop.GetHashCode());
        }

        public override string ToString()
        {
            return base.ToString() + ReadStops().Aggregate("", (current, stop) => current + Environment.NewLine + stop.ToString());
        }

        public override void Normalize()
        {
            if (IsNormalized(out var center, out var end))
                return;
            var newRadius = end - center;
            double lengthSquared = newRadius.LengthSquared();
            var oldRadius = GetEnd() - Center;
            // The ratio is the new first-radius length over the old one. Going from length 2 to
            // length 1 gives 0.5.
            double ratio = Math.Sqrt(lengthSquared / oldRadius.LengthSquared());
            // The second radius is kept relative to the old centre and scaled, so (0,4) becomes
            // (0,2).
            var secondRadius = (SecondRadiusPoint - Center) * ratio;
            Center = center;
            SetEnd(end);
            // The scaled offset is re-anchored at the new centre, because Center has already
            // changed by this point.
            SecondRadiusPoint = center + secondRadius;
        }
    }
}
