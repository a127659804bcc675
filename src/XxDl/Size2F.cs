/*
 * Holds a mutable width and height as floats, with exact value equality, in-place addition or
 * replacement, an emptiness test and a current-culture text form. Equality and both operators
 * compare the two fields directly with ==.
 */
using System;
using System.Globalization;

namespace XxDl
{
    public struct Size2F : IEquatable<Size2F>
    {
        public Size2F(float width, float height)
        {
            Width = width;
            Height = height;
        }

        public bool Equals(Size2F other)
        {
            return Width == other.Width && Height == other.Height;
        }

        public override bool Equals(object obj)
        {
            return obj is Size2F && Equals((Size2F)obj);
        }

        /// <summary>
        /// Each component is truncated to int first, so (1.2, 3.9) and (1.7, 3.1) share a hash;
        /// values that compare equal still hash equal.
        /// </summary>
        public override int GetHashCode()
        {
            return (int)Width * 397 ^ (int)Height;
        }

        public static bool operator ==(Size2F a, Size2F b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(Size2F a, Size2F b)
        {
            return !(a == b);
        }

        public void Add(float width, float height)
        {
            Width += width;
            Height += height;
        }

        public bool IsEmpty
        {
            get
            {
                // Negative zero also counts as empty, since -0f == 0f.
                return Width == 0f && Height == 0f;
            }
        }

        public void Set(float width, float height)
        {
            Width = width;
            Height = height;
        }

        public override string ToString()
        {
            CultureInfo currentCulture = CultureInfo.CurrentCulture;
            return "{Width:" + Width.ToString(currentCulture) + " Height:" + Height.ToString(currentCulture) + "}";
        }

        public float Width;

        public float Height;
    }
}
