namespace Quaratia.AxDM {
	/// <summary>
	/// A pair of values; the second is read with Second(), as build C's first-commit callers read
	/// the pair oP8.sPq's with OTRD() (ValueTypes.ValuePair.Second since b00a8ac3).
	/// </summary>
	public struct eTuple<T1, T2> {
		private readonly T1 first;
		private readonly T2 second;

		public eTuple(T1 first, T2 second) {
			this.first = first;
			this.second = second;
		}

		public T1 First {
			get { return first; }
		}

		public T2 Second() {
			return second;
		}
	}
}
