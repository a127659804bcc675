/*
 * Defines an axis-aligned rectangle stored as X, Y, Width and Height doubles. Every edge, corner
 * and center point is computed from those four values on each read, so changing any of them moves
 * every derived point. Arithmetic operators combine the rectangle with locations, sizes, margins
 * or scale factors. The resize, constrain, rounding and pixel-bounds helpers return new values and
 * never write the fields. Equality compares the four values within 1e-05, and the intersection
 * tests combine two one-dimensional range checks, one for the vertical extent and one for the
 * horizontal. Members typed as NA5v.GA5f forward to the Rect-typed operations and report fixed
 * rotation, skew and scale.
 */
using System;
using Quaratia.Platform;
namespace Geometry
{
    public partial struct Rect : NA5v.GA5f
    {
        /// <summary>
        /// Raw storage behind X, Y, Width and Height. No setter checks its value, so negative,
        /// infinite or NaN sizes are stored as given, and every derived edge or point simply
        /// carries them through.
        /// </summary>
        private double x;
        private double y;
        private double width;
        private double height;
        /// <summary>
        /// Static presets, all assigned in the static constructor at the end of the struct.
        /// </summary>
        public static readonly Rect Empty;
        public static readonly Rect Unit;
        public static readonly Rect Default;
        public static readonly Rect NaN;
        public static readonly Rect Maximum;
        /// <summary>
        /// All zero, as readable callers name it; the same value as Empty.
        /// </summary>
        public static Rect Zero => Empty;
        /// <summary>
        /// The bounds of nothing (the union of no objects): every coordinate NaN, the same value
        /// as NaN. Callers write it as Unset or None.
        /// </summary>
        public static Rect Unset => NaN;
        public static Rect None => NaN;
        /// <summary>
        /// Maps a Position flag value to one of nine anchor points. Combinations such as Top|Left
        /// pick a corner and a single side picks that edge's midpoint. Any other value, for example
        /// Left|Right, yields Vector2D.NaN, and that NaN then flows into Resize and gives a NaN
        /// result.
        /// </summary>
        public global::Quaratia.Geometry.Vector2D this[Position position]
        {
            get
            {
                switch (position)
                {
                    case Position.Left:
                        return MiddleLeft;
                    case Position.Top:
                        return TopCenter;
                    case Position.Top | Position.Left:
                        return TopLeft;
                    case Position.Right:
                        return MiddleRight;
                    case Position.Top | Position.Right:
                        return TopRight;
                    case Position.Bottom:
                        return BottomCenter;
                    case Position.Bottom | Position.Left:
                        return BottomLeft;
                    case Position.Bottom | Position.Right:
                        return BottomRight;
                    case Position.Center:
                        return Center;
                    default:
                        return global::Quaratia.Geometry.Vector2D.NaN;
                }
            }
        }
        /// <summary>
        /// The getters are readonly, so reading them on a readonly field or an in parameter needs
        /// no defensive copy of the struct.
        /// </summary>
        public double X
        {
            readonly get
            {
                return x;
            }
            set
            {
                x = value;
            }
        }
        public double Y
        {
            readonly get
            {
                return y;
            }
            set
            {
                y = value;
            }
        }
        public double Width
        {
            readonly get
            {
                return width;
            }
            set
            {
                width = value;
            }
        }
        public double Height
        {
            readonly get
            {
                return height;
            }
            set
            {
                height = value;
            }
        }
        public double Left
        {
            get
            {
                return X;
            }
        }
        public double Top
        {
            get
            {
                return Y;
            }
        }
        /// <summary>
        /// Right and Bottom are exclusive edges: X=2 with Width=3 gives Right=5.
        /// </summary>
        public double Right
        {
            get
            {
                return X + Width;
            }
        }
        public double Bottom
        {
            get
            {
                return Y + Height;
            }
        }
        /// <summary>
        /// The last whole unit inside the rectangle on each axis, one less than the exclusive edge:
        /// X=2 with Width=3 gives InnerRight=4. The Inner* points below are built from these
        /// values.
        /// </summary>
        public double InnerRight
        {
            get
            {
                return X + Width - 1d;
            }
        }
        public double InnerBottom
        {
            get
            {
                return Y + Height - 1d;
            }
        }
        public global::Quaratia.Geometry.Vector2D TopLeft
        {
            get
            {
                return new global::Quaratia.Geometry.Vector2D(Left, Top);
            }
        }
        public global::Quaratia.Geometry.Vector2D TopRight
        {
            get
            {
                return new global::Quaratia.Geometry.Vector2D(Right, Top);
            }
        }
        public global::Quaratia.Geometry.Vector2D InnerTopRight
        {
            get
            {
                return new global::Quaratia.Geometry.Vector2D(InnerRight, Top);
            }
        }
        public global::Quaratia.Geometry.Vector2D BottomLeft
        {
            get
            {
                return new global::Quaratia.Geometry.Vector2D(Left, Bottom);
            }
        }
        public global::Quaratia.Geometry.Vector2D BottomRight
        {
            get
            {
                return new global::Quaratia.Geometry.Vector2D(Right, Bottom);
            }
        }
        public global::Quaratia.Geometry.Vector2D InnerBottomLeft
        {
            get
            {
                return new global::Quaratia.Geometry.Vector2D(Left, InnerBottom);
            }
        }
        public global::Quaratia.Geometry.Vector2D InnerBottomRight
        {
            get
            {
                return new global::Quaratia.Geometry.Vector2D(InnerRight, InnerBottom);
            }
        }
        public double CenterX
        {
            get
            {
                return X + Width / 2d;
            }
        }
        public double CenterY
        {
            get
            {
                return Y + Height / 2d;
            }
        }
        /// <summary>
        /// Edge midpoints use half the size added to the near edge, so with a negative size they
        /// lie on the far side of the stored X or Y.
        /// </summary>
        public global::Quaratia.Geometry.Vector2D MiddleLeft
        {
            get
            {
                return new global::Quaratia.Geometry.Vector2D(Left, Top + Height / 2d);
            }
        }
        public global::Quaratia.Geometry.Vector2D TopCenter
        {
            get
            {
                return new global::Quaratia.Geometry.Vector2D(Left + Width / 2d, Top);
            }
        }
        public global::Quaratia.Geometry.Vector2D MiddleRight
        {
            get
            {
                return new global::Quaratia.Geometry.Vector2D(Right, Top + Height / 2d);
            }
        }
        public global::Quaratia.Geometry.Vector2D InnerMiddleRight
        {
            get
            {
                return new global::Quaratia.Geometry.Vector2D(InnerRight, Top + Height / 2d);
            }
        }
        public global::Quaratia.Geometry.Vector2D BottomCenter
        {
            get
            {
                return new global::Quaratia.Geometry.Vector2D(Left + Width / 2d, Bottom);
            }
        }
        public global::Quaratia.Geometry.Vector2D Center
        {
            get
            {
                return new global::Quaratia.Geometry.Vector2D(Left + Width / 2d, Top + Height / 2d);
            }
        }
        public global::Quaratia.Geometry.Vector2D Location
        {
            get
            {
                return new global::Quaratia.Geometry.Vector2D(X, Y);
            }
            set
            {
                X = value.X;
                Y = value.Y;
            }
        }
        /// <summary>
        /// The setter writes Height before Width. Both come from the same Size2D, so the order does
        /// not change the result.
        /// </summary>
        public global::Geometry.Size2D Size
        {
            get
            {
                return new global::Geometry.Size2D(Width, Height);
            }
            set
            {
                Height = value.Height;
                Width = value.Width;
            }
        }
        /// <summary>
        /// The plain product of the stored sizes, so a single negative dimension gives a negative
        /// area.
        /// </summary>
        public double Area
        {
            get
            {
                return Height * Width;
            }
        }
        public Rect AtOrigin
        {
            get
            {
                return new Rect(global::Quaratia.Geometry.Vector2D.Zero, Size);
            }
        }
        /// <summary>
        /// The same value as AtOrigin, typed as the interface. Returning the struct as NA5v.GA5f
        /// boxes it.
        /// </summary>
        public NA5v.GA5f ShapeAtOrigin
        {
            get
            {
                return new Rect(global::Quaratia.Geometry.Vector2D.Zero, Size);
            }
        }
        public Rect WithLocation(global::Quaratia.Geometry.Vector2D location)
        {
            return new Rect(location, Size);
        }
        public Rect WithSize(global::Geometry.Size2D size)
        {
            return new Rect(Location, size);
        }
        /// <summary>
        /// Uses a 1e-05 tolerance. By default one near-zero dimension is enough, so a 0 by 5
        /// rectangle is empty. With both set to true, that rectangle is not empty, because both
        /// dimensions must be near zero.
        /// </summary>
        public bool IsEmpty(bool both = false)
        {
            if (both)
            {
                return global::Utilities.Numerics.NumericExtensions.IsZero(Width, 1e-05) && global::Utilities.Numerics.NumericExtensions.IsZero(Height, 1e-05);
            }
            return global::Utilities.Numerics.NumericExtensions.IsZero(Width, 1e-05) || global::Utilities.Numerics.NumericExtensions.IsZero(Height, 1e-05);
        }
        /// <summary>
        /// Goes through ==, which is the tolerant Equals, so coordinates within 1e-05 of zero still
        /// count as zero.
        /// </summary>
        public bool IsZero
        {
            get
            {
                return this == Empty;
            }
        }
        /// <summary>
        /// IsNaN needs all four values to be NaN, as in the NaN preset. HasNaN below is true as
        /// soon as any one of them is NaN.
        /// </summary>
        public bool IsNaN
        {
            get
            {
                return double.IsNaN(X) && double.IsNaN(Y) && double.IsNaN(Width) && double.IsNaN(Height);
            }
        }
        public bool HasNaN
        {
            get
            {
                return double.IsNaN(X) || double.IsNaN(Y) || double.IsNaN(Width) || double.IsNaN(Height);
            }
        }
        /// <summary>
        /// True only when X, Y, Width and Height all pass IsWhole, so any fractional coordinate
        /// makes the rectangle invalid.
        /// </summary>
        public bool IsValid
        {
            get
            {
                return global::Utilities.Numerics.NumericExtensions.IsWhole(X) && global::Utilities.Numerics.NumericExtensions.IsWhole(Y) && global::Utilities.Numerics.NumericExtensions.IsWhole(Width) && global::Utilities.Numerics.NumericExtensions.IsWhole(Height);
            }
        }
        public FA45.EA4P ToRotated(double rotation = 0d)
        {
            return new FA45.EA4P(this, rotation);
        }
        /// <summary>
        /// Built from the reciprocals of Width and Height, so a zero dimension gives an infinite
        /// factor under double division.
        /// </summary>
        public global::Geometry.Matrix InverseScale
        {
            get
            {
                global::Geometry.Matrix matrix = default(global::Geometry.Matrix);
                matrix.lVKv(1d / Size.Width);
                matrix.XVKK(1d / Size.Height);
                return matrix;
            }
        }
        /// <summary>
        /// Built from the size and then the location, in that order of calls on the matrix.
        /// MapUnitRect maps points through this matrix.
        /// </summary>
        public global::Geometry.Matrix Transform
        {
            get
            {
                global::Geometry.Matrix matrix = default(global::Geometry.Matrix);
                matrix.lVKv(Size.Width);
                matrix.XVKK(Size.Height);
                matrix.vVKk(X);
                matrix.HVKC(Y);
                return matrix;
            }
        }
        /// <summary>
        /// Lets a four-number tuple (x, y, width, height) or a (location, size) tuple be used
        /// wherever a Rect is expected.
        /// </summary>
        public static implicit operator Rect((double Item1, double Item2, double Item3, double Item4) a)
        {
            return new Rect(a.Item1, a.Item2, a.Item3, a.Item4);
        }
        public static implicit operator Rect((global::Quaratia.Geometry.Vector2D Item1, global::Geometry.Size2D Item2) a)
        {
            return new Rect(a.Item1, a.Item2);
        }
        /// <summary>
        /// Supports positional deconstruction, for example var (x, y, w, h) = rect, in the same
        /// order as the tuple conversion.
        /// </summary>
        public void Deconstruct(out double x, out double y, out double width, out double height)
        {
            x = X;
            y = Y;
            width = Width;
            height = Height;
        }
        /// <summary>
        /// Adds and subtracts locations and sizes separately, so (1,2,3,4) + (10,10,5,5) gives
        /// (11,12,8,9).
        /// </summary>
        public static Rect operator +(Rect a, Rect b)
        {
            return new Rect(a.Location + b.Location, a.Size + b.Size);
        }
        public static Rect operator -(Rect a, Rect b)
        {
            return new Rect(a.Location - b.Location, a.Size - b.Size);
        }
        public static Rect operator +(Rect a, global::Quaratia.Geometry.Vector2D b)
        {
            return new Rect(a.Location + b, a.Size);
        }
        public static Rect operator -(Rect a, global::Quaratia.Geometry.Vector2D b)
        {
            return new Rect(a.Location - b, a.Size);
        }
        public static Rect operator +(Rect a, global::Geometry.Size2D b)
        {
            return new Rect(a.Location, a.Size + b);
        }
        public static Rect operator -(Rect a, global::Geometry.Size2D b)
        {
            return new Rect(a.Location, a.Size - b);
        }
        /// <summary>
        /// Treats the box's sides as margins. Left and Top move the origin outward while Width and
        /// Height grow the size: a = (10,10,20,20) with b having Left=Top=2 and Width=Height=4
        /// gives (8,8,24,24). The minus operator undoes this exactly.
        /// </summary>
        public static Rect operator +(Rect a, BAW8.BoundingBox b)
        {
            return new Rect(a.Left - b.Left, a.Top - b.Top, a.Width + b.Width, a.Height + b.Height);
        }
        public static Rect operator -(Rect a, BAW8.BoundingBox b)
        {
            return new Rect(a.Left + b.Left, a.Top + b.Top, a.Width - b.Width, a.Height - b.Height);
        }
        /// <summary>
        /// The location moves by -b and the size grows by 2b, so each edge moves outward by b when
        /// the vector and size operators act per component. For example, (10,10,20,20) + 2 gives
        /// (8,8,24,24), and subtracting 2 from that gives back the original.
        /// </summary>
        public static Rect operator +(Rect a, double b)
        {
            return new Rect(a.Location - b, a.Size + b * 2d);
        }
        public static Rect operator -(Rect a, double b)
        {
            return new Rect(a.Location + b, a.Size - b * 2d);
        }
        /// <summary>
        /// Plus, Minus, Offset and ResizeShape expose the operators through the NA5v.GA5f interface
        /// and return the result boxed as that interface.
        /// </summary>
        public NA5v.GA5f Plus(double delta)
        {
            return this + delta;
        }
        public NA5v.GA5f Minus(double delta)
        {
            return this - delta;
        }
        /// <summary>
        /// Scales position as well as size, so the rectangle also moves toward or away from the
        /// origin: (10,10,20,20) * 2 gives (20,20,40,40).
        /// </summary>
        public static Rect operator *(Rect a, double b)
        {
            return new Rect(a.X * b, a.Y * b, a.Width * b, a.Height * b);
        }
        public static Rect operator /(Rect a, double b)
        {
            return new Rect(a.X / b, a.Y / b, a.Width / b, a.Height / b);
        }
        /// <summary>
        /// The scaled rectangle and the unscaled original are both passed to eAZd.PAZt.Center,
        /// which produces the result.
        /// </summary>
        public Rect Scale(double factor)
        {
            return eAZd.PAZt.Center(this * factor, this);
        }
        /// <summary>
        /// The first factor scales X and Width and the second scales Y and Height, so the two axes
        /// can be stretched independently.
        /// </summary>
        public static Rect operator *(Rect a, (double X, double Y) b)
        {
            return new Rect(a.X * b.X, a.Y * b.Y, a.Width * b.X, a.Height * b.Y);
        }
        /// <summary>
        /// Moves the rectangle without resizing it. Each axis is checked on its own, and the near
        /// edge takes priority. With bounds (0,0,100,100), a rectangle at X=90 with Width=20
        /// overflows to 110, so it moves to X=80. A rectangle wider than the bounds is pinned at
        /// bounds.X by the Max and still sticks out on the right.
        /// </summary>
        public Rect ConstrainTo(Rect bounds)
        {
            double left = X;
            double top = Y;
            if (left < bounds.X)
            {
                left = bounds.X;
            }
            else if (Right > bounds.Right)
            {
                left = global::Utilities.Numerics.NumericExtensions.Max(bounds.X, bounds.Right - Width);
            }
            if (top < bounds.Y)
            {
                top = bounds.Y;
            }
            else if (Bottom > bounds.Bottom)
            {
                top = global::Utilities.Numerics.NumericExtensions.Max(bounds.Y, bounds.Bottom - Height);
            }
            return new Rect(left, top, Width, Height);
        }
        /// <summary>
        /// Keeps the location and passes the current size and the argument to Size2D.Max, so the
        /// argument acts as a lower limit. WithSizeMax below does the same with Size2D.Min as an
        /// upper limit.
        /// </summary>
        public Rect WithSizeMin(global::Geometry.Size2D size)
        {
            global::Quaratia.Geometry.Vector2D location = Location;
            global::Geometry.Size2D current = Size;
            return new Rect(location, current.Max(size));
        }
        public Rect WithSizeMax(global::Geometry.Size2D size)
        {
            global::Quaratia.Geometry.Vector2D location = Location;
            global::Geometry.Size2D current = Size;
            return new Rect(location, current.Min(size));
        }
        /// <summary>
        /// Rounds the edges outward, never the size directly, and recomputes the width from the
        /// snapped edges. X=1.2 with Width=3.5 gives edges 1 and 4.7, which snap to 1 and 5 for a
        /// width of 4. With pad set, odd edges move one further outward, giving 0 and 6 for a width
        /// of 6.
        /// </summary>
        public Rect ToPixelBounds(bool pad = false)
        {
            double left = global::Utilities.Numerics.NumericExtensions.TolerantFloor(X);
            double top = global::Utilities.Numerics.NumericExtensions.TolerantFloor(Y);
            double right = global::Utilities.Numerics.NumericExtensions.TolerantCeiling(Right);
            double bottom = global::Utilities.Numerics.NumericExtensions.TolerantCeiling(Bottom);
            if (pad)
            {
                if (global::Utilities.Numerics.NumericExtensions.IsOdd(left))
                {
                    left = left - 1d;
                }
                if (global::Utilities.Numerics.NumericExtensions.IsOdd(top))
                {
                    top = top - 1d;
                }
                if (global::Utilities.Numerics.NumericExtensions.IsOdd(right))
                {
                    right = right + 1d;
                }
                if (global::Utilities.Numerics.NumericExtensions.IsOdd(bottom))
                {
                    bottom = bottom + 1d;
                }
            }
            return new Rect(left, top, right - left, bottom - top);
        }
        /// <summary>
        /// Rounds each of the four values independently, half away from zero, so the right edge can
        /// drift. X=0.5 with Width=0.5 becomes X=1 and Width=1, moving Right from 1 to 2.
        /// </summary>
        public Rect Round(int digits = 0)
        {
            return new Rect(global::Utilities.Numerics.NumericExtensions.Round(X, digits, MidpointRounding.AwayFromZero), global::Utilities.Numerics.NumericExtensions.Round(Y, digits, MidpointRounding.AwayFromZero), global::Utilities.Numerics.NumericExtensions.Round(Width, digits, MidpointRounding.AwayFromZero), global::Utilities.Numerics.NumericExtensions.Round(Height, digits, MidpointRounding.AwayFromZero));
        }
        public Rect Quantize(int digits = 0)
        {
            return new Rect(global::Utilities.Numerics.NumericExtensions.RoundToDigits(X, digits), global::Utilities.Numerics.NumericExtensions.RoundToDigits(Y, digits), global::Utilities.Numerics.NumericExtensions.RoundToDigits(Width, digits), global::Utilities.Numerics.NumericExtensions.RoundToDigits(Height, digits));
        }
        /// <summary>
        /// Floors each value independently. Unlike ToPixelBounds, this can shrink the covered area:
        /// X=0.5 with Width=0.5 becomes X=0 and Width=0.
        /// </summary>
        public Rect Sanitize()
        {
            return new Rect(global::Utilities.Numerics.NumericExtensions.Floor(X), global::Utilities.Numerics.NumericExtensions.Floor(Y), global::Utilities.Numerics.NumericExtensions.Floor(Width), global::Utilities.Numerics.NumericExtensions.Floor(Height));
        }
        public NA5v.GA5f Offset(global::Quaratia.Geometry.Vector2D offset)
        {
            return this + offset;
        }
        public NA5v.GA5f ResizeShape(global::Geometry.Size2D delta, Position anchor)
        {
            return Resize(delta, anchor);
        }
        /// <summary>
        /// Grows the size by delta, then shifts the result so the anchor point lands where it was
        /// on the original. From (0,0,10,10) with delta (4,2) and a Center anchor, the resized
        /// center (7,6) moves back to (5,5), giving (-2,-1,14,12). An anchor the indexer does not
        /// map yields NaN.
        /// </summary>
        public Rect Resize(global::Geometry.Size2D delta, Position anchor)
        {
            Rect resized = this + delta;
            return resized + (this[anchor] - resized[anchor]);
        }
        /// <summary>
        /// Passes this rectangle, the 10 by 10 Default preset and true to eAZd.PAZt.zAZk.
        /// </summary>
        public Rect FitDefault()
        {
            return eAZd.PAZt.zAZk(this, Default, true);
        }
        /// <summary>
        /// Grows the size by the location's coordinates while the bottom-right anchor stays fixed.
        /// If that anchor holds the corner, (5,5,10,10) becomes (0,0,15,15).
        /// </summary>
        public Rect ExtendToOrigin()
        {
            global::Quaratia.Geometry.Vector2D location = Location;
            return Resize(location.ToSize(), Position.BottomRight);
        }
        /// <summary>
        /// == and != use the tolerant Equals, so rectangles whose values differ by up to 1e-05
        /// compare equal.
        /// </summary>
        public static bool operator ==(Rect a, Rect b)
        {
            return a.Equals(b);
        }
        public static bool operator !=(Rect a, Rect b)
        {
            return !(a == b);
        }
        /// <summary>
        /// A boxed Rect is compared first. An FA45.EA4P is compared through the overload below, and
        /// anything else, including null, is unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is Rect rect && Equals(rect))
            {
                return true;
            }
            if (obj is FA45.EA4P rotated)
            {
                return Equals(rotated);
            }
            return false;
        }
        /// <summary>
        /// A rotated value equals this rectangle only when its Rotation is within 1e-05 of zero.
        /// When it is, the Rect returned by mFcV is compared value by value with the same
        /// tolerance.
        /// </summary>
        public bool Equals(FA45.EA4P other)
        {
            if (!global::Utilities.Numerics.NumericExtensions.IsNear(other.Rotation, 0d, 1e-05))
            {
                return false;
            }
            Rect rect = other.mFcV();
            return global::Utilities.Numerics.NumericExtensions.IsNear(X, rect.X, 1e-05)
                && global::Utilities.Numerics.NumericExtensions.IsNear(Y, rect.Y, 1e-05)
                && global::Utilities.Numerics.NumericExtensions.IsNear(Width, rect.Width, 1e-05)
                && global::Utilities.Numerics.NumericExtensions.IsNear(Height, rect.Height, 1e-05);
        }
        public bool Equals(Rect other)
        {
            return global::Utilities.Numerics.NumericExtensions.IsNear(X, other.X, 1e-05)
                && global::Utilities.Numerics.NumericExtensions.IsNear(Y, other.Y, 1e-05)
                && global::Utilities.Numerics.NumericExtensions.IsNear(Width, other.Width, 1e-05)
                && global::Utilities.Numerics.NumericExtensions.IsNear(Height, other.Height, 1e-05);
        }
        /// <summary>
        /// Mixes the exact bit-level hashes of the four values with the multiplier 397, so the
        /// order of X, Y, Width and Height changes the result.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = X.GetHashCode() * 397;
            hash = (hash ^ Y.GetHashCode()) * 397;
            hash = (hash ^ Width.GetHashCode()) * 397;
            return hash ^ Height.GetHashCode();
        }
        public override string ToString()
        {
            // Formats X, Y, Width and Height as arguments 0 to 3 of a format string fetched from
            // lLQ0.ELQe.ULf1.
            return string.Format(lLQ0.ELQe.ULf1(514456), new object[]{X, Y, Width, Height});
        }
        /// <summary>
        /// Checks each coordinate of the point against the matching pair of edges through IsBetween
        /// with its flag set to true.
        /// </summary>
        public bool Contains(global::Quaratia.Geometry.Vector2D point)
        {
            return global::Utilities.Numerics.NumericExtensions.IsBetween(point.X, Left, Right, true) && global::Utilities.Numerics.NumericExtensions.IsBetween(point.Y, Top, Bottom, true);
        }
        /// <summary>
        /// Divides the point by the size, so a point at (5,10) in a 10 by 20 rectangle gives
        /// (0.5,0.5). The location is not subtracted.
        /// </summary>
        public global::Quaratia.Geometry.Vector2D ToUnit(global::Quaratia.Geometry.Vector2D point)
        {
            return point / Size;
        }
        /// <summary>
        /// Interface members for an unrotated shape. The rectangle is its own bounding and
        /// axis-aligned rectangle, with rotation and skew 0, scale 1 and its center as pivot.
        /// </summary>
        public Rect BoundingRect
        {
            get
            {
                return this;
            }
        }
        public Rect AxisAlignedRect
        {
            get
            {
                return this;
            }
        }
        public double Rotation
        {
            get
            {
                return 0d;
            }
        }
        public global::Quaratia.Geometry.Vector2D Pivot
        {
            get
            {
                return Center;
            }
        }
        public double Skew
        {
            get
            {
                return 0d;
            }
        }
        public double ScaleFactor
        {
            get
            {
                return 1d;
            }
        }
        public bool IsAxisAligned
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Takes the larger near edges and the smaller far edges. A zero width or height is
        /// accepted, so (0,0,10,10) and (10,0,5,5), which only touch, give (10,0,0,5) rather than
        /// Empty. Disjoint rectangles give Empty.
        /// </summary>
        public Rect Intersection(Rect rect)
        {
            double left = global::Utilities.Numerics.NumericExtensions.Max(Left, rect.Left);
            double top = global::Utilities.Numerics.NumericExtensions.Max(Top, rect.Top);
            double width = global::Utilities.Numerics.NumericExtensions.Min(Right, rect.Right) - left;
            double height = global::Utilities.Numerics.NumericExtensions.Min(Bottom, rect.Bottom) - top;
            if (width >= 0d && height >= 0d)
            {
                return new Rect(left, top, width, height);
            }
            return Empty;
        }
        public bool IntersectsWith(Rect other)
        {
            return Intersects(other);
        }
        /// <summary>
        /// Tests the vertical range first and returns early if it fails, then tests the horizontal
        /// range. Each call passes the far edge before the near edge, as the range helpers expect.
        /// </summary>
        public bool Intersects(Rect other)
        {
            if (!RangesIntersect(Bottom, Top, other.Bottom, other.Top))
            {
                return false;
            }
            return RangesIntersect(Right, Left, other.Right, other.Left);
        }
        /// <summary>
        /// Shifts both far edges by the tolerance before a strict comparison. With tolerance 1,
        /// ranges [0,10] and [10.5,20] count as overlapping because 11 &gt; 10.5. A negative
        /// tolerance requires the ranges to overlap by more than its size.
        /// </summary>
        public bool IntersectsWithin(Rect other, double tolerance)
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
        /// Strict overlap first, so ranges that only touch, such as [0,10] and [10,20], fail here.
        /// The extra checks accept a range of near-zero length lying on an end of the other range:
        /// [5,5] against [5,10] fails the strict test but passes because 5 is near start2.
        /// </summary>
        public static bool RangesIntersect(double end1, double start1, double end2, double start2)
        {
            if (RangesOverlap(end1, start1, end2, start2))
            {
                return true;
            }
            if (global::Utilities.Numerics.NumericExtensions.IsNear(end1, start1, 1e-05))
            {
                if (global::Utilities.Numerics.NumericExtensions.IsNear(end1, start2, 1e-05))
                {
                    return true;
                }
                if (global::Utilities.Numerics.NumericExtensions.IsNear(end1, end2, 1e-05))
                {
                    return true;
                }
            }
            if (global::Utilities.Numerics.NumericExtensions.IsNear(end2, start2, 1e-05))
            {
                if (global::Utilities.Numerics.NumericExtensions.IsNear(end2, start1, 1e-05))
                {
                    return true;
                }
                return global::Utilities.Numerics.NumericExtensions.IsNear(end2, end1, 1e-05);
            }
            return false;
        }
        /// <summary>
        /// Strict on both sides, so ranges that share only an endpoint do not overlap.
        /// </summary>
        private static bool RangesOverlap(double end1, double start1, double end2, double start2)
        {
            return end1 > start2 && end2 > start1;
        }
        /// <summary>
        /// Only the other rectangle's top-left and bottom-right corners are tested. With
        /// non-negative sizes, those two corners bound the whole rectangle.
        /// </summary>
        public bool Contains(Rect other)
        {
            if (!Contains(other.TopLeft))
            {
                return false;
            }
            return Contains(other.BottomRight);
        }
        /// <summary>
        /// A slab test. First, it rejects segments whose two endpoints lie on the same outer side
        /// of an edge line, including points exactly on that line. Then it converts each edge into
        /// a parameter along the segment and requires the x and y parameter ranges to overlap
        /// strictly.
        /// </summary>
        public bool IntersectsSegment(global::Quaratia.Geometry.Vector2D start, global::Quaratia.Geometry.Vector2D end)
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
            double x1;
            double x2;
            // A vertical segment has no x parameter. It is rejected if it lies on or outside a
            // side edge. Otherwise, its x range collapses to the single value 1.
            if (global::Utilities.Numerics.NumericExtensions.IsZero(dx, 1e-05))
            {
                if (startLeft | startRight)
                {
                    return false;
                }
                x1 = 1d;
                x2 = 1d;
            }
            else
            {
                x1 = (Left - start.X) / dx;
                x2 = (Right - start.X) / dx;
            }
            double dy = end.Y - start.Y;
            double y1;
            double y2;
            // A horizontal segment is rejected if it lies on or outside the top or bottom edge.
            // Otherwise, its y range is set to [0,1]. For (0,0,10,10) and a segment from (-5,5) to
            // (15,5), the x range is [0.25,0.75], and the check 1 > 0.25 && 0.75 > 0 reports a
            // hit.
            if (start.YEquals(end))
            {
                if (startAbove | startBelow)
                {
                    return false;
                }
                y1 = 1d;
                y2 = 0d;
            }
            else
            {
                y1 = (Top - start.Y) / dy;
                y2 = (Bottom - start.Y) / dy;
            }
            // Order swaps each pair into minimum and maximum, because a segment running
            // right-to-left or bottom-to-top gives its parameters in reverse order.
            global::Utilities.Numerics.NumericExtensions.Order(y1, y2, out double yMin, out double yMax);
            global::Utilities.Numerics.NumericExtensions.Order(x1, x2, out double xMin, out double xMax);
            return RangesOverlap(yMax, yMin, xMax, xMin);
        }
        /// <summary>
        /// Maps origin through Transform for the start, and (1,1) plus extent for the far corner.
        /// The size is the difference between the two mapped points.
        /// </summary>
        public Rect MapUnitRect(global::Quaratia.Geometry.Vector2D origin, global::Quaratia.Geometry.Vector2D extent)
        {
            global::Geometry.Matrix transform = Transform;
            global::Quaratia.Geometry.Vector2D start = transform * origin;
            global::Quaratia.Geometry.Vector2D end = transform * (global::Quaratia.Geometry.Vector2D.One + extent);
            return new Rect(start, new global::Geometry.Size2D(end.X - start.X, end.Y - start.Y));
        }
        /// <summary>
        /// ORs in one flag per edge that matches within the tolerance, whose default of 0.0001 is
        /// looser than the 1e-05 used elsewhere. For example, (0,0,10,10) against (0,5,10,5) gives
        /// Left|Right|Bottom.
        /// </summary>
        public Position GetMatchingEdges(Rect other, double tolerance = 0.0001)
        {
            Position edges = Position.None;
            if (global::Utilities.Numerics.NumericExtensions.IsNear(Left, other.Left, tolerance))
            {
                edges = edges | Position.Left;
            }
            if (global::Utilities.Numerics.NumericExtensions.IsNear(Right, other.Right, tolerance))
            {
                edges = edges | Position.Right;
            }
            if (global::Utilities.Numerics.NumericExtensions.IsNear(Top, other.Top, tolerance))
            {
                edges = edges | Position.Top;
            }
            if (global::Utilities.Numerics.NumericExtensions.IsNear(Bottom, other.Bottom, tolerance))
            {
                edges = edges | Position.Bottom;
            }
            return edges;
        }
        /// <summary>
        /// Accepts only a single edge flag. Any combination, Center or None gives NaN.
        /// </summary>
        public double GetEdge(Position edge)
        {
            switch (edge)
            {
                case Position.Left:
                    return Left;
                case Position.Top:
                    return Top;
                case Position.Right:
                    return Right;
                case Position.Bottom:
                    return Bottom;
                default:
                    return double.NaN;
            }
        }
        /// <summary>
        /// Calls dLvA.DLvO.MTTr before any preset is assigned.
        /// </summary>
        static Rect()
        {
            dLvA.DLvO.MTTr();
            Empty = new Rect(0d, 0d, 0d, 0d);
            Unit = new Rect(0d, 0d, 1d, 1d);
            Default = new Rect(0d, 0d, 10d, 10d);
            NaN = new Rect(double.NaN, double.NaN, double.NaN, double.NaN);
            // The span is centered on the origin, with a size twice the magnitude of the location.
            // Right comes to -4.49e307 + 8.99e307 = 4.49e307, the mirror of Left, and stays
            // finite.
            Maximum = new Rect(-4.4942328371557893E+307, -4.4942328371557893E+307, 8.988465674311579E+307, 8.988465674311579E+307);
        }
    }
}
