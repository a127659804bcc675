namespace Quaratia.Platform
{
    /// <summary>
    /// Specifies the stroke style for lines.
    /// </summary>
	public enum LineStyle
	{
		/// <summary>
		/// Starts at 1, and None is 9 instead of 0.
		/// </summary>
		Solid = 1,
		LongDash = 2,
		MediumDash = 3,
		ShortDash = 4,
		DashDot = 5,
		DashDotDot = 6,
		LongDashShortDash = 7,
		Dot = 8,
		None = 9
	}
}
