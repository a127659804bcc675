namespace qoX
{
	// The anonymous { entry, state } pair of Dop.s09J; the save keeps the entries whose state is
	// not null (the readable twin's SaveDocument).
	internal sealed class ahc<TEntry, TState>
	{
		public ahc(TEntry entry, TState state)
		{
			Entry = entry;
			State = state;
		}

		public TEntry Entry { get; }

		public TState State { get; }
	}
}
