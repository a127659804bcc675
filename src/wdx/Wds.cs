/*
 * A value type wrapping a Guid, with equality and hashing taken from that Guid alone.
 */
using System;

namespace wdx
{
	public struct Wds
	{
		private readonly Guid _value;

		public Wds(Guid value)
		{
			_value = value;
		}

		public readonly Guid Value => _value;

		public override bool Equals(object? obj)
		{
			// The pattern match gives false for null or any other type, so no cast can throw here.
			return obj is Wds wds && wds.Value == Value;
		}

		public override int GetHashCode()
		{
			return Value.GetHashCode();
		}

		public static bool operator ==(Wds left, Wds right)
		{
			return left.Equals(right);
		}

		public static bool operator !=(Wds left, Wds right)
		{
			return !left.Equals(right);
		}
	}
}
