using System;
using System.Collections.Generic;

namespace Rp.Core.Elements
{
    public class EllipticalSectorArcParameters : ArcParameters
    {
        private global::Quaratia.SizeD size;

        private readonly bool isLargeArc;
        private readonly bool isClockwise;
        private global::Geometry.Vector2D location;
        private readonly double rotation;

        public EllipticalSectorArcParameters(global::Quaratia.SizeD size, bool isLargeArc, bool isClockwise, 
            global::Geometry.Vector2D location, double rotation)
        {
            // Size, location and rotation are kept as passed through their helpers; the flags are
            // stored as given.
            this.size = size.Abs();
            this.isLargeArc = isLargeArc;
            this.isClockwise = isClockwise;
            this.location = location.Sanitize();
            this.rotation = global::Shared.Numerics.NumberExtensions.ZeroIfNear(rotation);
        }

        public override global::Geometry.Vector2D GetEndPoint()
        {
            return location;
        }

        public void FindCenters(global::Geometry.Vector2D pnStartIn,
            out global::Geometry.Vector2D startPnOut, out global::Geometry.Vector2D endPnOut)
        {
            global::Geometry.Vector2D halfStartVectorRotated, halfEndVector, 
                cpPnt, vHalfEndRotatedToStart;
            double vHalfEndRotatedToStartModule;

            // Zero radii would make the scale by 1/Width or 1/Height below divide by zero, so they
            // are rejected first.
            if (size.Width == 0)
            {
                throw new Exception(wxDc.FxDB.bJku(526256));
            }

            if (size.Height == 0)
            {
                throw new Exception(wxDc.FxDB.bJku(526292));
            }

            halfStartVectorRotated = pnStartIn;
            halfEndVector = location;
            // Equal start and end give a zero chord, which is later used as a divisor.
            if (halfStartVectorRotated == halfEndVector)
            {
                throw new Exception(wxDc.FxDB.bJku(526328));
            }

            vHalfEndRotatedToStart = halfEndVector - halfStartVectorRotated;
            vHalfEndRotatedToStartModule = vHalfEndRotatedToStart.Length();

            double distance = vHalfEndRotatedToStartModule;
            global::Geometry.Vector2D sizeVector = new global::Geometry.Vector2D(
                size.Width, size.Height);
            // A chord longer than twice the length of the (Width, Height) vector is rejected
            // before any square root is taken.
            if (distance > 2.0 * sizeVector.Length())
            {
                throw new Exception(wxDc.FxDB.bJku(526432));
            }

            double chord = vHalfEndRotatedToStartModule;
            cpPnt = (halfStartVectorRotated + halfEndVector) / 2.0;

            double heightSquared = size.Height * size.Height;
            double halfOfDistanceSquared = chord / 2.0 * (chord / 2.0);
            // The square roots give NaN when half the chord exceeds Width or Height, which the
            // check above does not catch on its own.
            double vSqrt1 = Math.Sqrt(size.Width * size.Width 
                - halfOfDistanceSquared);
            double vSqrt2 = Math.Sqrt(
                heightSquared - halfOfDistanceSquared);
            // The two candidates lie on either side of the chord midpoint, offset along the
            // chord's perpendicular, one scaled by vSqrt2 and the other by vSqrt1.
            startPnOut = new global::Geometry.Vector2D(
                cpPnt.X - vSqrt2 * 
                vHalfEndRotatedToStart.Y / chord,
                cpPnt.Y + 
                vSqrt1 * 
                vHalfEndRotatedToStart.X / chord);
            endPnOut = new global::Geometry.Vector2D(
                cpPnt.X + vSqrt2 * 
                vHalfEndRotatedToStart.Y / chord,
                cpPnt.Y -
                vSqrt1 * 
                vHalfEndRotatedToStart.X / chord);
        }

