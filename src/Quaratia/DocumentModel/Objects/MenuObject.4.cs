using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform.Controls;
using Quaratia.Platform;
using Quaratia.Utilities;
using Quaratia.Constants;
using PointD = global::Geometry.Vector2D;

namespace Quaratia.DocumentModel.Objects
{
    /// <summary>
    /// The members of MenuObject that wait on pieces build C's model lacks (moved unchanged out of
    /// MenuObject.3.cs, which is built): DefaultFills (the menu table's fill; no build declares it
    /// and no caller shows its value), the old container base's SyncFromParent/GetChildNames/
    /// GetCachedValues overrides (build C's oJ2, DiagramObjectContainer and Table have no such
    /// members), the model's GetVisibilityFlag (C's Visible is its stored flag itself) and
    /// SetParentObject for cells (the menu's own joins oJ2.p0TN, which takes a container only; a
    /// TableCell is none), TableCell's hosted objects (C's cells host none) and a Table.UpdateSize
    /// (C's Table refits itself to its rows and columns in the private UpdateTableFromCells).
    /// SyncStyleFromParent and ParseAndInstantiate are joined to C's I0Mm and OnLoadComplete, the
    /// old IHaveGeometry children to oJ2. AddSubmenu(TableCell) needs the constructor below; out
    /// of build until those exist.
    /// </summary>
    public partial class MenuObject
    {
        /// <summary>
        /// The new table starts with three items in one column (vertical) or one row (horizontal),
        /// placed inside the padding; UpdateSize then grows the menu by the padding, e.g. a 90x60
        /// table gives a 96x66 menu.
        /// </summary>
        public MenuObject(gzw.qzn doc, Platform.Orientation orientation, SizeD size) : base(doc, Guid.NewGuid())
        {
            Orientation = orientation;
            var table = new Table(doc);
            table.q0h3(new PointD(paddingLeft, paddingTop), true, true);
            table.G0hG(size, true, true);
            if (Orientation == Platform.Orientation.Vertical)
            {
                table.Columns = 1;
                table.Rows = 3;
            }
            else
            {
                table.Columns = 3;
                table.Rows = 1;
            }
            table.Fill = DefaultFills.Instance.Menu;
            ContainedTable = table;
            UpdateSize();
        }

        public override void SyncFromParent()
        {
            ContainedTable.SyncFromParent();
            base.SyncFromParent();
        }

        public override IEnumerable<string> GetChildNames()
        {
            return this.ContainedTable.GetChildNames();
        }

        /// <summary>
        /// Build C's I0Mm (the readable SyncStyleFromParent; Table's I0Mm forwards to its cells
        /// the same way). The submenus are updated too, but only the menu's and the table's
        /// changes count in the result.
        /// </summary>
        public override bool I0Mm(Oxxk.dxxN info)
        {
            bool result = base.I0Mm(info);
            result |= this.ContainedTable.I0Mm(info);
            foreach (MenuObject menu in this.SubMenuObjects)
            {
                menu.I0Mm(info);
            }
            return result;
        }

        protected override void GetCachedValues()
        {
            this.Visible = this.GetVisibilityFlag();
            base.GetCachedValues();
        }

        /// <summary>
        /// Build C's OnLoadComplete (the readable ParseAndInstantiate). After the base load, drops
        /// child menus that are not registered as submenus, and any object listed in
        /// DiagramObjects more than once (later copies only), then clears hosted cell content
        /// before rebuilding submenus.
        /// </summary>
        protected override void OnLoadComplete()
        {
            base.OnLoadComplete();
            this.Visible = this.GetVisibilityFlag();
            var list = new List<YJv.oJ2>();
            List<YJv.oJ2> list2 = new List<YJv.oJ2>();
            foreach (YJv.oJ2 current in DiagramObjects)
            {
                MenuObject menu = current as MenuObject;
                // A menu child is kept only on its first appearance and only if some cell maps to
                // it; non-menu children are never removed, even when repeated.
                if (menu != null && (!this.subMenuDictionary.ContainsValue(menu) || list2.Contains(current)))
                {
                    list.Add(current);
                }
                if (!list2.Contains(current))
                {
                    list2.Add(current);
                }
            }
            foreach (YJv.oJ2 geom in list)
            {
                this.DiagramObjects.Remove(geom);
            }
            // Hosted objects are removed from every cell, and the table and menu are then resized
            // so the padding wraps the smaller content again.
            if (this.Items.Any(c => c.ContainsHostedObjects))
            {
                foreach (TableCell cell in this.ContainedTable.AllTableCells)
                {
                    if (cell.ContainsHostedObjects)
                    {
                        cell.ClearHostedObjects(true);
                    }
                }
                this.ContainedTable.UpdateSize();
                this.UpdateSize();
            }
            this.CreateMenusForCellsWithContents();
        }

        public void AddSubmenu(TableCell cell)
        {
            if (this.subMenuDictionary.ContainsKey(cell))
            {
                return;
            }
            MenuObject menuObject = new MenuObject(this.Vmsi(), Platform.Orientation.Vertical, cell.Size);
            menuObject.MenuPadding = this.MenuPadding;
            // The first placement uses the cell's width as X for a vertical menu and its height as
            // Y for a horizontal one; UpdateSubmenuPositions later recomputes this from the cell
            // rect.
            PointD offset = Orientation == Platform.Orientation.Vertical ? new PointD(cell.Width, cell.Y) : new PointD(cell.X, cell.Height);
            menuObject.q0h3(this.ContainedTable.Location + offset, true, true);
            menuObject.p0TN(this);
            // The new submenu's cells are parented to the item cell that opens them.
            foreach (TableCell current in menuObject.ContainedTable.AllTableCells)
            {
                current.SetParentObject(cell, true);
            }
            this.AddSubmenu(cell, menuObject);
        }
    }
}
