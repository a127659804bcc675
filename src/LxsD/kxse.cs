using ObjectPersistanceContext = Quaratia.Platform.ObjectPersistanceContext;

namespace LxsD
{
	/// <summary>
	/// Integer scalar; wmsX returns the shared zero that ScalarValue.Create(int) hands out.
	/// </summary>
	public class kxse : Scalars.ScalarValue
	{
		private static readonly kxse zero;

		private readonly int number;

		public override ObjectPersistanceContext.ScalarType Type => ObjectPersistanceContext.ScalarType.Integer;

		protected override object Value => number;

		public static kxse wmsX() { return zero; }

		public kxse(int val)
		{
			number = val;
		}

		public override int lCEO() { return number; }

		public override long DCE3() { return number; }

		public override float cCEm() { return number; }

		public override double KCE8() { return number; }

		static kxse()
		{
			zero = new kxse(0);
		}
	}
}
