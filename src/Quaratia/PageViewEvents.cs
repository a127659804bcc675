/*
 * Drives in-place text editing, mouse release and cancel, preview closing, and the edit-context
 * queries of the canvas view (partial class HQ4). Editing goes through the active editor:
 * BeginEditing shows and focuses it, and EndEditing commits and hides it, then raises the change
 * events. A mouse release first finishes any pending move of the captured widget inside an undo
 * transaction, then passes clicks to the widget under the pointer. The edit-context properties all
 * derive from EOjB, the diagram being edited, walking outward through nested diagrams to build
 * panel, repeater and container chains.
 */
using System;
using Quaratia;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;

namespace sQP
{
    public partial class HQ4 : GridDefinitions.GridDefinition
    {
        #region Text Editing

        /// <summary>
        /// Makes the editor active, shows it, raises the change event, then gives it focus. Rich
        /// text editors also get their read-only flag and format capabilities refreshed. Text boxes
        /// get their whole content selected.
        /// </summary>
        public void BeginEditing(HostedControl editor)
        {
            SetActiveEditor(editor);
            if (editor is RichTextEditorControl)
            {
                UpdateTextFormat();
            }
            editor.Visible = true;
            OnActiveEditorChanged(EventArgs.Empty);
            Host.Focus(editor);
            if (!TypeHelper.Is<RichTextEditorControl>(editor))
            {
                return;
            }
            UpdateTextFormat();
            if (editor is TextBoxEditorControl textBox)
            {
                textBox.SelectAll();
            }
        }

        /// <summary>
        /// Assumes the current text editor is a FormattedTextEditor; otherwise the cast throws. The
        /// editor is read-only whenever CanEdit is false. The current format is pushed to
        /// Controller, and its capabilities are copied to Capabilities.
        /// </summary>
        private void UpdateTextFormat()
        {
            TextEditor textEditor = GetTextEditor();
            textEditor.ReadOnly = !CanEdit();
            TextFormat format = ((FormattedTextEditor)textEditor).GetTextFormat();
            Controller.UpdateTextFormat(format);
            Capabilities = format.Capabilities;
        }

        public void ResetActiveTool()
        {
            CanvasTool tool = GetActiveTool();
            if (tool != null)
            {
                tool.Reset();
            }
        }

        /// <summary>
        /// Returns false when there is no text editor, or when it accepts Return, so Enter stays
        /// inside the editor as a newline. Otherwise editing is committed and focus goes back to
        /// the view, and true marks the key as used.
        /// </summary>
        private bool TryEndEditingOnEnter()
        {
            TextEditor textEditor = GetTextEditor();
            if (textEditor == null || textEditor.AcceptsReturn)
            {
                return false;
            }
            EndEditing(true);
            Focus();
            return true;
        }

        /// <summary>
        /// Order matters: the text format is ended and the editor committed while the editor is
        /// still active. Only then are it and the edited widget cleared, so the events raised
        /// afterwards see no active editor.
        /// </summary>
        public void EndEditing(bool commit = true)
        {
            // Does nothing while dOjp is set or when no editing is in progress, so a second call
            // after editing has ended has no effect.
            if (dOjp || !IsEditing())
            {
                return;
            }
            FormattedTextEditor textEditor = (FormattedTextEditor)GetTextEditor();
            // The null-conditional passes null to EndTextFormat when there is no text editor.
            Controller.EndTextFormat(textEditor?.GetTextFormat());
            GetActiveEditor().Commit();
            GetActiveEditor().Visible = false;
            SetEditedWidget(null);
            SetActiveEditor(null);
            OnActiveEditorChanged(EventArgs.Empty);
            OnEditingEnded(EventArgs.Empty);
            OnSelectionChanged(Selection, null);
        }

        #endregion

        #region Mouse Interaction

        /// <summary>
        /// Handles two exclusive cases. If drawing, the pending widget is dropped and a captured
        /// PositionedWidget cancels its placement. If a move is pending (TOjQ with a captured
        /// widget), FinishMove runs with the pointer set back to the mouse-down point and no outer
        /// transaction. In every case, capture, TOjQ and the pressed widget are cleared.
        /// </summary>
        public void CancelInteraction()
        {
            if (IsDrawing())
            {
                SetDrawing(false);
                SetPendingWidget(null);
                if (GetCapturedWidget() is PositionedWidget positioned)
                {
                    positioned.CancelPlacement();
                }
            }
            else if (TOjQ && GetCapturedWidget() != null)
            {
                SetMousePosition(GetMouseDownPosition());
                FinishMove(null);
            }
            SetCapturedWidget(null);
            TOjQ = false;
            SetPressedWidget(null);
        }

