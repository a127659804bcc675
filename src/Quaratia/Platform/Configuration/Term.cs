namespace Quaratia.Platform.Configuration
{
	/// <summary>
	/// The term of a license
	/// </summary>
	public enum Term
	{
		/// <summary>
		/// Perpetual is 0, the default term.
		/// </summary>
		Perpetual,
		Monthly,
		Annual
	}
}
