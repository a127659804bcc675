namespace Quaratia.Platform
{
	/// <summary>
	/// How a tree node's text is fitted to its bounds. The theme (norratra.HtN.dvc7) draws None
	/// unbounded in width, Trim cut with an ellipsis, and the others broken at words.
	/// </summary>
	public enum TreeNodeFit
	{
		None,
		Scroll,
		Wrap,
		Trim
	}
}
