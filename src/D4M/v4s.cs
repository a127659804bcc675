namespace D4M
{
	public abstract class v4s : mEc.hEL
	{
		public v4s(doC.coO a, System.Guid b, bool c, double d)
		{
		}
	}
}
