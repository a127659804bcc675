/*
 * Draws a menu object in the designer. When the menu's iI8B check holds, four border shapes (left,
 * top, right, bottom) are created and registered through Fct4, a table viewer renders the menu's
 * contained table, and a child MenuShape is built for each submenu. Event subscriptions made in
 * the constructor keep the shape in step: newly added diagram objects become submenu shapes, and
 * resizes of the menu or its table are passed back to the menu. Clear undoes those subscriptions
 * and clears the viewer and each submenu shape. On refresh, submenus and the viewer update first,
 * and then a submenu's visibility is set from the current selection.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;

namespace VectorDesigner.VectorShapes
{
    class MenuShape : dctP.uct6
    {
        /// <summary>
        /// Menu model this shape draws; it is the same object passed to the base constructor.
        /// </summary>
        private readonly MenuObject menu;
        private readonly List<mctD.lct7> borderShapes;
        private readonly DceS.rceZ tableViewer;
        private readonly List<MenuShape> subMenuShapes;

        /// <summary>
        /// Hands a border shape to the object returned by Fct4; UnregisterShape passes it to YcdJ
        /// on that same object.
        /// </summary>
        private void RegisterShape(VectorShape a)
        {
            Fct4().fcSK(a);
        }

        public MenuShape(MenuObject a, mcdv.hcdf b) : base(a, b)
        {
            borderShapes = new List<mctD.lct7>();
            subMenuShapes = new List<MenuShape>();
            menu = a;
            // Border shapes are built only when iI8B holds here; Clear tests the same call before
            // unregistering them.
            if (a.iI8B())
            {
                borderShapes.Add(new mctD.lct7(this, Position.Left));
                borderShapes.Add(new mctD.lct7(this, Position.Top));
                borderShapes.Add(new mctD.lct7(this, Position.Right));
                borderShapes.Add(new mctD.lct7(this, Position.Bottom));
                borderShapes.ForEach(new Action<mctD.lct7>(RegisterShape));
            }

            menu.DiagramObjects.Tyxp(new EventHandler<LVWU.GVWy<eI6b.FI6j>>(OnDiagramObjectAdded));
            menu.Resized += new EventHandler(OnMenuResized);
            // Subscribing before InitializeTable means any Resized raised during initialization
            // already reaches OnContainedTableResized.
            GetContainedTable().Resized += new EventHandler(OnContainedTableResized);
            GetContainedTable().InitializeTable();
            tableViewer = new DceS.rceZ(GetContainedTable(), Fct4(), true);
            // Submenus that already exist are wrapped now; later additions arrive through
            // OnDiagramObjectAdded.
            foreach (MenuObject subMenu in menu.SubMenuObjects)
            {
                AddSubMenuShape(subMenu);
            }
        }

        public override void Clear()
        {
            base.Clear();
            if (menu.iI8B())
            {
                borderShapes.ForEach(new Action<mctD.lct7>(UnregisterShape));
            }

            menu.DiagramObjects.uyxz(new EventHandler<LVWU.GVWy<eI6b.FI6j>>(OnDiagramObjectAdded));
            // Removing a newly built delegate works because delegate equality compares target and
            // method.
            menu.Resized -= new EventHandler(OnMenuResized);
            GetContainedTable().Resized -= new EventHandler(OnContainedTableResized);
            tableViewer.Clear();
            // Each sub-shape clears itself in turn, removing its own subscriptions, its viewer and
            // its own submenus.
            foreach (MenuShape subMenuShape in subMenuShapes)
            {
                subMenuShape.Clear();
            }
        }

        private void OnMenuResized(object a, EventArgs b)
        {
            menu.AyR5();
        }

        private Table GetContainedTable()
        {
            return menu.ContainedTable;
        }

        private void OnContainedTableResized(object a, EventArgs b)
        {
            menu.eyR4();
        }

        private void AddSubMenuShape(MenuObject a)
        {
            subMenuShapes.Add(new MenuShape(a, Fct4()));
        }

        /// <summary>
        /// The cast expects every added diagram object to be a MenuObject; any other type throws
        /// InvalidCastException.
        /// </summary>
        private void OnDiagramObjectAdded(object a, LVWU.GVWy<eI6b.FI6j> b)
        {
            AddSubMenuShape((MenuObject)b.Value);
        }

        public override void oLa2()
        {
            foreach (MenuShape subMenuShape in subMenuShapes)
            {
                subMenuShape.Update();
            }

            tableViewer.Update();

            // Rules for submenus, checked in order: an empty selection hides the menu; NIpn on the
            // menu and the first selected item shows it; a single selected item equal to the
            // menu's ParentCell shows it; anything else hides it. Top-level menus keep their
            // current Visible value.
            if (menu.IsSubMenu)
            {
                if (Selection.IsEmpty())
                {
                    menu.Visible = false;
                }
                else if (qIpQ.WidgetTreeExtensions.NIpn(menu, Selection[0]))
                {
                    menu.Visible = true;
                }
                else if (Selection.Count == 1 && menu.ParentCell == Selection[0])
                {
                    menu.Visible = true;
                }
                else
                {
                    menu.Visible = false;
                }
            }

            // The base refresh runs last, after visibility has been settled.
            base.oLa2();
        }

        private void UnregisterShape(mctD.lct7 a)
        {
            Fct4().YcdJ(a);
        }
    }
}
