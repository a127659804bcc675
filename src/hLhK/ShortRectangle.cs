using System;
using System.Runtime.CompilerServices;

using BxDI;

namespace hLhK
{
    /// <summary>
    /// Represents a 2D Rectangle with short coordinates.
    /// </summary>
    public struct ShortRectangle : IEquatable<ShortRectangle>
    {
        public short Left;
        public short Top;
        public short Right;
        public short Bottom;

        public ShortRectangle(short a = default(short), short b = default(short), short c = default(short), short d = default(short))
        {
            Left = a;
            Top = b;
            Right = c;
            Bottom = d;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public bool Equals(ShortRectangle other)
        {
            return Left == other.Left && Top == other.Top && Right == other.Right && Bottom == other.Bottom;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public override bool Equals(object obj)
        {
            // A null or any other type yields false. A boxed ShortRectangle is unboxed and
            // compared field by field.
            return obj is ShortRectangle && Equals((ShortRectangle)obj);
        }

        public static bool operator ==(ShortRectangle a, ShortRectangle b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(ShortRectangle a, ShortRectangle b)
        {
            return !(a == b);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public override int GetHashCode()
        {
            // The edges are promoted to int, so the multiply-xor chain runs in int arithmetic.
            // Equal rectangles always produce equal hashes.
            return (((Left * 397 ^ Top) * 397 ^ Right) * 397 ^ Bottom);
        }

        /// <summary>
        /// Gets or sets the size of this rectangle.
        /// </summary>
        public ShortSize2 Size
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => new ShortSize2(Width, Height);
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            set
            {
                // Width is assigned before Height. Each one depends only on its own leading edge,
                // so the order does not change the result.
                Width = value.Width; Height = value.Height;
            }
        }

        /// <summary>
        /// Determines whether all coordinates of this instance are zero.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                // Only an all-zero rectangle counts as empty. A zero-size rectangle at (5,5,5,5)
                // is not empty.
                return Left == (short)(0) && Top == (short)(0) && Right == (short)(0) && Bottom == (short)(0);
            }
        }

        /// <summary>
        /// Gets or sets the width of this instance.
        /// </summary>
        public short Width
        {
            get
            {
                // Short subtraction is done in int and then cast back, so large spans wrap instead
                // of failing. For example, Left = -30000 and Right = 30000 give 60000, which
                // becomes -5536.
                return (short)(Right - Left);
            }
            set
            {
                // Only Right moves. Left stays fixed, so setting Width never changes the position.
                Right = (short)(Left + value);
            }
        }

        /// <summary>
        /// Gets or sets the height of this instance.
        /// </summary>
        public short Height
        {
            get
            {
                return (short)(Bottom - Top);
            }
            set
            {
                // Only Bottom moves. Top stays fixed.
                Bottom = (short)(Top + value);
            }
        }

        /// <summary>
        /// Create a new <see cref="ShortRectangle"/> with the specified location and size.
        /// </summary>
        /// <param name="x">The x coordinate of the top-left corner of this instance.</param>
        /// <param name="y">The y coordinate of the top-left corner of this instance</param>
        /// <param name="width">The width of the Rectangle.</param>
        /// <param name="height">The height of the Rectangle.</param>
        /// <returns>The instance with the specified location and size.</returns>
        public static ShortRectangle Create(short x, short y, short width, short height)
        {
            // Right and Bottom are absolute edges, not sizes. For example, x = 5 and width = 10
            // give Right = 15. Sums past 32767 wrap through the cast.
            return new ShortRectangle(x, y, (short)(width + x), (short)(height + y));
        }

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="ShortRectangle"/>.
        /// </summary>
        /// <returns>A <see cref="T:System.String"/> that represents the current <see cref="ShortRectangle"/>.</returns>
        public override string ToString() => $"X = {Left.ToString(System.Globalization.CultureInfo.CurrentCulture)}, Y = {Top.ToString(System.Globalization.CultureInfo.CurrentCulture)}, Right = {Right.ToString(System.Globalization.CultureInfo.CurrentCulture)}, Bottom = {Bottom.ToString(System.Globalization.CultureInfo.CurrentCulture)}, Width = {Width.ToString(System.Globalization.CultureInfo.CurrentCulture)}, Height = {Height.ToString(System.Globalization.CultureInfo.CurrentCulture)}";

        /// <summary>
        /// Creates a new <see cref="ShortRectangle"/> by applying the specified function
        /// to each component of the passed <see cref="ShortRectangle"/>s.
        /// </summary>
        /// <param name="a">The first operand for the creation.</param>
        /// <param name="b">The second operand for the creation.</param>
        /// <param name="f">The function to yield the new components.</param>
        /// <param name="g">(Optional) A different function to create the right and bottom edges.</param>
        /// <returns>The created <see cref="ShortRectangle"/> created from the applied function.</returns>
        /// <remarks>
        /// If no second method is specified, the first one will also be used for right and bottom.
        /// The first function yields left and top, while the second one is used to get right and bottom.
        /// </remarks>
        public static ShortRectangle Combine(ref ShortRectangle a, ref ShortRectangle b, Func<short, short, short> f, Func<short, short, short> g = null)
        {
            // When no second function is given, all four edges use the same function.
            if (g == null)
                g = f;

            // The second function is only ever applied to Right and Bottom, and the first only to
            // Left and Top.
            return new ShortRectangle(
                f(a.Left, b.Left),
                f(a.Top, b.Top),
                g(a.Right, b.Right),
                g(a.Bottom, b.Bottom));
        }

        public void Add(ShortRectangle value)
        {
            // Passing this by reference makes every instance operation mutate this value in place
            // rather than return a new one.
            Add(ref this, ref value);
        }

        public void Subtract(ShortRectangle value)
        {
            Subtract(ref this, ref value);
        }

        public void Multiply(ShortRectangle amount)
        {
            Multiply(ref this, ref amount);
        }

        public void Divide(ShortRectangle amount)
        {
            Divide(ref this, ref amount);
        }

        public void Deflate(ShortRectangle amount)
        {
            Deflate(ref this, ref amount);
        }

        public void Inflate(ShortRectangle amount)
        {
            Inflate(ref this, ref amount);
        }

        public void Offset(short x, short y)
        {
            Offset(ref this, x, y);
        }

        public void MoveTo(short x, short y)
        {
            MoveTo(ref this, x, y);
        }

        public void Scale(short x, short y)
        {
            Scale(ref this, x, y);
        }

        public void ScaleTo(short width, short height)
        {
            ScaleTo(ref this, width, height);
        }

        /// <summary>
        /// Adds two <see cref="ShortRectangle"/>s.
        /// </summary>
        /// <param name="lvalue">The first operand for the addition.</param>
        /// <param name="rvalue">The second operand for the addition.</param>
        public static void Add(ref ShortRectangle lvalue, ref ShortRectangle rvalue)
        {
            // Compound assignment on short narrows the result back to short, so in an unchecked
            // context overflow wraps silently.
            lvalue.Left += rvalue.Left;
            lvalue.Top += rvalue.Top;
            lvalue.Right += rvalue.Right;
            lvalue.Bottom += rvalue.Bottom;
        }

        /// <summary>
        /// Subtracts two <see cref="ShortRectangle"/>s.
        /// </summary>
        /// <param name="lvalue">The first operand for the subtraction.</param>
        /// <param name="rvalue">The second operand for the subtraction.</param>
        public static void Subtract(ref ShortRectangle lvalue,  ref ShortRectangle rvalue)
        {
            lvalue.Left -= rvalue.Left;
            lvalue.Top -= rvalue.Top;
            lvalue.Right -= rvalue.Right;
            lvalue.Bottom -= rvalue.Bottom;
        }

        /// <summary>
        /// Multiplies two <see cref="ShortRectangle"/>s.
        /// </summary>
        /// <param name="a">The first operand for the multiplication.</param>
        /// <param name="b">The second operand for the multiplication.</param>
        public static void Multiply(ref ShortRectangle a, ref ShortRectangle b)
        {
            a.Left *= b.Left;
            a.Top *= b.Top;
            a.Right *= b.Right;
            a.Bottom *= b.Bottom;
        }

        /// <summary>
        /// Divides two <see cref="ShortRectangle"/>s.
        /// </summary>
        /// <param name="a">The first operand for the division.</param>
        /// <param name="b">The second operand for the division.</param>
        public static void Divide(ref ShortRectangle a, ref ShortRectangle b)
        {
            // Integer division truncates toward zero. A zero component in the divisor throws
            // DivideByZeroException.
            a.Left /= b.Left;
            a.Top /= b.Top;
            a.Right /= b.Right;
            a.Bottom /= b.Bottom;
        }

        /// <summary>
        /// Shrinks a rectangle on each side by the given amounts.
        /// </summary>
        /// <param name="a">The rectangle to work on.</param>
        /// <param name="b">The amounts for each side.</param>
        public static void Deflate(ref ShortRectangle a, ref ShortRectangle b)
        {
            // Deflating moves Left and Top inward by adding and moves Right and Bottom inward by
            // subtracting. For example, (0,0,100,50) deflated by (5,5,5,5) becomes (5,5,95,45), so
            // each side shrinks by 10.
            a.Left = (short)(a.Left + b.Left);
            a.Top = (short)(a.Top + b.Top);
            a.Right = (short)(a.Right - b.Right);
            a.Bottom = (short)(a.Bottom - b.Bottom);
        }

        /// <summary>
        /// Grows a rectangle on each side by the given amounts.
        /// </summary>
        /// <param name="a">The rectangle to work on.</param>
        /// <param name="b">The amounts for each side.</param>
        public static void Inflate(ref ShortRectangle a, ref ShortRectangle b)
        {
            // This is the mirror of Deflate. The same amounts applied here undo a Deflate exactly,
            // as long as nothing wraps.
            a.Left = (short)(a.Left - b.Left);
            a.Top = (short)(a.Top - b.Top);
            a.Right = (short)(a.Right + b.Right);
            a.Bottom = (short)(a.Bottom + b.Bottom);
        }

        /// <summary>
        /// Changes the location of this <see cref="ShortRectangle"/> by the specified amount.
        /// </summary>
        /// <param name="a">The rectangle to work on.</param>
        /// <param name="dx">The horizontal offset.</param>
        /// <param name="dy">The vertical offset.</param>
        public static void Offset(ref ShortRectangle a, short dx, short dy)
        {
            // Both horizontal edges shift by the same dx, so the width is unchanged.
            a.Left += dx;
            a.Right += dx;
            a.Top += dy;
            a.Bottom += dy;
        }

        /// <summary>
        /// Moves this <see cref="ShortRectangle"/> to the specified location, keeping its size.
        /// </summary>
        /// <param name="a">The rectangle to work on</param>
        /// <param name="width">The new x coordinate of the top-left corner.</param>
        /// <param name="height">The new y coordinate of the top-left corner.</param>
        public static void MoveTo(ref ShortRectangle a, short width, short height)
        {
            // Width and Height are read before Left and Top change, because their setters rebuild
            // Right and Bottom from the new Left and Top. Reading them afterwards would lose the
            // size. For example, (10,10,30,50) moved to (0,0) keeps width 20 and height 40 and
            // becomes (0,0,20,40).
            short w = a.Width;
            short h = a.Height;

            a.Left = width;
            a.Top = height;
            // This must come after the Left assignment, since Width's setter computes Right as
            // Left + w.
            a.Width = w;
            a.Height = h;
        }

        /// <summary>
        /// Scales this <see cref="ShortRectangle"/> by the specified amount.
        /// </summary>
        public static void Scale(ref ShortRectangle target, short x, short y)
        {
            // All edges are multiplied, so the position scales along with the size, relative to
            // the origin. For example, (2,3,4,5) scaled by (2,2) becomes (4,6,8,10).
            target.Left *= x;
            target.Top *= y;
            target.Right *= x;
            target.Bottom *= y;
        }

        /// <summary>
        /// Scales this <see cref="ShortRectangle"/> to the specified size.
        /// </summary>
        /// <param name="width">Width to scale this <see cref="ShortRectangle"/> to.</param>
        /// <param name="height">Height to scale this <see cref="ShortRectangle"/> to.</param>
        public static void ScaleTo(ref ShortRectangle a, short width, short height)
        {
            // The factors are integer quotients truncated toward zero. A zero width or height
            // throws DivideByZeroException before any edge changes.
            width = (short)(a.Left / width);
            height = (short)(a.Top / height);

            Scale(ref a, width, height);
        }
    }
}
