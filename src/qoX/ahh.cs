namespace qoX
{
	// The anonymous { entry, original } pair of Dop.Y9a.lvWF.
	internal sealed class ahh<TEntry, TItem>
	{
		public ahh(TEntry entry, TItem original)
		{
			Entry = entry;
			Original = original;
		}

		public TEntry Entry { get; }

		public TItem Original { get; }
	}
}
