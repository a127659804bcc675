using System;
using Quaratia.Platform;
using nxqb;

namespace gxqi
{
    /// <summary>
    /// The axis-aligned rectangle of build C: a location and a size, in doubles. Build A's
    /// Geometry.Rect is the same type; this follows it member for member under the names build C's
    /// callers use. The point and transform members named *Ch* are the IPointQuad shape members
    /// (SxqS.SxqM, the rotated rectangle, carries the same names); for a rect they have no rotation.
    /// </summary>
    public struct Qxqy : IPointQuad
    {
        private double x;
        private double y;
        private double width;
        private double height;

        /// <summary>The empty rect (0, 0, 0, 0).</summary>
        public static readonly Qxqy rWyH;
        /// <summary>The unit rect (0, 0, 1, 1).</summary>
        public static readonly Qxqy LWyF;
        /// <summary>The rect whose every component is NaN, used as "no bounds yet".</summary>
        public static readonly Qxqy BWy2;
        /// <summary>The largest rect, centred on the origin, whose left plus width stays finite.</summary>
        public static readonly Qxqy PWyV;

        // The parameters carry the property names, as callers name them (new Qxqy(X: 0, ...)).
        public Qxqy(double X, double Y, double Width, double Height)
        {
            this.x = X;
            this.y = Y;
            this.width = Width;
            this.height = Height;
        }

        public Qxqy(global::Geometry.Vector2D location, global::Quaratia.SizeD size)
            : this(location.X, location.Y, size.Width, size.Height)
        {
        }

        public Qxqy(global::Geometry.Vector2D location, double width, double height)
            : this(location.X, location.Y, width, height)
        {
        }

        public Qxqy(double x, double y, global::Quaratia.SizeD size)
            : this(x, y, size.Width, size.Height)
        {
        }

        /// <summary>
        /// Position is a flag set, so corners are asked for by combining an edge with Top or
        /// Bottom. Any other combination, including None, gives the NaN point.
        /// </summary>
        public global::Geometry.Vector2D this[Position position]
        {
            get
            {
                switch (position)
                {
                    case Position.Left:
                        return eChK();
                    case Position.Top:
                        return hCho();
                    case Position.Top | Position.Left:
                        return wChI();
                    case Position.Right:
                        return yChj();
                    case Position.Top | Position.Right:
                        return dCh9();
                    case Position.Bottom:
                        return kChp();
                    case Position.Bottom | Position.Left:
                        return LChf();
                    case Position.Bottom | Position.Right:
                        return QChL();
                    case Position.Center:
                        return Center;
                    default:
                        return global::Geometry.Vector2D.NaN;
                }
            }
        }

        public double X
        {
            readonly get { return x; }
            set { x = value; }
        }

        public double Y
        {
            readonly get { return y; }
            set { y = value; }
        }

        public double Width
        {
            readonly get { return width; }
            set { width = value; }
        }

        public double Height
        {
            readonly get { return height; }
            set { height = value; }
        }

        public double Left => X;

        public double Top => Y;

        public double Right => X + Width;

        public double Bottom => Y + Height;

        /// <summary>
        /// The last pixel column inside the rect: X 0 and Width 10 give 9.
        /// </summary>
        public double RWyv()
        {
            return X + Width - 1d;
        }

        /// <summary>
        /// The last pixel row inside the rect: Y 0 and Height 10 give 9.
        /// </summary>
        public double fWym()
        {
            return Y + Height - 1d;
        }

        public global::Geometry.Vector2D wChI()
        {
            return new global::Geometry.Vector2D(Left, Top);
        }

        public global::Geometry.Vector2D dCh9()
        {
            return new global::Geometry.Vector2D(Right, Top);
        }

        /// <summary>The top-right pixel inside the rect (one unit left of the right edge).</summary>
        public global::Geometry.Vector2D bWyB()
        {
            return new global::Geometry.Vector2D(RWyv(), Top);
        }

        public global::Geometry.Vector2D LChf()
        {
            return new global::Geometry.Vector2D(Left, Bottom);
        }

        public global::Geometry.Vector2D QChL()
        {
            return new global::Geometry.Vector2D(Right, Bottom);
        }

        /// <summary>The bottom-left pixel inside the rect (one unit above the bottom edge).</summary>
        public global::Geometry.Vector2D mWyu()
        {
            return new global::Geometry.Vector2D(Left, fWym());
        }

        /// <summary>The bottom-right pixel inside the rect.</summary>
        public global::Geometry.Vector2D rWy4()
        {
            return new global::Geometry.Vector2D(RWyv(), fWym());
        }

