/*
 * Holds a gradient spanned by three control points in SmA3, with index 2 exposed as ThirdPoint,
 * plus a list of color stops. MCx1 and aCxG both end in CreateTransformed, which fills a TxAp with
 * the points, the stops and an SxqM. That SxqM is built from the bounds and the frame's rotation,
 * or a rotation of 0 for aCxG. yCxE copies the points and stops, and ToLinear keeps only the first
 * two points. DCxH moves the points while scaling the third point's offset from Center by the
 * change in axis length.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using vxqL = global::Geometry.Vector2D;
using QxQ9;
using LxQh;
using Gx7D;
using FxAX;
using yxAb;
using nxqb;
using gxqi;
using GxQJ;
using SxqS;
using Wgh;

namespace Jx7p
{
    /// <summary>
    /// Gradient spanned by three control points.
    /// </summary>
    public class ThreePointGradient : LxQh.JxQc
    {
        public static global::Geometry.Vector2D[] DefaultPoints = new[] {
            new global::Geometry.Vector2D(0.5, 0.5),
            new global::Geometry.Vector2D(0.0, 0.5), new global::Geometry.Vector2D(0.5, 0.0) };

        /// <summary>
        /// pCxd reads points[2], so fewer than three points throws.
        /// </summary>
        public ThreePointGradient(params global::Geometry.Vector2D[] points)
        {
            pCxd(points);
        }

        /// <summary>
        /// Reports 3, matching the three DefaultPoints entries and the index 2 that ThirdPoint
        /// uses.
        /// </summary>
        protected override int CCxh()
        {
            return 3;
        }

        public override void pCxd(global::Geometry.Vector2D[] points)
        {
            base.pCxd(points);

            // Runs after the base call and writes points[2] into SmA3[2].
            ThirdPoint = points[2];
        }

        public override yxAb.GxAR MCx1(nxqb.IPointQuad frame, bool raw = false)
        {
            // With raw set the frame's RCh7 bounds are used as they are; otherwise WWyQ is applied
            // first. In both cases the frame's rotation is kept.
            Qxqy bounds = raw ? frame.RCh7() : frame.RCh7().WWyQ();

            return CreateTransformed(new SxqM(bounds, frame.Rotation), DmA4().ITqD(), (global::Geometry.Vector2D[])SmA3);
        }

        public override GxAR aCxG(Qxqy bounds)
        {
            Qxqy normalized = bounds.WWyQ();

            // Every stop is forced to alpha 255 before the shader is built.
            return CreateShader(normalized, DmA4().Select(stop => stop.WithAlpha(255)).ITqD(), SmA3);
        }

        private static TxAp CreateShader(Qxqy bounds, IEnumerable<WxQE> stops, object points)
        {
            return CreateTransformed(new SxqM(bounds, 0d), stops, points);
        }

        private static FxAX.TxAp CreateTransformed(object transform, IEnumerable<WxQE> stops, object points)
        {
            var shader = new TxAp();
            // The arguments are typed object but cast here, so anything other than Vector2D[] and
            // SxqM throws InvalidCastException.
            shader.jm7l = (global::Geometry.Vector2D[])points;
            shader.om7Q(stops);
            shader.Vm73((SxqM)transform);
            return shader;
        }

        public override NxQk yCxE()
        {
            // The copy gets the same points and a copy of each stop made by ImAK.
            var copy = new ThreePointGradient(SmA3);

            foreach (WxQE stop in DmA4())
            {
                copy.KmAB(stop.ImAK());
            }

            return copy;
        }

        public LinearGradient ToLinear()
        {
            // The third point is dropped, and the stops are passed to cmAO as they are.
            var linear = new LinearGradient(new global::Geometry.Vector2D[] { SmA3[0], SmA3[1] });
            linear.cmAO(DmA4());
            return linear;
        }

        /// <summary>Third control point.</summary>
        public global::Geometry.Vector2D ThirdPoint
        {
            get { return SmA3[2]; }
            set { SmA3[2] = value; }
        }

        public override bool Equals(object obj)
        {
            ThreePointGradient other = obj as ThreePointGradient;

            if (other == null)
                return false;
            // Points are compared before stops.
            if (!SmA3.LTqb<global::Geometry.Vector2D>(other.SmA3, true))
                return false;
            return DmA4().LTqb(other.DmA4(), true);
        }

        public override int GetHashCode()
        {
            // The hash uses only the stops, seeded with 0 and combined as hash·397 XOR the stop's
            // hash.
            return DmA4().OT4v<WxQE, int>(0, (hash, stop) => (hash * 397) ^ stop.GetHashCode());
        }

        public override string ToString()
        {
            return base.ToString()
                + DmA4().OT4v<WxQE, string>("", (current, stop) => current + Environment.NewLine + stop.ToString());
        }

        public override void DCxH()
        {
            // When MmAu returns true the points are left unchanged.
            if (MmAu(out var center, out var end))
            {
                return;
            }
            // The offset is measured before Center changes, because it relies on the old Center
            // and old axis. For example, old Center (0,0), second point (1,0) and ThirdPoint
            // (0,1), with new points (0,0) and (2,0), give scale √(4/1) = 2, so ThirdPoint becomes
            // (0,2).
            vxqL delta = end - center;
            double newLength = delta.LengthSquared();
            delta = ImAi() - Center;
            double scale = Math.Sqrt(newLength / delta.LengthSquared());
            var offset = (ThirdPoint - Center) * scale;

            Center = center;
            GmAg(end);
            ThirdPoint = center + offset;
        }
    }
}
