/*
 * Integer counterpart of SizeF: a mutable width and height with value equality, a hash, in-place
 * Inflate and Set, and a current-culture text form.
 */
using System;
using System.Globalization;

namespace Geometry
{
	public struct SizeI : IEquatable<SizeI>
	{
		public int Width;

		public int Height;

		public SizeI(int width, int height)
		{
			Width = width;
			Height = height;
		}

		public bool Equals(SizeI other)
		{
			if (Width != other.Width)
			{
				return false;
			}
			return Height == other.Height;
		}

		public override bool Equals(object? sizeObj)
		{
			if (sizeObj is SizeI)
			{
				return Equals((SizeI)sizeObj);
			}
			return false;
		}

		public static bool operator ==(SizeI sizeA, SizeI sizeB)
		{
			return sizeA.Equals(sizeB);
		}

		public static bool operator !=(SizeI sizeA, SizeI sizeB)
		{
			return !(sizeA == sizeB);
		}

		public override int GetHashCode()
		{
			// Width * 397 wraps silently unless checked arithmetic is enabled; (2, 3) hashes to
			// 794 ^ 3 = 793.
			return Width * 397 ^ Height;
		}

		public void Inflate(int width, int height)
		{
			// Adds the deltas, so negative values shrink the size, and nothing stops the result
			// going below zero.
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
			CultureInfo cultureInfo = CultureInfo.CurrentCulture;
			return "{Width:" + Width.ToString(cultureInfo) + " Height:" + Height.ToString(cultureInfo) + "}";
		}

		public bool IsEmpty
		{
			get
			{
				return Width == 0 && Height == 0;
			}
		}
	}
}
