using Quaratia.Platform;

namespace VxT4
{
	/// <summary>
	/// The arrow styles at the two ends of a line (start, end), compared by value. Build A's twin
	/// is <c>LinkStyles.ArrowPair</c>.
	/// </summary>
	public struct pxTL
	{
		/// <summary>The arrow at the line's start.</summary>
		public readonly ArrowStyle fWDR;

		/// <summary>The arrow at the line's end.</summary>
		public readonly ArrowStyle fWDx;

		public pxTL(ArrowStyle start, ArrowStyle end = ArrowStyle.None)
		{
			fWDR = start;
			fWDx = end;
		}

		public static bool operator ==(pxTL a, pxTL b)
		{
			return a.fWDR == b.fWDR && a.fWDx == b.fWDx;
		}

		public static bool operator !=(pxTL a, pxTL b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			if (obj is pxTL other)
			{
				return this == other;
			}
			return false;
		}

		/// <summary>
		/// Equal pairs give equal codes, so pairs can key caches.
		/// </summary>
		public override int GetHashCode()
		{
			return ((int)fWDR * 397) ^ (int)fWDx;
		}
	}
}
