/*
 * Stores an index and a length, both readonly after construction.
 */
namespace Matching {
	public class TextMatch {
		public readonly int Index;

        public readonly int Length;

		public TextMatch(int index, int length) {
			this.Index = index;
			this.Length = length;
		}
	}
}
