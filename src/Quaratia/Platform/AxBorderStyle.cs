namespace Quaratia.Platform
{
	/// <summary>
	/// No member uses 1; Round is 2.
	/// </summary>
	public enum AxDashCap
	{
		Flat,
		Round = 2
	}

	/// <summary>
	/// Specifies the different styles that can be used to draw a dashed line.
	/// </summary>
	public enum AxDashStyle
	{
		/// <summary>
		/// Custom means the dash pattern is supplied separately.
		/// </summary>
		Solid,
		Dash,
		Dot,
		DashDot,
		DashDotDot,
		Custom
	}
}
