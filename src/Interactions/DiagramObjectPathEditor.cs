/*
 * Lets the user pick diagram object paths for an action through a tree view with a search box and
 * a filter panel above it. InitializeComponent builds the grid layout. It sends filter changes to
 * a tree search and node state changes to OnNodeStateChanged. Selecting a node adds its path to
 * the action when the action is an IxDiagramObjectPathsAction, and unselecting the node removes
 * that path.
 */
using System;
using System.Collections.Generic;

using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform;
using Quaratia.Localization;
using DiagramObjectPath = global::iygO.AygU;
using S2p;

namespace Interactions
{
	public class DiagramObjectPathEditor : ActionEditorBase
	{
        protected GridPanel layoutPanel;
        protected SearchBox searchBox;
        private FilterPanel filterPanel;
        public DiagramObjectTreeView Tree;
        public readonly IxAction Action;
        /// <summary>
        /// When true, selecting a node sets every other node in the tree to Unselected.
        /// </summary>
        protected bool singleSelection;
        private readonly TypeFilter typeFilter;
        private readonly NodeCreator nodeCreator;

        private void InitializeComponent()
        {
            var layout = new GridPanel();
            layout.SetColumns(new LengthMode[] { LengthMode.Fill });
            layout.SetRows(new LengthMode[] { LengthMode.Auto, LengthMode.Auto, LengthMode.Fill, LengthMode.Auto });
            layout.SetPadding(new Margins(5d, 5d, 5d, 5d));
            layout.SetSpacing(5d);
            layoutPanel = layout;

            var search = new SearchBox("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            search.Text = Localizer.Translate("Search");
            search.SetHasClearButton(true);
            searchBox = search;

            var filter = new FilterPanel(null, true, false, true, ControlSize.Small, true);
            filter.SetNodeTextSelector(new Selector<TreeNode, string>(DiagramObjectTreeView.GetNodeText));
            filterPanel = filter;
            filterPanel.AddFilterChangedHandler(new EventHandler<ValueEventArgs<bool>>(OnFilterChanged));

            var border = new Border();
            border.SetShowBorder(false);

            Tree = new DiagramObjectTreeView();
            Tree.AddNodeStateChangedHandler(new EventHandler<NodeStateChangedEventArgs>(OnNodeStateChanged));

            border.Content = Tree;
            layoutPanel.AddChildren(new ControlBase[] { searchBox, filterPanel, border });
            Content = layoutPanel;
        }

        protected virtual Quaratia.Platform.Containers SearchContainers
        {
            get { return Quaratia.Platform.Containers.None; }
        }

        /// <summary>
        /// Calls UpdateState on each checkable node and then refreshes the tree. It returns early
        /// while the tree has no host, so changes made before the tree is attached are ignored.
        /// </summary>
        private void OnActionChanged(object sender, EventArgs e)
        {
            DiagramObjectTreeView tree = Tree;
            HostControl host = tree != null ? tree.Host : null;
            if (host == null)
                return;

            foreach (TreeNode node in Tree.EnumerateNodes())
            {
                var checkable = node as CheckableTreeNode;
                if (checkable != null)
                    checkable.UpdateState();
            }
            Tree.Refresh(false);
        }

        /// <summary>
        /// Returns the action's target only when no current path exists, the target is a Widget,
        /// and its actual type name passes typeFilter. Otherwise it returns null.
        /// </summary>
        private Widget GetFilteredTargetWidget()
        {
            if (DiagramObjectPath.GetCurrent() != null)
                return null;

            var widget = Action.IxMap.GetTarget() as Widget;
            if (widget == null)
                return null;
            if (!typeFilter(widget.ActualTypeName))
                return null;
            return widget;
        }

        protected virtual IEnumerable<DiagramObjectPath> GetDiagramObjectPaths()
        {
            return ((IxDiagramObjectPathsAction)Action).DiagramObjectPaths;
        }

        protected virtual void RemoveDiagramObjectPaths(IEnumerable<DiagramObjectPath> paths)
        {
            foreach (DiagramObjectPath path in paths)
            {
                ((IxDiagramObjectPathsAction)Action).RemovePath(path);
            }
        }

        /// <summary>
        /// Node construction is handed to nodeCreator, called with the identifier, the parent node
        /// and this editor. The result is cast to TreeNode.
        /// </summary>
        private TreeNode CreateNode(QualifiedIdentifier identifier, TreeNode parentNode)
        {
            return (TreeNode)nodeCreator.DynamicInvoke(new object[] { identifier, parentNode, this });
        }

        private bool HasDiagramObjectPaths()
        {
            return Action is IxDiagramObjectPathsAction;
        }

        private bool IsAllowedType(QualifiedIdentifier identifier)
        {
            return typeFilter(IdentifierTypes.GetTypeName(identifier));
        }

        private void OnFilterChanged(object sender, EventArgs e)
        {
            // Each filter change runs the tree search again with the panel's current filter.
            Tree.Search(filterPanel.GetFilter(null), "", false);
        }

        protected void OnNodeStateChanged(object sender, NodeStateChangedEventArgs e)
        {
            // The node is cast to DiagramObjectNode, so this handler expects the tree to raise the
            // event only for such nodes.
            var node = (DiagramObjectNode)e.GetNode();

            if (ButtonStates.Selected(node.GetButtonState()))
            {
                if (singleSelection)
                {
                    foreach (TreeNode other in Tree.GetAllNodes())
                    {
                        if (!ReferenceEquals(other, node))
                            other.SetButtonState(ButtonState.Unselected);
                    }
                }

                // When the action is not an IxDiagramObjectPathsAction, the selection is not
                // recorded.
                var pathsAction = Action as IxDiagramObjectPathsAction;
                if (pathsAction != null)
                    pathsAction.AddPath(node.GetPath());
            }
            else
            {
                var pathsAction = Action as IxDiagramObjectPathsAction;
                if (pathsAction != null)
                    pathsAction.RemovePath(node.GetPath());
            }
        }

        public delegate TreeNode NodeCreator(QualifiedIdentifier obj, TreeNode parentNode, DiagramObjectPathEditor editor);
        /// <summary>
        /// Receives a type name and returns whether objects of that type may be chosen.
        /// </summary>
        public delegate bool TypeFilter(string type);
    }
}
