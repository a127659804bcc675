namespace NrVy
{
    using System;

    /// <summary>
    /// Build B's thickness (padding, margin, border widths): one double for each side.
    /// </summary>
    public struct prKz : IEquatable<prKz>
    {
        public double Left { get; set; }
        public double Top { get; set; }
        public double Right { get; set; }
        public double Bottom { get; set; }

        public prKz(double left, double top, double right, double bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        /// <summary>horizontal on the left and right, vertical on the top and bottom.</summary>
        public prKz(double horizontal, double vertical) : this(horizontal, vertical, horizontal, vertical) { }

        /// <summary>The same width on every side.</summary>
        public prKz(double uniform) : this(uniform, uniform, uniform, uniform) { }

        /// <summary>The same thickness on all four sides.</summary>
        public static implicit operator prKz(double uniform) => new prKz(uniform);

        /// <summary>The readable thickness that readable callers pass for margins.</summary>
        public static implicit operator prKz(Quaratia.Platform.Thickness t) => new prKz(t.Left, t.Top, t.Right, t.Bottom);

        /// <summary>The zero thickness.</summary>
        public static prKz Enpm() => new prKz(0d, 0d, 0d, 0d);

        /// <summary>Left plus right.</summary>
        public double Width => Left + Right;

        /// <summary>Top plus bottom.</summary>
        public double Height => Top + Bottom;

        public bool Equals(prKz other) => Left.Equals(other.Left) && Top.Equals(other.Top) && Right.Equals(other.Right) && Bottom.Equals(other.Bottom);
        public override bool Equals(object obj) => obj is prKz t && Equals(t);
        public override int GetHashCode() => ((Left.GetHashCode() * 397 ^ Top.GetHashCode()) * 397 ^ Right.GetHashCode()) * 397 ^ Bottom.GetHashCode();
        public static bool operator ==(prKz a, prKz b) => a.Equals(b);
        public static bool operator !=(prKz a, prKz b) => !a.Equals(b);
    }
}
