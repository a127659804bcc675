namespace Quaratia.Platform
{
	/// <summary>
	/// The CSS box model.
	/// </summary>
	public enum BoxModel
	{
		/// <summary>
		/// IE 8 and higher and Firefox 29 and higher
		/// </summary>
		BorderBox = 0,

		/// <summary>
		/// IE 7 and earlier and Firefox 28 and earlier
		/// </summary>
		Pre7 = 10000,

		/// <summary>
		/// Outside is 1, between BorderBox and Pre7 in value though listed last.
		/// </summary>
		Outside = 1
	}
}
