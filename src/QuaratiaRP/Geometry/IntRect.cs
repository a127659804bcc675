/*
 * Defines a mutable integer rectangle stored as four edge coordinates; width and height are always
 * derived from them. Instance operations forward to static overloads that take the rectangle by
 * reference and overwrite its fields in place, so calling them on a temporary copy of the struct
 * leaves the original unchanged.
 */
namespace QuaratiaRP.Geometry
{
    using System;
    using System.Globalization;

    public partial struct IntRect : System.IEquatable<IntRect>
    {
        /// <summary>
        /// Edges are independent fields: nothing keeps Right at or above Left, so Width and Height
        /// can be negative.
        /// </summary>
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

        public IntRect(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public bool Equals(IntRect a)
        {
            return Left == a.Left && Right == a.Right && Top == a.Top && Bottom == a.Bottom;
        }

        public override bool Equals(object a)
        {
            return a is IntRect && Equals((IntRect)a);
        }

        public static bool operator ==(IntRect a, IntRect b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(IntRect a, IntRect b)
        {
            return !(a == b);
        }

        public override int GetHashCode()
        {
            return ((((Left * 397) ^ Top) * 397) ^ Right) * 397 ^ Bottom;
        }

        /// <summary>
        /// The setter assigns Width and then Height, so Left and Top stay fixed while Right and
        /// Bottom move.
        /// </summary>
        public global::Geometry.SizeI Size
        {
            get
            {
                return new global::Geometry.SizeI(Width, Height);
            }
            set
            {
                Width = value.Width;
                Height = value.Height;
            }
        }

        /// <summary>
        /// True only when all four edges are zero; a zero-size rectangle at (5,5,5,5) is not empty.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return Left == 0 && Top == 0 && Right == 0 && Bottom == 0;
            }
        }

        public int Width
        {
            get
            {
                return Right - Left;
            }
            // Keeps Left fixed and moves Right, e.g. Left 10 with Width set to 30 gives Right 40.
            set
            {
                Right = Left + value;
            }
        }

        public int Height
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
        /// Converts position plus size into edges: Create(10,20,30,40) yields Left 10, Top 20,
        /// Right 40, Bottom 60.
        /// </summary>
        public static IntRect Create(int x, int y, int width, int height)
        {
            return new IntRect(x, y, width + x, height + y);
        }

        /// <summary>
        /// Joins the six values, each formatted with the current culture, between strings returned
        /// by lLQ0.ELQe.ULf1.
        /// </summary>
        public override string ToString()
        {
            CultureInfo b = CultureInfo.CurrentCulture;
            string[] a = new string[13];
            a[0] = lLQ0.ELQe.ULf1(557860);
            a[1] = Left.ToString(b);
            a[2] = lLQ0.ELQe.ULf1(557882);
            a[3] = Top.ToString(b);
            a[4] = lLQ0.ELQe.ULf1(557902);
            a[5] = Right.ToString(b);
            a[6] = lLQ0.ELQe.ULf1(557928);
            a[7] = Bottom.ToString(b);
            a[8] = lLQ0.ELQe.ULf1(557954);
            a[9] = Width.ToString(b);
            a[10] = lLQ0.ELQe.ULf1(557984);
            a[11] = Height.ToString(b);
            a[12] = lLQ0.ELQe.ULf1(557852);
            return string.Concat(a);
        }

        /// <summary>
        /// c combines the Left and Top pairs and d combines the Right and Bottom pairs, with d
        /// defaulting to c; passing Math.Min and Math.Max gives the bounding box of both
        /// rectangles. Neither argument is modified despite being passed by ref.
        /// </summary>
        public static IntRect Combine(ref IntRect a, ref IntRect b, System.Func<int, int, int> c, System.Func<int, int, int> d = null)
        {
            if (d == null)
            {
                d = c;
            }
            return new IntRect(c.Invoke(a.Left, b.Left), c.Invoke(a.Top, b.Top), d.Invoke(a.Right, b.Right), d.Invoke(a.Bottom, b.Bottom));
        }

        public void Add(IntRect value)
        {
            Add(ref this, ref value);
        }

        public void Subtract(IntRect value)
        {
            Subtract(ref this, ref value);
        }

        public void Multiply(IntRect a)
        {
            Multiply(ref this, ref a);
        }

        public void Divide(IntRect a)
        {
            Divide(ref this, ref a);
        }

