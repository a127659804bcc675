namespace irxv
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using Quaratia.Platform;

    /// <summary>
    /// Build B's point and vector type: two doubles, with the vector arithmetic the geometry code
    /// uses (sum, difference, scaling, dot product with *, cross product with ^).
    /// </summary>
    public struct srxh : IEquatable<srxh>
    {
        public double X { get; set; }
        public double Y { get; set; }

        public srxh(double x, double y)
        {
            X = x;
            Y = y;
        }

        /// <summary>The origin (and the zero vector).</summary>
        public static readonly srxh BcjK = new srxh(0d, 0d);

        /// <summary>The "not set" point: both coordinates NaN. Kcjm tells it apart.</summary>
        public static readonly srxh TcjZ = new srxh(double.NaN, double.NaN);

        /// <summary>One unit to the right and one unit down.</summary>
        public static readonly srxh EcjT = new srxh(1d, 1d);

        /// <summary>
        /// The unit step of each direction (diagonals combine both axes); Up is negative Y, as on
        /// the screen.
        /// </summary>
        public static readonly IReadOnlyDictionary<Direction, srxh> ycjP = new Dictionary<Direction, srxh>
        {
            { Direction.None, new srxh(0d, 0d) },
            { Direction.Left, new srxh(-1d, 0d) },
            { Direction.Right, new srxh(1d, 0d) },
            { Direction.Up, new srxh(0d, -1d) },
            { Direction.Down, new srxh(0d, 1d) },
            { Direction.Left | Direction.Up, new srxh(-1d, -1d) },
            { Direction.Right | Direction.Up, new srxh(1d, -1d) },
            { Direction.Left | Direction.Down, new srxh(-1d, 1d) },
            { Direction.Right | Direction.Down, new srxh(1d, 1d) },
        };

        /// <summary>True for the "not set" point TcjZ (both coordinates NaN).</summary>
        public bool Kcjm() => double.IsNaN(X) && double.IsNaN(Y);

        /// <summary>True when either coordinate is NaN.</summary>
        public bool jcjQ() => double.IsNaN(X) || double.IsNaN(Y);

        /// <summary>True for the zero vector, each axis within 1E-05 (the other builds' Vector2D.IsZero).</summary>
        public bool Ncjx() => this == BcjK;

        /// <summary>Squared length.</summary>
        public double Vcji() => X * X + Y * Y;

        /// <summary>Length.</summary>
        public double VcjF() => Math.Sqrt(X * X + Y * Y);

        /// <summary>
        /// Manhattan length |X| + |Y| (build C's IWMh and build A's rAPz at the same sites, the readable
        /// Vector2D.ManhattanLength); VcjF is the Euclidean length.
        /// </summary>
        public double Kcj3() => Math.Abs(X) + Math.Abs(Y);

        /// <summary>Same X within 1E-05 (a vertical pair), as the other builds' Vector2D.XEquals.</summary>
        public bool Jcjc(srxh p) => Math.Abs(X - p.X) < 1E-05;

        /// <summary>Same Y within 1E-05 (a horizontal pair), as the other builds' Vector2D.YEquals.</summary>
        public bool McjE(srxh p) => Math.Abs(Y - p.Y) < 1E-05;

        /// <summary>Equality as Equals sees it: NaN coordinates equal NaN coordinates.</summary>
        public bool ycjY(srxh p) => Equals(p);

        public srxh kcrv(int digits, MidpointRounding mode) => new srxh(Math.Round(X, digits, mode), Math.Round(Y, digits, mode));

        /// <summary>"x,y" with the invariant culture, as SVG point lists write it.</summary>
        public string Icjl() => X.ToString(CultureInfo.InvariantCulture) + "," + Y.ToString(CultureInfo.InvariantCulture);

        /// <summary>"(x, y)" for debug text.</summary>
        public string xcju() => "(" + X.ToString(CultureInfo.InvariantCulture) + ", " + Y.ToString(CultureInfo.InvariantCulture) + ")";

        /// <summary>
        /// The perpendicular of the same length: (-Y, X) when neg is true, (Y, -X) otherwise, as
        /// the other builds' Vector2D.Perpendicular(counterClockwise) gives it.
        /// </summary>
        public srxh IcjR(bool neg) => neg ? new srxh(-Y, X) : new srxh(Y, -X);

        /// <summary>A copy of the point with near-zero parts snapped to zero, as C's Vector2D.Sanitize
        /// stands where B's path commands call this (EllipticalSectorArcParameters against QrVz).</summary>
        public srxh Bcj1() => new srxh(global::MathUtilities.MathExtensions.ZeroIfNearZero(X), global::MathUtilities.MathExtensions.ZeroIfNearZero(Y));

        /// <summary>The vector as a size (width X, height Y).</summary>
        public xrnm.wrnp qcjG() => new xrnm.wrnp(X, Y);

        /// <summary>True when the two vectors are parallel: the squared sine of their angle (cross
        /// squared over both squared lengths) is under tolerance, as the other builds'
        /// Vector2D.IsParallelTo has it.</summary>
        public bool bcjS(srxh v, double tolerance)
        {
            double cross = X * v.Y - Y * v.X;
            return cross * cross / (Vcji() * v.Vcji()) < tolerance;
        }

        /// <summary>Cross product (the z of the 3D cross product).</summary>
        public double Ucj5(srxh v) => X * v.Y - Y * v.X;

        /// <summary>The rectangle spanned by this point and p, whatever their order.</summary>
        public DrxM.prxs LcjO(srxh p) => new DrxM.prxs(Math.Min(X, p.X), Math.Min(Y, p.Y), Math.Abs(p.X - X), Math.Abs(p.Y - Y));

        public srxh ocrV(double dx, double dy) => new srxh(X + dx, Y + dy);

        /// <summary>Componentwise maximum.</summary>
        public srxh ccr0(srxh p) => new srxh(Math.Max(X, p.X), Math.Max(Y, p.Y));

        /// <summary>Componentwise minimum.</summary>
        public srxh McrC(srxh limit) => new srxh(Math.Min(X, limit.X), Math.Min(Y, limit.Y));

        /// <summary>The point moved to the nearest place inside r.</summary>
        public srxh Ccr8(DrxM.prxs r) => new srxh(Math.Min(Math.Max(X, r.Left), r.Right), Math.Min(Math.Max(Y, r.Top), r.Bottom));

        /// <summary>
        /// A square of the given side whose point named by position (as the rect indexer names
        /// it) lands on this point, as the other builds' Vector2D.SquareAt does: BottomRight puts
        /// the square above and left of the point, Center centres it.
        /// </summary>
        public DrxM.prxs Qcj2(double size, Position position)
        {
            double x = (position & Position.Right) != 0 ? X - size : (position & Position.Left) != 0 ? X : X - size / 2d;
            double y = (position & Position.Bottom) != 0 ? Y - size : (position & Position.Top) != 0 ? Y : Y - size / 2d;
            return new DrxM.prxs(x, y, size, size);
        }

        /// <summary>Rotation by the angle given as sin and cos about center.</summary>
        public static NU7.LU5 Gcj4(srxh center, double sin, double cos)
        {
            NU7.LU5 m = default(NU7.LU5);
            m.L2Ij(cos);
            m.U2IO(-sin);
            m.e2Iq(sin);
            m.W2Ic(cos);
            m.A2Ie(center.X - (cos * center.X - sin * center.Y));
            m.q2Il(center.Y - (sin * center.X + cos * center.Y));
            return m;
        }

        /// <summary>
        /// The scale by sx along axis p and sy along axis q: into the frame of p and q, scaled, and
        /// back (as A's and C's first-commit CreateAxisScale).
        /// </summary>
        public static NU7.LU5 Acjd(srxh p, srxh q, double sx, double sy)
        {
            NU7.LU5 basis = default(NU7.LU5);
            basis.L2Ij(p.X);
            basis.U2IO(q.X);
            basis.e2Iq(p.Y);
            basis.W2Ic(q.Y);
            NU7.LU5 scale = default(NU7.LU5);
            scale.L2Ij(sx);
            scale.W2Ic(sy);
            return basis * scale * basis.D2c8();
        }

        public static srxh operator +(srxh a, srxh b) => new srxh(a.X + b.X, a.Y + b.Y);
        public static srxh operator -(srxh a, srxh b) => new srxh(a.X - b.X, a.Y - b.Y);
        public static srxh operator -(srxh a) => new srxh(-a.X, -a.Y);
        public static srxh operator +(srxh a, double d) => new srxh(a.X + d, a.Y + d);
        public static srxh operator -(srxh a, double d) => new srxh(a.X - d, a.Y - d);
        public static srxh operator *(srxh a, double d) => new srxh(a.X * d, a.Y * d);
        public static srxh operator *(double d, srxh a) => new srxh(a.X * d, a.Y * d);
        public static srxh operator /(srxh a, double d) => new srxh(a.X / d, a.Y / d);

        /// <summary>Dot product.</summary>
        public static double operator *(srxh a, srxh b) => a == BcjK || b == BcjK ? 0d : a.X * b.X + a.Y * b.Y;

        /// <summary>Cross product.</summary>
        public static double operator ^(srxh a, srxh b) => a == BcjK || b == BcjK ? 0d : a.X * b.Y - a.Y * b.X;

        public static srxh operator +(srxh a, xrnm.wrnp s) => new srxh(a.X + s.Width, a.Y + s.Height);
        public static srxh operator *(srxh a, xrnm.wrnp s) => new srxh(a.X * s.Width, a.Y * s.Height);
        public static srxh operator /(srxh a, xrnm.wrnp s) => new srxh(a.X / s.Width, a.Y / s.Height);

        /// <summary>Each axis within 1E-05, as the other builds' Vector2D == compares.</summary>
        public static bool operator ==(srxh a, srxh b) => Math.Abs(a.X - b.X) < 1E-05 && Math.Abs(a.Y - b.Y) < 1E-05;
        public static bool operator !=(srxh a, srxh b) => !(a == b);

        public static explicit operator srxh(ValueTuple<double, double> t) => new srxh(t.Item1, t.Item2);

        public bool Equals(srxh other) => X.Equals(other.X) && Y.Equals(other.Y);
        public override bool Equals(object obj) => obj is srxh p && Equals(p);
        public override int GetHashCode() => X.GetHashCode() * 397 ^ Y.GetHashCode();
        public override string ToString() => xcju();
    }
}
