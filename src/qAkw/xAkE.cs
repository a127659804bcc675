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

namespace qAkw
{
    /// <summary>
    /// Build A's linear gradient fill: stops laid along the axis from the first point (the center)
    /// to the second. Build C holds the same class as Gx7D.LinearGradient.
    /// </summary>
    public class xAkE : zAl0
    {
        /// <summary>The default axis, top middle to bottom middle of the unit box.</summary>
        private static readonly dAPE[] DefaultPoints = new[] { new dAPE(0.5, 0.0), new dAPE(0.5, 1.0) };

        /// <summary>
        /// The ramp extent; DAkm resets it to NaN once it has been turned into the two points.
        /// </summary>
        private double length;

        /// <summary>The size the gradient was laid out for; copies carry it along.</summary>
        public global::Geometry.Size2D eAk0;

        public xAkE() : this(DefaultPoints)
        {
        }

        /// <summary>A ramp from points[0] (the center) to points[1]; points needs two entries.</summary>
        public xAkE(params dAPE[] points)
        {
            nFNu(points);
            length = double.NaN;
        }

        public xAkE(params DAl5[] stops) : this()
        {
            WAll(stops);
        }

        public double uAkQ()
        {
            return length;
        }

        public void eAkf(double value)
        {
            length = value;
        }

        public override BrushBase AFNe(GA5f target, bool force = false)
        {
            // Unless force is set, the brush is laid out over the box moved to the origin.
            GA5f bounds = force ? target : target.tFcs();
            return new VABn.hABv(bounds, lAlK(), oAlP);
        }

        public override BrushBase gFN0(pA5n target)
        {
            // Every stop is made opaque, so this brush ignores stop transparency.
            return new VABn.hABv(target.FitDefault(), lAlK().Select(stop => stop.WithAlpha(255)).ToList(), oAlP);
        }

        /// <summary>The copy also carries the length and eAk0, although Equals and GetHashCode ignore both.</summary>
        public override qAlB iFNW()
        {
            xAkE copy = new xAkE(oAlP);
            copy.length = length;
            foreach (DAl5 stop in lAlK())
                copy.wAlX(stop);
            copy.eAk0 = eAk0;
            return copy;
        }

        public override bool Equals(object obj)
        {
            xAkE other = obj as xAkE;
            if (other == null)
                return false;
            if (!oAlP.SequenceEqual(other.oAlP))
                return false;
            return lAlK().SequenceEqual(other.lAlK());
        }

        public override int GetHashCode()
        {
            // The hash covers stops only; equal gradients have equal stops.
            return lAlK().Aggregate(0, (hash, stop) => (hash * 397) ^ stop.GetHashCode());
        }

        /// <summary>The stops projected onto the box along the axis; outputs the axis angle.</summary>
        public List<DAl5> PAkd(GA5f frame, out double angle)
        {
            dAPE center = frame.VFcL() * Center;
            dAPE end = frame.VFcL() * FAlD();
            return ProjectOnAxis(frame, center, end, lAlK(), out angle);
        }

        /// <summary>
        /// Turns a set length into the two points, in the box's unit space, then clears it so it is
        /// not applied twice.
        /// </summary>
        public void DAkm(GA5f frame)
        {
            if (double.IsNaN(length))
                return;
            dAPE center, end;
            eAZd.PAZt.CAZe(frame, length, out center, out end);
            global::Geometry.Matrix inverse = frame.xFcq();
            Center = inverse * center;
            rAlC(inverse * end);
            length = double.NaN;
        }

        /// <summary>
        /// Maps the axis so that the box's far side behind the start goes to 0 and the far side
        /// ahead to 1. With extent 10, start offset -10 and a stop at 0 the position is 0.
        /// </summary>
        private static List<DAl5> ProjectOnAxis(GA5f frame, dAPE start, dAPE end, IEnumerable<DAl5> stops, out double angle)
        {
            dAPE axis = end - start;
            double axisLength = axis.LengthSquared();
            double startOffset = (start - frame.Center) * axis;
            double firstCorner = (frame.rFN8() - frame.Center) * axis;
            double secondCorner = (frame.lFNJ() - frame.Center) * axis;
            // Half-width of the box along the axis; if both corners project to zero the positions
            // are not finite.
            double extent = Math.Max(Math.Abs(firstCorner), Math.Abs(secondCorner));
            var projected = new List<DAl5>();
            foreach (DAl5 stop in stops)
            {
                double position = (startOffset + stop.yAl2() * axisLength + extent) / (2.0 * extent);
                projected.Add(new DAl5(position, stop.Color));
            }
            angle = global::Utilities.Numerics.NumericExtensions.ToDegrees(Math.Atan2(axis.Y, axis.X));
            return projected;
        }

        public override void PFNK()
        {
            // When GAlS returns true the points stay as they are.
            dAPE center, end;
            if (GAlS(out center, out end))
                return;
            Center = center;
            rAlC(end);
        }
    }
}
