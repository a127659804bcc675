/*
 * Handles keyboard input for a tree control and moves selected nodes up, down, in or out as one
 * composite command. ProcessKey works in three stages, and once the event is marked handled the
 * later stages are skipped. First come Return and Ctrl+A shortcuts, then navigation and
 * restructuring keys that apply only while something is selected, and last the key handler of the
 * first selected node. To move nodes, the selection goes through GetMovableNodes and is reduced to
 * its topmost nodes, and each group from GroupAdjacentSiblings becomes one move command; the valid
 * commands run together and the earlier selection is then restored by id. Filtering disables most
 * keys.
 */
namespace SitemapTree {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Quaratia.Constants;
    using Quaratia.Platform;

    public partial class SitemapTreeControl2 : SketchflowStandaloneTreeControl2 {

        public void ProcessKey(IKeyEvent e) {
            AxKeys keys = e.GetKeyData();
            switch (keys) {
                // Cases match the exact flag combination, so Control+Shift+Return never reaches
                // the Control+Return case below. Control and MacControl are treated the same.
                case AxKeys.Return | AxKeys.Shift | AxKeys.Control:
                case AxKeys.Return | AxKeys.Shift | AxKeys.MacControl:
                    Focus();
                    HandleControlShiftReturn();
                    e.SetHandled(true);
                    break;
                case AxKeys.Return | AxKeys.Control:
                case AxKeys.Return | AxKeys.MacControl:
                    Focus();
                    HandleControlReturn();
                    e.SetHandled(true);
                    break;
                // The event is marked handled even while filtering, when nothing is selected, so
                // Ctrl+A never reaches a node key handler. Only Control is matched here, not
                // MacControl.
                case AxKeys.A | AxKeys.Control:
                    if (!IsFiltering()) {
                        Focus();
                        SelectAll();
                    }
                    e.SetHandled(true);
                    break;
            }
            if (e.IsHandled()) {
                return;
            }

            TreeItem current = null;
            // With an empty selection only plain Up and Down do anything. Because current stays
            // null, the node key handler fallback at the end is skipped too.
            if (!GetSelectedNodes().Any()) {
                if (keys == AxKeys.Up || keys == AxKeys.Down) {
                    SelectFirstNode();
                    e.SetHandled(true);
                }
            } else {
                // current is kept for the node key handler fallback once the switch below leaves
                // the event unhandled.
                current = GetSelectedNodes().First();
                switch (keys) {
                    case AxKeys.Tab:
                    case AxKeys.Right | AxKeys.Control:
                        // While filtering, Tab still indents but Ctrl+Right falls through
                        // unhandled.
                        if (keys != AxKeys.Tab && IsFiltering()) {
                            break;
                        }
                        if (IsEditable() && CanRestructure()) {
                            Focus();
                            IndentSelectedNodes();
                            e.SetHandled(true);
                        }
                        break;
                    case AxKeys.Tab | AxKeys.Shift:
                    case AxKeys.Left | AxKeys.Control:
                        if (keys != (AxKeys.Tab | AxKeys.Shift) && IsFiltering()) {
                            break;
                        }
                        // Unlike indent, outdent is also blocked while navigation is suppressed.
                        if (IsEditable() && CanRestructure() && !IsNavigationSuppressed()) {
                            Focus();
                            OutdentSelectedNodes();
                            e.SetHandled(true);
                        }
                        break;
                    case AxKeys.Up | AxKeys.Control:
                        if (IsEditable()) {
                            Focus();
                            MoveSelectedNodesUp();
                            e.SetHandled(true);
                        }
                        break;
                    case AxKeys.Down | AxKeys.Control:
                        if (IsEditable()) {
                            Focus();
                            MoveSelectedNodesDown();
                            e.SetHandled(true);
                        }
                        break;
                    case AxKeys.Escape:
                        SetFocusedNode(null);
                        // With no host, or a host that handles Escape itself, the event stays
                        // unhandled after the focused node is cleared, so it can still go to the
                        // node key handler.
                        if (GetHost() != null && !GetHost().HandlesEscape()) {
                            e.SetHandled(true);
                        }
                        break;
                    case AxKeys.PageUp:
                    // The Shift variants make the same MoveFocus call as the plain key.
                    case AxKeys.PageUp | AxKeys.Shift:
                        if (!IsFiltering()) {
                            MoveFocus(-GetPageSize(), false);
                            e.SetHandled(true);
                        }
                        break;
                    case AxKeys.PageDown:
                    case AxKeys.PageDown | AxKeys.Shift:
                        if (!IsFiltering()) {
                            MoveFocus(GetPageSize(), false);
                            e.SetHandled(true);
                        }
                        break;
                    case AxKeys.Home:
                        if (!IsFiltering() && GetVisibleNodeCount() > 0) {
                            TreeItem first = GetVisibleNodes().First();
                            EnsureVisible(first);
                            // Home sends a synthetic left-button mouse-down at zero coordinates,
                            // so selecting the first visible node goes through the same path as a
                            // click.
                            OnNodeMouseDown(first, new MouseEventInfo(AxMouseButtons.Left, 0L, MouseEventType.Down, 0d, 0d, 0d, 0d, false), true);
                            e.SetHandled(true);
                        }
                        break;
                    case AxKeys.End:
                        if (!IsFiltering() && GetVisibleNodeCount() > 0) {
                            TreeItem last = GetVisibleNodes().Last();
                            EnsureVisible(last);
                            OnNodeMouseDown(last, new MouseEventInfo(AxMouseButtons.Left, 0L, MouseEventType.Down, 0d, 0d, 0d, 0d, false), true);
                            e.SetHandled(true);
                        }
                        break;
                    case AxKeys.Left:
                        if (!IsFiltering()) {
                            CollapseSelection();
                            e.SetHandled(true);
                        }
                        break;
                    case AxKeys.Right:
                        if (!IsFiltering()) {
                            ExpandSelection();
                            e.SetHandled(true);
                        }
                        break;
                    case AxKeys.Up:
                        // When navigation is suppressed, Up is left unhandled and falls through to
                        // the node key handler.
                        if (IsNavigationSuppressed()) {
                            break;
                        }
                        if (IsFiltering()) {
                            MoveFocus(-1, true);
                            // In filtering mode MoveFocus gets true, and the last selected node is
                            // scrolled into view afterwards.
                            TreeItem focused = GetSelectedNodes().LastOrDefault();
                            if (focused != null) {
                                ScrollIntoView(focused);
                            }
                        } else {
                            MoveFocus(-1, false);
                        }
                        e.SetHandled(true);
                        break;
                    case AxKeys.Down:
                        if (IsFiltering()) {
                            MoveFocus(1, true);
                            TreeItem focused = GetSelectedNodes().LastOrDefault();
                            if (focused != null) {
                                ScrollIntoView(focused);
                            }
                        } else {
                            MoveFocus(1, false);
                        }
                        e.SetHandled(true);
                        break;
                    case AxKeys.Up | AxKeys.Shift:
                        if (!IsFiltering()) {
                            MoveFocus(-1, false);
                            e.SetHandled(true);
                        }
                        break;
                    case AxKeys.Down | AxKeys.Shift:
                        if (!IsFiltering()) {
                            MoveFocus(1, false);
                            e.SetHandled(true);
                        }
                        break;
                }
            }

            if (e.IsHandled() || current == null) {
                return;
            }
            // The key goes to the first selected node's handler only if no case above claimed it.
            INodeKeyHandler handler = GetKeyHandler(current);
            if (handler != null) {
                handler.ProcessKey(e);
            }
        }

