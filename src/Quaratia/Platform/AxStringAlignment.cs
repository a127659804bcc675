namespace Quaratia.Platform
{
	/// <summary>
	/// Specifies the alignment of a text string relative to its layout rectangle.
	/// </summary>
	public enum AxStringAlignment
	{
		/// <summary>
		/// None is -1 and placed last, so Near through Justify stay 0 to 3.
		/// </summary>
		Near,
		Center,
		Far,
		Justify,
		None = -1
	}
}
