/*
 * Shows a Menus.MenuItem over a Geometry.Rect area, reports whether showing is allowed, and takes
 * tMoG menu updates plus begin and end update calls.
 */
using NMoE;
using pA5n = global::Geometry.Rect;
using Menus;

namespace Contracts
{
	public interface IContextMenuHost
	{
		void ShowContextMenu(global::Menus.MenuItem menu, pA5n item);

		bool CanShowContextMenu();

		void UpdateMenu(tMoG value);

		void BeginMenuUpdate();

		void EndMenuUpdate();
	}
}
