/*
 * Immutable start and length copied from an s5r.y5y range; hO4V casts its argument, so other types
 * throw.
 */
namespace KBG
{
	public class IBq
	{
		private readonly int start;
		private readonly int length;
		private IBq(int start, int length)
		{
			this.start = start;
			this.length = length;
		} 
		public static IBq hO4V(object obj)
		{
			s5r.y5y range = (s5r.y5y) obj;
			return new IBq(range.Start, range.Length);
		} 
		public int Start => start;
		public int Length => length;
	}
}
