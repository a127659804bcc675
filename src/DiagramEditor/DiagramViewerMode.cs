/*
 * Manages dynamic panel states, range selection and diagram reloading for the viewer mode. To add
 * or duplicate states, the code builds the panel's full ordered list of name and state pairs and
 * applies it in one edit, then restores the selection it recorded beforehand. Range selection
 * between two outline nodes walks up to their common ancestor and collects the sibling ids between
 * them. Reload detaches the event handlers from the previous diagram, binds the active one, and
 * keeps a scroll position for each tab. Remote changes that arrive while the client is busy only
 * set a pending flag.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using SharpDX.Direct2D1;

using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;
using Reinforced.Typings.Attributes;
using PanelState = global::Quaratia.Diagram.Interface.PanelState;
using Quaratia.Utils;
using IDiagramObject = global::Gxd9.MxdE;

namespace DiagramEditor
{
    public partial class DiagramViewerMode : IDiagramMode
    {
        #region TabListHandler


        /// <summary>
        /// Rebuilds the state list of the panel that owns the first selected PanelStateContent, so
        /// at least one must be selected. Each state whose SubPackageId is among the selected ids
        /// gets a new entry placed directly after it. That entry is a clone when duplicate is true
        /// and null otherwise.
        /// </summary>
        void InsertStatesAfterSelection(bool duplicate)
        {
            //Records selected pages
            var nestedPageIds = SelectedIds().ToList();

            var dynPanel = SelectedObjects().OfType<PanelStateContent>().ToList()[0].OwnerState().OwnerPanel();

            var states = new List<Pair<string, PanelState>>();

            // Seeded with the existing diagram names and grown at each insertion, so every
            // generated state name differs from the existing names and from names generated
            // earlier in this loop.
            var theTabNames = dynPanel.PanelDiagrams.Select(p => p.Name).ToHashSet();

            List<DocumentEdit> edits = new List<DocumentEdit>();

            foreach (var dynPanelState in dynPanel.PanelStates)
            {
                states.Add(new Pair<string, PanelState>(dynPanelState.Name, dynPanelState));

                if (nestedPageIds.Contains(dynPanelState.SubPackageId) == false)
                    continue;

                // ds is only assigned by Duplicate, so a duplication edit is recorded only when
                // cloning produced changes.
                DuplicationResult ds = null;
                var clone = duplicate ? dynPanelState.Duplicate(dynPanelState.GetPackage(), dynPanelState.GetId(), out ds) : null;

                if (duplicate)
                    RepeaterFunctions.UpdateRepeaters(clone.Diagram, true);

                if (ds != null && ds.HasChanges())
                    edits.Add((DocumentEdit)EditFactory.FromDuplication(dynPanelState.Document(), ds, null));

                var stateName = dynPanel.NextStateName(theTabNames, StateNameFormat);
                states.Add(new Pair<string, PanelState>(stateName, clone));
                theTabNames.Add(stateName);
            }

            // All states and collected duplication edits are applied together, then the ids
            // captured at the start are reselected.
            ApplyPanelStates(dynPanel, dynPanel.Name, states, edits);
            SelectByIds(nestedPageIds);
            RefreshOutline();
        }

        void OnDynamicPanelPageAdded(object sender, EventArgs e)
        {
            // Acts only when exactly one object is selected.
            if (SelectedObjects().Count() == 1)
            {
                //Pass null, internally function will find dynamic panel object itself.
                AddPanelState(null);
            }
        }

        #endregion


        /// <summary>
        /// Takes the panel from the first selected object when that is a DynamicPanelNode,
        /// otherwise from the argument, and returns if neither gives one. A pair with a generated
        /// name and a null state is appended after all existing states.
        /// </summary>
        public void AddPanelState(DynamicPanel panel = null)
        {
            var selection = SelectedObjects().ToList();
            var panelNode = (selection.Any() ? selection[0] : null) as DynamicPanelNode;

            DynamicPanel dynPanel = panelNode != null ? panelNode.Panel() : panel;

            if (dynPanel == null)
                return;

            var states = dynPanel.PanelStates.Select(s => new Pair<string, PanelState>(s.Name, s)).ToList();
            states.Add(new Pair<string, PanelState>(dynPanel.GetNewStateName(null, StateNameFormat), null));

            // Ids are captured before the edit and reselected after it, so the user's selection
            // survives the edit.
            var selectedIds = SelectedIds().ToList();
            ExecuteEdit(new DynamicPanelStatesEdit(dynPanel, dynPanel.Name, states, true));
            SelectByIds(selectedIds);

            // Afterwards the last state of the selected node gets selection, or else the last
            // selectable object if there is any.
            var firstSelected = SelectedObjects().FirstOrDefault();
            if (firstSelected is DynamicPanelNode node && node.HasStates())
            {
                SelectObject(node.StateObjects().Last());
                return;
            }

            if (!HasSelectableObjects())
                return;

            SelectObject(SelectableObjects().Last());
        }

        private void OnAddStateRequested(object sender, EventArgs e)
        {
            OnDynamicPanelPageAdded(sender, e);
        }

        protected override void ExecuteEdit(DocumentEdit edit)
        {
            if (!(edit is SelectionEdit))
            {
                var compositeEdit = edit as CompositeEdit;
                if (compositeEdit != null)
                    compositeEdit.Edits().First();
            }

            ((EditController)Client.GetController()).Execute(edit, false);
        }


        #region Properties
        [SpecialName]
        public override bool WantsToDrawHtmlOverlays()
        {
            return true;
        }
        #endregion

        /// <summary>
        /// Relies on at least one selected id. When the first selection is an outline node and obj
        /// has a widget, widget selectability decides. Otherwise both objects must share a parent.
        /// </summary>
        protected override bool CanSelectRangeTo(IDiagramObject obj)
        {
            var firstSelected = FindObject(SelectedIds()[0]);
            if (firstSelected == null)
                return false;

            if (firstSelected is OutlineNode)
            {
                var widget = GetWidget(obj);
                if (widget != null)
                    return DiagramEditor.Selection.IsSelectable(widget);
            }

            return firstSelected.Parent() == obj.Parent();
        }


        protected override void SelectRangeTo(IDiagramObject obj)
        {
            // The anchor is moved to the first selected id whenever the current anchor is no
            // longer part of the selection.
            if (SelectedIds().Count > 0 && !SelectedIds().Contains(AnchorId()))
                SetAnchor(SelectedIds()[0]);

            // Only a range between two outline nodes that both have widgets is handled here. Every
            // other case uses the base behaviour.
            if (!(obj is OutlineNode) || !(Anchor() is OutlineNode))
            {
                base.SelectRangeTo(obj);
                return;
            }

            var widget = GetWidget(obj);
            if (widget == null || GetWidget(Anchor()) == null)
            {
                base.SelectRangeTo(obj);
                return;
            }

            if (!DiagramEditor.Selection.IsSelectable(widget))
                return;

            // Both endpoints are always included, and the set removes duplicate ids.
            var ids = new HashSet<Guid>(new[] { AnchorId(), obj.ObjectId() });

            IDiagramObject first = Anchor();
            IDiagramObject last = obj;
            // When the anchor does not come before obj, the endpoints are swapped so that first
            // precedes last.
            var ancestor = CommonAncestor(first, last, out var inOrder);

            if (!inOrder)
            {
                first = obj;
                last = Anchor();
            }

            // Climbs from first to the child of the ancestor, adding every later sibling at each
            // level. For example, if first is B inside X under ancestor A, B's following siblings
            // are added and first becomes X.
            while (ancestor != first.Parent())
            {
                for (var next = first.NextSibling(); next != null; next = next.NextSibling())
                    ids.Add(next.ObjectId());

                first = first.Parent();
            }

            // Mirrors the previous loop for last, adding earlier siblings at each level until last
            // is a child of the ancestor.
            while (ancestor != last.Parent())
            {
                for (var previous = last.PreviousSibling(); previous != null; previous = previous.PreviousSibling())
                    ids.Add(previous.ObjectId());

                last = last.Parent();
            }

            // Both endpoints are now siblings under the ancestor, so stepping forward adds every
            // sibling up to and including last.
            while (first != last)
            {
                first = first.NextSibling();
                ids.Add(first.ObjectId());
            }

            RefreshSelection();
            SelectByIds(ids.ToList());
            RefreshSelection();
            SetFocus(obj.ObjectId());
        }


        void OnRemoteChanges(object sender, EventArgs e)
        {
            // While the client is busy, only the pending flag is set.
            if (Client.IsBusy())
            {
                ReloadPending = true;
                return;
            }

            Reload();
        }

        public override void Reload()
        {
            if (_controller != null)
            {
                // Stores the outgoing tab's scroll position before the controller changes.
                scrollPositions[activeTabId] = Host.ScrollLocation;

                // Unsubscribing here keeps the old diagram's events away from this mode and stops
                // handlers from being attached twice when they are added again below.
                _controller.DiagramObjects.ItemsAdded -= OnObjectsAdded;
                _controller.DiagramObjects.ItemsRemoved -= OnObjectsRemoved;
                _controller.DiagramObjects.ItemChanged -= OnObjectChanged;
                _controller.Modified -= OnDiagramModified;
            }

            var activeNode = Client.ActiveDiagram();

            if (activeNode == null)
            {
                ClearView();
                _controller = null;
                return;
            }

            var stateView = activeNode as PanelStateView;
            // A panel state view shows its own diagram. Any other active node is cast to
            // EditorDiagram.
            _controller = stateView != null ? stateView.Diagram : (EditorDiagram)activeNode;

            Widgets().Clear();
            AddWidgets(WidgetList.From(_controller.AllObjects<IWidget>(true, false, true)));
            UpdateLayout();

            var documentController = Client.GetController();
            // The view is read-only when there is no document controller or it refuses edits.
            ReadOnly = documentController == null || !documentController.CanEdit();

            if (_controller != null)
            {
                _controller.DiagramObjects.ItemsAdded += OnObjectsAdded;
                _controller.DiagramObjects.ItemsRemoved += OnObjectsRemoved;
                _controller.DiagramObjects.ItemChanged += OnObjectChanged;
                _controller.Modified += OnDiagramModified;

                // Scroll positions are keyed by the state view's id, or else by the id of the page
                // that owns the node.
                Guid tabId = stateView != null ? stateView.GetId() : activeNode.OwnerPage().GetId();

                Host.ScrollLocation = scrollPositions[tabId];
                activeTabId = tabId;
            }

            // Shows the object the active diagram reports as selected.
            ShowObject(FindObject(Client.ActiveDiagram().SelectedId()));
        }

        private void OnOutlineChanged(object sender, EventArgs e)
        {
            // Outline changes caused by a click are ignored here.
            if (_isClicked)
                return;

            using (FlagScope.Enter(SetUpdating, _isClicked))
            {
                // Selection is updated first, then the outline is synced, then the view is
                // redrawn.
                UpdateSelection(false);
                SyncOutline();
                RefreshView();
            }
        }
    }
}
