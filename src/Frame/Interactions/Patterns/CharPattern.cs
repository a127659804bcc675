/*
 * Holds one parsed character pattern. It stores a table of bit masks indexed by character code,
 * plus a term count and marker flags that CharPatternParser fills in.
 */
namespace Frame.Interactions.Patterns
{
	public class CharPattern
	{
		private bool anchorStart;

		/// <summary>
		/// One int per character code 0–255. Bit n set means that character is accepted at term
		/// position n.
		/// </summary>
		private readonly int[] condition;

		private int length;

		private int dashCount;

		private bool anchorEnd;

		private bool hasAngleMarker;

		private string name;

		public bool AnchorStart
		{
			get { return anchorStart; }
			set { anchorStart = value; }
		}

		public int[] Condition => condition;

		public int Length
		{
			get { return length; }
			set { length = value; }
		}

		public int DashCount
		{
			get { return dashCount; }
			set { dashCount = value; }
		}

		public bool AnchorEnd
		{
			get { return anchorEnd; }
			set { anchorEnd = value; }
		}

		public bool HasAngleMarker
		{
			get { return hasAngleMarker; }
			set { hasAngleMarker = value; }
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public CharPattern()
		{
			// The table always has 256 entries. It is never replaced, and callers change it in
			// place through Condition.
			condition = new int[256];
		}
	}
}
