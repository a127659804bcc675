/*
 * Wraps an external two-dimensional vector as an X and Y pair. Emptiness, text, hashing and
 * equality are forwarded to the wrapped vector. The plus and minus operators return a new instance
 * built component by component.
 */
using vxqL = global::Geometry.Vector2D;

namespace UdQ
{
	public struct HdA
	{
		private vxqL _value;

		public HdA(double x, double y)
		{
			_value = new vxqL(x, y);
		}

		/// <summary>
		/// Empty here means only that the wrapped vector reports zero.
		/// </summary>
		public bool IsEmpty => _value.IsZero();

		public double X
		{
			get
			{
				return _value.X;
			}
			set
			{
				_value.X = value;
			}
		}

		public double Y
		{
			get
			{
				return _value.Y;
			}
			set
			{
				_value.Y = value;
			}
		}

		public static HdA Empty => FromValue(vxqL.Zero);

		public override string ToString()
		{
			return _value.ToString();
		}

		internal static HdA FromValue(vxqL value)
		{
			return new HdA(value.X, value.Y);
		}

		public static HdA operator +(HdA p1, HdA p2)
		{
			return new HdA(p1.X + p2.X, p1.Y + p2.Y);
		}

		/// <summary>
		/// Subtracts component by component. For example, (5, 7) - (2, 3) gives (3, 4).
		/// </summary>
		public static HdA operator -(HdA p1, HdA p2)
		{
			return new HdA(p1.X - p2.X, p1.Y - p2.Y);
		}

		/// <summary>
		/// Casting null or another type to HdA throws inside the try block, and the catch turns
		/// that into false.
		/// </summary>
		public override bool Equals(object? obj)
		{
			bool result;
			try
			{
				HdA hdA = (HdA)obj;
				result = _value == hdA._value;
			}
			catch
			{
				result = false;
			}
			return result;
		}

		public override int GetHashCode()
		{
			return _value.GetHashCode();
		}

		public static bool operator ==(HdA p1, HdA p2)
		{
			return p1._value == p2._value;
		}

		public static bool operator !=(HdA p1, HdA p2)
		{
			return p1._value != p2._value;
		}
	}
}
