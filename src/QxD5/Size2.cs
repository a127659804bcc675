/*
 * Holds a mutable width and height as 32-bit integers, with value equality, in-place addition or
 * replacement, an emptiness test that needs both values zero, and a current-culture text form.
 * Equality, both operators and the hash all read the same two fields, which are declared at the
 * end of the struct.
 */
using System;
using System.Globalization;

namespace QxD5
{
    public struct Size2 : IEquatable<Size2>
    {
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
            return obj is Size2 && Equals((Size2)obj);
        }

        /// <summary>
        /// Width * 397 is evaluated before the XOR; in an unchecked context a large width wraps,
        /// and the result is still a usable hash.
        /// </summary>
        public override int GetHashCode()
        {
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

        public void Add(int width, int height)
        {
            Width += width;
            Height += height;
        }

        public bool IsEmpty
        {
            get
            {
                return Width == 0 && Height == 0;
            }
        }

        public void Set(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public override string ToString()
        {
            CultureInfo currentCulture = CultureInfo.CurrentCulture;
            return "{Width:" + Width.ToString(currentCulture) + " Height:" + Height.ToString(currentCulture) + "}";
        }

        public int Width;

        public int Height;
    }
}
