/*
 * A reference type wrapping a Guid. Equality and hashing depend only on that Guid, so two separate
 * instances holding the same Guid compare equal.
 */
using System;

namespace ixz
{
	public class Dxm
	{
		private readonly Guid _value;

		internal Dxm(Guid value)
		{
			_value = value;
		}

		public Guid Value => _value;

		public override bool Equals(object? obj)
		{
			if (!(obj is Dxm))
			{
				return false;
			}
			return ((Dxm)obj).Value == Value;
		}

		public override int GetHashCode()
		{
			return Value.GetHashCode();
		}

		/// <summary>
		/// The left operand must be non-null because Equals is called on it; a null right operand
		/// just yields false.
		/// </summary>
		public static bool operator ==(Dxm left, Dxm right)
		{
			return left.Equals(right);
		}

		public static bool operator !=(Dxm left, Dxm right)
		{
			return !left.Equals(right);
		}
	}
}
