using System;

namespace Quaratia.Platform
{
	/// <summary>
	/// Specifies the effects of a drag-and-drop operation.
	/// </summary>
	[Flags]
	public enum AxDragDropEffects
	{
		/// <summary>
		/// Each value is its own bit so effects combine with |.
		/// </summary>
		Copy = 1,
		Move = 2,
		Link = 4,
		/// <summary>
		/// The top bit in int, written unchecked because 0x80000000 exceeds int.MaxValue; this
		/// makes the value negative.
		/// </summary>
		Scroll = unchecked((int) 0x80000000),
		/// <summary>
		/// All leaves out Link, so All | Link differs from All.
		/// </summary>
		All = Copy | Move | Scroll,
		None = 0
		
	}
}
