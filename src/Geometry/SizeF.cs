/*
 * Holds a mutable float width and height. It provides exact value equality, a hash, in-place
 * Inflate and Set, and a current-culture text form.
 */
using System;
using System.Globalization;

namespace Geometry
{
	public struct SizeF : IEquatable<SizeF>
	{
		public float Width;

		public float Height;

		public SizeF(float width, float height)
		{
			Width = width;
			Height = height;
		}

		public bool Equals(SizeF other)
		{
			if (Width != other.Width)
			{
				return false;
			}
			return Height == other.Height;
		}

		public override bool Equals(object? obj)
		{
			if (obj is SizeF)
			{
				return Equals((SizeF)obj);
			}
			return false;
		}

		public static bool operator ==(SizeF sizeA, SizeF sizeB)
		{
			return sizeA.Equals(sizeB);
		}

		public static bool operator !=(SizeF sizeA, SizeF sizeB)
		{
			return !(sizeA == sizeB);
		}

		public override int GetHashCode()
		{
			// Both fields are truncated to int before mixing, so sizes that differ only in
			// fractions can collide, while equal sizes still hash alike.
			return (int)Width * 397 ^ (int)Height;
		}

		public void Inflate(float width, float height)
		{
			Width += width;
			Height += height;
		}

		public void Set(float width, float height)
		{
			Width = width;
			Height = height;
		}

		public override string ToString()
		{
			CultureInfo cultureInfo = CultureInfo.CurrentCulture;
			return "{Width:" + Width.ToString(cultureInfo) + " Height:" + Height.ToString(cultureInfo) + "}";
		}

		public bool IsEmpty
		{
			get
			{
				// Empty means both dimensions are exactly zero; a size with only one zero
				// dimension is not empty.
				return Width == 0f && Height == 0f;
			}
		}
	}
}
