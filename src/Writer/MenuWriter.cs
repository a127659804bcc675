/*
 * Builds the editor view of a menu and, recursively, a MenuWriter for each of its submenus. The
 * constructor registers drag handles for parent cells, subscribes to the menu's and its table's
 * events, and creates the table view. Clear reverses each of those steps. RenderUpdate updates the
 * child views, then shows or hides a submenu according to the selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using DefaultViewTable;
using Editor.Interface;
using LinkView.OldLineSystem;
using SharpDX;
using SharpDX.Direct3D;

namespace Writer
{
    internal class MenuWriter : EditorObjectViewTable
    {
        private MenuObject _menuObject;
        private readonly List<ViewDragBase> _dragRects = new List<ViewDragBase>();
        private readonly List<EditorObjectViewTable> _submenus = new List<EditorObjectViewTable>();
        private TableViewObject _submenu;

        public MenuWriter(MenuObject objectObject, EditorView editorView)
            : base(objectObject, editorView)
        {
            _menuObject = objectObject;
            // Parent cells get four ViewDragBase strips, one per side, and each is registered with
            // the EditorView. Clear removes them under the same condition.
            if (objectObject.isParentCell)
            {
                _dragRects.Add(new ViewDragBase(this, Position.Left));
                _dragRects.Add(new ViewDragBase(this, Position.Top));
                _dragRects.Add(new ViewDragBase(this, Position.Right));
                _dragRects.Add(new ViewDragBase(this, Position.Bottom));
                _dragRects.ForEach(SetupDragRect);
            }
            _menuObject.DiagramObjects.ObjectInserted += InsertNewSubmenu;
            _menuObject.Resized += MenuObject_Resized;
            _menuObject.ContainedTable.Resized += ContainedTable_Resized;
            // The contained table is initialised before the TableViewObject that wraps it is
            // created.
            _menuObject.ContainedTable.InitializeTable();
            _submenu = new TableViewObject(_menuObject.ContainedTable, EditorView, true);
            // Existing submenus get their own writers here. Submenus added later arrive through
            // the ObjectInserted handler.
            foreach (var submenuObject in _menuObject.SubMenuObjects)
            {
                AddSubmenu(submenuObject);
            }
        }

        public override void Clear()
        {
            // Unsubscribes the same three handlers attached in the constructor, so the menu
            // objects stop calling into this view. The child writers are cleared recursively, but
            // the list itself is kept.
            base.Clear();
            if (_menuObject.isParentCell)
            {
                _dragRects.ForEach(RemoveDragRect);
            }
            _menuObject.DiagramObjects.ObjectInserted -= InsertNewSubmenu;
            _menuObject.Resized -= MenuObject_Resized;
            _menuObject.ContainedTable.Resized -= ContainedTable_Resized;
            _submenu.Clear();
            foreach (var submenu in _submenus)
            {
                submenu.Clear();
            }
        }

        private void MenuObject_Resized(object sender, EventArgs e)
        {
            _menuObject.MenuUpdateSize();
        }

        private Table ContainedTable
        {
            get { return _menuObject.ContainedTable; }
        }

        private void ContainedTable_Resized(object sender, EventArgs e)
        {
            _menuObject.UpdateSize();
        }

        private void AddSubmenu(MenuObject menuObject)
        {
            _submenus.Add(new MenuWriter(menuObject, EditorView));
        }

        private void InsertNewSubmenu(object sender, ValueArgs<TreeNodeObject> e)
        {
            // Every inserted object must be a MenuObject; the cast throws InvalidCastException
            // otherwise.
            AddSubmenu((MenuObject)(e.Value));
        }

        public override void RenderUpdate()
        {
            // Child writers and the table view are updated before this menu's own visibility and
            // base update.
            foreach (var submenu in _submenus)
            {
                submenu.Update();
            }
            _submenu.Update();
            if (_menuObject.IsSubMenu)
            {
                // A submenu is hidden when nothing is selected. It is shown when it contains the
                // first selected item, or when the only selected item is its parent cell.
                // Otherwise it is hidden.
                if (Selection.IsEmpty())
                {
                    _menuObject.Visible = false;
                }
                else if (MenuUtil.Contains(_menuObject, Selection[0]))
                {
                    _menuObject.Visible = true;
                }
                else if (Selection.Count == 1 && _menuObject.ParentCell == Selection[0])
                {
                    _menuObject.Visible = true;
                }
                else
                {
                    _menuObject.Visible = false;
                }
            }
            base.RenderUpdate();
        }

        private void SetupDragRect(ViewDragBase viewDragBase)
        {
            EditorView.AddDragHandle(viewDragBase);
        }

        private void RemoveDragRect(ViewDragBase viewDragBase)
        {
            EditorView.RemoveDragHandle(viewDragBase);
        }
    }
}
