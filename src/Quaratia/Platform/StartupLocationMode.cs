namespace Quaratia.Platform
{
    /// <summary>
    /// Represents how to position a dialog.
    /// </summary>
    public enum StartupLocationMode
    {
        /// <summary>
        /// Manual uses a position set by the caller.
        /// </summary>
        Manual,
        CenterOwner,
		TopRightOwner,
		BottomRightOwner,
		BottomCenterOwner,
        CenterScreen,
        CursorPosition
    }
}
