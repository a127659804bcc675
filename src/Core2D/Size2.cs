/*
 * Holds an integer width and height with value equality, a hash built from both, and in-place Add
 * and Set that change the struct's own fields.
 */
using System;
using System.Globalization;

namespace Core2D
{
    public struct Size2 : IEquatable<Size2>
    {
        public int Width;
        public int Height;

        public Size2(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public bool Equals(Size2 other)
        {
            return Width == other.Width && Height == other.Height;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is Size2))
                return false;
            return Equals((Size2)obj);
        }

        public override int GetHashCode()
        {
            // Multiplication binds before XOR: (1, 2) hashes to 397 ^ 2, which is 399.
            return Width * 397 ^ Height;
        }

        public static bool operator ==(Size2 a, Size2 b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(Size2 a, Size2 b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Changes this value's fields, so on a copy, such as a property result, the original is
        /// unchanged.
        /// </summary>
        public void Add(int width, int height)
        {
            Width += width;
            Height += height;
        }

        public void Set(int width, int height)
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
        /// True only when both sides are zero; (0, 5) is not empty.
        /// </summary>
        public bool IsEmpty => Width == 0 && Height == 0;
    }
}
