/*
 * Stores a short width and height with value equality, a hash built from both, in-place Add and
 * Set, and culture-formatted text.
 */
using System;
using System.Globalization;

namespace Core2D
{
    public struct Size2S : IEquatable<Size2S>
    {
        public short Width;
        public short Height;

        public Size2S(short width, short height)
        {
            Width = width;
            Height = height;
        }

        public bool Equals(Size2S other)
        {
            return Width == other.Width && Height == other.Height;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is Size2S))
                return false;
            return Equals((Size2S)obj);
        }

        public override int GetHashCode()
        {
            // Both shorts widen to int before the multiply, so Width 100 gives 39700 without
            // wrapping in short.
            return Width * 397 ^ Height;
        }

        public static bool operator ==(Size2S a, Size2S b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(Size2S a, Size2S b)
        {
            return !(a == b);
        }

        public void Add(short width, short height)
        {
            // Compound assignment narrows the sum back to short; in an unchecked context 32767
            // plus 1 wraps to -32768.
            Width += width;
            Height += height;
        }

        public void Set(short width, short height)
        {
            Width = width;
            Height = height;
        }

        public override string ToString()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            return string.Concat("Width:", Width.ToString(culture), " Height:", Height.ToString(culture), "");
        }

        /// <summary>
        /// Each short is promoted to float for the comparison, which matches comparing with integer
        /// zero.
        /// </summary>
        public bool IsEmpty => Width == 0f && Height == 0f;
    }
}
