namespace qoX
{
	// The anonymous { index, item } pair of Dop.Y9a.lvWF.
	internal sealed class ahg<TIndex, TItem>
	{
		public ahg(TIndex index, TItem item)
		{
			Index = index;
			Item = item;
		}

		public TIndex Index { get; }

		public TItem Item { get; }
	}
}
