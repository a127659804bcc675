namespace cxCd
{
	/// <summary>
	/// The commands of a tree view (fQd.wQx.HVl): add, move, indent, cut, copy, paste, delete and
	/// the page commands that the tree panels bind to their menus and buttons. Each command is a
	/// jxTc.fxTB whose name is a hidden string of build C that no code in the tree names, so the
	/// commands themselves are not here yet.
	/// </summary>
	public class qxCx
	{
	}
}
