/*
 * Wraps a float as a Single-tagged scalar that widens to double and casts to int or long on
 * request, and keeps one shared zero instance.
 */
using Quaratia.Platform;
using ObjectPersistanceContext = Quaratia.Platform.ObjectPersistanceContext;

namespace Scalars.Singles
{
	public class SingleScalar : ScalarValue
	{
		private static readonly SingleScalar zero;

		private readonly float number;

		public override ObjectPersistanceContext.ScalarType Type => ObjectPersistanceContext.ScalarType.Single;

		protected override object Value => number;

		public static SingleScalar Zero => zero;

		public SingleScalar(float val)
		{
			number = val;
		}

		public override int lCEO()
		{
			return (int)number;
		}

		public override long DCE3()
		{
			return (long)number;
		}

		public override float cCEm()
		{
			return number;
		}

		public override double KCE8()
		{
			// Widening keeps the value exactly but exposes float rounding, so 0.1f reads back as
			// about 0.100000001490116.
			return number;
		}

		static SingleScalar()
		{
			zero = new SingleScalar(0f);
		}
	}
}
