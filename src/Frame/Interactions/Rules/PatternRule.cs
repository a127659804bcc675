/*
 * Plain holder for a named rule: its pattern text, a 256-entry int table and a length. The strings
 * start empty.
 */
namespace Frame.Interactions.Rules
{
	public class PatternRule
	{
		private string name;

		private readonly int[] condition;

		private string pattern;

		private int length;

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public int[] Condition => condition;

		public string Pattern
		{
			get { return pattern; }
			set { pattern = value; }
		}

		public int Length
		{
			get { return length; }
			set { length = value; }
		}

		public PatternRule()
		{
			name = "";
			// Fixed at 256 entries and read-only. Callers fill it through the Condition property.
			condition = new int[256];
			pattern = "";
		}
	}
}
