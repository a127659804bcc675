/*
 * Lays out a menu as one table inset by padding and links individual table cells to nested menus.
 * Sizing works in two directions: MenuUpdateSize fits the table to the menu's current size minus
 * padding, while UpdateSize places the table at the padding offset and resizes the menu around it.
 * Both then move every linked submenu next to its cell. Item enumeration walks the table's cells
 * and, through the cell-to-submenu dictionary, descends into nested menus. Rendering paints the
 * menu's fill and border before handing off to the base container.
 */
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
    public partial class MenuObject : DiagramObjectContainer
    {
        readonly Dictionary<TableCell, MenuObject> submenusCache = new Dictionary<TableCell, MenuObject>();
        /// <summary>
        /// Maps a cell to the menu it opens; GetSubMenuObject, ItemsRecursive and
        /// UpdateSubmenuPositions all read this map, so a submenu is only found and positioned once
        /// it has an entry here.
        /// </summary>
        public readonly Dictionary<TableCell, MenuObject> subMenuDictionary = new Dictionary<TableCell, MenuObject>();

        /// <summary>
        /// One shared array serves both the primary and the supported event lists below.
        /// </summary>
        static readonly IxEventType[] supportedIxEventTypes = {
            IxEventType.OnMove, IxEventType.OnShow,
            IxEventType.OnHide, IxEventType.OnLoad
        };

        protected override IEnumerable<IxEventType> PrimaryInteractionEventTypes => supportedIxEventTypes;

        public override IEnumerable<IxEventType> SupportedIxEventTypes => supportedIxEventTypes;

        Platform.Orientation orientation;
        public Platform.Orientation Orientation { get => orientation; set => orientation = value; }

        /// <summary>
        /// Each side starts at 3, so a 100 x 20 table gives a 106 x 26 menu through UpdateSize or
        /// MinWidth/MinHeight.
        /// </summary>
        double paddingTop = 3, paddingLeft = 3, paddingBottom = 3, paddingRight = 3;

        public MenuObject(gzw.qzn doc, Guid guid) : base(doc, guid) { }

        protected override bool AllowAdaptive => false;

        public override Capabilities Capabilities => ((Capabilities.AllFill | Capabilities.AllBorders) | Capabilities.Pin) | Capabilities.FixedWidth | Capabilities.FixedHeight | Capabilities.Visible;

        /// <summary>
        /// The getter reads the first child as a Table, while the setter appends, so the assigned
        /// table is only read back when no child was added before it.
        /// </summary>
        public Table ContainedTable
        {
            get { return (Table)DiagramObjects[0]; }
            set { DiagramObjects.Add(value); }
        }

        public override string TypeName => Strings.Menu;

        public IEnumerable<MenuObject> SubMenuObjects
        {
            get
            {
                // Cells without an entry in subMenuDictionary map to null and are filtered out,
                // leaving only real submenus.
                return this.Items.Select(this.GetSubMenuObject).Where(menu => menu != null);
            }
        }

        public IEnumerable<MenuObject> SubMenuObjectsRecursive
        {
            get
            {
                return this.ItemsRecursive.Select(this.GetSubMenuObject).Where(menu => menu != null);
            }
        }

        public override double MinHeight => ContainedTable.MinHeight + paddingTop + paddingBottom;

        public override double MinWidth => ContainedTable.MinWidth + paddingLeft + paddingRight;

        public MenuObject GetSubMenuObject(TableCell cell)
        {
            if (this.subMenuDictionary.ContainsKey(cell))
            {
                return this.subMenuDictionary[cell];
            }
            return null;
        }

        public MenuObject ParentMenu => (MenuObject)this.R0Tc();

        public bool IsSubMenu => ParentMenu != null;


        public IEnumerable<TableCell> Items => this.ContainedTable.AllTableCells;


        /// <summary>
        /// Depth-first: each cell is yielded before all items of its submenu, and only then does
        /// the next cell of this menu follow.
        /// </summary>
        public IEnumerable<TableCell> ItemsRecursive
        {
            get
            {
                foreach (TableCell cell in this.Items)
                {
                    yield return cell;
                    MenuObject subMenu = this.GetSubMenuObject(cell);
                    if (subMenu != null)
                    {
                        foreach (TableCell subCell in subMenu.ItemsRecursive)
                        {
                            yield return subCell;
                        }
                    }
                }
            }
        }

        public override IEnumerable<Gxd9.MxdE> SubObjects => ContainedTable.AllTableCells;

        public void UpdateSubmenuPositions()
        {
            // The orientation picks which point of each cell's rect becomes the offset, and that
            // offset is added to the table's location to place the submenu.
            bool vertical = this.Orientation == Platform.Orientation.Vertical;
            foreach (TableCell current in this.subMenuDictionary.Keys)
            {
                MenuObject menuObject = this.subMenuDictionary[current];
                Rect rect = current.Rect;
                var offset = vertical ? rect.dCh9() : rect.LChf();
                menuObject.q0h3(this.ContainedTable.Location + offset, true, true);
            }
        }

        public void MenuUpdateSize()
        {
            // Fits the table to the menu's size minus padding; for a 106 x 26 menu with padding 3,
            // the table becomes 100 x 20.
            this.ContainedTable.G0hG(new SizeD(Size.Width - this.paddingLeft - this.paddingRight, Size.Height - this.paddingTop - this.paddingBottom), true, true);
            this.UpdateSubmenuPositions();
        }

        public void UpdateSize()
        {
            // The table must sit at the padding offset before the menu is sized around the table's
            // width and height.
            this.ContainedTable.q0h3(new PointD(this.paddingLeft, this.paddingTop), true, true);
            this.G0hG(new SizeD(this.ContainedTable.Width + this.paddingLeft + this.paddingRight, this.ContainedTable.Height + this.paddingTop + this.paddingBottom), true, true);
            this.UpdateSubmenuPositions();
        }

        public double MenuPadding
        {
            get { return paddingLeft; }
            set
            {
                if (paddingLeft != value)
                {
                    // All four sides receive the same value, which is why the getter can return
                    // the left padding alone.
                    paddingLeft = paddingBottom = paddingTop = paddingRight = value;
                    UpdateSize();
                }
            }
        }

        public override YJv.oJ2 GetNextParentForSelection => null;

        public override void Render(global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext renderer)
        {
            var context = renderer.z0uW();
            Rect rect = this.Rect;
            double lineWidth = this.BorderWidth;
            rxAc.PathData style = rxAc.PathData.FromRectangle(rect, lineWidth, this.BoxModel);
            context.gCy3(this.Fill.MCx1(rect, true), style);
            if (!this.IsBorderHidden())
            {
                Rect borderRect = new Rect(rect.Location, rect.Size);
                // When the box model check passes, the border rect is combined with one shifted by
                // minus the line width and grown by twice the line width.
                if (G2e.a2K.wvRH(this.BoxModel))
                {
                    borderRect = borderRect + new Rect(-lineWidth, -lineWidth, 2 * lineWidth, 2 * lineWidth);
                }
                context.tCyd(new global::Strokes.StrokePen(this.BorderFill.MCx1(borderRect, true), lineWidth), style);
            }
            // Called last, after the menu's own fill and border have been drawn.
            base.Render(renderer);
        }
    }
}
