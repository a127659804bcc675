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
    /// The members of MenuObject that wait on pieces build C's model lacks: DefaultFills (the
    /// menu table's fill), the old container base's SyncFromParent/SyncStyleFromParent/
    /// GetChildNames/GetNodesInternal/GetCachedValues/ParseAndInstantiate overrides with
    /// StyleUpdateInfo, IGeometry, IHaveGeometry and GeometryCollection, the model's
    /// GetVisibilityFlag and SetParentObject, TableCell's hosted objects, Table.UpdateSize and
    /// CollectionHelper; out of build until those exist.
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

        public override bool SyncStyleFromParent(StyleUpdateInfo info)
        {
            bool result = base.SyncStyleFromParent(info);
            result |= this.ContainedTable.SyncStyleFromParent(info);
            foreach (MenuObject menu in this.SubMenuObjects)
            {
                menu.SyncStyleFromParent(info);
            }
            return result;
        }

        protected override IEnumerable<IGeometry> GetNodesInternal(bool shadow, bool border, bool footnote, bool hidden, bool @fixed)
        {
            foreach (var node in base.GetNodesInternal(shadow, border, footnote, hidden, @fixed))
            {
                yield return node;
            }
            // Submenus are drawn as separate children, so their nodes are added here only for
            // shadow or hidden queries, and only for visible submenus.
            if (shadow | hidden)
            {
                foreach (MenuObject menu in this.SubMenuObjects.Where(m => m.Visible))
                {
                    foreach (var node in menu.GetNodes(shadow, border, footnote, hidden, @fixed))
                    {
                        yield return node;
                    }
                }
            }
        }

        protected override void GetCachedValues()
        {
            this.Visible = this.GetVisibilityFlag();
            base.GetCachedValues();
        }

        /// <summary>
        /// After the base parse, drops child menus that are not registered as submenus, and any
        /// object listed in DiagramObjects more than once (later copies only), then clears hosted
        /// cell content before rebuilding submenus.
        /// </summary>
        protected override void ParseAndInstantiate()
        {
            base.ParseAndInstantiate();
            this.Visible = this.GetVisibilityFlag();
            var list = new GeometryCollection();
            List<IHaveGeometry> list2 = new List<IHaveGeometry>();
            foreach (IHaveGeometry current in DiagramObjects)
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
            foreach (IHaveGeometry geom in list)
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

        public static IEnumerable<IHaveGeometry> MenuDependencies(IEnumerable<IHaveGeometry> selection)
        {
            return CollectionHelper.SelectMany(selection.OfType<TableCell>(), cell => cell.ParentMenu.Items, false);
        }

        public static IEnumerable<IHaveGeometry> GetRecursiveSubMenuDependencies(IEnumerable<IHaveGeometry> selection)
        {
            return CollectionHelper.SelectMany(selection.OfType<TableCell>(), cell => cell.ParentMenu.ItemsRecursive, false);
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
            menuObject.SetParentObject(this, true);
            // The new submenu's cells are parented to the item cell that opens them.
            foreach (TableCell current in menuObject.ContainedTable.AllTableCells)
            {
                current.SetParentObject(cell, true);
            }
            this.AddSubmenu(cell, menuObject);
        }
    }
}
