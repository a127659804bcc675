/*
 * Changes a table cell's submenu on its parent menu and records state so the change can be
 * reapplied. GetEdit builds the edit for the cell, then adds or deletes the cell's submenu
 * depending on the flag. MenuObjectState stores the submenu that the parent menu marks for the
 * cell when the state is created. Apply re-adds the cell with that stored submenu, or deletes the
 * cell's submenu when none was stored.
 */
using Quaratia.Constants;
using Quaratia.Platform;
using Quaratia.Platform.ObjectExchange;
using Quaratia.Platform.ObjectPersistanceContext;

namespace Quaratia.DocumentModel.Objects
{
    public class SubmenuEdit : Platform.ObjectExchange.Interchange.TextEdit
    {
        public SubmenuEdit(TableCell cell) : base(cell)
        {
        }

        /// <summary>
        /// cell must be a TableCell or the casts throw. The edit is built before the menu changes:
        /// add true calls AddSubmenu, and add false calls DeleteSubmenu.
        /// </summary>
        public static SubmenuEdit GetEdit(object cell, bool add)
        {
            SubmenuEdit edit = new SubmenuEdit((TableCell)cell);
            if (add)
            {
                ((TableCell)cell).ParentMenu.AddSubmenu((TableCell)cell);
            }
            else
            {
                ((TableCell)cell).ParentMenu.DeleteSubmenu((TableCell)cell);
            }
            return edit;
        }

        public override Platform.State GetState(RORG storeState)
        {
            // storeState is cast through object, so it must be a TableCell at runtime or an
            // InvalidCastException is thrown.
            return new MenuObjectState((TableCell)(object)storeState);
        }

        public class MenuObjectState : Platform.ObjectExchange.Interchange.State<TableCell>
        {
            private MenuObject ParentMenu;

            public MenuObjectState(TableCell obj) : base(obj)
            {
                // This is captured once at construction. It is null when the parent menu marks no
                // submenu for the cell, which makes Apply delete the submenu instead of adding it.
                this.ParentMenu = theObject.ParentMenu.GetMarkedSubmenu(theObject);
            }

            public override void Apply()
            {
                if (!(this.ParentMenu == null))
                {
                    theObject.ParentMenu.AddSubmenu(theObject, this.ParentMenu);
                }
                else
                {
                    theObject.ParentMenu.DeleteSubmenu(theObject);
                }
            }
        }
    }
}
