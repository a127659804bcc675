/*
 * Records an undoable add or delete of a table cell's submenu. GetEdit builds the edit for the
 * cell and then performs the change through the cell's ParentMenu. GetState turns the stored cell
 * into a MenuObjectState, which captures the submenu object the menu holds for that cell at that
 * moment. Apply later returns the menu to that captured condition: it re-adds the same submenu
 * object, or it deletes the submenu when none was captured.
 */
using Quaratia.Constants;
using Quaratia.Platform;
using Quaratia.Platform.ObjectPersistanceContext;

namespace Quaratia.DocumentModel.Objects
{
    public class SubmenuEdit : global::MelsaVanLib.Edits.StateEditBase
    {
        public SubmenuEdit(TableCell cell) : base(cell)
        {
        }

        /// <summary>
        /// Only the cell is passed to the constructor, before the submenu is added or removed;
        /// GetState's MenuObjectState is what captures the cell's submenu when it is asked for.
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

        /// <summary>
        /// Casts through object, so a storeState that is not a TableCell throws
        /// InvalidCastException.
        /// </summary>
        public override OcY.acF GetState(pxsC.gxsT storeState)
        {
            return new MenuObjectState((TableCell)(object)storeState);
        }

        public class MenuObjectState : global::MelsaVanLib.Edits.TargetState<TableCell>
        {
            private MenuObject ParentMenu;

            public MenuObjectState(TableCell obj) : base(obj)
            {
                this.ParentMenu = Target.ParentMenu.GetSubMenuObject(Target);
            }

            public override void Apply()
            {
                if (!(this.ParentMenu == null))
                {
                    Target.ParentMenu.AddSubmenu(Target, this.ParentMenu);
                }
                else
                {
                    Target.ParentMenu.DeleteSubmenu(Target);
                }
            }
        }
    }
}