        /// <summary>The horizontal centre.</summary>
        public double fWyR()
        {
            return Left + Width / 2d;
        }

        /// <summary>The vertical centre.</summary>
        public double fWya()
        {
            return Top + Height / 2d;
        }

        /// <summary>The middle of the left edge.</summary>
        public global::Geometry.Vector2D eChK()
        {
            return new global::Geometry.Vector2D(Left, fWya());
        }

        /// <summary>The middle of the top edge.</summary>
        public global::Geometry.Vector2D hCho()
        {
            return new global::Geometry.Vector2D(fWyR(), Top);
        }

        /// <summary>The middle of the right edge.</summary>
        public global::Geometry.Vector2D yChj()
        {
            return new global::Geometry.Vector2D(Right, fWya());
        }

        /// <summary>The middle of the last pixel column inside the rect.</summary>
        public global::Geometry.Vector2D oWyg()
        {
            return new global::Geometry.Vector2D(RWyv(), fWya());
        }

        /// <summary>The middle of the bottom edge.</summary>
        public global::Geometry.Vector2D kChp()
        {
            return new global::Geometry.Vector2D(fWyR(), Bottom);
        }

        public global::Geometry.Vector2D Center => new global::Geometry.Vector2D(Left + Width / 2d, Top + Height / 2d);

        public global::Geometry.Vector2D Location
        {
            get
            {
                return new global::Geometry.Vector2D(X, Y);
            }
            set
            {
                X = value.X;
                Y = value.Y;
            }
        }

        public global::Quaratia.SizeD Size
        {
            get
            {
                return new global::Quaratia.SizeD(Width, Height);
            }
            set
            {
                Height = value.Height;
                Width = value.Width;
            }
        }

        /// <summary>The area, width times height.</summary>
        public double pWy1()
        {
            return Height * Width;
        }

        /// <summary>The same rect moved so its location is given.</summary>
        public Qxqy FWM7(global::Geometry.Vector2D location)
        {
            return new Qxqy(location, Size);
        }

        /// <summary>The same rect with the size given; the location stays.</summary>
        public Qxqy mWMo(global::Quaratia.SizeD size)
        {
            return new Qxqy(Location, size);
        }

        /// <summary>
        /// By default, a rect counts as empty when either side is within 1e-05 of zero. With both
        /// set, both sides must be near zero.
        /// </summary>
        public bool IsEmpty(bool both = false)
        {
            if (both)
            {
                return global::Shared.Numerics.NumberExtensions.IsZero(Width, 1e-05) && global::Shared.Numerics.NumberExtensions.IsZero(Height, 1e-05);
            }
            return global::Shared.Numerics.NumberExtensions.IsZero(Width, 1e-05) || global::Shared.Numerics.NumberExtensions.IsZero(Height, 1e-05);
        }

        /// <summary>Equal to the empty rect within the 1e-05 tolerance.</summary>
        public bool aWyE()
        {
            return this == rWyH;
        }

        /// <summary>Every component is NaN (the BWy2 rect); one NaN alone is not enough.</summary>
        public bool LWyC()
        {
            return double.IsNaN(X) && double.IsNaN(Y) && double.IsNaN(Width) && double.IsNaN(Height);
        }

        /// <summary>Any component is NaN.</summary>
        public bool jWyl()
        {
            return double.IsNaN(X) || double.IsNaN(Y) || double.IsNaN(Width) || double.IsNaN(Height);
        }

        /// <summary>
        /// The scale comes from the size and the translation from the location, so unit
        /// coordinates map into this rect.
        /// </summary>
        public global::Geometry.AffineTransform RChr()
        {
            global::Geometry.AffineTransform matrix = default(global::Geometry.AffineTransform);
            matrix.SetM11(Width);
            matrix.SetM12(0d);
            matrix.SetM21(0d);
            matrix.SetM22(Height);
            matrix.SetOffsetX(X);
            matrix.SetOffsetY(Y);
            return matrix;
        }

        public static implicit operator Qxqy((double Item1, double Item2, double Item3, double Item4) a)
        {
            return new Qxqy(a.Item1, a.Item2, a.Item3, a.Item4);
        }

        public static implicit operator Qxqy((global::Geometry.Vector2D Item1, global::Quaratia.SizeD Item2) a)
        {
            return new Qxqy(a.Item1, a.Item2);
        }

        public void tWM8(out double x, out double y, out double width, out double height)
        {
            x = X;
            y = Y;
            width = Width;
            height = Height;
        }

