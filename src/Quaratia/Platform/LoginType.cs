namespace Quaratia.Platform
{
	/// <summary>
	/// Quaratia is 0, so a default value chooses it.
	/// </summary>
	public enum LoginType
	{
		Quaratia = 0, 
		Subinstance = 1,
		Onprem = 2, 
	}
}
