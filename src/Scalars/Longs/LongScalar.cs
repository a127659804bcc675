/*
 * Wraps a long as a Long-tagged scalar, converts it to int, float or double on request, and keeps
 * one shared zero instance.
 */
using Quaratia.Platform;
using ObjectPersistanceContext = Quaratia.Platform.ObjectPersistanceContext;

namespace Scalars.Longs
{
	public partial class LongScalar : ScalarValue
	{
		private static readonly LongScalar zero;

		private readonly long number;

		public override ObjectPersistanceContext.ScalarType Type => ObjectPersistanceContext.ScalarType.Long;

		protected override object Value => number;

		public static LongScalar Zero => zero;

		public LongScalar(long val)
		{
			number = val;
		}

		public override int lCEO()
		{
			return (int)number;
		}

		public override long DCE3()
		{
			return number;
		}

		public override float cCEm()
		{
			// The implicit long-to-float conversion can round, so 16777217 comes back as 16777216.
			return number;
		}

		public override double KCE8()
		{
			return number;
		}

		static LongScalar()
		{
			zero = new LongScalar(0L);
		}
	}
}
