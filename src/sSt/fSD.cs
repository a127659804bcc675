namespace sSt
{
	/// <summary>
	/// One entry of a group's list (NSc.uSL): an affix rule. Condition holds a 256-entry mask
	/// table indexed by character code, where bit i allows that character at position i of the
	/// first xjw1() characters; pjwI() is the text stripped and djwq() the text put in its place.
	/// Both texts start empty rather than null.
	/// </summary>
	public class fSD
	{
		private readonly int[] condition;

		private int length;

		private string strip;

		private string append;

		public int[] Condition => condition;

		public int xjw1()
		{
			return length;
		}

		public void Tjwu(int value)
		{
			length = value;
		}

		public string pjwI()
		{
			return strip;
		}

		public string djwq()
		{
			return append;
		}

		public fSD()
		{
			condition = new int[256];
			strip = "";
			append = "";
		}
	}
}
