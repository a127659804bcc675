/*
 * Holds four independent side widths as doubles and derives a total width from left plus right and
 * a total height from top plus bottom, so it describes a margin or padding rather than a rectangle
 * placed by its corners. Values are built by the constructors or the implicit double conversion,
 * combined side by side with + and -, and compared with a per-side tolerance.
 */
namespace Quaratia
{
    using System.Diagnostics;

    [DebuggerDisplay("{Left}, {Top}, {Right}, {Bottom}")]
    public struct RectD
    {
        /// <summary>
        /// Default value with all four sides at zero; by == it equals Zero.
        /// </summary>
        public static readonly RectD Empty;
        private double left;
        private double right;
        private double top;
        private double bottom;

        public RectD(double a) : this()
        {
            this.Bottom = a;
            this.Top = a;
            this.Right = a;
            this.Left = a;
        }

        /// <summary>The same width on every side (build B's twin NrVy.prKz converts the same way).</summary>
        public static implicit operator RectD(double a) => new RectD(a);

        /// <summary>
        /// The first value sets both horizontal sides and the second sets both vertical sides, so
        /// new RectD(2, 3) gives Width 4 and Height 6.
        /// </summary>
        public RectD(double a, double b) : this()
        {
            this.Right = a;
            this.Left = a;
            this.Bottom = b;
            this.Top = b;
        }

        /// <summary>
        /// Argument order is Left, Top, Right, Bottom, the same order that ToString and the
        /// debugger display use.
        /// </summary>
        public RectD(double a, double b, double c, double d) : this()
        {
            this.Left = a;
            this.Top = b;
            this.Right = c;
            this.Bottom = d;
        }

        /// <summary>
        /// Each side is checked against its counterpart with a 1E-05 tolerance passed to IsNear,
        /// and the method returns false at the first side that fails.
        /// </summary>
        public static bool operator ==(RectD a, RectD b)
        {
            if (!global::Shared.Numerics.NumberExtensions.IsNear(a.Left, b.Left, 1E-05))
            {
                return false;
            }
            if (!global::Shared.Numerics.NumberExtensions.IsNear(a.Right, b.Right, 1E-05))
            {
                return false;
            }
            if (!global::Shared.Numerics.NumberExtensions.IsNear(a.Top, b.Top, 1E-05))
            {
                return false;
            }
            return global::Shared.Numerics.NumberExtensions.IsNear(a.Bottom, b.Bottom, 1E-05);
        }

        public static bool operator !=(RectD a, RectD b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Adds side by side, so (1, 2, 3, 4) + (1, 1, 1, 1) gives (2, 3, 4, 5); the - operator
        /// subtracts the same way and may produce negative sides.
        /// </summary>
        public static RectD operator +(RectD a, RectD b)
        {
            return new RectD(a.Left + b.Left, a.Top + b.Top, a.Right + b.Right, a.Bottom + b.Bottom);
        }

        public static RectD operator -(RectD a, RectD b)
        {
            return new RectD(a.Left - b.Left, a.Top - b.Top, a.Right - b.Right, a.Bottom - b.Bottom);
        }

        public override string ToString()
        {
            return string.Format(wxDc.FxDB.bJku(441438), this.Left, this.Top, this.Right, this.Bottom);
        }

        public bool Equals(RectD a)
        {
            return (this == a);
        }

        /// <summary>
        /// Rejects null and any object that is not a RectD before unboxing, then defers to the
        /// tolerant == comparison.
        /// </summary>
        public override bool Equals(object a)
        {
            if (a == null)
            {
                return false;
            }
            if (!(a is RectD))
            {
                return false;
            }
            return this.Equals((RectD) a);
        }

        public override int GetHashCode()
        {
            return ((((((this.Left.GetHashCode() * 397) ^ this.Right.GetHashCode()) * 397) ^ this.Top.GetHashCode()) * 397) ^ this.Bottom.GetHashCode());
        }

        public double Left
        {
            // The readonly getter lets reads on readonly instances such as Empty skip a defensive
            // copy.
            readonly get
            {
                return this.left;
            }
            set
            {
                this.left = value;
            }
        }

        public double Right
        {
            readonly get
            {
                return this.right;
            }
            set
            {
                this.right = value;
            }
        }

        public double Top
        {
            readonly get
            {
                return this.top;
            }
            set
            {
                this.top = value;
            }
        }

        public double Bottom
        {
            readonly get
            {
                return this.bottom;
            }
            set
            {
                this.bottom = value;
            }
        }

        /// <summary>
        /// Sum of the two vertical sides, not a distance between them; new RectD(5) has Height 10.
        /// </summary>
        public double Height =>
            (this.Top + this.Bottom);

        public double Width =>
            (this.Left + this.Right);

        public global::Quaratia.SizeD Size
        {
            get
            {
                return new global::Quaratia.SizeD(this.Width, this.Height);
            }
        }

        /// <summary>
        /// Each access builds a new value instead of returning a shared field.
        /// </summary>
        public static RectD Zero =>
            new RectD(0.0);

        public static RectD One =>
            new RectD(1.0);
    }
}
