/*
 * Wraps an external size value as a width and height pair. Property reads and writes, emptiness,
 * text, hashing and equality are all handed to the wrapped value. The arithmetic operators instead
 * build a new instance from the summed or subtracted components.
 */
using UxuM = global::Quaratia.SizeD;

namespace Kda
{
	public struct Qdu
	{
		private UxuM _value;

		public Qdu(double width, double height)
		{
			_value = new UxuM(width, height);
		}

		public double Height
		{
			get
			{
				return _value.Height;
			}
			set
			{
				_value.Height = value;
			}
		}

		public double Width
		{
			get
			{
				return _value.Width;
			}
			set
			{
				_value.Width = value;
			}
		}

		public bool IsEmpty => _value.IsEmpty();

		/// <summary>
		/// Built through FromValue, so it takes the zero value's width and height.
		/// </summary>
		public static Qdu Empty => FromValue(UxuM.Zero);

		public override string ToString()
		{
			return _value.ToString();
		}

		internal static Qdu FromValue(UxuM value)
		{
			return new Qdu(value.Width, value.Height);
		}

		/// <summary>
		/// Adds component by component. For example, (3, 4) + (1, 2) gives (4, 6).
		/// </summary>
		public static Qdu operator +(Qdu s1, Qdu s2)
		{
			return new Qdu(s1.Width + s2.Width, s1.Height + s2.Height);
		}

		public static Qdu operator -(Qdu s1, Qdu s2)
		{
			return new Qdu(s1.Width - s2.Width, s1.Height - s2.Height);
		}

		public override int GetHashCode()
		{
			return _value.GetHashCode();
		}

		/// <summary>
		/// A null or non-Qdu argument makes the unboxing cast throw. That exception is caught and
		/// reported as unequal, so Equals never throws for a bad argument.
		/// </summary>
		public override bool Equals(object? obj)
		{
			bool result;
			try
			{
				Qdu qdu = (Qdu)obj;
				result = _value == qdu._value;
			}
			catch
			{
				result = false;
			}
			return result;
		}

		public static bool operator ==(Qdu s1, Qdu s2)
		{
			return s1._value == s2._value;
		}

		public static bool operator !=(Qdu s1, Qdu s2)
		{
			return s1._value != s2._value;
		}
	}
}
