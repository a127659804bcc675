/*
 * Describes an axis-aligned float rectangle by its four edges rather than by origin and size;
 * Width, Height and Size are derived from those edges and written back to them. Instance methods
 * such as Add or Offset pass ref this to static ref overloads, which change the target's edges in
 * place. Combine builds a new rectangle by applying caller-supplied functions edge by edge.
 * Because this is a mutable struct, calling a mutating method on a copy changes only that copy.
 */
using System;
using System.Globalization;
using XxDl;

namespace mxDU
{
    public struct RectangleF : IEquatable<RectangleF>
    {
        public RectangleF(float left = 0f, float top = 0f, float right = 0f, float bottom = 0f)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public override bool Equals(object obj)
        {
            return obj is RectangleF other && Equals(other);
        }

        public static bool operator ==(RectangleF a, RectangleF b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(RectangleF a, RectangleF b)
        {
            return !(a == b);
        }

        public bool Equals(RectangleF other)
        {
            return Left == other.Left && Top == other.Top && Right == other.Right && Bottom == other.Bottom;
        }

        public override int GetHashCode()
        {
            // Each edge is truncated to int before being mixed with the multiplier 397, so
            // rectangles that differ only in fractional edges may share a hash, while equal ones
            // still hash equal.
            return ((((int)Left * 397) ^ (int)Top) * 397 ^ (int)Right) * 397 ^ (int)Bottom;
        }

        public Size2F Size
        {
            get
            {
                return new Size2F(Width, Height);
            }

            // Assigning Size keeps Left and Top fixed and moves only Right and Bottom.
            set
            {
                Width = value.Width;
                Height = value.Height;
            }
        }

        public bool IsEmpty
        {
            get
            {
                return Left == 0f && Top == 0f && Right == 0f && Bottom == 0f;
            }
        }

        public float Width
        {
            get
            {
                return Right - Left;
            }

            // A negative value puts Right to the left of Left, and Width then reads back negative.
            set
            {
                Right = Left + value;
            }
        }

        public float Height
        {
            get
            {
                return Bottom - Top;
            }

            set
            {
                Bottom = Top + value;
            }
        }

        /// <summary>
        /// Converts an origin and a size into edges: Create(10, 20, 30, 40) gives Left 10, Top 20,
        /// Right 40, Bottom 60.
        /// </summary>
        public static RectangleF Create(float x, float y, float width, float height)
        {
            return new RectangleF(x, y, width + x, height + y);
        }

        public override string ToString()
        {
            CultureInfo currentCulture = CultureInfo.CurrentCulture;
            return string.Concat(new string[]
            {
                "{X:",
                Left.ToString(currentCulture),
                " Y:",
                Top.ToString(currentCulture),
                " Right:",
                Right.ToString(currentCulture),
                " Bottom:",
                Bottom.ToString(currentCulture),
                " Width:",
                Width.ToString(currentCulture),
                " Height:",
                Height.ToString(currentCulture),
                "}"
            });
        }

        /// <summary>
        /// Left and Top are combined with topLeftOperation, and Right and Bottom with
        /// bottomRightOperation, which falls back to the first function when null. Passing Math.Min
        /// and then Math.Max for (0,0,10,10) and (5,5,20,20) gives the bounding rectangle
        /// (0,0,20,20); passing Math.Max and then Math.Min gives the overlap (5,5,10,10).
        /// </summary>
        public static RectangleF Combine(ref RectangleF first, ref RectangleF second, Func<float, float, float> topLeftOperation, Func<float, float, float> bottomRightOperation = null)
        {
            if (bottomRightOperation is null)
            {
                bottomRightOperation = topLeftOperation;
            }
            return new RectangleF(topLeftOperation(first.Left, second.Left), topLeftOperation(first.Top, second.Top), bottomRightOperation(first.Right, second.Right), bottomRightOperation(first.Bottom, second.Bottom));
        }

        /// <summary>
        /// Each wrapper passes its by-value parameter by ref, so the static overload reads a local
        /// copy and the caller's argument is left unchanged.
        /// </summary>
        public void Add(RectangleF value)
        {
            Add(ref this, ref value);
        }

        public void Subtract(RectangleF value)
        {
            Subtract(ref this, ref value);
        }

        public void Multiply(RectangleF value)
        {
            Multiply(ref this, ref value);
        }

        public void Divide(RectangleF value)
        {
            Divide(ref this, ref value);
        }

        public void Deflate(RectangleF value)
        {
            Deflate(ref this, ref value);
        }

        public void Inflate(RectangleF value)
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

        public void ScaleByRatio(float x, float y)
        {
            ScaleByRatio(ref this, x, y);
        }

        public static void Add(ref RectangleF lvalue, ref RectangleF rvalue)
        {
            lvalue.Left += rvalue.Left;
            lvalue.Top += rvalue.Top;
            lvalue.Right += rvalue.Right;
            lvalue.Bottom += rvalue.Bottom;
        }

        public static void Subtract(ref RectangleF lvalue, ref RectangleF rvalue)
        {
            lvalue.Left -= rvalue.Left;
            lvalue.Top -= rvalue.Top;
            lvalue.Right -= rvalue.Right;
            lvalue.Bottom -= rvalue.Bottom;
        }

        /// <summary>
        /// Works edge by edge rather than on area; Divide below also divides each edge, and IEEE
        /// float rules give infinity or NaN when a divisor is zero.
        /// </summary>
        public static void Multiply(ref RectangleF target, ref RectangleF value)
        {
            target.Left *= value.Left;
            target.Top *= value.Top;
            target.Right *= value.Right;
            target.Bottom *= value.Bottom;
        }
        public static void Divide(ref RectangleF target, ref RectangleF value)
        {
            target.Left /= value.Left;
            target.Top /= value.Top;
            target.Right /= value.Right;
            target.Bottom /= value.Bottom;
        }

        /// <summary>
        /// Moves each edge inward by the matching component of value: deflating (0,0,100,100) by
        /// (5,5,5,5) gives (5,5,95,95). Inflate below moves the edges outward instead.
        /// </summary>
        public static void Deflate(ref RectangleF target, ref RectangleF value)
        {
            target.Left += value.Left;
            target.Top += value.Top;
            target.Right -= value.Right;
            target.Bottom -= value.Bottom;
        }

        public static void Inflate(ref RectangleF target, ref RectangleF value)
        {
            target.Left -= value.Left;
            target.Top -= value.Top;
            target.Right += value.Right;
            target.Bottom += value.Bottom;
        }

        public static void Offset(ref RectangleF target, float x, float y)
        {
            target.Left += x;
            target.Top += y;
            target.Right += x;
            target.Bottom += y;
        }

        public static void MoveTo(ref RectangleF target, float x, float y)
        {
            // Width and Height are read before Left and Top change, because both are derived from
            // those edges; reading them afterwards would give the wrong size.
            float width = target.Width;
            float height = target.Height;
            target.Left = x;
            target.Top = y;
            target.Right = x + width;
            target.Bottom = y + height;
        }

        /// <summary>
        /// Multiplies edge coordinates, so scaling is about the origin rather than the rectangle's
        /// corner: (10,10,20,20) scaled by 2 becomes (20,20,40,40).
        /// </summary>
        public static void Scale(ref RectangleF target, float x, float y)
        {
            target.Left *= x;
            target.Top *= y;
            target.Right *= x;
            target.Bottom *= y;
        }

        /// <summary>
        /// The factors are Left / x and Top / y, which are then applied through Scale; with Left 10
        /// and x 5, every horizontal edge is doubled.
        /// </summary>
        public static void ScaleByRatio(ref RectangleF target, float x, float y)
        {
            x = target.Left / x;
            y = target.Top / y;
            Scale(ref target, x, y);
        }

        /// <summary>
        /// These four edges are the only stored state; Width, Height, Size and IsEmpty all read
        /// from them.
        /// </summary>
        public float Left;

        public float Top;

        public float Right;

        public float Bottom;
    }
}
