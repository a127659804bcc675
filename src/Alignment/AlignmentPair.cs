/*
 * Pairs one horizontal and one vertical LayoutAlignment in an immutable value. Equality compares
 * both parts, and a static default places both axes at Near.
 */
using Quaratia.Platform;

namespace Alignment
{
	public struct AlignmentPair
	{
		public readonly LayoutAlignment Horizontal;

		public readonly LayoutAlignment Vertical;

		/// <summary>
		/// Set once by the static constructor to Near on both axes.
		/// </summary>
		public static AlignmentPair Default;

		public AlignmentPair(LayoutAlignment horizontal, LayoutAlignment vertical)
		{
			Horizontal = horizontal;
			Vertical = vertical;
		}

		public static bool operator ==(AlignmentPair left, AlignmentPair right)
		{
			return left.IsSameAs(right);
		}

		public static bool operator !=(AlignmentPair left, AlignmentPair right)
		{
			return !(left == right);
		}

		public bool IsSameAs(AlignmentPair other)
		{
			if (other.Horizontal == Horizontal)
			{
				return other.Vertical == Vertical;
			}
			return false;
		}

		public override bool Equals(object obj)
		{
			if (obj is AlignmentPair)
			{
				return IsSameAs((AlignmentPair)obj);
			}
			return false;
		}

		/// <summary>
		/// True only when both alignments have an integer value of 2 or less. A horizontal value of
		/// 3 returns false, whatever the vertical value is.
		/// </summary>
		public bool IsWithinCenter()
		{
			if ((int)Horizontal <= 2)
			{
				return (int)Vertical <= 2;
			}
			return false;
		}

		static AlignmentPair()
		{
			Default = new AlignmentPair(LayoutAlignment.Near, LayoutAlignment.Near);
		}
	}
}
