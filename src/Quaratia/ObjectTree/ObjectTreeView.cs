/*
 * Routes key presses in the object tree to tree-level actions, checked in a fixed order. First
 * come the combinations that create nodes or select all; these work even with nothing selected.
 * With no selection, only Up or Down does anything, and it starts a selection. With a selection,
 * the handler tries reordering, paging, Home/End, expand/collapse and single-step movement. Any
 * key still unhandled goes to the key handler of the first selected node.
 */
using Quaratia.Constants;
using Quaratia.Platform;

namespace Quaratia.ObjectTree
{
    public partial class ObjectTreeView : TreeViewControl
    {
        public void OnKeydown(KeyEvent e)
        {
            var key = e.GetKeyData();

            // The first combination adds a new node. The Shift variant below adds a child node
            // instead. Each accepts either the Control or the MacControl modifier.
            if (key == (AxKeys.Back | AxKeys.LineFeed | AxKeys.Control) || key == (AxKeys.Back | AxKeys.LineFeed | AxKeys.MacControl))
            {
                Focus();
                CreateNewNode();
                e.SetHandled(true);
            }
            else if (key == (AxKeys.Back | AxKeys.LineFeed | AxKeys.Shift | AxKeys.Control) || key == (AxKeys.Back | AxKeys.LineFeed | AxKeys.Shift | AxKeys.MacControl))
            {
                Focus();
                CreateChildNode();
                e.SetHandled(true);
            }
            else if (key == (AxKeys.LineFeed | AxKeys.Capital | AxKeys.Delete | AxKeys.Control))
            {
                // The select-all combination is marked handled even while editing, where it does
                // nothing. This keeps it from reaching the node key handler.
                if (!IsEditing())
                {
                    Focus();
                    SelectAll();
                }
                e.SetHandled(true);
            }

            // A key handled above never reaches the selection-based handling below.
            if (e.IsHandled())
                return;

            // With no selection this branch always returns, so the per-node key handler is never
            // reached.
            if (CollectionUtil.IsEmpty(GetSelectedNodes()))
            {
                key = e.GetKeyData();
                if (key == AxKeys.Up || key == AxKeys.Down)
                {
                    InitializeSelection();
                    e.SetHandled(true);
                }
                return;
            }

            // Taken before any movement below, so the fallback handler belongs to the node that
            // was first when the key arrived.
            var firstSelected = CollectionUtil.First<ObjectTreeNode>(GetSelectedNodes());
            key = e.GetKeyData();

            if (key == AxKeys.Escape)
            {
                // The drop target is always cleared. Escape is consumed only while a drag is still
                // running; otherwise it falls through to the node key handler.
                SetDropTarget(null);
                if (GetCurrentDrag() != null && !GetCurrentDrag().IsFinished())
                    e.SetHandled(true);
            }
            // Indent
            else if (key == AxKeys.Tab || (key == (AxKeys.Control | AxKeys.Right) && !IsEditing()))
            {
                // If reordering or level changes are not allowed, Tab stays unhandled and reaches
                // the node key handler.
                if (CanReorder() && CanChangeLevel())
                {
                    Focus();
                    PerformIndent();
                    e.SetHandled(true);
                }
            }
            // Outdent
            else if (key == (AxKeys.Cancel | AxKeys.Back | AxKeys.Shift) || (key == (AxKeys.Control | AxKeys.Left) && !IsEditing()))
            {
                // Outdent also needs the first node to be unselected.
                if (CanReorder() && CanChangeLevel() && !IsFirstNodeSelected())
                {
                    Focus();
                    PerformOutdent();
                    e.SetHandled(true);
                }
            }
            // Move up
            else if (key == (AxKeys.Control | AxKeys.Up))
            {
                if (CanReorder())
                {
                    Focus();
                    PerformMoveUp();
                    e.SetHandled(true);
                }
            }
            // Move down
            else if (key == (AxKeys.Control | AxKeys.Down))
            {
                if (CanReorder())
                {
                    Focus();
                    PerformMoveDown();
                    e.SetHandled(true);
                }
            }
            else if (key == AxKeys.PageUp || key == (AxKeys.Cancel | AxKeys.Back | AxKeys.ImeAccept | AxKeys.Shift))
            {
                if (!IsEditing())
                {
                    // Moves by a whole page. For example, with a page size of 10 the selection
                    // steps back 10 rows. While editing, the key is left for the editor.
                    MoveSelection(-GetPageSize(), false);
                    e.SetHandled(true);
                }
            }
            else if (key == AxKeys.PageDown || key == (AxKeys.LineFeed | AxKeys.ImeAccept | AxKeys.Shift))
            {
                if (!IsEditing())
                {
                    MoveSelection(GetPageSize(), false);
                    e.SetHandled(true);
                }
            }
            else if (key == AxKeys.Home)
            {
                // The count check stops First or Last from running on an empty visible list.
                if (!IsEditing() && GetVisibleNodeCount() > 0)
                {
                    var node = CollectionUtil.First<ObjectTreeNode>(GetVisibleNodes());
                    ScrollIntoView(node);
                    // Selection goes through the normal click path, using a synthetic left-button
                    // event with no modifiers and zero coordinates. The result is the same as a
                    // plain click on the node.
                    HandleNodeClick(node, new PointerEventArgs(AxMouseButtons.Left, 0L, PointerModifiers.None, 0d, 0d, 0d, 0d, false), true);
                    e.SetHandled(true);
                }
            }
            else if (key == AxKeys.End)
            {
                if (!IsEditing() && GetVisibleNodeCount() > 0)
                {
                    var node = CollectionUtil.Last<ObjectTreeNode>(GetVisibleNodes());
                    ScrollIntoView(node);
                    HandleNodeClick(node, new PointerEventArgs(AxMouseButtons.Left, 0L, PointerModifiers.None, 0d, 0d, 0d, 0d, false), true);
                    e.SetHandled(true);
                }
            }
            else if (key == AxKeys.Left)
            {
                if (!IsEditing())
                {
                    CollapseSelection();
                    e.SetHandled(true);
                }
            }
            else if (key == AxKeys.Right)
            {
                if (!IsEditing())
                {
                    ExpandSelection();
                    e.SetHandled(true);
                }
            }
            else if (key == AxKeys.Up)
            {
                // Up does nothing when the first node is selected, so the key falls through to the
                // node key handler. Down has no matching check at the bottom of the tree.
                if (!IsFirstNodeSelected())
                {
                    if (IsEditing())
                    {
                        // While editing, the selection moves and editing restarts on the new last
                        // selected node, so the editor follows the selection.
                        MoveSelection(-1, true);
                        var lastSelected = CollectionUtil.LastOrDefault<ObjectTreeNode>(GetSelectedNodes());
                        if (lastSelected != null)
                            BeginEdit(lastSelected);
                    }
                    else
                    {
                        MoveSelection(-1, false);
                    }
                    e.SetHandled(true);
                }
            }
            else if (key == AxKeys.Down)
            {
                if (IsEditing())
                {
                    MoveSelection(1, true);
                    var lastSelected = CollectionUtil.LastOrDefault<ObjectTreeNode>(GetSelectedNodes());
                    if (lastSelected != null)
                        BeginEdit(lastSelected);
                }
                else
                {
                    MoveSelection(1, false);
                }
                e.SetHandled(true);
            }
            else if (key == (AxKeys.Capital | AxKeys.ImeAccept | AxKeys.Shift))
            {
                if (!IsEditing())
                {
                    // These two extra combinations move the selection by one row, but only outside
                    // editing.
                    MoveSelection(-1, false);
                    e.SetHandled(true);
                }
            }
            else if (key == (AxKeys.Back | AxKeys.Capital | AxKeys.ImeAccept | AxKeys.Shift))
            {
                if (!IsEditing())
                {
                    MoveSelection(1, false);
                    e.SetHandled(true);
                }
            }

            if (e.IsHandled())
                return;
            if (firstSelected == null)
                return;

            // Keys that reach this point are handed to the first selected node's own handler, if
            // it has one.
            var handler = GetKeyHandler(firstSelected);
            if (handler != null)
                handler.HandleKey(e);
        }
        /// <summary>
        /// All four Perform methods pass a direction to MoveSelectedNodes with the same true flag.
        /// They differ only in the direction.
        /// </summary>
        protected void PerformOutdent()
        {
            MoveSelectedNodes(MoveNodesDirection.Outdent, true);
        }
        protected void PerformIndent()
        {
            MoveSelectedNodes(MoveNodesDirection.Indent, true);
        }
        protected void PerformMoveDown()
        {
            MoveSelectedNodes(MoveNodesDirection.Down, true);
        }
        protected void PerformMoveUp()
        {
            MoveSelectedNodes(MoveNodesDirection.Up, true);
        }
    }
}
