using System;

namespace lMNp
{
    /// <summary>
    /// Width and height of build A. Ported from the readable twin Geometry.Size2D (src/Geometry/XMN2.cs),
    /// under the member names that build A's callers use.
    /// </summary>
    public struct XMN2
    {
        private double height;
        private double width;

        /// <summary>Zero size (Size2D.Zero).</summary>
        public static readonly XMN2 OMcQ = new XMN2(0d, 0d);
        /// <summary>One by one (Size2D.One).</summary>
        public static readonly XMN2 gMcf = new XMN2(1d, 1d);
        /// <summary>Ten by ten (Size2D.Ten).</summary>
        public static readonly XMN2 hMcv = new XMN2(10d, 10d);
        /// <summary>Both sides NaN (Size2D.Unset).</summary>
        public static readonly XMN2 kMcn = new XMN2(double.NaN, double.NaN);

        public XMN2(double width, double height)
        {
            // The struct is zeroed before the property setters run.
            this = default(XMN2);
            Width = width;
            Height = height;
        }

        public double Height
        {
            get { return height; }
            set { height = value; }
        }

        public double Width
        {
            get { return width; }
            set { width = value; }
        }

        public double Area
        {
            get { return Width * Height; }
        }

        /// <summary>
        /// A zero or negative side makes the size empty; a NaN side fails both tests, so it does not
        /// (Size2D.IsEmpty).
        /// </summary>
        public bool XMcY()
        {
            if (Width <= 0d) return true;
            if (Height <= 0d) return true;
            return false;
        }

        /// <summary>The same check as XMcY, under the name the readable callers use.</summary>
        public bool IsEmpty()
        {
            return XMcY();
        }

        /// <summary>Width times height (Size2D.Area).</summary>
        public double rMci()
        {
            return Width * Height;
        }

        /// <summary>
        /// The longer side; when the sides are equal, or a side is NaN, Height is returned
        /// (Size2D.LongestSide).
        /// </summary>
        public double GetMaxDimension()
        {
            if (Width > Height) return Width;
            return Height;
        }

        /// <summary>The size as a rectangle at the origin (Size2D.ToRect).</summary>
        public global::Geometry.Rect qMNz()
        {
            return new global::Geometry.Rect(0d, 0d, Width, Height);
        }

        /// <summary>The size as a point, width as X and height as Y (Size2D.ToPoint).</summary>
        public global::Quaratia.Geometry.Vector2D hMcA()
        {
            return new global::Quaratia.Geometry.Vector2D(Width, Height);
        }

        /// <summary>The smaller of each side (Size2D.Min).</summary>
        public XMN2 EMcN(XMN2 other)
        {
            return new XMN2(Math.Min(Width, other.Width), Math.Min(Height, other.Height));
        }

        /// <summary>Each side kept between the sides of min and max (Size2D.Clamp).</summary>
        public XMN2 nMcc(XMN2 min, XMN2 max)
        {
            return new XMN2(Clamp(Width, min.Width, max.Width), Clamp(Height, min.Height, max.Height));
        }

        /// <summary>
        /// Each side rounded down to a whole multiple of the step's side (Size2D.Floor(step)); a zero
        /// step side leaves that side as it is.
        /// </summary>
        public XMN2 HMcy(XMN2 step)
        {
            return new XMN2(FloorTo(Width, step.Width), FloorTo(Height, step.Height));
        }

        /// <summary>Each side rounded down to a whole number.</summary>
        public XMN2 Floor()
        {
            return new XMN2(Math.Floor(Width), Math.Floor(Height));
        }

        private static double Clamp(double value, double min, double max)
        {
            if (value < min) return min;
            if (value > max) return max;
            return value;
        }

        private static double FloorTo(double value, double step)
        {
            if (step == 0d) return value;
            return Math.Floor(value / step) * step;
        }

        /// <summary>The larger of each side (Size2D.Max).</summary>
        public XMN2 GMcg(XMN2 other)
        {
            return new XMN2(Math.Max(Width, other.Width), Math.Max(Height, other.Height));
        }

        /// <summary>Each side rounded (Size2D.Round).</summary>
        public XMN2 AMcV(int digits = 0, MidpointRounding rounding = MidpointRounding.AwayFromZero)
        {
            return new XMN2(Math.Round(Width, digits, rounding), Math.Round(Height, digits, rounding));
        }

        /// <summary>Each side rounded up (Size2D.Ceiling).</summary>
        public XMN2 GMcI()
        {
            return new XMN2(Math.Ceiling(Width), Math.Ceiling(Height));
        }

        public static implicit operator XMN2((double, double) tuple)
        {
            return new XMN2(tuple.Item1, tuple.Item2);
        }

        public static XMN2 operator -(XMN2 a)
        {
            return new XMN2(-a.Width, -a.Height);
        }

        public static XMN2 operator +(XMN2 a, XMN2 b)
        {
            return new XMN2(a.Width + b.Width, a.Height + b.Height);
        }

        public static XMN2 operator -(XMN2 a, XMN2 b)
        {
            return new XMN2(a.Width - b.Width, a.Height - b.Height);
        }

        /// <summary>
        /// The scalar is added to both sides alike.
        /// </summary>
        public static XMN2 operator +(XMN2 a, double b)
        {
            return new XMN2(a.Width + b, a.Height + b);
        }

        public static XMN2 operator -(XMN2 a, double b)
        {
            return new XMN2(a.Width - b, a.Height - b);
        }

        public static XMN2 operator *(XMN2 a, double b)
        {
            return new XMN2(a.Width * b, a.Height * b);
        }

        public static XMN2 operator /(XMN2 a, double b)
        {
            return new XMN2(a.Width / b, a.Height / b);
        }

        public static XMN2 operator *(XMN2 a, XMN2 b)
        {
            return new XMN2(a.Width * b.Width, a.Height * b.Height);
        }

        public static XMN2 operator /(XMN2 a, XMN2 b)
        {
            return new XMN2(a.Width / b.Width, a.Height / b.Height);
        }

        public static bool operator <(XMN2 a, XMN2 b)
        {
            // True only when both sides are smaller; sizes that differ in opposite directions are
            // neither < nor >, so these operators give no total order.
            if (!(a.Width < b.Width)) return false;
            return a.Height < b.Height;
        }

        public static bool operator >(XMN2 a, XMN2 b)
        {
            if (!(a.Width > b.Width)) return false;
            return a.Height > b.Height;
        }

        public static bool operator ==(XMN2 a, XMN2 b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(XMN2 a, XMN2 b)
        {
            return !(a == b);
        }

        public override bool Equals(object a)
        {
            if (!(a is XMN2)) return false;
            return Equals((XMN2)a);
        }

        public bool Equals(XMN2 a)
        {
            // Each side is compared with a tolerance of 1e-05, so == can be true for values the
            // hash code treats as different.
            if (!ApproxEqual(Width, a.Width)) return false;
            return ApproxEqual(Height, a.Height);
        }

        private static bool ApproxEqual(double a, double b)
        {
            if (a == b) return true;
            return Math.Abs(a - b) < 1e-05;
        }

        /// <summary>
        /// The hash uses exact double bits, so two sizes equal within the tolerance may hash
        /// differently.
        /// </summary>
        public override int GetHashCode()
        {
            return (Height.GetHashCode() * 397) ^ Width.GetHashCode();
        }

        public override string ToString()
        {
            // The text has the form "XMN2(w, h)".
            return GetType().Name + "(" + Width + ", " + Height + ")";
        }

        public void Deconstruct(out double width, out double height)
        {
            width = Width;
            height = Height;
        }
    }
}
