/*
 * Handles a diagram editor's inline text editing, the end of drags and mouse-up clicks, leaving
 * panning, and tracking which nested container (a dynamic panel state, a repeater or a layer) is
 * being edited. Inline editing shows the editor control and registers its capabilities with
 * Controller. Ending it unregisters them, commits and hides the control, then raises state, end
 * and selection events. On mouse-up, CompleteMove snaps the drag location and moves the drag
 * target by its distance from ccYe inside an edit transaction, and the click handlers and context
 * menu run after it. Most container properties start from FcYa, the diagram being edited, and
 * derive the effective selection, the coordinate offset and walks from the edited container out to
 * the root diagram.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform.Controls;

namespace RP
{
    public partial class DiagramEditor : DiagramControlBase
    {
        #region Inline editing

        /// <summary>
        /// Stores the viewport, shows and focuses the editor control, and raises the editor-state
        /// event; a text box then has all its text selected, so typing replaces it.
        /// </summary>
        private void BeginInlineEdit(DiagramViewport viewport)
        {
            EditViewport = viewport;
            if (EditorControl is IInputControl)
            {
                RegisterEditorCapabilities();
            }

            EditorControl.Visible = true;
            OnEditorStateChanged(EventArgs.Empty);
            Host.Focus(EditorControl);

            // An editor with no input control inside stops here: it is visible and focused, but
            // has no capabilities registered and no text selected.
            if (!TypeHelper.IsOrContains<IInputControl>(EditorControl))
                return;

            RegisterEditorCapabilities();

            TextInputControl textBox = EditorControl as TextInputControl;
            if (textBox != null)
            {
                textBox.SelectAll();
            }
        }

        /// <summary>
        /// Makes the active text editor read-only when CanEdit is false, then registers its
        /// capability info with Controller and copies the capabilities to Client; EndInlineEdit
        /// later unregisters the info from the same provider.
        /// </summary>
        private void RegisterEditorCapabilities()
        {
            InlineTextEditor editor = ActiveTextEditor;
            editor.ReadOnly = !CanEdit();
            CapabilityInfo info = ((ICapabilityProvider)editor).GetCapabilityInfo();
            Controller.Register(info);
            Client.Capabilities = info.Capabilities;
        }

        /// <summary>
        /// True for a passive editor or for a text editor reporting no capabilities; false
        /// otherwise, including when there is no active text editor.
        /// </summary>
        public bool EditorHasNoCapabilities
        {
            get
            {
                if (EditorControl is IPassiveEditor)
                    return true;

                if (ActiveTextEditor != null)
                    return ActiveTextEditor.Capabilities == Quaratia.Platform.Controls.Capabilities.None;

                return false;
            }
        }

        /// <summary>
        /// Enter commits only in a single-line editor. With no text editor, or one that accepts
        /// returns, this reports false so the key stays with the editor; otherwise it ends editing,
        /// refocuses the diagram and reports the key as handled.
        /// </summary>
        private bool CommitInlineEditOnEnter()
        {
            InlineTextEditor editor = ActiveTextEditor;
            if (editor == null || editor.AcceptsReturn)
                return false;

            EndInlineEdit(true);
            Focus();
            return true;
        }

        public void EndInlineEdit(bool commit = true)
        {
            // Nothing happens while QcYK is set or when no edit is in progress.
            if (QcYK)
                return;

            if (!IsEditing())
                return;

            // Capabilities are unregistered before the control commits and hides; a null info is
            // passed when there is no active text editor.
            ICapabilityProvider provider = (ICapabilityProvider)ActiveTextEditor;
            Controller.Unregister(provider == null ? null : provider.GetCapabilityInfo());

            EditorControl.CommitEdit();
            EditorControl.Visible = false;
            EditViewport = null;

            // Listeners see the editor state change first, then the end of inline editing, then a
            // selection-changed notice for the current selection.
            OnEditorStateChanged(EventArgs.Empty);
            OnInlineEditEnded(EventArgs.Empty);
            OnSelectionChanged(Selection, null);
        }

        #endregion

        #region Dragging and mouse up

        /// <summary>
        /// An area selection clears its rectangle and unhighlights a marker target; a pending move
        /// (icYd set) is placed at the current mouse layout location and applied through
        /// CompleteMove. In both cases the drag feedback, icYd and the drag target are reset
        /// afterwards.
        /// </summary>
        public void FinishDrag()
        {
            if (IsAreaSelecting())
            {
                SetAreaSelecting(false);
                SetSelectionRectangle(null);

                DraggableMarker marker = DragTarget as DraggableMarker;
                if (marker != null)
                {
                    marker.SetHighlighted(false);
                }
            }
            else if (icYd && DragTarget != null)
            {
                SetDragLocation(GetMouseLayoutLocation());
                CompleteMove(null);
            }

            SetDragFeedback(null);
            icYd = false;
            DragTarget = null;
        }

        /// <summary>
        /// Offers the mouse-up to each handler in Eci8 in order and stops at the first that handles
        /// it; false if none does or the list is empty.
        /// </summary>
        private bool DispatchMouseUp(DiagramMouseEventArgs args, EditTransaction transaction)
        {
            foreach (MouseUpHandler handler in Eci8)
            {
                if (handler.HandleMouseUp(args, transaction))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false unless a move is pending with a drag target; otherwise it computes the
        /// final location within the transaction and moves the target by location minus ccYe.
        /// </summary>
        private bool CompleteMove(EditTransaction transaction = null)
        {
            if (!icYd || DragTarget == null)
                return false;

            using (EditTransaction scope = BeginTransaction(ref transaction))
            {
                LayoutPoint location;
                // Holding the configured bypass key skips snapping even when grid, guide or object
                // snapping is on.
                bool bypassSnapping = PlatformServices.GetKeyboard().IsKeyDown(PlatformServices.GetShortcutSettings().GetSnapBypassKey());

                if (!bypassSnapping && (SnapToGrid || SnapToGuides || SnapToObjects) && DragTarget.CanSnap())
                {
                    // A marker snaps using the drag bounds at the drag location and its own
                    // position; any other target snaps the drag location alone. The snap offset is
                    // then added to the raw drag location.
                    DraggableMarker marker = DragTarget as DraggableMarker;
                    if (marker != null)
                    {
                        location = GetDragLocation() + GetSnapOffset(GetDragBounds(GetDragLocation()), MouseHelper.ToLayoutPoint(marker.Position), transaction, true, true);
                    }
                    else
                    {
                        location = GetDragLocation() + GetSnapOffset(GetDragLocation(), transaction);
                    }
                }
                else
                {
                    location = GetDragLocation();
                }

                // Clearing icYd before Moved means a later FinishDrag or CompleteMove cannot apply
                // the same move again.
                icYd = false;
                // Example: with ccYe at (10,10) and a snapped location of (25,40), the target
                // moves by (15,30).
                LayoutPoint delta = location - ccYe;
                DragTarget.Moved(delta.X, delta.Y);
                RefreshAfterMove();
            }

            return true;
        }

        private bool HandleMouseUp(DiagramMouseEventArgs args, EditTransaction transaction)
        {
            // The item under the drag location is looked up before the move is applied. Left and
            // right releases are then offered to it as clicks.
            ClickableItem target = FindItemAt(GetDragLocation()) as ClickableItem;
            bool handled = CompleteMove(transaction);

            if (target != null)
            {
                if (MouseHelper.Left(args.GetButtons()))
                    handled |= target.OnLeftClick();

                if (MouseHelper.Right(args.GetButtons()))
                    handled |= target.OnRightClick();
            }

            // The item's own mouse-up handling and context menu run only when the release is over
            // the same item being dragged.
            if (ReferenceEquals(DragTarget, target) && target != null)
            {
                // A locked item in a diagram that cannot be edited returns false here, before
                // DragTarget is cleared.
                if (!CanEdit() && DragTarget.IsLocked())
                    return false;

                handled |= DragTarget.HandleMouseUp(args.GetButtons());

                // The context menu appears only for a right-button release that nothing else
                // handled. Its screen position is GcYv minus the zoom-scaled scroll position,
                // converted by HciR.ToScreen.
                if (!handled && MouseHelper.Right(args.GetButtons()) && DragTarget.GetContextMenu() != null)
                {
                    LayoutPoint menuLocation = HciR.ToScreen(GcYv - GetScrollPosition() * GetZoom());
                    Client.ShowContextMenu(DragTarget.GetContextMenu(), menuLocation);
                    handled = true;
                }
            }

            DragTarget = null;
            return handled;
        }

        #endregion

        #region Panning

        /// <summary>
        /// Leaves panning and restores the cursor; does nothing when not panning.
        /// </summary>
        private void CancelPanning()
        {
            if (IsPanning)
            {
                IsPanning = false;
                RestoreCursor();
            }
        }

        /// <summary>
        /// While the hovered item is still capturing, panning is switched off and false is returned
        /// without ending the capture. Otherwise an active pan ends that capture and returns its
        /// result; with no pan it returns false.
        /// </summary>
        private bool EndPanning()
        {
            if (GetHoveredItem().IsCapturing())
            {
                IsPanning = false;
                return false;
            }

            if (IsPanning)
            {
                IsPanning = false;
                return GetHoveredItem().EndCapture();
            }

            return false;
        }

        #endregion

        #region Edited containers

        /// <summary>
        /// Returns Selection when it holds any widget. If it holds none and a panel or repeater is
        /// being edited, that container stands in as a one-item collection.
        /// </summary>
        public WidgetCollection EffectiveSelection
        {
            get
            {
                if (TypeHelper.ContainsAny<Widget>(Selection))
                    return Selection;

                if (EditedContainerWidget != null)
                    return new WidgetCollection(EditedContainerWidget);

                return Selection;
            }
        }

        public Widget SelectedWidget
        {
            get
            {
                // Null when the effective selection has zero or several items.
                if (EffectiveSelection.Count == 1)
                    return EffectiveSelection[0];
                return null;
            }
        }

        public DiagramBase EditedDiagram
        {
            get { return FcYa; }
        }

        public Guid EditedDiagramId
        {
            get
            {
                // Guid.Empty when no diagram is being edited.
                if (FcYa != null)
                    return FcYa.GetId();
                return Guid.Empty;
            }
        }

        public DiagramBase CurrentDiagram
        {
            // Falls back to the root Diagram when FcYa is null.
            get { return FcYa ?? Diagram; }
        }

        public DynamicPanel EditedPanel
        {
            get
            {
                PanelStateDiagram stateDiagram = FcYa as PanelStateDiagram;
                if (stateDiagram == null)
                    return null;
                return stateDiagram.GetPanel();
            }
        }

        public Repeater EditedRepeater
        {
            get
            {
                RepeaterDiagram repeaterDiagram = FcYa as RepeaterDiagram;
                if (repeaterDiagram == null)
                    return null;
                return repeaterDiagram.Repeater;
            }
        }

        public Widget EditedContainerWidget
        {
            get
            {
                // The panel is checked before the repeater; both come from FcYa.
                if (EditedPanel != null)
                    return EditedPanel;

                if (EditedRepeater != null)
                    return EditedRepeater;

                return null;
            }
        }

        public bool IsEditingRepeater
        {
            get { return EditedRepeater != null; }
        }

        /// <summary>
        /// True when DiagramHelper finds a repeater diagram for the current diagram, even if the
        /// edited container is not itself a repeater.
        /// </summary>
        public bool IsInsideRepeaterDiagram
        {
            get
            {
                DiagramBase diagram = CurrentDiagram;
                RepeaterDiagram repeaterDiagram = diagram == null ? null : DiagramHelper.FindRepeaterDiagram(diagram);
                return repeaterDiagram != null;
            }
        }

        public bool IsRepeaterContext
        {
            get
            {
                if (IsEditingRepeater)
                    return true;
                return IsInsideRepeaterDiagram;
            }
        }

        public bool InRepeater
        {
            get { return IsRepeaterContext; }
        }

        /// <summary>
        /// Negated position of the edited container: the current panel diagram's origin for a panel
        /// in all-states mode, otherwise the container's absolute location, plus PaddingLocation
        /// for a repeater. Example: a repeater at (100,50) with padding (4,4) gives (-104,-54);
        /// with nothing edited it is zero.
        /// </summary>
        public LayoutPoint ContainerOffset
        {
            get
            {
                LayoutPoint offset = LayoutPoint.Zero;

                if (EditedPanel != null && EditedPanel.InAllStatesMode)
                {
                    offset = EditedPanel.CurrentPanelDiagram.GetOrigin();
                }
                else if (EditedContainerWidget != null)
                {
                    offset = EditedContainerWidget.GetAbsoluteLocation();

                    Repeater repeater = EditedContainerWidget as Repeater;
                    if (repeater != null)
                    {
                        offset = offset + repeater.PaddingLocation;
                    }
                }

                return -offset;
            }
        }

        /// <summary>
        /// Walks outward from the edited container through the owner of each widget's owned parent
        /// diagram, collecting panels innermost first; it stops when a parent diagram is not owned.
        /// </summary>
        internal List<DynamicPanel> GetEditedPanelPath()
        {
            List<DynamicPanel> panels = new List<DynamicPanel>();
            Widget widget = EditedContainerWidget;
            while (widget != null)
            {
                DynamicPanel panel = widget as DynamicPanel;
                if (panel != null)
                {
                    panels.Add(panel);
                }

                OwnedDiagram ownerDiagram = widget.GetParentDiagram() as OwnedDiagram;
                widget = ownerDiagram != null ? ownerDiagram.GetOwner() : null;
            }
            return panels;
        }

        /// <summary>
        /// Same outward walk as GetEditedPanelPath, collecting repeaters instead of panels.
        /// </summary>
        private List<Repeater> GetEditedRepeaterPath()
        {
            List<Repeater> repeaters = new List<Repeater>();
            Widget widget = EditedContainerWidget;
            while (widget != null)
            {
                Repeater repeater = widget as Repeater;
                if (repeater != null)
                {
                    repeaters.Add(repeater);
                }

                OwnedDiagram ownerDiagram = widget.GetParentDiagram() as OwnedDiagram;
                widget = ownerDiagram != null ? ownerDiagram.GetOwner() : null;
            }
            return repeaters;
        }

        /// <summary>
        /// Builds the chain from the current edit container outward, innermost first. A widget's
        /// layer comes next if it has one. Otherwise a panel state diagram other than the root
        /// leads to that diagram in all-states mode, or to its panel. Otherwise a non-root repeater
        /// diagram leads to its repeater. The walk ends at the root diagram.
        /// </summary>
        public List<IEditContainer> GetEditContainerPath()
        {
            List<IEditContainer> containers = new List<IEditContainer>();
            IEditContainer container = CurrentEditContainer;
            while (container != null)
            {
                containers.Add(container);

                Widget widget = container as Widget;
                if (widget == null)
                {
                    OwnedDiagram ownedDiagram = container as OwnedDiagram;
                    widget = ownedDiagram != null ? ownedDiagram.GetOwner() : null;
                }

                Layer layer = widget.GetLayer();
                if (layer != null)
                {
                    container = layer;
                    continue;
                }

                PanelStateDiagram stateDiagram = widget.GetParentDiagram() as PanelStateDiagram;
                if (stateDiagram != null && stateDiagram != Diagram)
                {
                    if (stateDiagram.GetPanel().InAllStatesMode)
                        container = stateDiagram;
                    else
                        container = stateDiagram.GetPanel();
                    continue;
                }

                RepeaterDiagram repeaterDiagram = widget.GetParentDiagram() as RepeaterDiagram;
                if (repeaterDiagram == null || repeaterDiagram == Diagram)
                    break;

                container = repeaterDiagram.Repeater;
            }
            return containers;
        }

        public Layer EditedLayer
        {
            get
            {
                // Uses FcYa when set, else the root Diagram; null when neither exists.
                DiagramBase diagram = CurrentDiagram;
                if (diagram == null)
                    return null;
                return diagram.GetEditedLayer();
            }
        }

        public LayoutPoint EditOrigin
        {
            get
            {
                // hcYk wins when non-empty; otherwise this is the container position that
                // ContainerOffset negates.
                if (!hcYk.IsEmpty())
                    return hcYk;
                return -ContainerOffset;
            }
        }

        public IEditContainer CurrentEditContainer
        {
            get
            {
                // Order of preference: the current diagram's edited layer, then the edited panel
                // or repeater, then the root container from GetRootEditContainer.
                IEditContainer container = EditedLayer;
                if (container == null)
                    container = (IEditContainer)EditedContainerWidget;
                if (container == null)
                    container = GetRootEditContainer();
                return container;
            }
        }

        #endregion
    }
}
