/*
 * A start/length pair over text that is compared by value, with End computed as Start + Length, so
 * a span covers Start up to but not including End.
 */
namespace Text
{
	[System.Diagnostics.DebuggerDisplayAttribute("{GetType().Name} - (start:{Start}, len:{Length})")]
	public struct TextSpan
	{
		public readonly int Start;

		public readonly int Length;

		public static readonly TextSpan Empty;

		public int End => Start + Length;

		public TextSpan(int start, int length)
		{
			Lraj.eraw.uYtZJ6();
			Start = start;
			Length = length;
		}

		/// <summary>
		/// Tests only whether other's start or end falls inside this span, e.g. this (0,10) and
		/// other (5,2): 5 lies in [0,10), so true.
		/// </summary>
		public bool IntersectsWith(TextSpan other)
		{
			if (other.Start >= Start && other.Start < End)
			{
				return true;
			}
			return other.End > Start && other.End <= End;
		}

		public override bool Equals(object obj)
		{
			return obj is TextSpan other && Equals(other);
		}

		public bool Equals(TextSpan other)
		{
			if (Start != other.Start)
			{
				return false;
			}
			return Length == other.Length;
		}

		public override int GetHashCode()
		{
			// Start is scaled by 397 before the XOR so swapped pairs differ: (1,0) hashes to 397,
			// (0,1) to 1.
			return Start * 397 ^ Length;
		}

		public static bool operator ==(TextSpan a, TextSpan b)
		{
			return a.Equals(b);
		}

		public static bool operator !=(TextSpan a, TextSpan b)
		{
			return !a.Equals(b);
		}

		/// <summary>
		/// Moves the span by b and keeps its length, e.g. (3,4) + 2 gives (5,4).
		/// </summary>
		public static TextSpan operator +(TextSpan a, int b)
		{
			return new TextSpan(a.Start + b, a.Length);
		}

		public static implicit operator TextSpan((int, int) a)
		{
			return new TextSpan(a.Item1, a.Item2);
		}

		public void Deconstruct(out int start, out int length)
		{
			start = Start;
			length = Length;
		}

		static TextSpan()
		{
			Lraj.eraw.uYtZJ6();
		}
	}
}
