namespace Quaratia.Platform
{
	/// <summary>
	/// How a tree node's text fits its bounds: None lets it run past them, Trim cuts it with an
	/// ellipsis, Wrap breaks it at words.
	/// </summary>
	public enum TreeNodeFit
	{
		None,
		Trim,
		Wrap
	}
}
