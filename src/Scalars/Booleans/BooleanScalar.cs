/*
 * Wraps a bool as a scalar tagged Boolean; the static constructor builds the only two instances,
 * which callers reach through True and False.
 */
using Quaratia.Platform;
using ObjectPersistanceContext = Quaratia.Platform.ObjectPersistanceContext;

namespace Scalars.Booleans
{
	public class BooleanScalar : ScalarValue
	{
		private static readonly BooleanScalar trueValue;

		private static readonly BooleanScalar falseValue;

		private readonly bool flag;

		public override ObjectPersistanceContext.ScalarType Type => ObjectPersistanceContext.ScalarType.Boolean;

		protected override object Value => flag;

		public static BooleanScalar True => trueValue;

		public static BooleanScalar False => falseValue;

		static BooleanScalar()
		{
			trueValue = new BooleanScalar(true);
			falseValue = new BooleanScalar(false);
		}

		/// <summary>
		/// Private, so no instances exist beyond the two cached ones, and equal flags always share
		/// one reference.
		/// </summary>
		private BooleanScalar(bool value)
		{
			flag = value;
		}

		public override bool ACEz()
		{
			return flag;
		}
	}
}
