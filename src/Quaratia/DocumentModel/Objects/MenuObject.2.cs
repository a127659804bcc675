using System;
using System.Collections.Generic;
using System.Linq;
using static System.Math;
using Quaratia.Platform.Controls;
using Quaratia.Platform;
using Quaratia.Utilities;
using Quaratia.Constants;
using Rect = global::gxqi.Qxqy;
using PointD = global::Geometry.Vector2D;

namespace Quaratia.DocumentModel.Objects
{
    /// <summary>
    /// The submenu bookkeeping of MenuObject; the members that wait on pieces build C's model
    /// lacks are in MenuObject.3.cs.
    /// </summary>
    public partial class MenuObject
    {
        /// <summary>
        /// Throws if there is no parent menu; check IsSubMenu first.
        /// </summary>
        public TableCell ParentCell => this.ParentMenu.subMenuDictionary.FirstOrDefault(p => p.Value == this).Key;

        /// <summary>
        /// Duplicate cells are ignored, so one cell holds at most one submenu; the menu is also
        /// added as a child so it is saved and drawn.
        /// </summary>
        public void AddSubmenu(TableCell cell, MenuObject menuObject)
        {
            if (this.subMenuDictionary.ContainsKey(cell))
            {
                return;
            }
            this.subMenuDictionary.Add(cell, menuObject);
            this.DiagramObjects.Add(menuObject);
            menuObject.D0ht(menuObject.InvalidRect(true));
        }

        public void DeleteSubmenu(TableCell cell)
        {
            if (!this.subMenuDictionary.ContainsKey(cell))
            {
                return;
            }
            // The old bounds are invalidated before removal so the area the submenu covered gets
            // repainted.
            MenuObject menuObject = this.subMenuDictionary[cell];
            menuObject.D0ht(menuObject.InvalidRect(true));
            this.subMenuDictionary.Remove(cell);
            this.DiagramObjects.Remove(menuObject);
        }

        public override string ToString()
        {
            return this.GetDescription() + " - " + this.ContainedTable.DebugString;
        }

        /// <summary>
        /// Also true for cells outside this table, so stale keys count as empty and are parked by
        /// CreateMenusForCellsWithContents.
        /// </summary>
        bool IsSubMenuButEmpty(TableCell c)
        {
            if (!this.ContainedTable.AllTableCells.Contains(c))
            {
                return true;
            }
            return this.subMenuDictionary[c].ContainedTable.Rows == 0;
        }

        /// <summary>
        /// Submenus whose cell is no longer in this table, or whose table has zero rows, are moved
        /// into submenusCache rather than discarded, so a cell that comes back later can get the
        /// same submenu object again.
        /// </summary>
        public void CreateMenusForCellsWithContents()
        {
            // ToList copies the keys first because DeleteSubmenu removes entries from
            // subMenuDictionary during the loop.
            foreach (TableCell current in this.subMenuDictionary.Keys.Where(this.IsSubMenuButEmpty).ToList())
            {
                // Dictionary.Add throws if the cell is already cached, so the same cell must not
                // be parked twice without being restored in between.
                this.submenusCache.Add(current, this.subMenuDictionary[current]);
                this.DeleteSubmenu(current);
            }
            foreach (TableCell current in this.ContainedTable.AllTableCells)
            {
                // A cached submenu is restored only when its cell is back in the table, the cell
                // has no live submenu, and its table has at least one row.
                if (this.submenusCache.ContainsKey(current) && !this.subMenuDictionary.ContainsKey(current) && this.submenusCache[current].ContainedTable.Rows != 0)
                {
                    this.AddSubmenu(current, this.submenusCache[current]);
                    this.submenusCache.Remove(current);
                }
            }
        }
    }
}
