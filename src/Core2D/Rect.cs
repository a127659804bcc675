/*
 * Keeps an axis-aligned rectangle as four edges, deriving Width and Height from their differences.
 * Equality compares edges exactly, and the arithmetic helpers work edge by edge. Each mutating
 * instance method passes this by reference to a static overload, so both forms change the
 * rectangle in place.
 */
using System;
using System.Globalization;

namespace Core2D
{
    public struct Rect : IEquatable<Rect>
    {
        public float Left;
        public float Top;
        public float Right;
        public float Bottom;

        /// <summary>
        /// Stores the arguments as edges unchanged, so new Rect(1, 2, 3, 4) has Width 2; Create
        /// takes a real width and height.
        /// </summary>
        public Rect(float x = 0, float y = 0, float width = 0, float height = 0)
        {
            Left = x;
            Top = y;
            Right = width;
            Bottom = height;
        }

        public Size2F Size
        {
            get => new Size2F(Width, Height);
            // Each assignment moves only Right or Bottom; Left and Top stay put.
            set
            {
                Width = value.Width;
                Height = value.Height;
            }
        }

        /// <summary>
        /// True only when every edge is zero; a zero-size rectangle at (5, 5) is not empty.
        /// </summary>
        public bool IsEmpty => Left == 0 && Top == 0 && Right == 0 && Bottom == 0;

        public float Width { get => Right - Left; set => Right = Left + value; }

        public float Height { get => Bottom - Top; set => Bottom = Top + value; }

        /// <summary>
        /// Create(1, 2, 3, 4) gives edges Left 1, Top 2, Right 4, Bottom 6.
        /// </summary>
        public static Rect Create(float x, float y, float width, float height)
        {
            return new Rect(x, y, width + x, height + y);
        }

        public bool Equals(Rect other)
        {
            return Left == other.Left && Top == other.Top && Right == other.Right && Bottom == other.Bottom;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is Rect))
                return false;
            return Equals((Rect)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Edges are truncated to int, so Left 1.2 and 1.7 hash alike; equal rectangles
                // still share a hash.
                var hashCode = (int)Left;
                hashCode = (hashCode * 397) ^ (int)Top;
                hashCode = (hashCode * 397) ^ (int)Right;
                hashCode = (hashCode * 397) ^ (int)Bottom;
                return hashCode;
            }
        }

        public static bool operator ==(Rect a, Rect b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(Rect a, Rect b)
        {
            return !(a == b);
        }

        public override string ToString()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            return string.Concat(
                "Left:", Left.ToString(culture),
                " Top:", Top.ToString(culture),
                " Right:", Right.ToString(culture),
                " Bottom:", Bottom.ToString(culture),
                " Width:", Width.ToString(culture),
                " Height:", Height.ToString(culture),
                "");
        }

        /// <summary>
        /// The first delegate combines the Left and Top pairs, and the second combines the Right
        /// and Bottom pairs, with the first used for both when the second is null. With Math.Min
        /// then Math.Max, (0,0,10,10) and (5,5,20,20) give (0,0,20,20).
        /// </summary>
        public static Rect Combine(ref Rect first, ref Rect second, Func<float, float, float> topLeftOperation, Func<float, float, float> bottomRightOperation = null)
        {
            if (bottomRightOperation == null)
                bottomRightOperation = topLeftOperation;
            return new Rect(topLeftOperation(first.Left, second.Left), topLeftOperation(first.Top, second.Top), bottomRightOperation(first.Right, second.Right), bottomRightOperation(first.Bottom, second.Bottom));
        }

        /// <summary>
        /// Passing this by reference makes the change stick on this value; called on a copy, such
        /// as a property result, only the copy changes.
        /// </summary>
        public void Add(Rect value)
        {
            Add(ref this, ref value);
        }

        public void Subtract(Rect value)
        {
            Subtract(ref this, ref value);
        }

        public void Multiple(Rect value)
        {
            Multiple(ref this, ref value);
        }

        public void Divide(Rect value)
        {
            Divide(ref this, ref value);
        }

        public void Deflate(Rect value)
        {
            Deflate(ref this, ref value);
        }

        public void Inflate(Rect value)
        {
            Inflate(ref this, ref value);
        }

        public void Offset(float x, float y)
        {
            Offset(ref this, x, y);
        }

        public void MoveTo(float x, float y)
        {
            MoveTo(ref this, x, y);
        }
        public void Scale(float x, float y)
        {
            Scale(ref this, x, y);
        }

        public void Divide2(float x, float y)
        {
            Divide2(ref this, x, y);
        }

        public static void Add(ref Rect lvalue, ref Rect rvalue)
        {
            lvalue.Left += rvalue.Left;
            lvalue.Right += rvalue.Right;
            lvalue.Top += rvalue.Top;
            lvalue.Bottom += rvalue.Bottom;
        }

        public static void Subtract(ref Rect lvalue, ref Rect rvalue)
        {
            lvalue.Left -= rvalue.Left;
            lvalue.Right -= rvalue.Right;
            lvalue.Top -= rvalue.Top;
            lvalue.Bottom -= rvalue.Bottom;
        }

        public static void Multiple(ref Rect a, ref Rect b)
        {
            a.Left *= b.Left;
            a.Right *= b.Right;
            a.Top *= b.Top;
            a.Bottom *= b.Bottom;
        }

        public static void Divide(ref Rect a, ref Rect b)
        {
            // Float division: a zero edge in b yields an infinity or NaN, not an exception.
            a.Left /= b.Left;
            a.Right /= b.Right;
            a.Top /= b.Top;
            a.Bottom /= b.Bottom;
        }

        /// <summary>
        /// (0,0,10,10) deflated by (1,2,3,4) becomes (1,2,7,6); Inflate moves the edges outward by
        /// the same amounts.
        /// </summary>
        public static void Deflate(ref Rect a, ref Rect b)
        {
            a.Left += b.Left;
            a.Right -= b.Right;
            a.Top += b.Top;
            a.Bottom -= b.Bottom;
        }

        public static void Inflate(ref Rect a, ref Rect b)
        {
            a.Left -= b.Left;
            a.Right += b.Right;
            a.Top -= b.Top;
            a.Bottom += b.Bottom;
        }

        public static void Offset(ref Rect a, float x, float y)
        {
            a.Left += x;
            a.Right += x;
            a.Top += y;
            a.Bottom += y;
        }

        public static void MoveTo(ref Rect a, float x, float y)
        {
            // Width and Height are read first because they derive from Left and Top; (2,3,12,8)
            // moved to (0,0) becomes (0,0,10,5).
            var number = a.Width;
            var number2 = a.Height;
            a.Left = x;
            a.Top = y;
            a.Right = x + number;
            a.Bottom = y + number2;
        }

        /// <summary>
        /// Position scales along with size: (1,1,3,3) by 2 gives (2,2,6,6).
        /// </summary>
        public static void Scale(ref Rect target, float x, float y)
        {
            target.Left *= x;
            target.Right *= x;
            target.Top *= y;
            target.Bottom *= y;
        }

        public static void Divide2(ref Rect a, float b, float c)
        {
            // The parameters become Left / b and Top / c, used as scale factors: (4,6,8,10) with 2
            // and 3 gives factors 2 and 2, ending as (8,12,16,20).
            b = a.Left / b;
            c = a.Top / c;
            Scale(ref a, b, c);
        }
    }
}
