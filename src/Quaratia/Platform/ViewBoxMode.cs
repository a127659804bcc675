namespace Quaratia.Platform
{
	/// <summary>
	/// How an SVG renderer writes the view box of its document: Normal maps the drawn bounds to
	/// the view box, Stretchy writes only width and height (drawn coordinates are used unscaled)
	/// and LetterBox keeps the aspect ratio.
	/// </summary>
	public enum ViewBoxMode
	{
		Normal,
		Stretchy,
		LetterBox
	}
}
