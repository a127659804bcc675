/*
 * Stores an axis-aligned float rectangle by its four edges rather than by origin and size, and
 * derives Width, Height and Size from those edges. The arithmetic lives in static methods that
 * take the rectangle by ref and change it in place. The instance methods pass ref this to them, so
 * calling one on a copy leaves the original unchanged. Operator instead builds a new rectangle
 * from two inputs.
 */
using System;
using System.Globalization;

namespace Geometry
{
	public struct RectangleF : IEquatable<RectangleF>
	{
		public float X;

		public float Y;

		public float Right;

		public float Bottom;

		public RectangleF(
			float x = 0f,
			float y = 0f,
			float right = 0f,
			float bottom = 0f)
		{
			X = x;
			Y = y;
			Right = right;
			Bottom = bottom;
		}

		/// <summary>
		/// Fields are compared exactly, so a NaN in any field makes the rectangle unequal even to
		/// itself.
		/// </summary>
		public bool Equals(RectangleF other)
		{
			if (X != other.X)
			{
				return false;
			}
			if (Bottom != other.Bottom)
			{
				return false;
			}
			if (Right != other.Right)
			{
				return false;
			}
			return Y == other.Y;
		}

		public override bool Equals(object? rectObj)
		{
			if (rectObj is RectangleF)
			{
				RectangleF other = (RectangleF)rectObj;
				return Equals(other);
			}
			return false;
		}

		public override int GetHashCode()
		{
			// Each edge is truncated to int first, so 1.2 and 1.7 give the same term, while equal
			// rectangles still hash alike.
			return (((int)X * 397 ^ (int)Y) * 397 ^ (int)Right) * 397 ^ (int)Bottom;
		}

		public static bool operator ==(RectangleF aValue, RectangleF bValue)
		{
			return aValue.Equals(bValue);
		}

		public static bool operator !=(RectangleF aValue, RectangleF bValue)
		{
			return !(aValue == bValue);
		}

		public SizeF Size
		{
			get
			{
				return new SizeF(Width, Height);
			}
			set
			{
				Width = value.Width;
				Height = value.Height;
			}
		}

		/// <summary>
		/// Tests the four edges, not the size: (5, 5, 5, 5) has zero width and height yet is not
		/// empty.
		/// </summary>
		public bool IsEmpty
		{
			get
			{
				return X == 0f && Y == 0f && Right == 0f && Bottom == 0f;
			}
		}

		public float Width
		{
			get
			{
				return Right - X;
			}
			set
			{
				Right = X + value;
			}
		}

		public float Height
		{
			get
			{
				return Bottom - Y;
			}
			set
			{
				Bottom = Y + value;
			}
		}

		public static RectangleF Create(float x, float y, float width, float height)
		{
			// Turns a size into edges: Create(10, 20, 30, 40) gives Right 40 and Bottom 60.
			return new RectangleF(x, y, width + x, height + y);
		}

		public override string ToString()
		{
			CultureInfo cultureInfo = CultureInfo.CurrentCulture;
			return lLQ0.ELQe.ULf1(557860) + X.ToString(cultureInfo)
				+ lLQ0.ELQe.ULf1(557882) + Y.ToString(cultureInfo)
				+ lLQ0.ELQe.ULf1(557902) + Right.ToString(cultureInfo)
				+ lLQ0.ELQe.ULf1(557928) + Bottom.ToString(cultureInfo)
				+ lLQ0.ELQe.ULf1(557954) + Width.ToString(cultureInfo)
				+ lLQ0.ELQe.ULf1(557984) + Height.ToString(cultureInfo)
				+ "}";
		}

		/// <summary>
		/// op combines X and Y, and op2 combines Right and Bottom; when op2 is null, op is used for
		/// all four edges.
		/// </summary>
		public static RectangleF Operator(ref RectangleF valueA, ref RectangleF valueB, Func<float, float, float> op, Func<float, float, float>? op2 = null)
		{
			if (op2 == null)
			{
				op2 = op;
			}
			return new RectangleF(op(valueA.X, valueB.X), op(valueA.Y, valueB.Y), op2(valueA.Right, valueB.Right), op2(valueA.Bottom, valueB.Bottom));
		}