        public static Qxqy operator +(Qxqy a, Qxqy b)
        {
            return new Qxqy(a.Location + b.Location, a.Size + b.Size);
        }

        public static Qxqy operator -(Qxqy a, Qxqy b)
        {
            return new Qxqy(a.Location - b.Location, a.Size - b.Size);
        }

        public static Qxqy operator +(Qxqy a, global::Geometry.Vector2D b)
        {
            return new Qxqy(a.Location + b, a.Size);
        }

        public static Qxqy operator -(Qxqy a, global::Geometry.Vector2D b)
        {
            return new Qxqy(a.Location - b, a.Size);
        }

        public static Qxqy operator +(Qxqy a, global::Quaratia.SizeD b)
        {
            return new Qxqy(a.Location, a.Size + b);
        }

        public static Qxqy operator -(Qxqy a, global::Quaratia.SizeD b)
        {
            return new Qxqy(a.Location, a.Size - b);
        }

        /// <summary>
        /// Grows the rect by a margin: the location moves back by b.Left and b.Top and the size
        /// grows by b.Width and b.Height. The - operator below reverses it exactly.
        /// </summary>
        public static Qxqy operator +(Qxqy a, global::Quaratia.RectD b)
        {
            return new Qxqy(a.Left - b.Left, a.Top - b.Top, a.Width + b.Width, a.Height + b.Height);
        }

        public static Qxqy operator -(Qxqy a, global::Quaratia.RectD b)
        {
            return new Qxqy(a.Left + b.Left, a.Top + b.Top, a.Width - b.Width, a.Height - b.Height);
        }

        /// <summary>
        /// Grows the rect by b on every side, so width and height each grow by 2b:
        /// (10,10,20,20) + 2 gives (8,8,24,24). A negative b shrinks it.
        /// </summary>
        public static Qxqy operator +(Qxqy a, double b)
        {
            return new Qxqy(a.Location - b, a.Size + b * 2d);
        }

        /// <summary>
        /// Shrinks the rect by b on every side; nothing clamps a size that turns negative.
        /// </summary>
        public static Qxqy operator -(Qxqy a, double b)
        {
            return new Qxqy(a.Location + b, a.Size - b * 2d);
        }

        public IPointQuad Plus(double delta)
        {
            return this + delta;
        }

        public IPointQuad Minus(double delta)
        {
            return this - delta;
        }

        public static Qxqy operator *(Qxqy a, double b)
        {
            return new Qxqy(a.X * b, a.Y * b, a.Width * b, a.Height * b);
        }

        public static Qxqy operator /(Qxqy a, double b)
        {
            return new Qxqy(a.X / b, a.Y / b, a.Width / b, a.Height / b);
        }

        /// <summary>
        /// Scales the size by factor and centres the result on this rect's centre.
        /// </summary>
        public Qxqy Scale(double factor)
        {
            global::Quaratia.SizeD size = Size * factor;
            return new Qxqy(new global::Geometry.Vector2D(X + (Width - size.Width) / 2d, Y + (Height - size.Height) / 2d), size);
        }

        /// <summary>The size grown to at least the given size on each axis.</summary>
        public Qxqy xWM9(global::Quaratia.SizeD size)
        {
            return new Qxqy(Location, Size.Max(size));
        }

        /// <summary>
        /// Left and top are rounded down and right and bottom up (values already within 1e-05 of
        /// a whole number stay), then width and height are worked out again from the edges. With
        /// pad, each edge that lands on an odd number moves one unit outward (build A's
        /// Geometry.Rect.ToPixelBounds tests the edges with its IsOdd, XVuG.zVuS).
        /// </summary>
        public Qxqy lWMF(bool pad = false)
        {
            double left = FloorPixel(X);
            double top = FloorPixel(Y);
            double right = CeilingPixel(Right);
            double bottom = CeilingPixel(Bottom);
            if (pad)
            {
                if (global::Shared.Numerics.NumberExtensions.IsOdd(left))
                {
                    left = left - 1d;
                }
                if (global::Shared.Numerics.NumberExtensions.IsOdd(top))
                {
                    top = top - 1d;
                }
                if (global::Shared.Numerics.NumberExtensions.IsOdd(right))
                {
                    right = right + 1d;
                }
                if (global::Shared.Numerics.NumberExtensions.IsOdd(bottom))
                {
                    bottom = bottom + 1d;
                }
            }
            return new Qxqy(left, top, right - left, bottom - top);
        }

