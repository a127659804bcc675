namespace Quaratia.Platform
{
    /// <summary>
    /// Specifies the style lines to use.
    /// </summary>
    public enum GridStyle
	{
        /// <summary>
        /// Dots is 0, so a default value draws the grid as dots.
        /// </summary>
        Dots,
		Lines
	}
}
