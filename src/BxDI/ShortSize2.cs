/*
 * Holds a mutable width and height as 16-bit integers, with value equality, in-place addition or
 * replacement, an all-zero emptiness test and a current-culture text form. Equals, both operators
 * and GetHashCode all use the same two fields, so pairs that compare equal also hash equal.
 */
using System;
using System.Globalization;

namespace BxDI
{
    public struct ShortSize2 : IEquatable<ShortSize2>
    {
        public short Width;

        public short Height;

        public ShortSize2(short width, short height)
        {
            Width = width;
            Height = height;
        }

        public bool Equals(ShortSize2 other)
        {
            return Width == other.Width && Height == other.Height;
        }

        public override bool Equals(object obj)
        {
            return obj is ShortSize2 && Equals((ShortSize2)obj);
        }

        /// <summary>
        /// Width is promoted to int before the multiply, so the product cannot overflow a short;
        /// for example (2, 3) hashes to 794 ^ 3 = 793.
        /// </summary>
        public override int GetHashCode()
        {
            return Width * 397 ^ Height;
        }

        public static bool operator ==(ShortSize2 a, ShortSize2 b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(ShortSize2 a, ShortSize2 b)
        {
            return !(a == b);
        }

        /// <summary>
        /// The compound assignment narrows the int sum back to short, so in an unchecked context
        /// 32767 + 1 wraps to -32768.
        /// </summary>
        public void Add(short width, short height)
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

        public void Set(short width, short height)
        {
            Width = width;
            Height = height;
        }

        public override string ToString()
        {
            CultureInfo currentCulture = CultureInfo.CurrentCulture;
            return "{Width:" + Width.ToString(currentCulture) + " Height:" + Height.ToString(currentCulture) + "}";
        }
    }
}