        private static double FloorPixel(double value)
        {
            return global::Shared.Numerics.NumberExtensions.FloorTolerant(value);
        }

        private static double CeilingPixel(double value)
        {
            return global::Shared.Numerics.NumberExtensions.CeilingTolerant(value);
        }

        /// <summary>Every component rounded to the digits, halves away from zero.</summary>
        public Qxqy MWMV(int digits = 0)
        {
            return new Qxqy(global::Shared.Numerics.NumberExtensions.Round(X, digits), global::Shared.Numerics.NumberExtensions.Round(Y, digits), global::Shared.Numerics.NumberExtensions.Round(Width, digits), global::Shared.Numerics.NumberExtensions.Round(Height, digits));
        }

        /// <summary>Every component rounded to the digits (the quantized rect).</summary>
        public Qxqy vWM2(int digits = 0)
        {
            return new Qxqy(global::Shared.Numerics.NumberExtensions.Round(X, digits, MidpointRounding.AwayFromZero), global::Shared.Numerics.NumberExtensions.Round(Y, digits, MidpointRounding.AwayFromZero), global::Shared.Numerics.NumberExtensions.Round(Width, digits, MidpointRounding.AwayFromZero), global::Shared.Numerics.NumberExtensions.Round(Height, digits, MidpointRounding.AwayFromZero));
        }

        /// <summary>Every component rounded down to a whole number.</summary>
        public Qxqy mWMf()
        {
            return new Qxqy(Math.Floor(X), Math.Floor(Y), Math.Floor(Width), Math.Floor(Height));
        }

        /// <summary>
        /// The same area with a non-negative size: a negative width or height moves the location
        /// to the other edge, e.g. (10,10,-4,6) gives (6,10,4,6).
        /// </summary>
        public Qxqy Normalized()
        {
            return new Qxqy(Math.Min(X, X + Width), Math.Min(Y, Y + Height), Math.Abs(Width), Math.Abs(Height));
        }

        /// <summary>The same rect moved by the offset.</summary>
        public Qxqy UWMd(global::Geometry.Vector2D offset)
        {
            return this + offset;
        }

        /// <summary>
        /// The same rect moved to lie inside bounds, each axis on its own and the size unchanged; a
        /// rect wider or taller than bounds keeps its left or top edge on bounds (build A:
        /// Geometry.Rect.ConstrainTo).
        /// </summary>
        public Qxqy UWMd(Qxqy bounds)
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
            return new Qxqy(left, top, Width, Height);
        }

        public IPointQuad Translate(global::Geometry.Vector2D offset)
        {
            return this + offset;
        }

        /// <summary>
        /// The anchor point stays fixed while the size changes by delta: (0,0,10,10) with delta
        /// (4,2) and anchor BottomRight becomes (-4,-2,14,12).
        /// </summary>
        public Qxqy tWM5(global::Quaratia.SizeD delta, Position anchor)
        {
            Qxqy resized = this + delta;
            return resized + (this[anchor] - resized[anchor]);
        }

        /// <summary>A copy of the rect moved to the origin.</summary>
        public Qxqy WWyQ()
        {
            return new Qxqy(global::Geometry.Vector2D.Zero, Size);
        }

        /// <summary>
        /// Grows the rect so it reaches the origin: the bottom-right corner stays and the size
        /// grows by the location.
        /// </summary>
        public Qxqy pWMe()
        {
            global::Geometry.Vector2D location = Location;
            return tWM5(location.ToSize(), Position.BottomRight);
        }

        public static bool operator ==(Qxqy a, Qxqy b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(Qxqy a, Qxqy b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            if (obj is Qxqy rect)
            {
                return Equals(rect);
            }
            return false;
        }

        /// <summary>Components are compared with a tolerance of 1e-05 each.</summary>
        public bool Equals(Qxqy other)
        {
            return global::Shared.Numerics.NumberExtensions.IsNear(X, other.X, 1e-05)
                && global::Shared.Numerics.NumberExtensions.IsNear(Y, other.Y, 1e-05)
                && global::Shared.Numerics.NumberExtensions.IsNear(Width, other.Width, 1e-05)
                && global::Shared.Numerics.NumberExtensions.IsNear(Height, other.Height, 1e-05);
        }

        public override int GetHashCode()
        {
            int hash = X.GetHashCode() * 397;
            hash = (hash ^ Y.GetHashCode()) * 397;
            hash = (hash ^ Width.GetHashCode()) * 397;
            return hash ^ Height.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}, {1}, {2}, {3}", X, Y, Width, Height);
        }

