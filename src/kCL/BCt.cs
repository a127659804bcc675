/*
 * Orders rows for a column sort by taking each row's YYUQ cell at columnIndex, comparing the two
 * with the supplied delegate, and negating the result when jYgM is false.
 */
using System.Collections.Generic;

namespace kCL
{
	public class BCt : IComparer<cwp.AwM>
	{
		private readonly lHZ.KHm<object, object, int> comparison;

		private readonly int columnIndex;

		private bool ascending;

		public bool jYgM()
		{
			return ascending;
		}

		public void IYga(bool value)
		{
			ascending = value;
		}

		public BCt(int columnIndex, lHZ.KHm<object, object, int> comparison)
		{
			Lraj.eraw.uYtZJ6();
			this.columnIndex = columnIndex;
			this.comparison = comparison;
		}

		public int Compare(cwp.AwM a, cwp.AwM b)
		{
			Qw3.kwG first = a.YYUQ(this.columnIndex);
			Qw3.kwG second = b.YYUQ(this.columnIndex);
			int result = this.comparison.Invoke(first, second);
			if (this.jYgM())
			{
				return result;
			}
			// Descending order comes from negation, so a delegate result of 3 becomes -3.
			return -result;
		}
	}
}
