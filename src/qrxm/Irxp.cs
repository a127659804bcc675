namespace qrxm
{
    using System;
    using DrxM;
    using irxv;
    using xrnm;
    using NU7;

    /// <summary>
    /// Build B's rotated rect: an unturned rect (pcG6) turned by Rotation degrees about a pivot
    /// (MFWJ). The four corners are kept after the turn; quarter turns are laid out exactly, with
    /// sine and cosine 0 or ±1, so they carry no rounding error.
    /// </summary>
    public class Irxp : zrxP.Erx4
    {
        private const double Tolerance = 1e-05;

        private prxs rect;
        private srxh pivot;
        private double rotation;
        private double sine;
        private double cosine;
        private srxh topLeft;
        private srxh topRight;
        private srxh bottomLeft;
        private srxh bottomRight;

        /// <summary>The rect turned by rotation degrees about its own centre.</summary>
        public Irxp(prxs rect, double rotation)
            : this(rect, rect.Center, rotation)
        {
        }

        /// <summary>
        /// The rect turned by rotation degrees about pivot; a pivot with a NaN part falls back
        /// to the rect's centre.
        /// </summary>
        public Irxp(prxs rect, srxh pivot, double rotation = 0d)
        {
            Initialize(rect, pivot, rotation);
        }

        /// <summary>
        /// The rect turned about its centre along the direction (cos, sin), which need not be of
        /// unit length. Near-axis directions snap to exact quarter turns; a zero direction gives
        /// 270, as the cosine test comes first.
        /// </summary>
        public Irxp(prxs rect, double cos, double sin)
            : this(rect, cos, sin, rect.Center)
        {
        }

        private Irxp(prxs rect, double cos, double sin, srxh pivot)
        {
            this.rect = rect;
            this.pivot = pivot;
            if (IsZero(cos))
            {
                if (sin > 0d)
                {
                    SetCornersAt90();
                    rotation = 90d;
                    return;
                }
                SetCornersAt270();
                rotation = 270d;
                return;
            }
            if (IsZero(sin))
            {
                if (cos > 0d)
                {
                    SetCornersAt0();
                    rotation = 0d;
                    return;
                }
                SetCornersAt180();
                rotation = 180d;
                return;
            }
            // Scaling to unit length keeps the matrix a pure rotation: (3,4) becomes (0.6,0.8).
            double lengthSquared = cos * cos + sin * sin;
            if (IsZero(lengthSquared))
            {
                cos = 1d;
                sin = 0d;
            }
            else if (Math.Abs(lengthSquared - 1d) >= Tolerance)
            {
                double length = Math.Sqrt(lengthSquared);
                cos /= length;
                sin /= length;
            }
            sine = sin;
            cosine = cos;
            // Atan2 gives -180..180, so the angle can be negative here.
            rotation = Math.Atan2(sin, cos) * 180d / Math.PI;
            TurnCorners();
        }

        private Irxp(Irxp other)
        {
            rect = other.rect;
            pivot = other.pivot;
            rotation = other.rotation;
            sine = other.sine;
            cosine = other.cosine;
            topLeft = other.topLeft;
            topRight = other.topRight;
            bottomLeft = other.bottomLeft;
            bottomRight = other.bottomRight;
        }

        /// <summary>
        /// The shape for rect turned by rotation: a near-zero rotation gives the plain rect
        /// itself, any other a rotated rect.
        /// </summary>
        public static zrxP.Erx4 fcGq(prxs rect, double rotation)
        {
            if (IsZero(rotation))
            {
                return rect;
            }
            return new Irxp(rect, rotation);
        }

        /// <summary>
        /// A rect centred on center, twice the center-to-target distance wide and twice
        /// halfHeight tall, turned along the direction from target to center.
        /// </summary>
        public static Irxp JcGY(srxh center, srxh target, double halfHeight)
        {
            srxh direction = center - target;
            double length = direction.VcjF();
            return new Irxp(new prxs(center.X - length, center.Y - halfHeight, length * 2d, halfHeight * 2d), direction.X, direction.Y);
        }

        /// <summary>
        /// A rect along the segment from start to end: as long as the segment and area / length
        /// thick, centred on its middle and shifted sideways by the two offsets. flip 1 snaps the
        /// rect outward to whole units, flip 2 does so and moves each edge that lands on an odd
        /// unit one unit further out; any other value leaves it as is. With vertical the segment
        /// runs along the height instead of the width.
        /// </summary>
        public static Irxp CcGI(srxh start, srxh end, double area, int flip, double startOffset = 0d, double endOffset = 0d, bool vertical = false)
        {
            srxh direction = end - start;
            double lengthSquared = direction.Vcji();
            prxs bounds;
            if (IsZero(lengthSquared))
            {
                bounds = new prxs(start, wrnp.ncIT);
            }
            else
            {
                srxh middle = (start + end) * 0.5;
                double length = Math.Sqrt(lengthSquared);
                if (vertical)
                {
                    srxh shift = Perpendicular(direction, direction.X < 0d) * ((startOffset + endOffset) / (lengthSquared * 2d));
                    srxh origin = new srxh(middle.X - area / (length * 2d), middle.Y - length / 2d);
                    bounds = new prxs(origin + shift, area / length, length);
                }
                else
                {
                    srxh shift = Perpendicular(direction, direction.Y < 0d) * ((startOffset + endOffset) / (lengthSquared * 2d));
                    srxh origin = new srxh(middle.X - length / 2d, middle.Y - area / (length * 2d));
                    bounds = new prxs(origin + shift, length, area / length);
                }
            }
            if (flip == 1)
            {
                bounds = SnapOutward(bounds, false);
            }
            else if (flip == 2)
            {
                bounds = SnapOutward(bounds, true);
            }
            if (vertical)
            {
                return new Irxp(bounds, direction.Y, -direction.X);
            }
            return new Irxp(bounds, direction.X, direction.Y);
        }

        /// <summary>True for 0, 90, 180 and 270 degrees (within the tolerance, modulo 360).</summary>
        public static bool RcGi(double angle)
        {
            return IsAngle(angle, 0d) || IsAngle(angle, 90d) || IsAngle(angle, 180d) || IsAngle(angle, 270d);
        }

        /// <summary>The unturned rect.</summary>
        public prxs pcG6() => rect;

        /// <summary>The point the rect is turned about.</summary>
        public srxh MFWJ() => pivot;

        public double Rotation => rotation;

        public double dFWr() => cosine;

        public double nFWv() => sine;

        public bool HFWd() => RcGi(rotation);

        public srxh OFWM() => topLeft;

        public srxh lFWF() => topRight;

        public srxh GFWh() => bottomLeft;

        public srxh YFWe() => bottomRight;

        public srxh TFW0() => (topLeft + topRight) * 0.5;

        public srxh YFWT() => (bottomLeft + bottomRight) * 0.5;

        public srxh vFWO() => (topLeft + bottomLeft) * 0.5;

        public srxh mFWP() => (topRight + bottomRight) * 0.5;

        public srxh Location => rect.Location;

        public wrnp Size => rect.Size;

        public double Width => rect.Width;

        public double Height => rect.Height;

        public srxh Center => (topLeft + bottomRight) * 0.5;

        public prxs pFWB() => rect;

        public prxs BoundingRect
        {
            get
            {
                if (IsZero(rotation))
                {
                    return rect;
                }
                double left = Math.Min(Math.Min(topLeft.X, topRight.X), Math.Min(bottomLeft.X, bottomRight.X));
                double top = Math.Min(Math.Min(topLeft.Y, topRight.Y), Math.Min(bottomLeft.Y, bottomRight.Y));
                double right = Math.Max(Math.Max(topLeft.X, topRight.X), Math.Max(bottomLeft.X, bottomRight.X));
                double bottom = Math.Max(Math.Max(topLeft.Y, topRight.Y), Math.Max(bottomLeft.Y, bottomRight.Y));
                return new prxs(left, top, right - left, bottom - top);
            }
        }

        /// <summary>
        /// The edge vectors as the linear part and the top-left corner as the offset, so the unit
        /// square maps onto the turned rect.
        /// </summary>
        public LU5 qFWI()
        {
            LU5 m = Axes();
            m.A2Ie(topLeft.X);
            m.q2Il(topLeft.Y);
            return m;
        }

        /// <summary>
        /// The vector in the rect's own axes, as fractions of its width and height: (0.5, 0)
        /// is half a width along the top edge.
        /// </summary>
        public srxh NFWY(srxh vector)
        {
            return Axes().D2c8() * vector;
        }

        public zrxP.Erx4 Translate(srxh delta)
        {
            return this + delta;
        }

        /// <summary>
        /// Whether the point lies in the shape: the point is turned back by -Rotation about the
        /// pivot into the unturned frame of the rect and tested there (build C: SxqM.Contains).
        /// </summary>
        public bool Contains(srxh point)
        {
            srxh local = point;
            if (!IsZero(rotation))
            {
                double radians = -rotation * Math.PI / 180d;
                double sin = Math.Sin(radians);
                double cos = Math.Cos(radians);
                double dx = point.X - pivot.X;
                double dy = point.Y - pivot.Y;
                local = new srxh(pivot.X + dx * cos - dy * sin, pivot.Y + dx * sin + dy * cos);
            }
            return rect.Contains(local);
        }

        /// <summary>
        /// Whether the shape and the rect overlap, touching included. An unturned shape is tested
        /// as its rect; a turned one passes when no edge of either shape has all corners of the
        /// other strictly on its far side (build C: SxqM.MChw).
        /// </summary>
        public bool EFWK(prxs other)
        {
            if (IsZero(rotation))
            {
                return rect.EFWK(other);
            }
            return !HasSeparatingEdge(this, other) && !HasSeparatingEdge(other, this);
        }

        private static bool HasSeparatingEdge(zrxP.Erx4 a, zrxP.Erx4 b)
        {
            return IsSeparatingEdge(a.OFWM(), a.lFWF(), a.GFWh(), b)
                || IsSeparatingEdge(a.OFWM(), a.GFWh(), a.lFWF(), b)
                || IsSeparatingEdge(a.GFWh(), a.YFWe(), a.OFWM(), b)
                || IsSeparatingEdge(a.lFWF(), a.YFWe(), a.OFWM(), b);
        }

        /// <summary>
        /// Edge a-b separates when every corner of d lies on the side away from c, a corner of the
        /// edge's own shape off that edge. A degenerate edge (a equals b) never separates.
        /// </summary>
        private static bool IsSeparatingEdge(srxh a, srxh b, srxh c, zrxP.Erx4 d)
        {
            if (a.Equals(b))
            {
                return false;
            }
            srxh[] corners = { d.OFWM(), d.GFWh(), d.lFWF(), d.YFWe() };
            double e = SideOfLine(a, b, c);
            // With the reference corner on the edge line, all four corners of d must share one
            // side.
            if (e == 0d)
            {
                double f = SideOfLine(a, b, corners[0]);
                return Array.TrueForAll(corners, corner => SideOfLine(a, b, corner) == f);
            }
            return Array.TrueForAll(corners, corner =>
            {
                double side = SideOfLine(a, b, corner);
                return side != 0d && side != e;
            });
        }

        /// <summary>-1, 0 or 1: the side of the line through a and b that c lies on.</summary>
        private static double SideOfLine(srxh a, srxh b, srxh c)
        {
            srxh d = a - b;
            return Math.Sign(-d.Y * (c.X - b.X) + d.X * (c.Y - b.Y));
        }

        /// <summary>A copy moved by delta: the rect, the pivot and the corners move together, so
        /// the turn and the shape stay the same.</summary>
        public static Irxp operator +(Irxp shape, srxh delta)
        {
            Irxp result = new Irxp(shape);
            result.rect = shape.rect + delta;
            result.pivot = shape.pivot + delta;
            result.topLeft = shape.topLeft + delta;
            result.topRight = shape.topRight + delta;
            result.bottomLeft = shape.bottomLeft + delta;
            result.bottomRight = shape.bottomRight + delta;
            return result;
        }

        /// <summary>
        /// Turns this instance further by angle degrees about its centre (the centre becomes the
        /// pivot) and returns it; a near-zero angle leaves it unchanged.
        /// </summary>
        public Irxp oFWm(double angle)
        {
            if (!IsZero(angle))
            {
                Initialize(rect, Center, rotation + angle);
            }
            return this;
        }

        private void Initialize(prxs value, srxh pivotPoint, double angle)
        {
            rect = value;
            rotation = angle;
            pivot = pivotPoint.jcjQ() ? value.Center : pivotPoint;
            if (IsAngle(angle, 0d))
            {
                SetCornersAt0();
            }
            else if (IsAngle(angle, 90d))
            {
                SetCornersAt90();
            }
            else if (IsAngle(angle, 180d))
            {
                SetCornersAt180();
            }
            else if (IsAngle(angle, 270d))
            {
                SetCornersAt270();
            }
            else
            {
                double radians = angle * Math.PI / 180d;
                sine = Math.Sin(radians);
                cosine = Math.Cos(radians);
                TurnCorners();
            }
        }

        private void TurnCorners()
        {
            LU5 turn = srxh.Gcj4(pivot, sine, cosine);
            topLeft = turn * rect.OFWM();
            topRight = turn * rect.lFWF();
            bottomLeft = turn * rect.GFWh();
            bottomRight = turn * rect.YFWe();
        }

        private void SetCornersAt0()
        {
            sine = 0d;
            cosine = 1d;
            topLeft = rect.OFWM();
            topRight = rect.lFWF();
            bottomLeft = rect.GFWh();
            bottomRight = rect.YFWe();
        }

        private void SetCornersAt90()
        {
            sine = 1d;
            cosine = 0d;
            double halfWidth = Width / 2d;
            double halfHeight = Height / 2d;
            // The rect is first turned about its own centre; the shift then moves that centre to
            // where turning about the pivot places it.
            srxh fromPivot = rect.Center - pivot;
            srxh shift = Perpendicular(fromPivot, true) - fromPivot;
            double x = rect.Center.X;
            double y = rect.Center.Y;
            topLeft = new srxh(x + halfHeight, y - halfWidth) + shift;
            topRight = new srxh(x + halfHeight, y + halfWidth) + shift;
            bottomLeft = new srxh(x - halfHeight, y - halfWidth) + shift;
            bottomRight = new srxh(x - halfHeight, y + halfWidth) + shift;
        }

        private void SetCornersAt180()
        {
            sine = 0d;
            cosine = -1d;
            // A half turn about the pivot sends the centre c to 2p - c; the corners swap
            // diagonally.
            srxh shift = (pivot - rect.Center) * 2d;
            topLeft = rect.YFWe() + shift;
            topRight = rect.GFWh() + shift;
            bottomLeft = rect.lFWF() + shift;
            bottomRight = rect.OFWM() + shift;
        }

        private void SetCornersAt270()
        {
            sine = -1d;
            cosine = 0d;
            double halfWidth = Width / 2d;
            double halfHeight = Height / 2d;
            srxh fromPivot = rect.Center - pivot;
            srxh shift = Perpendicular(fromPivot, false) - fromPivot;
            double x = rect.Center.X;
            double y = rect.Center.Y;
            topLeft = new srxh(x - halfHeight, y + halfWidth) + shift;
            topRight = new srxh(x - halfHeight, y - halfWidth) + shift;
            bottomLeft = new srxh(x + halfHeight, y + halfWidth) + shift;
            bottomRight = new srxh(x + halfHeight, y - halfWidth) + shift;
        }

        /// <summary>The two edge vectors from the top-left corner as the columns of a matrix.</summary>
        private LU5 Axes()
        {
            srxh xAxis = topRight - topLeft;
            srxh yAxis = bottomLeft - topLeft;
            LU5 m = default(LU5);
            m.L2Ij(xAxis.X);
            m.U2IO(yAxis.X);
            m.e2Iq(xAxis.Y);
            m.W2Ic(yAxis.Y);
            return m;
        }

        private static prxs SnapOutward(prxs r, bool pad)
        {
            double left = FloorUnit(r.Left);
            double top = FloorUnit(r.Top);
            double right = CeilingUnit(r.Right);
            double bottom = CeilingUnit(r.Bottom);
            if (pad)
            {
                if (IsOdd(left)) left -= 1d;
                if (IsOdd(top)) top -= 1d;
                if (IsOdd(right)) right += 1d;
                if (IsOdd(bottom)) bottom += 1d;
            }
            return new prxs(left, top, right - left, bottom - top);
        }

        /// <summary>A value just under the next unit, such as 2.9999999, is kept rather than floored
        /// to 2 (as build A's Geometry.Rect.ToPixelBounds floors).</summary>
        private static double FloorUnit(double value)
        {
            double floor = Math.Floor(value);
            return IsZero(value - floor - 1d) ? value : floor;
        }

        /// <summary>A value just over a unit, such as 3.0000001, is kept rather than raised to 4.</summary>
        private static double CeilingUnit(double value)
        {
            double ceiling = Math.Ceiling(value);
            return IsZero(ceiling - value - 1d) ? value : ceiling;
        }

        /// <summary>v turned a quarter turn: counter-clockwise gives (-Y, X), else (Y, -X).</summary>
        private static srxh Perpendicular(srxh v, bool counterClockwise)
        {
            return counterClockwise ? new srxh(-v.Y, v.X) : new srxh(v.Y, -v.X);
        }

        private static bool IsOdd(double value) => IsZero(Math.Abs(value % 2d) - 1d);

        private static bool IsZero(double value) => Math.Abs(value) < Tolerance;

        /// <summary>True when angle is target degrees modulo 360; a remainder just under 360
        /// counts as 0.</summary>
        private static bool IsAngle(double angle, double target)
        {
            double rest = angle % 360d;
            if (target == 0d)
            {
                return IsZero(rest) || Math.Abs(rest - 360d) < Tolerance;
            }
            return Math.Abs(rest - target) < Tolerance;
        }
    }
}
