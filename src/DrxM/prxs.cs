namespace DrxM
{
    using System;
    using irxv;
    using xrnm;

    /// <summary>
    /// Build B's axis-aligned rectangle: location and size in doubles.
    /// </summary>
    public struct prxs : IEquatable<prxs>, zrxP.Erx4
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }

        public prxs(double x, double y, double width, double height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public prxs(srxh location, wrnp size) : this(location.X, location.Y, size.Width, size.Height) { }

        public prxs(double x, double y, wrnp size) : this(x, y, size.Width, size.Height) { }

        public prxs(srxh location, double width, double height) : this(location.X, location.Y, width, height) { }

        /// <summary>The empty rect (0, 0, 0, 0).</summary>
        public static readonly prxs Pc7C = new prxs(0d, 0d, 0d, 0d);

        /// <summary>The rect whose every component is NaN, used as "no bounds yet".</summary>
        public static readonly prxs tc7z = new prxs(double.NaN, double.NaN, double.NaN, double.NaN);

        /// <summary>The largest rect, centred on the origin, whose left plus width stays finite.</summary>
        public static readonly prxs Mc7t = new prxs(-4.4942328371557893E+307, -4.4942328371557893E+307, 8.988465674311579E+307, 8.988465674311579E+307);

        /// <summary>The unit square at the origin.</summary>
        public static readonly prxs rc78 = new prxs(0d, 0d, 1d, 1d);

        public double Left => X;
        public double Top => Y;
        public double Right => X + Width;
        public double Bottom => Y + Height;

        public srxh Location { get => new srxh(X, Y); set { X = value.X; Y = value.Y; } }
        public wrnp Size { get => new wrnp(Width, Height); set { Width = value.Width; Height = value.Height; } }
        public srxh Center => new srxh(X + Width / 2d, Y + Height / 2d);

        /// <summary>True when either side is within 1e-05 of zero; with both set, both sides must
        /// be near zero.</summary>
        public bool IsEmpty(bool both) => both ? global::MathUtilities.MathExtensions.IsZero(Width) && global::MathUtilities.MathExtensions.IsZero(Height) : global::MathUtilities.MathExtensions.IsZero(Width) || global::MathUtilities.MathExtensions.IsZero(Height);

        /// <summary>Any component is NaN.</summary>
        public bool Kc7H() => double.IsNaN(X) || double.IsNaN(Y) || double.IsNaN(Width) || double.IsNaN(Height);

        /// <summary>Every component is NaN (the tc7z rect); one NaN alone is not enough.</summary>
        public bool Sc7D() => double.IsNaN(X) && double.IsNaN(Y) && double.IsNaN(Width) && double.IsNaN(Height);

        /// <summary>Equal to the empty rect within the 1e-05 tolerance.</summary>
        public bool jc7M() => global::MathUtilities.MathExtensions.IsZero(X) && global::MathUtilities.MathExtensions.IsZero(Y) && global::MathUtilities.MathExtensions.IsZero(Width) && global::MathUtilities.MathExtensions.IsZero(Height);

        public srxh OFWM() => new srxh(Left, Top);
        public srxh lFWF() => new srxh(Right, Top);
        public srxh GFWh() => new srxh(Left, Bottom);
        public srxh YFWe() => new srxh(Right, Bottom);
        public srxh dc7A() => new srxh(Right - 1d, Top);
        public srxh qc7s() => new srxh(Left, Bottom - 1d);
        public srxh yc79() => new srxh(Right - 1d, Bottom - 1d);
        public srxh TFW0() => new srxh(X + Width / 2d, Top);
        public srxh YFWT() => new srxh(X + Width / 2d, Bottom);
        public srxh vFWO() => new srxh(Left, Y + Height / 2d);
        public srxh mFWP() => new srxh(Right, Y + Height / 2d);
        public srxh Vc7o() => new srxh(Right - 1d, Y + Height / 2d);

        /// <summary>Vertical centre.</summary>
        public double Cc7L() => Y + Height / 2d;
        /// <summary>Horizontal centre.</summary>
        public double wc7U() => X + Width / 2d;
        /// <summary>The last pixel row inside the rect: Y 0 and Height 10 give 9.</summary>
        public double sc7d() => Y + Height - 1d;
        /// <summary>The last pixel column inside the rect: X 0 and Width 10 give 9.</summary>
        public double kc7J() => X + Width - 1d;

        /// <summary>Area.</summary>
        public double gc7Z() => Width * Height;

        public bool Contains(srxh p) => !Kc7H() && p.X >= Left && p.X <= Right && p.Y >= Top && p.Y <= Bottom;

        /// <summary>True when other lies wholly inside this rect.</summary>
        public bool Tc7I(prxs other) => !Kc7H() && !other.Kc7H() && other.Left >= Left && other.Right <= Right && other.Top >= Top && other.Bottom <= Bottom;

        /// <summary>True when the two rects overlap (ranges as oc7n has them): the vertical ranges
        /// are tested first.</summary>
        public bool EFWK(prxs other) => oc7n(Bottom, Top, other.Bottom, other.Top) && oc7n(Right, Left, other.Right, other.Left);

        /// <summary>True when the two rects overlap.</summary>
        public bool bc7g(prxs other) => EFWK(other);

        /// <summary>True when the two rects overlap once each range is widened by reach (a negative
        /// reach demands overlap deeper than that).</summary>
        public bool Yc7q(prxs other, double reach) => Bottom + reach > other.Top && other.Bottom + reach > Top && Right + reach > other.Left && other.Right + reach > Left;

        /// <summary>True when the ranges [a0, a1] and [b0, b1] overlap strictly, or when a range of
        /// near-zero length lies on an end of the other, so zero-width rects on an edge meet.</summary>
        public static bool oc7n(double a1, double a0, double b1, double b0)
        {
            if (a1 > b0 && b1 > a0)
            {
                return true;
            }
            if (global::MathUtilities.MathExtensions.IsClose(a1, a0) && (global::MathUtilities.MathExtensions.IsClose(a1, b0) || global::MathUtilities.MathExtensions.IsClose(a1, b1)))
            {
                return true;
            }
            return global::MathUtilities.MathExtensions.IsClose(b1, b0) && (global::MathUtilities.MathExtensions.IsClose(b1, a0) || global::MathUtilities.MathExtensions.IsClose(b1, a1));
        }

        /// <summary>True when the segment p0-p1 meets this rect.</summary>
        public bool Vc7e(srxh p0, srxh p1)
        {
            if (Kc7H())
            {
                return false;
            }
            if (Contains(p0) || Contains(p1))
            {
                return true;
            }
            // Liang-Barsky clipping of the segment against the four sides.
            double t0 = 0d, t1 = 1d;
            double dx = p1.X - p0.X, dy = p1.Y - p0.Y;
            double[] p = { -dx, dx, -dy, dy };
            double[] q = { p0.X - Left, Right - p0.X, p0.Y - Top, Bottom - p0.Y };
            for (int i = 0; i < 4; i++)
            {
                if (p[i] == 0d)
                {
                    if (q[i] < 0d)
                    {
                        return false;
                    }
                    continue;
                }
                double t = q[i] / p[i];
                if (p[i] < 0d)
                {
                    t0 = Math.Max(t0, t);
                }
                else
                {
                    t1 = Math.Min(t1, t);
                }
                if (t0 > t1)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>The overlap of the two rects (rects that only touch give a zero-width or
        /// zero-height result at the shared edge), or the empty rect when they do not overlap.</summary>
        public prxs Intersection(prxs other)
        {
            double left = Math.Max(Left, other.Left);
            double top = Math.Max(Top, other.Top);
            double width = Math.Min(Right, other.Right) - left;
            double height = Math.Min(Bottom, other.Bottom) - top;
            return width >= 0d && height >= 0d ? new prxs(left, top, width, height) : Pc7C;
        }

        /// <summary>The size multiplied by factor, centred on this rect's centre.</summary>
        public prxs Scale(double factor) => new prxs(X + (Width - Width * factor) / 2d, Y + (Height - Height * factor) / 2d, Width * factor, Height * factor);

        /// <summary>The same size at location.</summary>
        public prxs BcjX(srxh location) => new prxs(location, Size);

        /// <summary>The same rect moved to lie inside bounds, each axis on its own and the size unchanged; a
        /// rect wider or taller than bounds keeps its left or top edge on bounds (build A: Geometry.Rect.ConstrainTo).</summary>
        public prxs VcjN(prxs bounds)
        {
            double left = X;
            double top = Y;
            if (left < bounds.X)
            {
                left = bounds.X;
            }
            else if (Right > bounds.Right)
            {
                left = Math.Max(bounds.X, bounds.Right - Width);
            }
            if (top < bounds.Y)
            {
                top = bounds.Y;
            }
            else if (Bottom > bounds.Bottom)
            {
                top = Math.Max(bounds.Y, bounds.Bottom - Height);
            }
            return new prxs(left, top, Width, Height);
        }

        /// <summary>The same size at the origin.</summary>
        public prxs Jc7W() => new prxs(0d, 0d, Width, Height);

        /// <summary>The same rect with a negative width or height turned positive.</summary>
        public prxs Gc7G() => new prxs(Math.Min(X, X + Width), Math.Min(Y, Y + Height), Math.Abs(Width), Math.Abs(Height));

        /// <summary>The rect grown so it reaches the origin: the bottom-right corner stays and the size
        /// grows by the location (build A's Geometry.Rect.ExtendToOrigin).</summary>
        public prxs Yc77() => new prxs(0d, 0d, X + Width, Y + Height);

        /// <summary>The unturned rect of the shape: a plain rect is its own.</summary>
        public prxs pFWB() => this;

        /// <summary>A plain rect bounds itself.</summary>
        public prxs BoundingRect => this;

        /// <summary>A plain rect is never turned.</summary>
        public double Rotation => 0d;

        /// <summary>Cosine of the (zero) turn.</summary>
        public double dFWr() => 1d;

        /// <summary>Sine of the (zero) turn.</summary>
        public double nFWv() => 0d;

        /// <summary>A plain rect is always axis-aligned.</summary>
        public bool HFWd() => true;

        /// <summary>The vector as fractions of the width and height.</summary>
        public srxh NFWY(srxh vector) => new srxh(vector.X / Width, vector.Y / Height);

        public zrxP.Erx4 Translate(srxh delta) => this + delta;

        /// <summary>The rect as a rotated rect turned by angle degrees about its centre.</summary>
        public qrxm.Irxp oFWm(double angle) => new qrxm.Irxp(this, angle);

        /// <summary>Every component rounded down to a whole number.</summary>
        public prxs bc7r() => new prxs(Math.Floor(X), Math.Floor(Y), Math.Floor(Width), Math.Floor(Height));

        /// <summary>The rect grown outward to whole units; with pad, an edge that lands on an odd
        /// unit moves one more unit outward (build A's Geometry.Rect.ToPixelBounds(pad), which
        /// build A's twin of LrK2.ErKC.hnVH calls as WA5K(true)).</summary>
        public prxs wcj8(bool pad)
        {
            if (Kc7H())
            {
                return this;
            }
            double left = FloorUnit(Left);
            double top = FloorUnit(Top);
            double right = CeilingUnit(Right);
            double bottom = CeilingUnit(Bottom);
            if (pad)
            {
                if (global::MathUtilities.MathExtensions.IsOddMultiple(left)) left -= 1d;
                if (global::MathUtilities.MathExtensions.IsOddMultiple(top)) top -= 1d;
                if (global::MathUtilities.MathExtensions.IsOddMultiple(right)) right += 1d;
                if (global::MathUtilities.MathExtensions.IsOddMultiple(bottom)) bottom += 1d;
            }
            return new prxs(left, top, Math.Max(right - left, 0d), Math.Max(bottom - top, 0d));
        }

        /// <summary>A value just under the next unit, such as 2.9999999, is kept rather than floored
        /// to 2 (as build A's ToPixelBounds, build C's Qxqy.lWMF and build B's Irxp floor).</summary>
        private static double FloorUnit(double value)
        {
            double floor = Math.Floor(value);
            return Math.Abs(value - floor - 1d) < 1e-05 ? value : floor;
        }

        /// <summary>A value just over a unit, such as 3.0000001, is kept rather than raised to 4.</summary>
        private static double CeilingUnit(double value)
        {
            double ceiling = Math.Ceiling(value);
            return Math.Abs(ceiling - value - 1d) < 1e-05 ? value : ceiling;
        }

        /// <summary>Location and size rounded to digits, halves away from zero (as build B's
        /// MathExtensions.Round and build A's Geometry.Rect.Round do).</summary>
        public prxs Vcjt(int digits) => new prxs(Math.Round(X, digits, MidpointRounding.AwayFromZero), Math.Round(Y, digits, MidpointRounding.AwayFromZero), Math.Round(Width, digits, MidpointRounding.AwayFromZero), Math.Round(Height, digits, MidpointRounding.AwayFromZero));

        /// <summary>Location and size rounded to digits.</summary>
        public prxs xcjz(int digits) => Vcjt(digits);

        /// <summary>The same rect, at least as large as size (grown from its top-left).</summary>
        public prxs Xcj0(wrnp size) => new prxs(X, Y, Math.Max(Width, size.Width), Math.Max(Height, size.Height));

        public void ecjb(out double x, out double y, out double width, out double height)
        {
            x = X;
            y = Y;
            width = Width;
            height = Height;
        }

        /// <summary>The transform that maps the unit square onto this rect.</summary>
        public NU7.LU5 qFWI()
        {
            NU7.LU5 m = default(NU7.LU5);
            m.L2Ij(Width);
            m.W2Ic(Height);
            m.A2Ie(X);
            m.q2Il(Y);
            return m;
        }

        /// <summary>Grown by d on every side.</summary>
        public static prxs operator +(prxs r, double d) => new prxs(r.X - d, r.Y - d, r.Width + 2d * d, r.Height + 2d * d);
        /// <summary>Shrunk by d on every side.</summary>
        public static prxs operator -(prxs r, double d) => r + (-d);
        public static prxs operator +(prxs r, srxh p) => new prxs(r.X + p.X, r.Y + p.Y, r.Width, r.Height);
        public static prxs operator -(prxs r, srxh p) => new prxs(r.X - p.X, r.Y - p.Y, r.Width, r.Height);
        /// <summary>Grown by size: the width to the right, the height downward.</summary>
        public static prxs operator +(prxs r, wrnp s) => new prxs(r.X, r.Y, r.Width + s.Width, r.Height + s.Height);
        /// <summary>Shrunk by a thickness on each side.</summary>
        /// <summary>Grown by a thickness on each side.</summary>
        public static prxs operator +(prxs r, NrVy.prKz t) => new prxs(r.X - t.Left, r.Y - t.Top, r.Width + t.Left + t.Right, r.Height + t.Top + t.Bottom);
        /// <summary>Shrunk by size: the width from the right, the height from the bottom.</summary>
        public static prxs operator -(prxs r, wrnp s) => new prxs(r.X, r.Y, r.Width - s.Width, r.Height - s.Height);
        /// <summary>Adds each of the four values, e.g. (6, 5, -6, -5) moves the corner in and keeps the far edges.</summary>
        public static prxs operator +(prxs a, prxs b) => new prxs(a.X + b.X, a.Y + b.Y, a.Width + b.Width, a.Height + b.Height);
        /// <summary>Subtracts each of the four values, e.g. (-2, -2, 4, 4) shrinks the rectangle by 2 on every side.</summary>
        public static prxs operator -(prxs a, prxs b) => new prxs(a.X - b.X, a.Y - b.Y, a.Width - b.Width, a.Height - b.Height);
        public static prxs operator -(prxs r, NrVy.prKz t) => new prxs(r.X + t.Left, r.Y + t.Top, r.Width - t.Left - t.Right, r.Height - t.Top - t.Bottom);
        public static prxs operator *(prxs r, double d) => new prxs(r.X * d, r.Y * d, r.Width * d, r.Height * d);
        public static prxs operator /(prxs r, double d) => new prxs(r.X / d, r.Y / d, r.Width / d, r.Height / d);

        public static bool operator ==(prxs a, prxs b) => a.X == b.X && a.Y == b.Y && a.Width == b.Width && a.Height == b.Height;
        public static bool operator !=(prxs a, prxs b) => !(a == b);

        public static implicit operator prxs(ValueTuple<double, double, double, double> t) => new prxs(t.Item1, t.Item2, t.Item3, t.Item4);
        public static explicit operator prxs(ValueTuple<srxh, wrnp> t) => new prxs(t.Item1, t.Item2);

        public bool Equals(prxs other) => X.Equals(other.X) && Y.Equals(other.Y) && Width.Equals(other.Width) && Height.Equals(other.Height);
        public override bool Equals(object obj) => obj is prxs r && Equals(r);
        public override int GetHashCode() => ((X.GetHashCode() * 397 ^ Y.GetHashCode()) * 397 ^ Width.GetHashCode()) * 397 ^ Height.GetHashCode();
        public override string ToString() => Location.xcju() + " " + Size.ToString();
    }
}
