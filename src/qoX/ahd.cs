namespace qoX
{
	// The anonymous { package, state } pair of Dop.Y9a.VvWV.
	internal sealed class ahd<TPackage, TState>
	{
		public ahd(TPackage package, TState state)
		{
			q0VR = state;
		}

		public TState q0VR { get; }
	}
}
