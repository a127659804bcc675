using System;
using ObjectPersistanceContext = Quaratia.Platform.ObjectPersistanceContext;

namespace FxsI
{
	/// <summary>
	/// Identifier scalar; only the Guid conversion is overridden, so numeric and boolean
	/// conversions throw.
	/// </summary>
	public class txs1 : Scalars.ScalarValue
	{
		private static readonly txs1 empty;

		private readonly Guid id;

		public override ObjectPersistanceContext.ScalarType Type => ObjectPersistanceContext.ScalarType.Guid;

		protected override object Value => id;

		/// <summary>The shared instance holding the all-zero Guid.</summary>
		public static txs1 DmmB() { return empty; }

		public txs1(Guid id)
		{
			this.id = id;
		}

		public override Guid mCEk() { return id; }

		public override string ToString()
		{
			return id.ToString();
		}

		static txs1()
		{
			empty = new txs1(default(Guid));
		}
	}
}
