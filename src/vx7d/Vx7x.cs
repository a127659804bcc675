using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Numerics;
using vxqL = global::Geometry.Vector2D;
using pUt = global::Geometry.AffineTransform;

namespace vx7d
{
    /// <summary>
    /// Elliptical arc command, with radii, x-axis rotation, large-arc and sweep flags, and an end
    /// point (build B's twin is vrby.QrVz).
    /// </summary>
    public class Vx7x : jxQn.UxQf
    {
        private readonly global::Quaratia.SizeD radii;

        private readonly bool largeArc;

        private readonly bool sweep;

        private readonly vxqL endPoint;

        private readonly double rotation;

        public Vx7x(global::Quaratia.SizeD size, bool isLargeArc, bool isSweep, vxqL end, double angle)
        {
            VxDz.txDm.oWct5B();
            radii = size.Abs();
            largeArc = isLargeArc;
            sweep = isSweep;
            endPoint = end.Sanitize();
            rotation = angle.ZeroIfNear();
        }

        public override vxqL hCxb()
        {
            return endPoint;
        }

        /// <summary>
        /// The arc from start to the end point as Bezier curves, built as circular arcs on the unit
        /// circle and mapped back onto the ellipse.
        /// </summary>
        public IEnumerable<LxAn.xxAf> UmAz(ref vxqL start)
        {
            // Maps the ellipse onto the unit circle so the arc can be built as a circular arc.
            pUt trueArc2EllipseTransform;
            // Near-zero rotation needs only the 1/radius scaling, with no rotation terms.
            if (rotation.IsZero(1E-05))
            {
                trueArc2EllipseTransform = new pUt(1.0 / radii.Width, 0.0, 0.0, 1.0 / radii.Height);
            }
            else
            {
                double angle = rotation.ToRadians();
                double sin = Math.Sin(angle);
                double cos = Math.Cos(angle);
                trueArc2EllipseTransform = vxqL.CreateAxisScale(new vxqL(cos, sin), new vxqL(-sin, cos), 1.0 / radii.Width, 1.0 / radii.Height);
            }
            vxqL top = trueArc2EllipseTransform * start;
            vxqL bottom = trueArc2EllipseTransform * endPoint;
            vxqL focusPoint = (top + bottom) * 0.5;
            vxqL chord = bottom - top;
            double chordSquared = chord.LengthSquared();
            // Squared chord length d² on the unit circle gives (1 - d²/4)/d², the squared offset
            // of the centre from the chord midpoint. For example d² = 2 gives 0.25, an offset of
            // 0.5.
            double offsetSquared = (1.0 - chordSquared / 4.0) / chordSquared;
            Kxq3.kxqV nonTrivialTrueArc;
            // Negative means the radii are too small to reach both points, so the arc becomes a
            // half circle on the chord midpoint with the radius scaled up to half the chord.
            if (offsetSquared < 0.0)
            {
                nonTrivialTrueArc = new Kxq3.kxqV(top, bottom, focusPoint, Math.Sqrt(chordSquared) * 0.5, !sweep);
            }
            else
            {
                // sweep XOR largeArc picks which side of the chord the centre lies on: (-Y, X) when
                // they differ, as in the SVG arc rule and build B's twin.
                vxqL center = focusPoint + chord.Perpendicular(sweep ^ largeArc) * Math.Sqrt(offsetSquared);
                nonTrivialTrueArc = new Kxq3.kxqV(top, bottom, center, 1.0, !sweep);
            }
            List<Kxq3.kxqV> arcs;
            // A large arc, or one whose end vectors from the centre point in opposite directions,
            // is split into arcs that each stay within one quadrant.
            if (largeArc || (top - nonTrivialTrueArc.IW07) * (bottom - nonTrivialTrueArc.IW07) < 0.0)
            {
                arcs = nonTrivialTrueArc.OW0l().ToList();
            }
            else
            {
                arcs = new List<Kxq3.kxqV> { nonTrivialTrueArc };
            }
            // The inverse transform carries every built segment back from the unit circle into
            // ellipse space.
            pUt eigenInverse = trueArc2EllipseTransform.Invert();
            // start must be moved on before returning, because the Select below runs lazily.
            start = endPoint;
            return arcs.Select(trueArc =>
            {
                LxAn.xxAf segment = trueArc.SWTD();
                return new LxAn.xxAf(eigenInverse * segment.kWTe, eigenInverse * segment.GmnU, eigenInverse * segment.Imnn, eigenInverse * segment.VWT5, segment.wWTS);
            });
        }
    }
}
