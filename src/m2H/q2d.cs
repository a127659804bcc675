namespace m2H
{
	/// <summary>
	/// Where a link lies in a text (build C; build A's M1k1.A1ky): the link, the offset of its
	/// first character and its length.
	/// </summary>
	public class q2d
	{
		private readonly D2x.C2s link;

		private readonly int start;

		private readonly int length;

		public q2d(D2x.C2s link, int start, int length)
		{
			this.link = link;
			this.start = start;
			this.length = length;
		}

		public int Start => start;

		public int Length => length;

		public D2x.C2s Hyperlink => link;

		/// <summary>The span of the link moved by a; the length is kept, e.g. (5, 3) and 2 give (7, 3).</summary>
		public VNQ.sNA avqw(int a = 0)
		{
			return new VNQ.sNA(Start + a, Length);
		}

		/// <summary>The same link with its start moved by b (the length is kept).</summary>
		public static q2d op_Addition(q2d a, int b)
		{
			return new q2d(a.link, a.Start + b, a.Length);
		}
	}
}