        public IEnumerable<LxAn.xxAf> ToBeziers(ref global::Geometry.Vector2D previousCpPnt)
        {
            global::Geometry.AffineTransform rotationMatrix;
            Kxq3.kxqV arc;
            List<Kxq3.kxqV> ArcPartSplittedByModules;

            // With rotation near zero only a scale is needed; it maps the ellipse onto a unit
            // circle.
            if (global::Shared.Numerics.NumberExtensions.IsZero(rotation, 1e-05))
            {
                global::Geometry.AffineTransform scaleMatrix = default(global::Geometry.AffineTransform);
                scaleMatrix.SetM11(1.0 / size.Width);
                scaleMatrix.SetM22(1.0 / size.Height);
                rotationMatrix = scaleMatrix;
            }
            else
            {
                double angleRad = global::Shared.Numerics.NumberExtensions.ToRadians(rotation);
                double sin = Math.Sin(angleRad);
                double cos = Math.Cos(angleRad);
                global::Geometry.Vector2D axis1 = new global::Geometry.Vector2D(cos, sin);
                global::Geometry.Vector2D axis2 = new global::Geometry.Vector2D(-sin, cos);
                // Rotates into the ellipse axes and scales each axis by its inverse radius, so the
                // arc becomes part of a unit circle.
                rotationMatrix = global::Geometry.Vector2D.CreateAxisScale(axis1, axis2, 
                    1.0 / size.Width,
                    1.0 / size.Height);
            }

            global::Geometry.Vector2D startPnt = rotationMatrix * previousCpPnt;
            global::Geometry.Vector2D endPnt = rotationMatrix * location;
            global::Geometry.Vector2D midPnt = (startPnt + endPnt) * 0.5;
            global::Geometry.Vector2D vGtoBOffset = endPnt - startPnt;
            double vGtoBOffsetSqrModule = vGtoBOffset.LengthSquared();
            // For a unit circle, w is the squared distance from chord midpoint to centre divided
            // by the squared chord. Chord 1 gives w = 0.75; chord above 2 makes w negative.
            double w = (1.0 - vGtoBOffsetSqrModule / 4.0) / vGtoBOffsetSqrModule;

            // The end points cannot both lie on a unit circle, so the radius grows to half the
            // chord and the centre sits at the midpoint.
            if (w < 0.0)
            {
                arc = new Kxq3.kxqV(startPnt, endPnt, midPnt,
                    Math.Sqrt(vGtoBOffsetSqrModule) * 0.5, !isClockwise);
            }
            else
            {
                double x = Math.Sqrt(w);
                global::Geometry.Vector2D cpPoffs = midPnt +
                    vGtoBOffset.Perpendicular(isClockwise ^ isLargeArc) * x;
                arc = new Kxq3.kxqV(startPnt, endPnt, cpPoffs, 1.0, !isClockwise);
            }

            // A negative dot product means the angle at the centre exceeds 90 degrees, as does any
            // large arc, so the arc is split into smaller pieces before conversion.
            if (isLargeArc || (startPnt - arc.IW07)
                * (endPnt - arc.IW07) < 0.0)
            {
                ArcPartSplittedByModules = Wgh.zgc.ITqD<Kxq3.kxqV>(arc.OW0l());
            }
            else
            {
                ArcPartSplittedByModules = new List<Kxq3.kxqV>
                {
                    arc
                };
            }

            // The Bezier points are built in unit-circle space and mapped back by the inverse
            // matrix; the weight is kept as is.
            global::Geometry.AffineTransform eigenInverse = rotationMatrix.Invert();

            // Updated before the returned sequence is enumerated, so the caller sees the new end
            // point at once.
            previousCpPnt = location;
            return Wgh.zgc.Select<Kxq3.kxqV, LxAn.xxAf>(ArcPartSplittedByModules,
                new YgM.igb<Kxq3.kxqV, LxAn.xxAf>(trueArc =>
                {
                    LxAn.xxAf newArc = trueArc.SWTD();
                    return new LxAn.xxAf(
                        eigenInverse * newArc.kWTe,
                        eigenInverse * newArc.GmnU,
                        eigenInverse * newArc.Imnn,
                        eigenInverse * newArc.VWT5,
                        newArc.wWTS);
                }));
        }

        public override string Serialize()
        {
            // Flags are written as 1 and 0, not as true or false.
            int largeArcFlag = isLargeArc ? 1 : 0;
            int clockwiseFlag = isClockwise ? 1 : 0;
            return global::MelsaVan.StringExtensions.FormatWith(wxDc.FxDB.bJku(526498), new object[]
            {
                size.Width,
                size.Height,
                rotation,
                largeArcFlag,
                clockwiseFlag,
                location.X,
                location.Y
            });
        }
    }
}
