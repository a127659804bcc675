/*
 * Base row item for a tree view that wraps one tree node model and gives subclasses no-op hooks
 * for mouse, rendering, editing and cleanup. Selection state is read from the node, not stored
 * here. The one concrete behaviour is the context-menu path. It first makes sure the clicked node
 * belongs to the tree's selection. It then asks the tree whether menus are allowed and for a menu,
 * and lets the tree show it.
 */
using System.Collections.Generic;
using SharpDX;
using SharpDX.DirectWrite;
using Quaratia.Client.WindowlessControls;

namespace Quaratia.Client.WindowlessControls.TreeView
{
    public class TreeContentBaseNodeControl : ContentItem
    {
        private readonly TreeNodeModel m_Node;

        public TreeNodeModel Node
        {
            get { return m_Node; }
        }

        public bool IsSelected
        {
            get { return Node.IsSelected; }
        }

        /// <summary>
        /// These hooks do nothing by default, so a subclass overrides only the events it handles.
        /// </summary>
        internal virtual void OnMouseDown(MouseEventArgs e) { }
        internal virtual void OnMouseUp(MouseEventArgs e) { }
        public virtual void OnDoubleClick(MouseEventArgs e) { }

        /// <summary>
        /// Selection is adjusted before the AllowContextMenu check, so a right-click still selects
        /// the node even when no menu appears.
        /// </summary>
        protected void ShowContextMenu(MouseEventArgs e)
        {
            IEnumerable<TreeNodeModel> selectedNodes = Node.Tree.SelectedNodes;

            // A multi-selection that already contains this node is kept, so the menu can act on
            // all of it. With zero or one selected node, or when the clicked node is outside the
            // selection, only this node is selected.
            if (CollectionUtil.Count(selectedNodes) <= 1 || !CollectionUtil.Contains(selectedNodes, Node))
                Node.Tree.Select(Node);

            if (!Node.Tree.AllowContextMenu)
                return;

            // The tree may return null when it has no menu for this node, and then nothing is
            // shown.
            NodeContextMenu menu = Node.Tree.CreateContextMenu(Node);

            if (menu == null)
                return;

            Node.Tree.ShowContextMenu(Node, e, menu);
        }

        internal virtual void OnMouseMove(MouseEventArgs e) { }
        internal virtual void OnMouseHover(MouseEventArgs e) { }
        internal virtual void OnMouseLeave() { }
        public virtual void Cleanup() { }
        public virtual void Render(RenderContext renderContext) { }
        public virtual FSGeneric2.eTypeName GetTypeName() { return FSGeneric2.eTypeName.Text; }
        public virtual void SetEditValue(EditArgs args) { }
        internal virtual void OnControlRemoved() { }
        public virtual void DebugToConsole() { }
    }
}
