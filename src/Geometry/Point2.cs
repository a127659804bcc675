/*
 * Holds a pair of 16-bit coordinates as a mutable value type. It offers value equality, in-place
 * offset and set, and a text form. Equality, hashing and both operators all come down to comparing
 * X and Y.
 */
using System;
using System.Globalization;

namespace Geometry
{
	public struct Point2 : IEquatable<Point2>
	{
		public short X;

		public short Y;

		public Point2(short x, short y)
		{
			X = x;
			Y = y;
		}

		public bool Equals(Point2 other)
		{
			if (X != other.X)
			{
				return false;
			}
			return Y == other.Y;
		}

		public override bool Equals(object? obj)
		{
			if (obj is Point2)
			{
				Point2 other = (Point2)obj;
				return Equals(other);
			}
			return false;
		}

		public override int GetHashCode()
		{
			// X is promoted to int before multiplying, so (1, 2) hashes to 397 ^ 2 = 399.
			return X * 397 ^ Y;
		}

		public static bool operator ==(Point2 lhs, Point2 rhs)
		{
			return lhs.Equals(rhs);
		}

		public static bool operator !=(Point2 lhs, Point2 rhs)
		{
			return !(lhs == rhs);
		}

		public void Offset(short x, short y)
		{
			X += x;
			Y += y;
		}

		public void Set(short width, short height)
		{
			X = width;
			Y = height;
		}

		public override string ToString()
		{
			CultureInfo cultureInfo = CultureInfo.CurrentCulture;
			return "{Width:" + X.ToString(cultureInfo) + " Height:" + Y.ToString(cultureInfo) + "}";
		}

		public bool IsEmpty
		{
			get
			{
				return X == 0 && Y == 0;
			}
		}
	}
}
