namespace Quaratia.Platform
{
	/// <summary>
	/// The special targets a widget chooser offers besides the widgets themselves (the focused
	/// widget, the item itself, the page, the parent frame, the widgets below or right of it, an
	/// image). A set of flags: actions combine them and the helpers test each bit. The values are
	/// the declaration order of the helpers, as bits; nothing stores them.
	/// </summary>
	[System.Flags]
	public enum SpecialWidgets
	{
		None = 0,
		Focused = 1,
		ThisItem = 2,
		Page = 4,
		ParentFrame = 8,
		WidgetsBelow = 16,
		WidgetsRight = 32,
		Image = 64
	}
}