        protected void OutdentSelectedNodes() {
            MoveSelectedNodes(MoveNodesDirection.Outdent, true);
        }

        protected void IndentSelectedNodes() {
            MoveSelectedNodes(MoveNodesDirection.Indent, true);
        }

        protected void MoveSelectedNodesDown() {
            MoveSelectedNodes(MoveNodesDirection.Down, true);
        }

        protected void MoveSelectedNodesUp() {
            MoveSelectedNodes(MoveNodesDirection.Up, true);
        }

        /// <summary>
        /// With apply false the method only reports whether at least one valid move exists and
        /// executes nothing. The four wrappers above all pass true.
        /// </summary>
        protected virtual bool MoveSelectedNodes(MoveNodesDirection direction, bool apply = false) {
            List<TreeItem> nodes = GetMovableNodes(GetSelectedNodes().ToList());
            if (nodes == null || nodes.Count == 0) {
                return false;
            }
            // The ids are captured before any move so the same nodes can be reselected after they
            // are repositioned.
            List<Guid> selectedIds = GetSelectedNodeIds().ToList();
            List<TreeItem> topmostNodes;
            // Descendants of other selected nodes are dropped so they move with their ancestor and
            // are not moved twice.
            GetTopmostNodes(nodes, out topmostNodes);
            IEnumerable<List<TreeItem>> groups = GroupAdjacentSiblings(topmostNodes);
            List<TreeCommand> commands = new List<TreeCommand>();
            switch (direction) {
                case MoveNodesDirection.Up:
                    foreach (List<TreeItem> group in groups) {
                        TreeItem first = group.First();
                        // A group that starts at index 0 cannot move up. For a group starting at
                        // index 3 the target index is 2 under the same parent.
                        if (first.GetIndex() > 0) {
                            TreeCommand command = CreateMoveCommand(group, first.GetParent(), first.GetIndex() - 1);
                            if (CommandUtilities.IsValid(command)) {
                                commands.Add(command);
                            }
                        }
                    }
                    break;
                case MoveNodesDirection.Down:
                    // Groups are processed from the last one back, so the commands are built
                    // bottom group first.
                    groups = groups.Reverse();
                    foreach (List<TreeItem> group in groups) {
                        TreeItem parent = group.First().GetParent();
                        // A null parent means the group sits at the top level, whose siblings are
                        // the control's Children.
                        int siblingCount = parent == null ? Children.Count : parent.GetChildCount();
                        // A group that already ends at the last sibling is skipped. For 6
                        // siblings, a group ending at index 3 passes (3 < 5) and gets target index
                        // 5, its last index plus 2.
                        if (group.Last().GetIndex() < siblingCount - 1) {
                            TreeCommand command = CreateMoveCommand(group, parent, group.Last().GetIndex() + 2);
                            if (CommandUtilities.IsValid(command)) {
                                commands.Add(command);
                            }
                        }
                    }
                    break;
                case MoveNodesDirection.Indent:
                    foreach (List<TreeItem> group in groups) {
                        TreeItem first = group.First();
                        // The previous sibling becomes the new parent, and the group is appended
                        // after that node's existing children.
                        if (CanIndent(first)) {
                            TreeItem newParent = first.GetPreviousSibling();
                            TreeCommand command = CreateMoveCommand(group, newParent, newParent.GetChildCount());
                            if (CommandUtilities.IsValid(command)) {
                                commands.Add(command);
                            }
                        }
                    }
                    // When more than one group was indented and the hook agrees, the restored
                    // selection is narrowed to the first group's nodes.
                    if (SelectFirstGroupAfterIndent() && commands.Count > 1) {
                        selectedIds = groups.First().Select(node => node.Id).ToList();
                    }
                    break;
                case MoveNodesDirection.Outdent:
                    // Outdent also walks the groups from last to first. Each group goes to its
                    // grandparent just after its former parent: if the parent sits at index 1 at
                    // the top level, the target is index 2 with a null parent.
                    foreach (List<TreeItem> group in groups.Reverse()) {
                        TreeItem first = group.First();
                        if (CanOutdent(first)) {
                            TreeItem parent = first.GetParent();
                            TreeCommand command = CreateMoveCommand(group, parent.GetParent(), parent.GetIndex() + 1);
                            if (CommandUtilities.IsValid(command)) {
                                commands.Add(command);
                            }
                        }
                    }
                    break;
            }
            // If no group produced a valid command, the method returns false and neither the tree
            // nor the selection changes.
            if (commands.Count > 0) {
                if (!apply) {
                    return true;
                }
                // Wrapping every move in one CompositeCommand makes the whole change one command.
                // The selection is reapplied afterwards from the saved ids.
                ExecuteCommand(new CompositeCommand(commands));
                SelectNodes(selectedIds);
                return true;
            }
            return false;
        }

