namespace saH
{
	/// <summary>
	/// Sitemap row of a page; folder rows are Fu0.Yut rows.
	/// </summary>
	public class aad : xuz.Rum
	{
		public aad()
		{
			VxDz.txDm.oWct5B();
		}

		public override string GetName()
		{
			// A page row whose definition dax.tas did not find has no package: it keeps its set name.
			return AC6u() != null ? AC6u().ymh2() : base.GetName();
		}
	}
}
