/*
 * Keeps a tree of widget, state and page nodes in step with a diagram editor's selection, and
 * drives the toolbar, context menus and clipboard for that tree. ClickSelect turns the chosen
 * nodes into diagram objects, pushes them to the editor, then refreshes commands.
 * UpdateScriptEditorButtons first enables commands by node kind; UpdateEditableCommands then
 * narrows them by CanEdit, so it must run last. Cut, copy and delete work on the diagram objects
 * behind selected widget nodes. Deleting states hands off to DeleteSelectedStates and afterwards
 * navigates to the one state left selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.Objects;
using QuaratiaResources;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Outlines;
using QuaratiaRP;
using Quaratia.Diagram;
using PanelState = global::Quaratia.Diagram.Interface.PanelState;
using IDiagramObject = global::Gxd9.MxdE;

namespace InteractSoft.ScriptEditor
{
    public partial class DynamicPanelControl : PanelControl
    {
        #region Load
        protected override void ClickSelect(SelectionType selectType)
        {
            // When pr7A is true the diagram selection is left alone; only the buttons are
            // refreshed before the base handling.
            if (pr7A)
            {
                UpdateScriptEditorButtons();
                base.ClickSelect(selectType);
                return;
            }
            using (TemporaryFlag.Set(SetInLoad, pr7A))
            {
                TurnOffCaptureTextboxChange();
                // A selected node that IsSelected does not report as selected gets its bindings
                // updated before objects are gathered.
                if (SelectedNode != null && !IsSelected(SelectedNode))
                    UpdateBindings();

                // Passing false keeps only widget objects outside the active default layer that
                // have no BuildsViaCondition entries; state and page nodes are dropped here.
                IReadOnlyList<IDiagramObject> objects = GetSelectedDiagramObjects(SelectedNodes, false);
                var state = SelectedNode as IDynamicPanelState;
                if (state != null)
                {
                    var list = GetStateDiagramObjects(state).ToList();
                    // A selected state replaces the widget list only when it yields at least one
                    // object; an empty state keeps the earlier list.
                    if (list.Any())
                        objects = list;
                }
                else if (SelectedNode is Page)
                {
                    // Selecting a page re-shows the editor's current diagram, with null as the
                    // second argument.
                    DiagramEditor.ShowDiagram(DiagramEditor.Diagram, null);
                }

                switch (selectType)
                {
                    case SelectionType.Set:
                        // With nothing to select in PanelEditMode, Er7v itself becomes the
                        // selection, but only while its CurrentPanelDiagram is not empty.
                        if (!objects.Any() && PanelEditMode && !Er7v.CurrentPanelDiagram.IsEmpty())
                            objects = new List<IDiagramObject> { Er7v };
                        Set(objects);
                        break;
                    case SelectionType.Add:
                        DiagramEditor.AddToSelection(objects);
                        break;
                    case SelectionType.Remove:
                        DiagramEditor.Unselect(DiagramEditor.Selection.Except(objects), false);
                        break;
                }
                UpdateScriptEditorButtons();
            }
            // The base handling runs once on each path, after the local flag scope has closed.
            base.ClickSelect(selectType);
        }

        private void Set(IReadOnlyList<IDiagramObject> objects)
        {
            // Treats the two collections as equal sets: every selected item is in objects and the
            // counts match. For example, selection {A,B} and objects [B,A] count as equal, but
            // objects [A,A] against selection {A} do not, because 2 ≠ 1.
            if (DiagramEditor.Selection.All(objects.Contains) && DiagramEditor.Selection.Count() == objects.Count)
            {
                DynamicPanel panel;
                if (DiagramEditor.Selection.SingleOrDefault(out panel))
                    DiagramEditor.Select(objects, false, false);
            } else {
                // Same Er7v fallback as in ClickSelect, but here it applies even when objects is
                // not empty.
                if (PanelEditMode && !Er7v.CurrentPanelDiagram.IsEmpty())
                    objects = new List<IDiagramObject> { Er7v };
                DiagramEditor.Select(objects, true, false);
            }
        }

        /// <summary>
        /// inDiagram true keeps objects in the active default layer; false keeps objects outside it
        /// that have no BuildsViaCondition entries. Every IDiagramObject node is cast to
        /// DiagramObject, so any other implementation would throw InvalidCastException.
        /// </summary>
        private List<IDiagramObject> GetSelectedDiagramObjects(IEnumerable<TreeNode> nodes,
            bool inDiagram)
        {
            // only include nodes that are diagram objects (not states, pages, etc), and are in the current diagram (or not in the current diagram)
            var includedNodes = nodes.Where(node =>
            {
                var diagramObject = node as IDiagramObject;
                if (diagramObject == null)
                    return false;
                if (!inDiagram && ((DiagramObject)diagramObject).BuildsViaCondition.Any())
                    return false;
                return (inDiagram && ((DiagramObject)diagramObject).IsInDefaultLayer(Client.ActiveLayer)) || (!inDiagram && !((DiagramObject)diagramObject).IsInDefaultLayer(Client.ActiveLayer));
            });

            // ToList runs the filter now, so the result does not change if ActiveLayer changes
            // later.
            return includedNodes.Select(node => (IDiagramObject)node).ToList();
        }

        public override bool ReadOnly
        {
            get
            {
                return base.ReadOnly;
            }
            set
            {
                // Setting the current value again does nothing, so buttons are only refreshed on a
                // real change, and then only while cr7G is true.
                if (value == ReadOnly)
                    return;
                base.ReadOnly = value;
                if (cr7G)
                    UpdateScriptEditorButtons();
            }
        }
        #endregion

        #region Toolbar
        private void UpdateScriptEditorButtons()
        {
            // While updates are suspended, every command keeps its previous enabled state.
            if (UpdatesSuspended)
                return;

            List<TreeNode> nodes = SelectedNodes.ToList();
            TreeNode node = nodes.FirstOrDefault();
            // With an empty selection node is null, so parent is null as well: outside
            // PanelEditMode the block below disables everything, and inside it only Open is
            // enabled.
            bool single = SelectedNodes.Count() == 1;

            Commands.MoveUp().SetEnabled(CanMoveNodes(MoveNodesDirection.Up, false));
            Commands.MoveDown().SetEnabled(CanMoveNodes(MoveNodesDirection.Down, false));

            TreeNode parent = node != null ? node.GetParent() : null;
            // This return skips UpdateEditableCommands, so here MoveUp and MoveDown keep their
            // CanMoveNodes result and vr7E is left unchanged.
            if (parent == null && !PanelEditMode)
            {
                Commands.Open().SetEnabled(false);
                Commands.AddState().SetEnabled(false);
                Commands.DuplicateState().SetEnabled(false);
                Commands.AutoNameStates().SetEnabled(false);
                Commands.Delete.SetEnabled(false);
                fr7t.SetEnabled(false);
                Commands.OpenInNewTab().SetEnabled(false);
                return;
            }

            var widgetNode = node as WidgetNode;
            if (widgetNode != null)
            {
                // Open needs exactly one selected node whose object is Placed. AddState also needs
                // a DynamicPanelNode.
                bool placed = single && widgetNode.GetDiagramObject().Placed;
                Commands.Open().SetEnabled(placed);
                Commands.Delete.SetEnabled(true);
                fr7t.SetEnabled(true);
                Commands.AddState().SetEnabled(placed && node is DynamicPanelNode);
                Commands.DuplicateState().SetEnabled(false);
                Commands.AutoNameStates().SetEnabled(false);
                // Copies AddState's value before UpdateEditableCommands narrows it; OpenInNewTab
                // is not narrowed by CanEdit.
                Commands.OpenInNewTab().SetEnabled(Commands.AddState().IsEnabled());

                if (widgetNode.GetDiagramObject().GetDiagram() != DiagramEditor.Diagram)
                {
                    // For a widget whose diagram is not the one shown, Gr7b is visible only while
                    // a view filter is active, and then carries AlternateDeleteText.
                    Gr7b.Text = !((DocumentSettings)Client.GetSettings()).IsViewFilterActive()
                        ? Strings.DeleteButtonText
                        : Strings.AlternateDeleteText;
                    Gr7b.Visible = ((DocumentSettings)Client.GetSettings()).IsViewFilterActive();
                }
            }
            else if (node is IDynamicPanelState)
            {
                List<IDynamicPanelState> states = nodes.OfType<IDynamicPanelState>().ToList();
                Commands.Open().SetEnabled(true);
                // Delete is allowed only if the first state's panel has more state ids than there
                // are selected nodes. For example, 3 states with 2 selected gives 3 > 2, so it is
                // enabled; with 3 selected it is disabled, so one state always remains.
                Commands.Delete.SetEnabled(states[0].GetState().GetPanel().PanelStateIds.Count() > nodes.Count);
                Commands.AddState().SetEnabled(true);
                Commands.DuplicateState().SetEnabled(true);
                Commands.AutoNameStates().SetEnabled(true);
                Commands.OpenInNewTab().SetEnabled(true);
            }
            else
            {
                Commands.Open().SetEnabled(true);
            }

            UpdateEditableCommands();
        }

        /// <summary>
        /// Each command keeps its enabled state only if CanEdit also holds. The non-short-circuit
        /// &amp; calls CanEdit every time. fr7t and vr7E are set straight to CanEdit, overwriting
        /// earlier values; Open and OpenInNewTab are never narrowed.
        /// </summary>
        private void UpdateEditableCommands()
        {
            var addState = Commands.AddState();
            addState.SetEnabled(addState.IsEnabled() & CanEdit());
            var duplicateState = Commands.DuplicateState();
            duplicateState.SetEnabled(duplicateState.IsEnabled() & CanEdit());
            var autoNameStates = Commands.AutoNameStates();
            autoNameStates.SetEnabled(autoNameStates.IsEnabled() & CanEdit());
            var moveUp = Commands.MoveUp();
            moveUp.SetEnabled(moveUp.IsEnabled() & CanEdit());
            var moveDown = Commands.MoveDown();
            moveDown.SetEnabled(moveDown.IsEnabled() & CanEdit());
            var delete = Commands.Delete;
            delete.SetEnabled(delete.IsEnabled() & CanEdit());
            fr7t.SetEnabled(CanEdit());
            vr7E.SetEnabled(CanEdit());
        }

        private void ClearSelection()
        {
            SelectNode(null);
        }

        private void CreateStateToolbar()
        {
            Lr7s = new ButtonInfo(Commands.MoveUp(), Strings.MoveUpText, Images.move_dynamic_panel_state_up);
            Kr79 = new ButtonInfo(Commands.MoveDown(), Strings.MoveDownText, Images.move_dynamic_panel_state_down);
            Vr7H = new ButtonInfo(Commands.Delete, Strings.DeleteButtonText, Images.GetDeleteImage());
            qr7T = new ButtonInfo(Commands.AddState(), Strings.AddButtonText, Images.GetAddImage());
            xr7j = new ButtonInfo(Commands.DuplicateState(), Strings.DuplicateButtonText, Images.duplicate_dynamic_panel_state_alt);

            var toolbar = new MenuInfo(null);
            // The toolbar order is add, duplicate, move up, move down, delete.
            toolbar.SetItems(new ButtonInfo[] { qr7T, xr7j, Lr7s, Kr79, Vr7H });
            gr7F = toolbar;
        }

        private void CreateDeleteButton()
        {
            // Gr7b shares Commands.Delete with the toolbar's delete button. It must exist before
            // CreateWidgetContextMenu runs, because that menu reads the field when it is built.
            Gr7b = new ButtonInfo(Commands.Delete, Strings.DeleteButtonText, Images.GetDeleteImage());
        }

        private void CreateBackgroundContextMenu()
        {
            var menu = new MenuInfo(null);
            menu.SetItems(new ButtonInfo[] { new ButtonInfo(vr7E, Strings.BackgroundMenuItemText, null) });
            SetBackgroundContextMenu(menu);
        }

        private void CreateWidgetContextMenu()
        {
            var menu = new MenuInfo(null);
            menu.SetItems(new ButtonInfo[]
            {
                new ButtonInfo(fr7t, Strings.CutButtonText, Images.cut_16),
                new ButtonInfo(Yr7d, Strings.CopyButtonText, Images.copy_16),
                Gr7b
            });
            SetWidgetContextMenu(menu);
        }
        #endregion

        private void Unlimbo(object sender, EventArgs e)
        {
            // Needs at least one selected WidgetNode, since widgetNodes[0] throws on an empty
            // list. The first widget's diagram is opened before all the objects are handed to the
            // editor.
            List<WidgetNode> widgetNodes = SelectedNodes.OfType<WidgetNode>().ToList();
            List<IDiagramObject> diagramObjects = widgetNodes.Select(node => node.GetDiagramObject()).ToList();
            ShowWidgetDiagram(widgetNodes[0]);
            ((DiagramEditorControl)Client.DiagramEditor).Unlimbo(diagramObjects);
        }

        private void EditContainer(object sender, EventArgs e)
        {
            var widgetNode = (WidgetNode)SelectedNodes.First();
            ShowWidgetDiagram(widgetNode);
        }

        /// <summary>
        /// The node argument is not used; the id comes only from the diagram, which must be an
        /// IDiagram.
        /// </summary>
        private static Guid GetDiagramId(object node, object diagram)
        {
            return ((IDiagram)diagram).GetId();
        }

        private void ShowWidgetDiagram(WidgetNode node)
        {
            IDiagramObject diagramObject = node.GetDiagramObject();
            // Opens the diagram returned by VCau() inside the document of the diagram shown now.
            Client.OpenDiagram(DiagramEditor.Diagram.GetDocument().GetId(), GetDiagramId(node, diagramObject.VCau()), false);
        }

        private void CutClicked(object sender, EventArgs e)
        {
            CutSelection();
        }

        public void CutSelection()
        {
            // Copy acts only on widget selections, so for state nodes this amounts to a delete.
            CopySelection();
            DeleteNode(false);
            Focus();
        }

        private void CopyClicked(object sender, EventArgs e)
        {
            CopySelection();
        }

        private List<IDiagramObject> GetSelectedWidgetObjects()
        {
            return GetDiagramObjects(Client, SelectedNodes);
        }

        public static List<IDiagramObject> GetNodeDiagramObjects(object client, params TreeNode[] nodes)
        {
            return GetDiagramObjects(client, nodes);
        }

        /// <summary>
        /// Returns null, not an empty list, when the first node is not a WidgetNode, including when
        /// there are no nodes at all. Every node is cast, so a later non-widget node throws.
        /// </summary>
        public static List<IDiagramObject> GetDiagramObjects(object client, IEnumerable<TreeNode> nodes)
        {
            if (!(nodes.FirstOrDefault() is WidgetNode))
                return null;
            return nodes.Select(node => ((WidgetNode)node).GetDiagramObject()).ToList();
        }

        private void CopySelection()
        {
            List<IDiagramObject> objects = GetSelectedWidgetObjects();
            if (objects == null || objects.Count == 0)
                return;
            // The first object's VCau() is passed as the source for all copied objects.
            DiagramEditorControl.ClipboardHelper.Copy(Client, objects[0].VCau(), objects, DiagramEditor.GetCopyContext(), false);
        }

        private void PasteObjects()
        {
            // Without edit rights, paste does nothing.
            if (!CanEdit())
                return;
            DiagramEditor.Paste(false);
            Focus();
        }

        private void DeleteClicked(object sender, EventArgs e)
        {
            DeleteNode(false);
        }

        private bool DeleteNode(bool allAdaptiveViews = false)
        {
            List<TreeNode> nodes = SelectedNodes.ToList();
            if (!nodes.Any())
                return false;

            // Only the first node's kind picks the path; a mixed selection follows whatever kind
            // comes first.
            if (nodes[0] is WidgetNode)
            {
                var widgetNode = (WidgetNode)nodes[0];
                List<IDiagramObject> objects = GetSelectedWidgetObjects();
                using (Client.BeginUpdate(true, null))
                {
                    // Inside one update scope, the first widget's diagram is shown if needed
                    // before the editor deletes the objects.
                    if (widgetNode.GetDiagramObject().GetDiagram() != DiagramEditor.Diagram)
                        ShowWidgetDiagram(widgetNode);
                    DiagramEditor.Delete(allAdaptiveViews, objects);
                }
                return true;
            }

            var state = nodes[0] as IDynamicPanelState;
            if (state != null)
                return DeleteState(state);
            return false;
        }

        private bool DeleteState(IDynamicPanelState state)
        {
            // The diagram is read before deletion, while the state is still valid. The cast to
            // object further down makes == a reference comparison.
            IDiagram diagram = state.GetDiagram();
            DeleteSelectedStates();
            // Navigates only when the deleted states belonged to the diagram on screen and exactly
            // one node is selected afterwards.
            if ((object)DiagramEditor.GetCurrentDiagram() == diagram && SelectedNodes.Count() == 1)
            {
                var selectedState = SelectedNode as IDynamicPanelState;
                if (selectedState != null)
                    DiagramEditor.GetNavigator().Navigate(selectedState.GetDiagramReference());
            }
            return true;
        }

        private void MoveUpClicked(object sender, EventArgs e)
        {
            MoveSelectionUp();
        }

        private void MoveDownClicked(object sender, EventArgs e)
        {
            MoveSelectionDown();
        }

        private DynamicPanelStateOrderEdit CreateStateOrderEdit(List<TreeNode> nodes, int index)
        {
            // Non-state nodes are ignored, and the panel comes from the first state, so at least
            // one state must be selected or states[0] throws.
            List<IDynamicPanelState> states = nodes.OfType<IDynamicPanelState>().ToList();
            DynamicPanel panel = states[0].GetState().GetPanel();
            var panelStates = new List<PanelState>();
            foreach (IDynamicPanelState state in states)
                panelStates.Add(state.GetState());
            return new DynamicPanelStateOrderEdit(panel, panelStates, index);
        }

        private void EditClicked(object sender, EventArgs e)
        {
            Edit();
        }
    }
}