        private bool CanOutdent(TreeItem node) {
            // A top-level node has no parent to leave. Otherwise the check is whether it may move
            // under its grandparent, which is null for a node whose parent is top-level.
            if (node.GetParent() == null) {
                return false;
            }
            return CanMoveNodes(new List<TreeItem> { node }, node.GetParent().GetParent());
        }

        private bool CanIndent(TreeItem node) {
            // Indenting needs a previous sibling to become the new parent, and CanMoveNodes must
            // accept that sibling as the target.
            TreeItem previous = node.GetPreviousSibling();
            if (previous == null) {
                return false;
            }
            return CanMoveNodes(new List<TreeItem> { node }, previous);
        }

        /// <summary>
        /// This hook lets subclasses drop selected nodes that must not move. The default keeps them
        /// all, in selection order.
        /// </summary>
        protected virtual List<TreeItem> GetMovableNodes(List<TreeItem> nodes) {
            return nodes;
        }

        /// <summary>
        /// Each node is compared with the nodes kept so far. A descendant of a kept node is
        /// skipped, and kept nodes that turn out to be descendants of this node are removed after
        /// the loop. Example: input [child C, its parent P] gives C kept, then P added and C
        /// removed, leaving [P]. Input order is otherwise kept, and the pairwise checks cost O(n²).
        /// </summary>
        protected void GetTopmostNodes(IEnumerable<TreeItem> nodes, out List<TreeItem> topmostNodes) {
            List<TreeItem> nodesToRemove = new List<TreeItem>();
            topmostNodes = new List<TreeItem>();
            foreach (TreeItem node in nodes) {
                bool add = true;
                foreach (TreeItem existing in topmostNodes) {
                    if (IsDescendantOf(node, existing)) {
                        add = false;
                        break;
                    }
                    if (IsAncestorOf(node, existing)) {
                        nodesToRemove.Add(existing);
                    }
                }
                if (add) {
                    topmostNodes.Add(node);
                }
            }
            foreach (TreeItem node in nodesToRemove) {
                topmostNodes.Remove(node);
            }
        }

        /// <summary>
        /// The body is empty here, so unless a subclass overrides this hook, MoveSelectedNodes
        /// changes nothing in the tree but still reapplies the selection.
        /// </summary>
        protected virtual void ExecuteCommand(TreeCommand command) {
        }
    }
}
