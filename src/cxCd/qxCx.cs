namespace cxCd
{
	/// <summary>
	/// The commands of a tree view (fQd.wQx.HVl): add, move, indent, cut, copy, paste, delete and
	/// the page commands that the tree panels bind to their menus and buttons. Each command is a
	/// jxTc.fxTB; they are in qxCx.2.cs.
	/// </summary>
	public partial class qxCx
	{
	}
}
