namespace saH
{
	/// <summary>
	/// Sitemap row of a page; folder rows are plain xuz.Rum rows.
	/// </summary>
	public class aad : xuz.Rum
	{
		public aad()
		{
			VxDz.txDm.oWct5B();
		}
	}
}
