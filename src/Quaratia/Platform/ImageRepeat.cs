namespace Quaratia.Platform
{
	/// <summary>
	/// Backgrounds require a method for sizing the background image to fit the background area
	/// </summary>
	public enum ImageRepeat
	{
		/// <summary>
		/// StretchCover and StretchContain keep proportions, unlike Stretch.
		/// </summary>
		None,
		Repeat,
		RepeatX,
		RepeatY,
		StretchCover,
		StretchContain,
		Stretch,
		Space,
		Round
	}
}