        public void Deflate(IntRect a)
        {
            Deflate(ref this, ref a);
        }

        public void Inflate(IntRect a)
        {
            Inflate(ref this, ref a);
        }

        public void Offset(int a, int b)
        {
            Offset(ref this, a, b);
        }

        public void MoveTo(int a, int b)
        {
            MoveTo(ref this, a, b);
        }

        public void Scale(int x, int y)
        {
            Scale(ref this, x, y);
        }

        public void ScaleByQuotient(int a, int b)
        {
            ScaleByQuotient(ref this, a, b);
        }

        /// <summary>
        /// Add, Subtract, Multiply and Divide work field by field, pairing each edge with the same
        /// edge of rvalue.
        /// </summary>
        public static void Add(ref IntRect lvalue, ref IntRect rvalue)
        {
            lvalue.Left = lvalue.Left + rvalue.Left;
            lvalue.Top = lvalue.Top + rvalue.Top;
            lvalue.Right = lvalue.Right + rvalue.Right;
            lvalue.Bottom = lvalue.Bottom + rvalue.Bottom;
        }

        public static void Subtract(ref IntRect lvalue, ref IntRect rvalue)
        {
            lvalue.Left = lvalue.Left - rvalue.Left;
            lvalue.Top = lvalue.Top - rvalue.Top;
            lvalue.Right = lvalue.Right - rvalue.Right;
            lvalue.Bottom = lvalue.Bottom - rvalue.Bottom;
        }

        public static void Multiply(ref IntRect a, ref IntRect b)
        {
            a.Left = a.Left * b.Left;
            a.Top = a.Top * b.Top;
            a.Right = a.Right * b.Right;
            a.Bottom = a.Bottom * b.Bottom;
        }

        public static void Divide(ref IntRect a, ref IntRect b)
        {
            // Integer division truncates toward zero, and any zero field in b throws
            // DivideByZeroException.
            a.Left = a.Left / b.Left;
            a.Top = a.Top / b.Top;
            a.Right = a.Right / b.Right;
            a.Bottom = a.Bottom / b.Bottom;
        }

        /// <summary>
        /// Moves each edge inward by the matching field of b, e.g. (0,0,100,50) deflated by
        /// (5,5,5,5) becomes (5,5,95,45); Inflate is the exact reverse.
        /// </summary>
        public static void Deflate(ref IntRect a, ref IntRect b)
        {
            a.Top = a.Top + b.Top;
            a.Left = a.Left + b.Left;
            a.Bottom = a.Bottom - b.Bottom;
            a.Right = a.Right - b.Right;
        }

        public static void Inflate(ref IntRect a, ref IntRect b)
        {
            a.Top = a.Top - b.Top;
            a.Left = a.Left - b.Left;
            a.Bottom = a.Bottom + b.Bottom;
            a.Right = a.Right + b.Right;
        }

        /// <summary>
        /// b shifts the horizontal edges and c the vertical ones, so the size is preserved.
        /// </summary>
        public static void Offset(ref IntRect a, int b, int c)
        {
            a.Top = a.Top + c;
            a.Left = a.Left + b;
            a.Bottom = a.Bottom + c;
            a.Right = a.Right + b;
        }

        public static void MoveTo(ref IntRect a, int b, int c)
        {
            // Width and Height are read before Left and Top change, because both are computed from
            // the current edges and would otherwise be wrong.
            int num = a.Width;
            int num2 = a.Height;
            a.Left = b;
            a.Top = c;
            a.Right = b + num;
            a.Bottom = c + num2;
        }

        /// <summary>
        /// Multiplies coordinates about the origin, so both position and size scale: (2,3,4,5) with
        /// x=2, y=3 becomes (4,9,8,15).
        /// </summary>
        public static void Scale(ref IntRect target, int x, int y)
        {
            target.Top = target.Top * y;
            target.Left = target.Left * x;
            target.Bottom = target.Bottom * y;
            target.Right = target.Right * x;
        }

        public static void ScaleByQuotient(ref IntRect a, int b, int c)
        {
            // The factors come from Left and Top divided by the arguments, e.g. Left 20, Top 30, b
            // 4, c 5 gives factors 5 and 6 for the Scale call; a zero argument throws
            // DivideByZeroException.
            b = a.Left / b;
            c = a.Top / c;
            Scale(ref a, b, c);
        }
    }
}
