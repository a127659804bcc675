/*
 * Tracks a quadrilateral while a chain of transform steps is applied, and tests whether two such
 * quadrilaterals overlap. It has two modes. When jmpn is true, the shape is an IPointQuad box in
 * DmpU, and the corner getters read from it. When jmpn is false, the shape is four free corners
 * plus an accumulated affine transform. TmpD keeps a box as a box whenever the step allows it and
 * falls back to free corners otherwise. Rmp7 works with either mode, and Cmpo and mmp8 turn the
 * result back into a quad or a bounding rectangle.
 */
using System;

namespace UxQM
{
    public partial class xxQi
    {
        /// <summary>
        /// True while the shape is held as the DmpU box. While it is true, the corners array is
        /// ignored on reads.
        /// </summary>
        public bool jmpn;
        public nxqb.IPointQuad DmpU;
        private global::Geometry.AffineTransform transform;
        /// <summary>
        /// Always has four entries, in the order first, second, third, fourth around the shape.
        /// </summary>
        private readonly global::Geometry.Vector2D[] corners;

        private global::Geometry.Vector2D GetFirstCorner()
        {
            if (jmpn)
                return DmpU.wChI();
            return corners[0];
        }

        /// <summary>
        /// Writes to the array only. The value is seen only when jmpn is false.
        /// </summary>
        private void SetFirstCorner(global::Geometry.Vector2D value)
        {
            corners[0] = value;
        }

        private global::Geometry.Vector2D GetSecondCorner()
        {
            if (jmpn)
                return DmpU.dCh9();
            return corners[1];
        }

        private void SetSecondCorner(global::Geometry.Vector2D value)
        {
            corners[1] = value;
        }

        public global::Geometry.Vector2D pmpf()
        {
            if (jmpn)
                return DmpU.QChL();
            return corners[2];
        }

        public void imp5(global::Geometry.Vector2D value)
        {
            corners[2] = value;
        }

        public global::Geometry.Vector2D zmpc()
        {
            if (jmpn)
                return DmpU.LChf();
            return corners[3];
        }

        public void hmpN(global::Geometry.Vector2D value)
        {
            corners[3] = value;
        }

        /// <summary>
        /// Starts as a box covering bounds and then follows the linked list of steps through nWad.
        /// Each step maps the current state into a new one, which is then copied back into this
        /// instance.
        /// </summary>
        internal xxQi(gxqi.Qxqy bounds, Kxaq.nxa7 steps)
            : this((nxqb.IPointQuad)bounds)
        {
            while (steps != null)
            {
                xxQi xxQi = TmpD(steps);
                CopyFrom(xxQi);
                steps = steps.nWad;
            }
        }

        private void CopyFrom(xxQi source)
        {
            jmpn = source.jmpn;
            // In box mode only the shared quad and its transform are needed, because the corner
            // getters ignore the array.
            if (jmpn)
            {
                DmpU = source.DmpU;
                transform = source.transform;
                return;
            }
            for (int i = 0; i < source.corners.Length; i++)
                corners[i] = source.corners[i];
        }

        private xxQi()
        {
            corners = new global::Geometry.Vector2D[4];
        }

        /// <summary>
        /// A box: its transform maps the unit square onto the box, which Rmp7 inverts.
        /// </summary>
        private xxQi(nxqb.IPointQuad box)
            : this()
        {
            jmpn = true;
            DmpU = box;
            transform = box.RChr();
        }

        /// <summary>
        /// Four free corners in order; the caller sets the transform.
        /// </summary>
        private xxQi(global::Geometry.Vector2D[] points)
            : this()
        {
            for (int i = 0; i < corners.Length; i++)
                corners[i] = points[i];
        }