        /// <summary>Edges count as inside.</summary>
        public bool Contains(global::Geometry.Vector2D point)
        {
            return global::Shared.Numerics.NumberExtensions.IsBetween(point.X, Left, Right, true) && global::Shared.Numerics.NumberExtensions.IsBetween(point.Y, Top, Bottom, true);
        }

        /// <summary>
        /// Only the top-left and bottom-right corners of other are tested, so other should have a
        /// non-negative size.
        /// </summary>
        public bool Contains(Qxqy other)
        {
            if (!Contains(other.wChI()))
            {
                return false;
            }
            return Contains(other.QChL());
        }

        /// <summary>Whether other lies within this rect (see Contains).</summary>
        public bool qWMp(Qxqy other)
        {
            return Contains(other);
        }

        /// <summary>The rect is its own bounding rect.</summary>
        public Qxqy RCh7()
        {
            return this;
        }

        public Qxqy BoundingRect => this;

        /// <summary>A copy of the rect moved to the origin, as a shape.</summary>
        public IPointQuad eChA()
        {
            return new Qxqy(global::Geometry.Vector2D.Zero, Size);
        }

        public double Rotation => 0d;

        /// <summary>
        /// Rects that only touch give a zero-width or zero-height result at the shared edge; the
        /// empty rect comes back only when the overlap would be negative on some axis.
        /// </summary>
        public Qxqy Intersection(Qxqy rect)
        {
            double left = Math.Max(Left, rect.Left);
            double top = Math.Max(Top, rect.Top);
            double width = Math.Min(Right, rect.Right) - left;
            double height = Math.Min(Bottom, rect.Bottom) - top;
            if (width >= 0d && height >= 0d)
            {
                return new Qxqy(left, top, width, height);
            }
            return rWyH;
        }

        /// <summary>
        /// The rect cut by fractional insets: start moves the top-left corner in by that share of
        /// the size, end (zero or negative) moves the bottom-right corner in the same way.
        /// </summary>
        public Qxqy ApplyInsets(global::Geometry.Vector2D start, global::Geometry.Vector2D end)
        {
            return new Qxqy(X + start.X * Width, Y + start.Y * Height, Width * (1d - start.X + end.X), Height * (1d - start.Y + end.Y));
        }

        public bool MChw(Qxqy other)
        {
            return RWMn(other);
        }

        /// <summary>
        /// The vertical ranges are tested first, and the horizontal test runs only when they meet.
        /// </summary>
        public bool RWMn(Qxqy other)
        {
            if (!zWM6(Bottom, Top, other.Bottom, other.Top))
            {
                return false;
            }
            return zWM6(Right, Left, other.Right, other.Left);
        }

        /// <summary>
        /// The tolerance widens both ranges: a positive value lets rects close together count as
        /// overlapping, a negative one demands overlap deeper than that.
        /// </summary>
        public bool qWMU(Qxqy other, double tolerance)
        {
            if (!RangesOverlapWithin(Bottom, Top, other.Bottom, other.Top, tolerance))
            {
                return false;
            }
            return RangesOverlapWithin(Right, Left, other.Right, other.Left, tolerance);
        }

        private static bool RangesOverlapWithin(double end1, double start1, double end2, double start2, double tolerance)
        {
            return end1 + tolerance > start2 && end2 + tolerance > start1;
        }

        /// <summary>
        /// A strict overlap passes first. After that, a range of near-zero length still counts when
        /// it lies on an endpoint of the other range, so zero-width rects on an edge intersect.
        /// </summary>
        public static bool zWM6(double end1, double start1, double end2, double start2)
        {
            if (RangesOverlap(end1, start1, end2, start2))
            {
                return true;
            }
            if (global::Shared.Numerics.NumberExtensions.IsNear(end1, start1, 1e-05))
            {
                if (global::Shared.Numerics.NumberExtensions.IsNear(end1, start2, 1e-05))
                {
                    return true;
                }
                if (global::Shared.Numerics.NumberExtensions.IsNear(end1, end2, 1e-05))
                {
                    return true;
                }
            }
            if (global::Shared.Numerics.NumberExtensions.IsNear(end2, start2, 1e-05))
            {
                if (global::Shared.Numerics.NumberExtensions.IsNear(end2, start1, 1e-05))
                {
                    return true;
                }
                return global::Shared.Numerics.NumberExtensions.IsNear(end2, end1, 1e-05);
            }
            return false;
        }

        private static bool RangesOverlap(double end1, double start1, double end2, double start2)
        {
            return end1 > start2 && end2 > start1;
        }