		public void Add(RectangleF value)
		{
			Add(ref this, ref value);
		}

		public void Subtract(RectangleF value)
		{
			Subtract(ref this, ref value);
		}

		public void Multiply(RectangleF value)
		{
			Multiply(ref this, ref value);
		}

		public void Divide(RectangleF value)
		{
			Divide(ref this, ref value);
		}

		public void Deflate(RectangleF value)
		{
			Deflate(ref this, ref value);
		}

		public void Inflate(RectangleF value)
		{
			Inflate(ref this, ref value);
		}

		public void Offset(float x, float y)
		{
			Offset(ref this, x, y);
		}

		public void Set(float x, float y)
		{
			Set(ref this, x, y);
		}

		public void Scale(float x, float y)
		{
			Scale(ref this, x, y);
		}

		public void Div(float x, float y)
		{
			Div(ref this, x, y);
		}

		public static void Add(ref RectangleF lvalue, ref RectangleF rvalue)
		{
			lvalue.X += rvalue.X;
			lvalue.Y += rvalue.Y;
			lvalue.Right += rvalue.Right;
			lvalue.Bottom += rvalue.Bottom;
		}

		public static void Subtract(ref RectangleF lvalue, ref RectangleF rvalue)
		{
			lvalue.X -= rvalue.X;
			lvalue.Y -= rvalue.Y;
			lvalue.Right -= rvalue.Right;
			lvalue.Bottom -= rvalue.Bottom;
		}

		public static void Multiply(ref RectangleF lvalue, ref RectangleF rvalue)
		{
			lvalue.X *= rvalue.X;
			lvalue.Y *= rvalue.Y;
			lvalue.Right *= rvalue.Right;
			lvalue.Bottom *= rvalue.Bottom;
		}

		public static void Divide(ref RectangleF lvalue, ref RectangleF rvalue)
		{
			lvalue.X /= rvalue.X;
			lvalue.Y /= rvalue.Y;
			lvalue.Right /= rvalue.Right;
			lvalue.Bottom /= rvalue.Bottom;
		}

		/// <summary>
		/// Treats rvalue as four margins that move each edge inward: (0, 0, 100, 50) deflated by
		/// (5, 5, 5, 5) becomes (5, 5, 95, 45). Inflate moves each edge outward the same way.
		/// </summary>
		public static void Deflate(ref RectangleF lvalue, ref RectangleF rvalue)
		{
			lvalue.Y += rvalue.Y;
			lvalue.X += rvalue.X;
			lvalue.Bottom -= rvalue.Bottom;
			lvalue.Right -= rvalue.Right;
		}

		public static void Inflate(ref RectangleF lvalue, ref RectangleF rvalue)
		{
			lvalue.Y -= rvalue.Y;
			lvalue.X -= rvalue.X;
			lvalue.Bottom += rvalue.Bottom;
			lvalue.Right += rvalue.Right;
		}

		/// <summary>
		/// Shifts both edges on each axis by the same amount, so Width and Height stay the same.
		/// </summary>
		public static void Offset(ref RectangleF result, float x, float y)
		{
			result.Y += y;
			result.X += x;
			result.Bottom += y;
			result.Right += x;
		}

		public static void Set(ref RectangleF result, float x, float y)
		{
			// Width and Height are read before X and Y change, because their setters rebuild Right
			// and Bottom from the current X and Y. Reading them afterwards would use the new
			// origin.
			float width = result.Width;
			float height = result.Height;
			result.X = x;
			result.Y = y;
			result.Width = width;
			result.Height = height;
		}

		/// <summary>
		/// Multiplies the edges, so the rectangle scales about (0, 0) rather than about its own
		/// corner.
		/// </summary>
		public static void Scale(ref RectangleF target, float x, float y)
		{
			target.Y *= y;
			target.X *= x;
			target.Bottom *= y;
			target.Right *= x;
		}

		public static void Div(ref RectangleF rect, float x, float y)
		{
			// The factors passed to Scale are the rectangle's own X and Y divided by the
			// arguments. A zero argument gives an infinite or NaN factor, not an exception.
			x = rect.X / x;
			y = rect.Y / y;
			Scale(ref rect, x, y);
		}
	}
}