        /// <summary>
        /// TGzz is tried in order, and the first handler that returns true stops the loop. Returns
        /// false if none accepts or the list is empty.
        /// </summary>
        private bool DispatchToInputHandlers(CanvasMouseEventArgs e, UndoTransaction transaction)
        {
            foreach (CanvasInputHandler handler in TGzz)
            {
                if (handler.HandleMouseUp(e, transaction))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns false, and changes nothing, unless a move is pending (TOjQ) and a widget is
        /// captured. Whatever BeginTransaction returns is disposed in finally when non-null, so it
        /// ends even if the move throws.
        /// </summary>
        private bool FinishMove(UndoTransaction transaction = null)
        {
            if (!TOjQ || GetCapturedWidget() == null)
            {
                return false;
            }
            UndoTransaction ownedTransaction = BeginTransaction(ref transaction);
            try
            {
                CanvasPoint target;
                // Snapping applies only when the snap override key is not held, at least one snap
                // mode is on, and the widget allows snapping. The computed offset is added to the
                // mouse position.
                if (!AppServices.GetKeyboard().IsKeyDown(AppServices.GetPreferences().GetSnapOverrideKey())
                    && (SnapToGrid || SnapToGuides || SnapToObjects)
                    && GetCapturedWidget().CanSnap())
                {
                    if (GetCapturedWidget() is PositionedWidget positioned)
                    {
                        // Positioned widgets snap using their own position, converted to canvas
                        // coordinates, with the pointer in diagram coordinates.
                        target = GetMousePosition() + ComputeSnapOffset(ToDiagramPoint(GetMousePosition()), CanvasHelper.ToCanvasPoint(positioned.Position), transaction, true, true);
                    }
                    else
                    {
                        target = GetMousePosition() + ComputeObjectSnapOffset(GetMousePosition(), transaction);
                    }
                }
                else
                {
                    target = GetMousePosition();
                }
                // TOjQ is cleared before Moved runs, so a nested call to FinishMove returns false.
                TOjQ = false;
                // The widget moves by the target's distance from AOjW. For example, AOjW (10,10)
                // and target (25,40) give Moved(15,30).
                CanvasPoint offset = target - AOjW;
                GetCapturedWidget().Moved(offset.X, offset.Y);
                OnCapturedWidgetMoved();
            }
            finally
            {
                if (ownedTransaction != null)
                {
                    ownedTransaction.Dispose();
                }
            }
            return true;
        }

        /// <summary>
        /// Hit testing happens before the move is finished, so it uses the release point. The
        /// results are combined with |=, so every handler still runs and any true makes the result
        /// true.
        /// </summary>
        private bool HandleMouseUp(CanvasMouseEventArgs e, UndoTransaction transaction)
        {
            ClickableWidgetView widget = HitTest(GetMousePosition()) as ClickableWidgetView;
            bool handled = FinishMove(transaction);
            if (widget != null && CanvasHelper.IsLeft(e.GetButton()))
            {
                handled |= widget.HandleClick();
            }
            if (widget != null && CanvasHelper.IsRight(e.GetButton()))
            {
                handled |= widget.HandleRightClick();
            }
            // Only a release over the same widget that was captured reaches the widget's own
            // mouse-up handling.
            if (widget != null && ReferenceEquals(GetCapturedWidget(), widget))
            {
                // A locked widget in a view that cannot edit gets no mouse-up handling, and false
                // is returned.
                if (!CanEdit() && GetCapturedWidget().IsLocked())
                {
                    return false;
                }
                handled |= GetCapturedWidget().HandleMouseUp(e.GetButton());
                if (!handled && CanvasHelper.IsRight(e.GetButton()) && GetCapturedWidget().GetContextMenu() != null)
                {
                    // Unhandled right clicks open the widget's menu. The point is rOjT minus the
                    // scroll position times zoom: rOjT (300,200), scroll (50,20) and zoom 2 give
                    // (200,160) before ToScreen.
                    CanvasPoint location = aGzN.ToScreen(rOjT - GetScrollPosition() * GetZoom());
                    Client.ShowContextMenu(GetCapturedWidget().GetContextMenu(), location);
                    handled = true;
                }
            }
            SetPressedWidget(null);
            return handled;
        }

        #endregion

        #region Preview

        /// <summary>
        /// Acts only while the preview is active, then refreshes so the closed state is drawn.
        /// </summary>
        private void ClosePreview()
        {
            if (IsPreviewActive())
            {
                SetPreviewActive(false);
                RefreshPreview();
            }
        }

        /// <summary>
        /// A pinned preview is deactivated without being applied, and false is returned. An active
        /// unpinned preview returns the result of Apply. An inactive one returns false.
        /// </summary>
        private bool TryClosePreview()
        {
            if (GetPreview().IsPinned())
            {
                SetPreviewActive(false);
                return false;
            }
            if (IsPreviewActive())
            {
                SetPreviewActive(false);
                return GetPreview().Apply();
            }
            return false;
        }

        #endregion

        #region Edit Context

        /// <summary>
        /// Returns the real selection when it holds a ContainerWidget or nothing is being edited.
        /// Otherwise, including with an empty selection, a new selection holding only the edited
        /// panel or repeater is returned.
        /// </summary>
        public WidgetSelection EffectiveSelection
        {
            get
            {
                if (TypeHelper.ContainsAny<ContainerWidget>(Selection) || EditContainerWidget == null)
                {
                    return Selection;
                }
                return new WidgetSelection(EditContainerWidget);
            }
        }

        /// <summary>
        /// Null for zero or several selected items. EffectiveSelection is evaluated twice and may
        /// build a new selection each time.
        /// </summary>
        public ContainerWidget SingleSelectedWidget
        {
            get
            {
                if (EffectiveSelection.Count == 1)
                {
                    return EffectiveSelection[0];
                }
                return null;
            }
        }

        public DiagramBase EditDiagram => EOjB;

        /// <summary>
        /// Guid.Empty when no diagram is being edited.
        /// </summary>
        public Guid EditDiagramId
        {
            get
            {
                if (EOjB != null)
                {
                    return EOjB.GetId();
                }
                return Guid.Empty;
            }
        }

        public DiagramBase CurrentDiagram => EOjB ?? Diagram;

        public DynamicPanel EditPanel
        {
            get
            {
                if (EOjB is PanelStateDiagram panelDiagram)
                {
                    return panelDiagram.GetPanel();
                }
                return null;
            }
        }

        public Repeater EditRepeater
        {
            get
            {
                if (EOjB is RepeaterDiagram repeaterDiagram)
                {
                    return repeaterDiagram.Repeater;
                }
                return null;
            }
        }

        /// <summary>
        /// The panel is checked before the repeater; null when EOjB is neither kind of diagram.
        /// </summary>
        public ContainerWidget EditContainerWidget
        {
            get
            {
                if (EditPanel != null)
                {
                    return EditPanel;
                }
                if (EditRepeater != null)
                {
                    return EditRepeater;
                }
                return null;
            }
        }

        public bool IsEditingRepeater => !(EditRepeater is null);

        /// <summary>
        /// True when a repeater diagram is found from the current diagram; false when there is no
        /// current diagram.
        /// </summary>
        public bool IsInsideRepeater
        {
            get
            {
                DiagramBase diagram = CurrentDiagram;
                RepeaterDiagram repeaterDiagram = diagram is null ? null : DiagramHelper.FindRepeaterDiagram(diagram);
                return !(repeaterDiagram is null);
            }
        }

        public bool IsRepeaterContext
        {
            get
            {
                if (IsEditingRepeater)
                {
                    return true;
                }
                return IsInsideRepeater;
            }
        }

        /// <summary>
        /// Returns the negated origin of the edit context, or zero when nothing is edited. A panel
        /// in all-states mode uses its current state diagram's origin. For example, a repeater at
        /// (100,50) with padding (5,5) gives (-105,-55).
        /// </summary>
        public CanvasPoint ContainerOffset
        {
            get
            {
                CanvasPoint offset = CanvasPoint.Zero;
                if (EditPanel != null && EditPanel.InAllStatesMode)
                {
                    offset = EditPanel.CurrentPanelDiagram.GetOrigin();
                }
                else if (EditContainerWidget != null)
                {
                    offset = EditContainerWidget.GetAbsoluteLocation();
                    if (EditContainerWidget is Repeater repeater)
                    {
                        offset = offset + repeater.PaddingLocation;
                    }
                }
                return -offset;
            }
        }

        /// <summary>
        /// Walks outward from the edit container through each NestedDiagram owner, innermost first,
        /// collecting only DynamicPanels. The walk stops at the first parent diagram that is not
        /// nested, and the list is empty when nothing is edited.
        /// </summary>
        internal List<DynamicPanel> GetEditPanelChain()
        {
            List<DynamicPanel> panels = new List<DynamicPanel>();
            ContainerWidget widget = EditContainerWidget;
            while (widget != null)
            {
                if (widget is DynamicPanel panel)
                {
                    panels.Add(panel);
                }
                if (widget.GetParentDiagram() is NestedDiagram nestedDiagram)
                {
                    widget = nestedDiagram.GetOwner();
                }
                else
                {
                    widget = null;
                }
            }
            return panels;
        }

        /// <summary>
        /// The same outward walk as GetEditPanelChain, collecting Repeaters.
        /// </summary>
        private List<Repeater> GetEditRepeaterChain()
        {
            List<Repeater> repeaters = new List<Repeater>();
            ContainerWidget widget = EditContainerWidget;
            while (widget != null)
            {
                if (widget is Repeater repeater)
                {
                    repeaters.Add(repeater);
                }
                if (widget.GetParentDiagram() is NestedDiagram nestedDiagram)
                {
                    widget = nestedDiagram.GetOwner();
                }
                else
                {
                    widget = null;
                }
            }
            return repeaters;
        }

        /// <summary>
        /// Starts from EditContainer, innermost first. Each step climbs to the parent layer if
        /// there is one, otherwise to the enclosing panel or repeater; a panel in all-states mode
        /// contributes its state diagram instead. The walk stops at the top-level Diagram.
        /// </summary>
        public List<IEditContainer> GetEditContainerChain()
        {
            List<IEditContainer> chain = new List<IEditContainer>();
            IEditContainer container = EditContainer;
            while (container != null)
            {
                chain.Add(container);
                ContainerWidget widget;
                if (container is ContainerWidget containerWidget)
                {
                    widget = containerWidget;
                }
                else if (container is NestedDiagram nestedDiagram)
                {
                    widget = nestedDiagram.GetOwner();
                }
                else
                {
                    widget = null;
                }
                Layer layer = widget.GetParentLayer();
                if (layer != null)
                {
                    container = layer;
                }
                else if (widget.GetParentDiagram() is PanelStateDiagram panelDiagram && panelDiagram != Diagram)
                {
                    if (panelDiagram.GetPanel().InAllStatesMode)
                    {
                        container = panelDiagram;
                    }
                    else
                    {
                        container = panelDiagram.GetPanel();
                    }
                }
                else if (widget.GetParentDiagram() is RepeaterDiagram repeaterDiagram && repeaterDiagram != Diagram)
                {
                    container = repeaterDiagram.Repeater;
                }
                else
                {
                    break;
                }
            }
            return chain;
        }

        /// <summary>
        /// Null when there is no current diagram.
        /// </summary>
        public Layer EditLayer
        {
            get
            {
                DiagramBase diagram = CurrentDiagram;
                if (diagram is null)
                {
                    return null;
                }
                return diagram.GetEditLayer();
            }
        }

        /// <summary>
        /// When aOjb.Kcjm() is true, the origin is derived from ContainerOffset negated back, so it
        /// equals the container's location. Otherwise it is aOjb itself.
        /// </summary>
        public CanvasPoint Origin
        {
            get
            {
                if (aOjb.Kcjm())
                {
                    return -ContainerOffset;
                }
                return aOjb;
            }
        }

        /// <summary>
        /// The edit layer wins; otherwise the container widget is used if it implements
        /// IEditContainer, else the result is null.
        /// </summary>
        public IEditContainer EditContainer
        {
            get
            {
                IEditContainer layer = EditLayer;
                if (layer != null)
                {
                    return layer;
                }
                return EditContainerWidget as IEditContainer;
            }
        }

        /// <summary>
        /// Chains are recomputed for each loop from the unchanged EOjB. Panels are set back to
        /// state index 0 before UpdateState so the first state is shown, and repeaters have editing
        /// turned off and their evaluation caches cleared.
        /// </summary>
        private void ResetEditContainers()
        {
            foreach (IEditContainer container in GetEditContainerChain())
            {
                container.OpenChildContainer = null;
            }
            CurrentDiagram.SetChildEditing(false);
            foreach (DynamicPanel panel in GetEditPanelChain())
            {
                panel.CurrentPanelDiagram.SetEditing(false);
                panel.CurrentPanelIndex = 0;
                panel.UpdateState(true, true);
            }
            foreach (Repeater repeater in GetEditRepeaterChain())
            {
                repeater.BaseDiagram.SetEditing(false);
                repeater.ClearEvalCacheAllKeys();
            }
        }

        #endregion
    }
}
