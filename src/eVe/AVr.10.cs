namespace eVe
{
	public partial class AVr
	{
		/// <summary>
		/// Direction for moving selected nodes: Up and Down reorder among siblings, Indent and
		/// Outdent change nesting depth.
		/// </summary>
		protected enum MoveNodesDirection
		{
			Up,
			Down,
			Indent,
			Outdent,
		}
		protected enum SelectionType
		{
			Set,
			Add,
			Remove
		}
	}
}
