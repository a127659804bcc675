using System;
using C20;

namespace Gnl
{
	public partial class Unr
	{
		/// <summary>
		/// The element was clicked (a press and release over it, or PerformClick); raises the
		/// click handlers. Subclasses override it to act on the click.
		/// </summary>
		protected virtual void UCMD(a2t e)
		{
			OnClick(e);
		}

		/// <summary>
		/// Adds a handler told when the element is clicked.
		/// </summary>
		public void osDP(EventHandler<a2t> handler)
		{
			Click += handler;
		}
	}
}
