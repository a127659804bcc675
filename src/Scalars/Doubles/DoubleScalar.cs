/*
 * Wraps a double as a Double-tagged scalar, converts it to int, long or float by plain casts on
 * request, and keeps one shared instance for zero.
 */
using Quaratia.Platform;
using ObjectPersistanceContext = Quaratia.Platform.ObjectPersistanceContext;

namespace Scalars.Doubles
{
	public partial class DoubleScalar : ScalarValue
	{
		private static readonly DoubleScalar zero;

		private readonly double number;

		public override ObjectPersistanceContext.ScalarType Type => ObjectPersistanceContext.ScalarType.Double;

		protected override object Value => number;

		public static DoubleScalar Zero => zero;

		public DoubleScalar(double val)
		{
			number = val;
		}

		public override int lCEO()
		{
			// The cast truncates toward zero, so 2.9 gives 2 and -2.9 gives -2.
			return (int)number;
		}

		public override long DCE3()
		{
			return (long)number;
		}

		public override float cCEm()
		{
			return (float)number;
		}

		public override double KCE8()
		{
			return number;
		}

		static DoubleScalar()
		{
			zero = new DoubleScalar(0.0);
		}
	}
}
