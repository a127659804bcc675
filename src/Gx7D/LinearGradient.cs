/*
 * Holds a gradient defined by a center point, a second point and a list of color stops, and turns
 * it into shaders or projected stop lists. MCx1 and aCxG both build a VxAD from the stops returned
 * by DmA4 and the points in SmA3, and aCxG also makes every stop opaque. ProjectOnAxis maps each
 * stop onto the axis between two points, measured against a frame's corners. ProjectStops and
 * ProjectToSize call it with points moved into frame space by RChr. ApplyLength replaces the
 * points from Length and then resets Length to NaN.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using vxqL = global::Geometry.Vector2D;
using QxQ9;
using LxQh;
using exQj;
using yxAb;
using nxqb;
using gxqi;
using gxAW;
using GxQJ;
using Wgh;

namespace Gx7D
{
    /// <summary>Linear stop ramp.</summary>
    public partial class LinearGradient : LxQh.JxQc
    {
        /// <summary>Ramp reference points. First is the center, second is the end point.</summary>
        public static global::Geometry.Vector2D[] DefaultPoints = new[] { new vxqL(0.5, 0.0), new vxqL(0.5, 1.0) };

        /// <summary>
        /// Backing value for Length. NaN means there is no pending length: ApplyLength returns
        /// early on NaN and writes NaN back after it has used a value.
        /// </summary>
        private double length;

        /// <summary>Ramp extent.</summary>
        public double Length
        {
            get { return length; }
            set { length = value; }
        }

        /// <summary>
        /// ProjectToSize builds its bounds from this size unless HasUndefined is set, and yCxE
        /// copies it to the clone.
        /// </summary>
        public global::Quaratia.SizeD ReferenceSize;

        /// <summary>
        /// Chains to the parameterless constructor first, so that setup is done before the stops
        /// are handed to cmAO.
        /// </summary>
        public LinearGradient(params WxQE[] stops) : this()
        {
            cmAO(stops); 
        }

        public override void pCxd(global::Geometry.Vector2D[] points)
        {
            base.pCxd(points);
        }

        public override yxAb.GxAR MCx1(nxqb.IPointQuad frame, bool raw = false)
        {
            // With raw set the frame is used as given; otherwise eChA is applied to it first.
            IPointQuad bounds = raw ? frame : frame.eChA();

            return new VxAD(bounds, DmA4(), SmA3);
        }

        public override yxAb.GxAR aCxG(gxqi.Qxqy bounds)
        {
            gxqi.Qxqy normalized = bounds.WWyQ();

            // Every stop is given alpha 255 before it reaches the shader, so any transparency in
            // the stops is dropped here.
            return CreateShader(normalized, DmA4().Select(stop => stop.WithAlpha(255)).ITqD(), SmA3);
        }

        private static VxAD CreateShader(gxqi.Qxqy bounds, IEnumerable<WxQE> stops, IEnumerable<vxqL> points)
        {
            return new VxAD(bounds, stops, points);
        }

        public override GxQJ.NxQk yCxE()
        {
            // The clone gets the same points and Length, a copy of each stop made by ImAK, and the
            // same ReferenceSize.
            LinearGradient copy = new LinearGradient(SmA3);
            copy.Length = Length;
            foreach (WxQE stop in DmA4())
            {
                copy.KmAB(stop.ImAK());
            }
            copy.ReferenceSize = ReferenceSize;
            return copy;
        }

        public override bool Equals(object obj)
        {
            LinearGradient other = obj as LinearGradient;
            if (other == null)
                return false;
            // Points are compared before stops, and both comparisons pass true to LTqb.
            if (!SmA3.LTqb(other.SmA3, true))
                return false;
            return DmA4().LTqb(other.DmA4(), true);
        }

        public override int GetHashCode()
        {
            // Only the stops feed the hash. With stop hashes a and b it gives ((0*397)^a)*397^b,
            // so the order of the stops changes the result.
            return DmA4().OT4v(0, (hash, stop) => (hash * 397) ^ stop.GetHashCode());
        }

        public override string ToString()
        {
            return base.ToString() + DmA4().OT4v("", (current, stop) => current + Environment.NewLine + stop.ToString());
        }

        public List<WxQE> ProjectStops(IPointQuad frame, out double angle)
        {
            vxqL center = frame.RChr() * Center;
            vxqL end = frame.RChr() * ImAi();
            return ProjectOnAxis(frame, center, end, DmA4(), out angle);
        }

        public void ApplyLength(IPointQuad frame)
        {
            // NaN means no length is pending, so the points stay as they are.
            if (global::Shared.Numerics.NumberExtensions.IsNaN(Length))
                return;

            vxqL center, end;
            // tm6f works out both points in frame space from Length. The inverse of RChr then maps
            // them back into the frame-relative space that Center uses.
            dxQC.tm6f(frame, Length, out center, out end);
            global::Geometry.AffineTransform transform = frame.RChr();
            global::Geometry.AffineTransform inverse = transform.Invert();
            Center = inverse * center;
            GmAg(inverse * end);
            Length = double.NaN;
        }

        public LinearGradient ProjectToSize(out double angle)
        {
            Qxqy bounds;
            if (!ReferenceSize.HasUndefined)
                bounds = new Qxqy(vxqL.Zero, ReferenceSize);
            else
                bounds = Qxqy.LWyF;

            global::Geometry.AffineTransform transform = bounds.RChr();

            // The stops are projected onto the axis between the transformed points, and the
            // clone's stops are then replaced with the projected list.
            var stops = ProjectOnAxis(bounds, transform * Center, transform * ImAi(), DmA4(), out angle);
            var copy = (LinearGradient)yCxE();
            copy.cmAO(stops.OWa6());

            return copy;
        }

        /// <summary>Projects the stops on the axis from start to end.
        /// Outputs the axis angle.</summary>
        public static List<WxQE> ProjectOnAxis(object frame, vxqL start, vxqL end, IEnumerable<WxQE> stops,
            out double angle)
        {
            // The frame must implement IPointQuad or the casts throw. Each stop's offset t along
            // the axis is mapped to (startOffset + t·|axis|² + extent) / (2·extent), where extent
            // is the larger corner projection. For example, with center (0,0), corners (−1,−1) and
            // (1,1), start (−1,0) and end (1,0), extent is 2 and t = 0, 0.5 and 1 give 0, 0.5 and
            // 1. When start equals end, every position is 0/0.
            vxqL axis = end - start;
            double axisLength = axis.LengthSquared();
            double startOffset = (start - ((nxqb.IPointQuad)frame).Center) * axis;
            double firstCorner = (((nxqb.IPointQuad)frame).wChI() - ((nxqb.IPointQuad)frame).Center) * axis;
            double secondCorner = (((nxqb.IPointQuad)frame).dCh9() - ((nxqb.IPointQuad)frame).Center) * axis;
            double extent = Math.Max(Math.Abs(firstCorner), Math.Abs(secondCorner));
            var projected = new List<WxQE>();
            foreach (WxQE stop in stops)
            {
                double position = (startOffset + stop.umAQ() * axisLength + extent) / (2.0 * extent);
                projected.Add(new WxQE(position, stop.Color));
            }
            // The angle is the axis direction in degrees, measured from the positive X axis.
            angle = global::Shared.Numerics.NumberExtensions.ToDegrees(Math.Atan2(axis.Y, axis.X));
            return projected;
        }

        public override void DCxH()
        {
            // When MmAu returns true the points are left unchanged. Otherwise they take its two
            // out values.
            if (MmAu(out var center, out var end))
            {
                return;
            }

            Center = center;
            GmAg(end);
        }
    }
}