        /// <summary>
        /// Whether the segment from start to end crosses the rect. Segments whose ends both lie
        /// beyond one edge are rejected first; the rest are clipped against both axes.
        /// </summary>
        public bool sWMA(global::Geometry.Vector2D start, global::Geometry.Vector2D end)
        {
            bool startLeft = start.X <= Left;
            bool endLeft = end.X <= Left;
            bool startRight = start.X >= Right;
            bool endRight = end.X >= Right;
            bool startAbove = start.Y <= Top;
            bool endAbove = end.Y <= Top;
            bool startBelow = start.Y >= Bottom;
            bool endBelow = end.Y >= Bottom;
            if (startLeft & endLeft)
            {
                return false;
            }
            if (startRight & endRight)
            {
                return false;
            }
            if (startAbove & endAbove)
            {
                return false;
            }
            if (startBelow & endBelow)
            {
                return false;
            }
            double dx = end.X - start.X;
            double tx1;
            double tx2;
            if (global::Shared.Numerics.NumberExtensions.IsZero(dx, 1e-05))
            {
                if (startLeft | startRight)
                {
                    return false;
                }
                tx1 = 0d;
                tx2 = 1d;
            }
            else
            {
                tx1 = (Left - start.X) / dx;
                tx2 = (Right - start.X) / dx;
            }
            double dy = end.Y - start.Y;
            double ty1;
            double ty2;
            if (global::Shared.Numerics.NumberExtensions.IsZero(dy, 1e-05))
            {
                if (startAbove | startBelow)
                {
                    return false;
                }
                ty1 = 0d;
                ty2 = 1d;
            }
            else
            {
                ty1 = (Top - start.Y) / dy;
                ty2 = (Bottom - start.Y) / dy;
            }
            global::Shared.Numerics.NumberExtensions.Order(tx1, tx2, out double xMin, out double xMax);
            global::Shared.Numerics.NumberExtensions.Order(ty1, ty2, out double yMin, out double yMax);
            double enter = Math.Max(Math.Max(xMin, yMin), 0d);
            double leave = Math.Min(Math.Min(xMax, yMax), 1d);
            return enter <= leave;
        }

        // The IPointQuad members a rect has no public twin of. A rect is never rotated: its turn
        // has sine 0 and cosine 1 and counts as a quarter turn (SxqM.UCh0), and its edge basis is
        // the plain scale by width and height, so PChB and aChg take a vector into units of the
        // size and LChv maps unit insets as ApplyInsets (SxqM at rotation 0; build A's ToUnit,
        // InverseScale, IsAxisAligned and MapUnitRect).
        global::Geometry.Vector2D IPointQuad.GetBottomHalf() => Center;
        IPointQuad IPointQuad.gChX(global::Quaratia.SizeD size, Position anchor) => tWM5(size, anchor);
        global::Geometry.Vector2D IPointQuad.PChB(global::Geometry.Vector2D point) => new global::Geometry.Vector2D(point.X / Width, point.Y / Height);
        double IPointQuad.kChT() => 0d;
        double IPointQuad.aChq() => 1d;
        bool IPointQuad.UCh0() => true;
        /// <summary>The rect as a rotated rect turned about its centre by the angle.</summary>
        SxqS.SxqM IPointQuad.gChW(double angle) => new SxqS.SxqM(this, Center, angle);
        global::Geometry.AffineTransform IPointQuad.aChg()
        {
            global::Geometry.AffineTransform matrix = default(global::Geometry.AffineTransform);
            matrix.SetM11(1d / Width);
            matrix.SetM12(0d);
            matrix.SetM21(0d);
            matrix.SetM22(1d / Height);
            matrix.SetOffsetX(0d);
            matrix.SetOffsetY(0d);
            return matrix;
        }
        gxqi.Qxqy IPointQuad.LChv(global::Geometry.Vector2D start, global::Geometry.Vector2D end) => ApplyInsets(start, end);
        IPointQuad IPointQuad.qChQ(double delta) => Minus(delta);

        static Qxqy()
        {
            rWyH = new Qxqy(0d, 0d, 0d, 0d);
            LWyF = new Qxqy(0d, 0d, 1d, 1d);
            BWy2 = new Qxqy(double.NaN, double.NaN, double.NaN, double.NaN);
            PWyV = new Qxqy(-4.4942328371557893E+307, -4.4942328371557893E+307, 8.988465674311579E+307, 8.988465674311579E+307);
        }
    }
}
