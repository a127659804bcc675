/*
 * Hands out marks numbered from one static counter shared by both factory methods, so numbered and
 * hover-word marks draw from a single sequence.
 */
namespace LYY
{
	public class MarkHelper
	{
		/// <summary>
		/// Resets the sequence: after NextNumber = 5, CreateNumbered returns 5 and a following
		/// CreateHoverWord returns 6.
		/// </summary>
		public static int NextNumber
		{
			set
			{
				MarkHelper.number = value;
			}
		}

		public static MarkHelper CreateNumbered()
		{
			int current = MarkHelper.number;
			MarkHelper.number = current + 1;
			return new MarkHelper(current, false);
		}

		public static MarkHelper CreateHoverWord()
		{
			int current = MarkHelper.number;
			MarkHelper.number = current + 1;
			return new MarkHelper(current, true);
		}

		private MarkHelper(int numberValue, bool hoverWordValue)
		{
			this.markNumber = numberValue;
			this.hoverWord = hoverWordValue;
			// Numbered is always the opposite of HoverWord.
			this.numbered = !hoverWordValue;
		}

		public int Number
		{
			get
			{
				return this.markNumber;
			}
		}

		public bool HoverWord
		{
			get
			{
				return this.hoverWord;
			}
		}

		public bool Numbered
		{
			get
			{
				return this.numbered;
			}
		}

		// number incrementor
		private static int number = 0;

		private readonly int markNumber;

		private readonly bool hoverWord;

		private readonly bool numbered;
	}
}
