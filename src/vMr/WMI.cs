/*
 * Overlay for a menu object and, recursively, its sub-menus. Menus whose Q0Tn holds get four edge
 * handles. Each sub-menu, present at construction or inserted later, gets its own nested WMI.
 * Resize events from the menu and its contained table resize the menu, and a table adorner is
 * owned alongside. pCUc updates the children and the adorner, then decides a sub-menu's visibility
 * from the selection. Clear reverses every subscription and clears all children.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;

namespace vMr
{
	internal class WMI: fM3.UMV
	{
		readonly MenuObject menu;
		readonly List<WMP.dMl> edgeHandles=new List<WMP.dMl>();
		readonly dS4.SSL tableAdorner;
		readonly List<WMI> subMenus=new List<WMI>();

		void AddEdgeHandle(tMk.YMN handle) => Wyv3().AddHotZone(handle);

		/// <summary>
		/// Only a top-level menu's overlay is updated by the mode; a sub-menu's overlay is updated
		/// by its parent's pCUc.
		/// </summary>
		public bool yfcu => !menu.IsSubMenu;

		public WMI(MenuObject menuObject, lMo.IMY owner): base(menuObject, owner)
		{
			menu=menuObject;

			// Clear repeats this Q0Tn test, so the handles it removes are the ones added here.
			if (menuObject.Q0Tn())
			{
				edgeHandles.Add(new WMP.dMl(this, Position.Left));
				edgeHandles.Add(new WMP.dMl(this, Position.Top));
				edgeHandles.Add(new WMP.dMl(this, Position.Right));
				edgeHandles.Add(new WMP.dMl(this, Position.Bottom));

				edgeHandles.ForEach(AddEdgeHandle);
			}

			menu.DiagramObjects.w0Wp(OnObjectInserted);

			menu.Resized+=OnMenuResized;
			GetTable().Resized+=OnTableResized;

			// Resized is already subscribed, so a resize raised during initialization still
			// reaches OnTableResized.
			GetTable().InitializeTable();

			tableAdorner=new dS4.SSL(GetTable(), Wyv3(), true);

			// Sub-menus that exist now are wrapped here; later ones arrive through
			// OnObjectInserted.
			foreach (var subMenu in menu.SubMenuObjects)
				AddSubMenu(subMenu);
		}


		public override void Clear()
		{
			base.Clear();

			if (menu.Q0Tn())
			{
				edgeHandles.ForEach(RemoveEdgeHandle);
			}

			menu.DiagramObjects.Y0WX(OnObjectInserted);
			menu.Resized-=OnMenuResized;

			GetTable().Resized-=OnTableResized;

			tableAdorner.Clear();

			foreach (var subMenu in subMenus)
				subMenu.Clear();
		}


		void OnMenuResized(object sender, EventArgs e) => menu.MenuUpdateSize();

		Table GetTable() => menu.ContainedTable;
		void OnTableResized(object sender, EventArgs e) => menu.UpdateSize();

		void AddSubMenu(MenuObject subMenu) => subMenus.Add(new WMI(subMenu, Wyv3()));
		/// <summary>
		/// Every inserted object is cast to MenuObject, so inserting any other type throws
		/// InvalidCastException.
		/// </summary>
		void OnObjectInserted(object sender, global::Events.IndexedValueEventArgs<YJv.oJ2> e) => AddSubMenu((MenuObject)e.Value);
		public override void pCUc()
		{
			foreach (var subMenu in subMenus)
				subMenu.Update();

			tableAdorner.Update();

			if (menu.IsSubMenu)
			{
				// An empty selection hides the sub-menu. It is shown when n0mw(menu, first
				// selected) holds, or when exactly one item is selected and that item is its
				// ParentCell. Otherwise it is hidden.
				if (Selection.IsEmpty())
					menu.Visible=false;
				else if (rJw.PJn.n0mw(menu, Selection[0]))
					menu.Visible=true;
				else if (Selection.Count==1&&menu.ParentCell==Selection[0])
					menu.Visible=true;
				else
					menu.Visible=false;
			}

			base.pCUc();
		}

		void RemoveEdgeHandle(WMP.dMl handle) => Wyv3().RemoveHandler(handle);
	}
}