        internal xxQi TmpD(Kxaq.nxa7 step)
        {
            if (!jmpn)
            {
                // Free corners are mapped one by one through the step, and the step's matrix is
                // applied on top of the transform built so far.
                xxQi mapped = new xxQi(Wgh.zgc.vTqL<global::Geometry.Vector2D>(Wgh.zgc.Select<global::Geometry.Vector2D, global::Geometry.Vector2D>(corners, new YgM.igb<global::Geometry.Vector2D, global::Geometry.Vector2D>(step.XCh5))));
                mapped.transform = step.TWa8 * transform;
                return mapped;
            }

            bxaG.Qxa8 translation = step as bxaG.Qxa8;
            if (translation != null)
                return new xxQi(DmpU.Translate(translation.bWaV));

            bxaL.Wxaj rotation = step as bxaL.Wxaj;
            if (rotation != null)
            {
                global::Geometry.Vector2D rotatedCenter = rotation.TWa8 * DmpU.Center;
                // The box keeps its size and is moved so that its center lands on the rotated
                // center. The step's angle is added to the box's rotation.
                gxqi.Qxqy rotatedBounds = DmpU.RCh7() + (rotatedCenter - DmpU.Center);
                double angle = DmpU.Rotation + rotation.IWaf;
                return new xxQi(SxqS.SxqM.YWyU(rotatedBounds, angle));
            }

            hxaC.uxaT scale = step as hxaC.uxaT;
            if (scale != null && DmpU.UCh0())
            {
                global::Geometry.Vector2D scaledCenter = new global::Geometry.Vector2D(DmpU.Center.X * scale.sWa2.Width, DmpU.Center.Y * scale.sWa2.Height);
                bool upright = global::Shared.Numerics.NumberExtensions.IsAngle0(DmpU.Rotation);
                global::Quaratia.SizeD size;
                // When the box is turned by roughly 90 degrees, its width lies along y, so the
                // scale factors are swapped. For example, a 10x4 box at 90 degrees scaled by (2,
                // 3) becomes 30x8.
                if (upright || global::Shared.Numerics.NumberExtensions.IsAngle180(DmpU.Rotation))
                    size = new global::Quaratia.SizeD(DmpU.Width * scale.sWa2.Width, DmpU.Height * scale.sWa2.Height);
                else
                    size = new global::Quaratia.SizeD(DmpU.Width * scale.sWa2.Height, DmpU.Height * scale.sWa2.Width);

                gxqi.Qxqy scaledBounds = new gxqi.Qxqy(scaledCenter - size.ToPoint() * 0.5, size);
                if (upright)
                    return new xxQi((nxqb.IPointQuad)scaledBounds);
                return new xxQi((nxqb.IPointQuad)new SxqS.SxqM(scaledBounds, DmpU.aChq(), DmpU.kChT()));
            }

            // Any other step is tested on three mapped corners. If the two edges from the first
            // corner are nonzero, at right angles within 1e-5, and have a positive cross product,
            // the result is still a rectangle and is rebuilt as a box.
            global::Geometry.Vector2D first = step.XCh5(DmpU.wChI());
            global::Geometry.Vector2D second = step.XCh5(DmpU.dCh9());
            global::Geometry.Vector2D fourth = step.XCh5(DmpU.LChf());
            global::Geometry.Vector2D firstEdge = second - first;
            global::Geometry.Vector2D secondEdge = fourth - first;
            if (global::Shared.Numerics.NumberExtensions.IsZero(firstEdge * secondEdge, 1e-05)
                && firstEdge != global::Geometry.Vector2D.Zero
                && secondEdge != global::Geometry.Vector2D.Zero
                && (firstEdge ^ secondEdge) > 0d)
            {
                return new xxQi((nxqb.IPointQuad)SxqS.SxqM.wWyY(exQj.dxQC.hmr4(second, fourth, 0.5), exQj.dxQC.hmr4(fourth, first, 0.5), secondEdge.Length() * 0.5));
            }

            // Otherwise all four corners are kept as free points.
            xxQi xxQi = new xxQi();
            xxQi.jmpn = false;
            xxQi.SetFirstCorner(first);
            xxQi.SetSecondCorner(second);
            xxQi.imp5(step.XCh5(DmpU.QChL()));
            xxQi.hmpN(fourth);
            xxQi.transform = step.TWa8 * transform;
            return xxQi;
        }

        public bool Rmp7(xxQi other)
        {
            // When both shapes are upright boxes, a plain rectangle test on their bounds is
            // enough.
            if (jmpn && other.jmpn && global::Shared.Numerics.NumberExtensions.IsAngle0(DmpU.Rotation) && global::Shared.Numerics.NumberExtensions.IsAngle0(other.DmpU.Rotation))
            {
                gxqi.Qxqy bounds = DmpU.RCh7();
                return bounds.MChw(other.DmpU.RCh7());
            }

            // A singular transform cannot be inverted, so no overlap is reported.
            if (transform.IsSingular(double.NaN))
                return false;
            if (other.transform.IsSingular(double.NaN))
                return false;

            // The other shape's corners are carried into this shape's frame, where this shape is
            // LWyF. A corner inside LWyF means the shapes overlap. If no corner is inside, each of
            // the four edges is tested with sWMA.
            global::Geometry.AffineTransform inverse = transform.Invert();
            gxqi.Qxqy unit = gxqi.Qxqy.LWyF;
            global::Geometry.Vector2D first = inverse * other.GetFirstCorner();
            if (unit.Contains(first))
                return true;
            global::Geometry.Vector2D second = inverse * other.GetSecondCorner();
            if (unit.Contains(second))
                return true;
            global::Geometry.Vector2D third = inverse * other.pmpf();
            if (unit.Contains(third))
                return true;
            global::Geometry.Vector2D fourth = inverse * other.zmpc();
            if (unit.Contains(fourth))
                return true;
            if (unit.sWMA(first, second))
                return true;
            if (unit.sWMA(second, third))
                return true;
            if (unit.sWMA(third, fourth))
                return true;
            return unit.sWMA(fourth, first);
        }

        public nxqb.IPointQuad Cmpo()
        {
            if (jmpn)
                return DmpU;
            // A free quad is rebuilt from the midpoints of its first-to-fourth and second-to-third
            // edges, plus the absolute cross product of two edges. For corners (0,0), (4,0),
            // (4,2), (0,2), this gives (0,1), (4,1) and 8.
            global::Geometry.Vector2D firstCenter = (GetFirstCorner() + zmpc()) * 0.5;
            global::Geometry.Vector2D secondCenter = (GetSecondCorner() + pmpf()) * 0.5;
            double area = Math.Abs(zmpc() - GetFirstCorner() ^ GetSecondCorner() - GetFirstCorner());
            return SxqS.SxqM.MWyp(firstCenter, secondCenter, area, 1, 0d, 0d, false);
        }

        /// <summary>
        /// A box supplies its own bounding rectangle. Free corners are handed to Nm6A.
        /// </summary>
        internal gxqi.Qxqy mmp8()
        {
            if (jmpn)
                return DmpU.BoundingRect;
            return exQj.dxQC.Nm6A(corners);
        }

        public void Print()
        {
        }
    }
}
