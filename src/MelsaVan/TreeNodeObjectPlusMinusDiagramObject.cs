/*
 * Builds a diagram object for each node of a tree and, through the constructor, one for every node
 * below it, so a single root object mirrors the whole tree. A root node gets a fill panel on each
 * of its four sides, and any other node gets a plus/minus toggle panel. Each object listens to its
 * node's diagram-object additions and expanded-state changes, and Clear unhooks these listeners
 * down the subtree. Keyboard input either moves the selection between siblings or expands and
 * collapses the node through an undoable edit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.Objects;
using Quaratia.Constants;
using Quaratia.Platform;
using MelsaVan.Editor;
using MelsaVan.Editor.Data;
using DocumentObject = global::pxsC.gxsT;

namespace MelsaVan
{
    public partial class TreeNodeObjectPlusMinusDiagramObject : DiagramObject
    {
        /// <summary>
        /// The document node this object draws; the event handlers attached in the constructor are
        /// detached from it in Clear.
        /// </summary>
        private readonly TreeNodeObject treeNode;
        /// <summary>
        /// Diagram objects for the direct children only; each child holds its own children, so
        /// Clear walks the whole subtree through this list.
        /// </summary>
        private readonly List<TreeNodeObjectPlusMinusDiagramObject> childDiagramObjects = new List<TreeNodeObjectPlusMinusDiagramObject>();

        private void AddDynamicPanel(DynamicPanel panel)
        {
            GetViewModel().AddDynamicPanel(panel);
        }

        public TreeNodeObjectPlusMinusDiagramObject(TreeNodeObject treeNode, EditorViewModel editor) : base(treeNode, editor)
        {
            this.treeNode = treeNode;

            // The root gets fill panels instead of a toggle, and SetExpanded and
            // EditorSelectSibling also refuse to act on the root.
            if (treeNode.IsTreeRoot)
            {
                AddDynamicPanel(new DynamicFillPanel(this, Position.Left));
                AddDynamicPanel(new DynamicFillPanel(this, Position.Top));
                AddDynamicPanel(new DynamicFillPanel(this, Position.Right));
                AddDynamicPanel(new DynamicFillPanel(this, Position.Bottom));
            }
            else
            {
                AddDynamicPanel(new PlusMinusToggleDynamicPanel(this));
            }

            treeNode.DiagramObjects.AddItemAddedHandler(new EventHandler<ItemEventArgs<DocumentObject>>(DiagramObjectsCollectionChanged));
            treeNode.IsExpandedChanged += TreeNodeIsExpandedChanged;
            // Each CreateChild call runs this constructor for the child, so this recursion builds
            // diagram objects for the full subtree.
            GenerateChildren();
        }

        public override void Clear()
        {
            base.Clear();
            // The hot-zone collection is copied with ToList because RemoveHotZone changes it while
            // the loop runs.
            foreach (var hotZone in GetViewModel().HotZones.ToList())
            {
                GetViewModel().RemoveHotZone(hotZone);
            }
            treeNode.DiagramObjects.RemoveItemAddedHandler(new EventHandler<ItemEventArgs<DocumentObject>>(DiagramObjectsCollectionChanged));
            treeNode.IsExpandedChanged -= TreeNodeIsExpandedChanged;
            foreach (var child in childDiagramObjects)
            {
                child.Clear();
            }
            childDiagramObjects.Clear();
        }

        private void GenerateChildren()
        {
            foreach (var treeNodeObject in treeNode.ChildNodes)
            {
                CreateChild(treeNodeObject);
            }
        }

        private void CreateChild(TreeNodeObject treeChildNode)
        {
            childDiagramObjects.Add(new TreeNodeObjectPlusMinusDiagramObject(treeChildNode, GetViewModel()));
        }

        private void DiagramObjectsCollectionChanged(object sender, ItemEventArgs<DocumentObject> e)
        {
            // Items that are not tree nodes are ignored, so no diagram object is created for them.
            if (e.Value is TreeNodeObject child)
            {
                CreateChild(child);
            }
        }

        private void TreeNodeIsExpandedChanged(object sender, EventArgs e)
        {
            foreach (var child in treeNode.ChildNodes)
            {
                // Only direct children change visibility.
                child.Visible = treeNode.IsExpanded;
            }
        }

        private bool EditorSelectSibling(Direction direction)
        {
            // Sibling navigation works only with exactly one selected object; returning false
            // leaves the key unhandled.
            if (Selection.Count != 1)
            {
                return false;
            }
            if (treeNode.IsTreeRoot)
            {
                return false;
            }
            // Any open text edit is finished before the selection moves to the sibling.
            Editor.FinishEditing(true);
            TreeNodeObject newSelect = DirectionHelper.Up(direction) ? treeNode.SiblingBefore : treeNode.SiblingAfter;
            // Returning false at the first or last sibling leaves the key unhandled.
            if (newSelect == null)
            {
                return false;
            }
            Editor.SelectObject(newSelect, false, true);
            Editor.Focus();
            return true;
        }

        private bool SetExpanded(bool expanded)
        {
            // Expanding and collapsing are ignored while a text editor is active, so the arrow
            // keys can still move the caret.
            if (Editor.GetActiveTextEditor() != null)
            {
                return false;
            }
            if (treeNode.IsTreeRoot)
            {
                return false;
            }
            if (treeNode.IsExpanded == expanded)
            {
                return false;
            }

            // The state check above guarantees that expanded differs from IsExpanded, so
            // !IsExpanded equals the requested state. For example, Right on a collapsed node gives
            // NewExpanded = true.
            Editor.ExecuteEdit(new TreeNodeObjectEdit(CollectionHelper.Singleton<TreeNodeObject>(treeNode), TreeNodeObjectEditType.Expanded) {NewExpanded = !treeNode.IsExpanded }, true);
            return true;
        }

        #region Keyboard input

        public bool HandleKey(AxKeys key)
        {
            switch (key)
            {
                case AxKeys.Tab:
                    return EditorSelectSibling(Direction.Down);
                case AxKeys.Left:
                    return SetExpanded(false);
                case AxKeys.Up:
                    return EditorSelectSibling(Direction.Up);
                case AxKeys.Right:
                    return SetExpanded(true);
                case AxKeys.Down:
                    return EditorSelectSibling(Direction.Down);
                // This combined key value moves the selection up, like Up does.
                case AxKeys.Cancel | AxKeys.Back | AxKeys.Shift:
                    return EditorSelectSibling(Direction.Up);
                default:
                    return false;
            }
        }

        #endregion
    }
}
