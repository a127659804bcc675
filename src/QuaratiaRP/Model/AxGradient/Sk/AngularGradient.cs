/*
 * Models a linear gradient whose axis runs from the base class's Center to its end point. It can
 * also hold a pending Angle that ApplyAngle turns into those two points and then clears. It builds
 * drawing brushes and compares, hashes and clones gradients. MapStops turns stop offsets into
 * positions measured across a frame's extent along the axis. Resolve and ComputeStops use that
 * mapping to bake the frame geometry into the stops and report the axis direction in degrees.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Math2D;
using Quaratia.Utilities;
using QuaratiaRP.Model;
using SizeD = global::Geometry.Size2D;
using RectangleD = global::Geometry.Rect;

namespace QuaratiaRP.Model.AxGradient.Sk
{
    public class AngularGradient : AbsGradient
    {
        /// <summary>
        /// A vertical axis across the unit square, from the middle of one edge to the middle of the
        /// opposite edge.
        /// </summary>
        public static readonly VectorD[] DefaultPoints = { new VectorD(0.5, 0), new VectorD(0.5, 1) };


        /// <summary>
        /// NaN means no angle is pending, and ApplyAngle does nothing while it holds. A new
        /// instance starts at 0, not NaN.
        /// </summary>
        private double angle = 0d;
        /// <summary>
        /// Resolve uses this as the frame size. An empty size falls back to RectangleD.Unit.
        /// </summary>
        public SizeD ReferenceSize;

        /// <summary>
        /// Points are written first, as an empty array, and the given stops are written afterwards.
        /// </summary>
        public AngularGradient(params ColorGradientStopD[] stops) : this(new VectorD[0])
        {
            WriteStops(stops);
        }
        public AngularGradient(params VectorD[] points)
        { 
            ReferenceSize = SizeD.Empty;
            WritePoints(points);
        }
        public override void WritePoints(VectorD[] a)
        {
            base.WritePoints(a);
        }
        public double Angle
        {
            get => angle;
            set
            {
                angle = value;
            }
        }

        public override GradientBrush GetBrush(FrameD frame, bool absolute = false)
        {
            // Unless absolute is set, the brush is built in the frame's normalized coordinates.
            var target = absolute ? frame : frame.ToNormalized();
            return new LinearGradientBrush(target, ReadStops(), Points);
        }

        public override GradientBrush GetOpaqueBrush(RectangleD rect)
        {
            var normalized = rect.Normalized();
            // Every stop keeps its colour but its alpha is forced to 255.
            return CreateBrush(normalized, ReadStops().Select(stop => stop.WithAlpha(255)).ToList(), Points);
        }

        private static LinearGradientBrush CreateBrush(RectangleD rect, IEnumerable<ColorGradientStopD> stops, IEnumerable<VectorD> points)
        {
            return new LinearGradientBrush(rect, stops, points);
        }

        public override PaintBase Clone()
        {
            // Each stop goes through its own Clone before AddStop. Angle and ReferenceSize are
            // copied explicitly.
            var copy = new AngularGradient(Points);
            foreach (var stop in ReadStops())
                copy.AddStop(stop.Clone());
            copy.Angle = Angle;
            copy.ReferenceSize = ReferenceSize;
            return copy;
        }

        public override bool Equals(object obj)
        {
            var other = obj as AngularGradient;
            if (other != null)
            {
                // Two instances are equal when their points and stops match. Angle and
                // ReferenceSize are not compared.
                if (CollectionUtil.ItemsEqual(Points, other.Points, true))
                    return CollectionUtil.ItemsEqual(ReadStops(), other.ReadStops(), true);
                return false;
            }
            return false;
        }

        public override int GetHashCode()
        {
            // Only the stops feed the hash, so instances that Equals calls equal hash alike. The
            // multiply-then-xor fold is order-sensitive.
            return ReadStops().Aggregate(0, (hash, stop) => hash * 397 ^ stop.GetHashCode());
        }

        public override string ToString()
        {
            return base.ToString() + ReadStops().Aggregate("", (current, stop) => current + Environment.NewLine + stop.ToString());
        }

        public List<ColorGradientStopD> ComputeStops(FrameD frame, out double resolvedAngle)
        {
            // Center and the end point are mapped through the frame transform before the stops are
            // measured.
            var start = frame.GetTransform() * Center;
            var end = frame.GetTransform() * GetEnd();
            return MapStops(frame, start, end, ReadStops(), out resolvedAngle);
        }

        public void ApplyAngle(FrameD frame)
        {
            if (Quaratia.Platform.MathUtil.IsNaN(Angle))
                return;
            // The angle is first turned into start and end points in frame space. The inverse
            // transform then brings them back into the gradient's own coordinates.
            GradientGeometry.PointsFromAngle(frame, Angle, out var start, out var end);
            var inverse = frame.GetTransform().Inverted();
            Center = inverse * start;
            SetEnd(inverse * end);
            // Resetting to NaN makes the angle apply only once. Afterwards the geometry lives in
            // Center and the end point alone.
            Angle = double.NaN;
        }

        public AngularGradient Resolve(out double resolvedAngle)
        {
            var frame = ReferenceSize.IsEmpty() ? RectangleD.Unit : new RectangleD(VectorD.Zero, ReferenceSize);
            var transform = frame.GetTransform();
            var stops = MapStops(frame, transform * Center, transform * GetEnd(), ReadStops(), out resolvedAngle);
            var copy = (AngularGradient)Clone();
            // The copy keeps the points, Angle and ReferenceSize from Clone. Only its stops are
            // replaced, by the mapped and normalized ones.
            copy.WriteStops(GradientStops.Normalize(stops));
            return copy;
        }

        public static List<ColorGradientStopD> MapStops(FrameD frame, VectorD start, VectorD end, IEnumerable<ColorGradientStopD> stops, out double resolvedAngle)
        {
            var direction = end - start;
            double lengthSquared = direction.LengthSquared();
            // All projections are dot products with the unnormalized direction, taken relative to
            // the frame centre.
            double startProjection = (start - frame.Center) * direction;
            double firstCorner = (frame.GetTopLeft() - frame.Center) * direction;
            double secondCorner = (frame.GetTopRight() - frame.Center) * direction;
            // The other two corners mirror these two through the centre, so their absolute
            // projections already occur here.
            double extent = Math.Max(Math.Abs(firstCorner), Math.Abs(secondCorner));
            var result = new List<ColorGradientStopD>();
            foreach (var stop in stops)
            {
                // A stop at t sits at start + t·direction, which projects to startProjection +
                // t·lengthSquared; adding extent and dividing by 2·extent maps the span from
                // −extent to extent onto 0 to 1. For example, with startProjection −0.5, direction
                // (0,1) and extent 0.5, stop 0 gives (−0.5+0+0.5)/1 = 0 and stop 1 gives
                // (−0.5+1+0.5)/1 = 1.
                double offset = (startProjection + stop.GetOffset() * lengthSquared + extent) / (2d * extent);
                result.Add(new ColorGradientStopD(offset, stop.Color));
            }
            // Atan2 takes Y first. A direction of (0,1) gives 90 degrees.
            resolvedAngle = Quaratia.Platform.MathUtil.ToDegrees(Math.Atan2(direction.Y, direction.X));
            return result;
        }

        public override void Normalize()
        {
            // The base check supplies the normalized Center and end point. Nothing is written when
            // it reports the gradient is already normalized.
            if (IsNormalized(out var center, out var end))
                return;
            Center = center;
            SetEnd(end);
        }
    }
}
