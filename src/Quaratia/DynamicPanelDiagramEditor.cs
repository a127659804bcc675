/*
 * Handles user actions on a tree of dynamic panels, their states and widgets: opening the right
 * editor for a selection, keyboard shortcuts, renaming, and deleting, duplicating or editing
 * states. Edit dispatches on the first selected item. A root opens the package editor, a state
 * opens its diagram, and a widget is either revealed in the diagram or entered or edited there.
 * Every model change is built as an edit object and run through ExecuteEdit, and several changes
 * can be combined into one CompositeEdit. Renames restore the prior selection afterwards, and
 * state deletion moves focus to a neighbouring state before the delete edit runs.
 */
using Quaratia.Constants;
using Quaratia.DocumentModel.Objects;
using Quaratia.DocumentModel.Source;
using Quaratia.Platform;
using Quaratia.Widgets.Editor;
using Quaratia.Widgets.Editor.Actions;
using System;
using System.Collections.Generic;
using System.Linq;
using IDiagramObject = global::Gxd9.MxdE;

namespace Quaratia
{
	public partial class DynamicPanelDiagramEditor : DiagramEditorControl
	{
		/// <summary>
		/// Returns false only when nothing is selected or no widget can be found for the selection;
		/// every other path returns true, even when no editor is opened.
		/// </summary>
		public bool Edit()
		{
			List<IDiagramObject> list = Linq.ToList(Selection);
			if (!Linq.Any(list))
			{
				return false;
			}
			if (list[0] is DiagramRootNode)
			{
				Client.OpenPackageEditor(DiagramEditor.Diagram.Guid, Guid.Empty, false);
				return true;
			}
			WidgetNode widgetNode = list[0] as WidgetNode;
			if (list[0] is DynamicPanelState)
			{
				EditState();
				return true;
			}
			IWidget widget = Linq.FirstOrDefault(GetSelectedWidgets());
			if (widget == null)
			{
				return false;
			}
			bool edited = false;
			// flag is true when the widget belongs to the open diagram, either directly or through
			// a LinkedDiagram with the same source id.
			bool flag;
			if (widget.GetOwnerDiagram() == DiagramEditor.Diagram)
			{
				flag = true;
			}
			else if (widget.GetOwnerDiagram() is LinkedDiagram)
			{
				flag = Linq.AreEqual(DiagramEditor.Diagram.GetSourceId(), widget.GetOwnerDiagram().GetSourceId());
			}
			else
			{
				flag = false;
			}
			// A widget from another diagram that is neither a DynamicPanel nor a Repeater is
			// revealed and selected instead; edited tells TryEnterContainer that this happened.
			if (!flag && !(widget is DynamicPanel) && !(widget is Repeater))
			{
				ExpandNode(widgetNode);
				DiagramEditor.SelectWidget(widget, true, false);
				edited = true;
			}
			if (DiagramEditor.TryEnterContainer(false, edited))
			{
				return true;
			}
			if (edited)
			{
				return true;
			}
			// Only reached when no container was entered; reference objects and repeaters get
			// dedicated editors, and other widgets fall through with true.
			if (widget is ReferenceDiagramObject)
			{
				DiagramEditor.Edit((ReferenceDiagramObject)widget);
				return true;
			}
			Repeater repeater = widget as Repeater;
			if (repeater != null)
			{
				DiagramEditor.EditRepeater(repeater);
			}
			return true;
		}

		protected internal override void OnKeyPressed(DragDropEventArgs e)
		{
			// While a rename is active, every key goes to the base handler.
			if (IsRenaming())
			{
				base.OnKeyPressed(e);
				return;
			}
			AxKeys axKeys = e.Data;
			// Backspace or Delete, with or without Control, deletes; the modifier is stripped
			// before DeleteNode, and the result is false when deletion is not allowed.
			if (axKeys == AxKeys.Back || axKeys == AxKeys.Delete || axKeys == (AxKeys.Back | AxKeys.Control) || axKeys == (AxKeys.Delete | AxKeys.Control))
			{
				e.Result = CanDelete() && DeleteNode(axKeys.StripModifierKeys());
			}
			// Shortcuts come from local settings, and this check runs independently of the delete
			// check above.
			if (Client.LocalSettings.Cut.Shortcut == e.Data)
			{
				CutSelection();
				e.Result = true;
			}
			else if (Client.LocalSettings.Copy.Shortcut == e.Data)
			{
				CopySelection();
				e.Result = true;
			}
			else if (Client.LocalSettings.Paste.Shortcut == e.Data)
			{
				PasteSelection();
				e.Result = true;
			}
			// Keys still marked as editing go to the base control; all others are forwarded to the
			// diagram editor.
			if (e.IsEditing())
			{
				base.OnKeyPressed(e);
				return;
			}
			DiagramEditor.OnKeyboardInput(e);
		}

		private void BeginStateRename(IDiagramObject node)
		{
			if (!(node is DynamicPanelState))
			{
				return;
			}
			SelectNode(node);
			// Simulates a left mouse-down on the node before the rename starts.
			HandleNodeMouse(node, new NodeMouseEventArgs(AxMouseButtons.Left, 0L, MouseEventKind.Down, 0d, 0d, 0d, 0d, false), true);
			BeginRename(node);
		}

		protected override void SelectAll()
		{
			// Acts only when something is already selected; it then selects the root's direct
			// children, not deeper descendants.
			if (Linq.Any(Selection) && GetTree().GetRoot() != null)
			{
				SetSelectedIds(Linq.ToList(Linq.Select(GetTree().GetRoot().GetChildren(), node => node.GetId())));
			}
		}

		public override void RenameNode(IDiagramObject node, string name)
		{
			// The selection is captured before the edit and restored after it; the early returns
			// skip this restore because no edit runs.
			List<Guid> selectedIds = Linq.ToList(GetSelectedIds());
			DynamicPanelNode panelNode = node as DynamicPanelNode;
			if (panelNode != null)
			{
				IEdit panelEdit = DynamicPanelStatesEdit.RenamePanel(panelNode.GetPanel(), name);
				if (panelEdit == null)
				{
					return;
				}
				ExecuteEdit(panelEdit);
			}
			else
			{
				DynamicPanelState state = node as DynamicPanelState;
				if (state != null)
				{
					IEdit stateEdit = DynamicPanelStatesEdit.RenameState(state.GetState(), name);
					if (stateEdit == null)
					{
						return;
					}
					ExecuteEdit(stateEdit);
				}
				else if (node is WidgetNode)
				{
					IWidget widget = Linq.FirstOrDefault(GetWidgets(Client, new IDiagramObject[] { node }));
					// An unchanged name produces no edit.
					if (widget.Name == name)
					{
						return;
					}
					ExecuteEdit(new RenameWidgetEdit(widget, name));
				}
			}
			SetSelectedIds(selectedIds);
		}

		private void ApplyStatesEdit(DynamicPanel panel, string name, List<Pair<string, IPanelState>> states, List<IEdit> additionalEdits = null)
		{
			DynamicPanelStatesEdit statesEdit = new DynamicPanelStatesEdit(panel, name, states, false);
			// Extra edits are appended after the states edit in one CompositeEdit; a null or empty
			// list runs the states edit alone.
			if (additionalEdits != null && Linq.Any(additionalEdits))
			{
				CompositeEdit compositeEdit = new CompositeEdit(new IEdit[] { statesEdit });
				compositeEdit.Add(additionalEdits);
				ExecuteEdit(compositeEdit);
				return;
			}
			ExecuteEdit(statesEdit);
		}

		private void DeleteSelectedStates()
		{
			List<DynamicPanelState> states = Linq.ToList(Linq.OfType<DynamicPanelState>(Selection));
			if (!Linq.Any(states))
			{
				return;
			}
			// Every selected state is treated as belonging to the first state's panel; selecting
			// all of a panel's states deletes nothing.
			DynamicPanel dynPanel = states[0].GetState().GetPanel();
			if (Linq.Count(dynPanel.PanelStateIds) == states.Count)
			{
				return;
			}
			// index is the lowest selected index, and focus goes to the first state after it or
			// else the nearest one before it; for example, deleting state 4 of states 0 to 4 finds
			// nothing later and focuses state 3.
			int index = Linq.Min(Linq.Select(states, state => state.Index));
			IPanelState[] panelStates = Linq.ToArray(Linq.Select(states, state => state.GetState()));
			// In panel list mode states are top-level nodes; otherwise they are children of the
			// tree node whose panel matches.
			if (IsPanelListMode())
			{
				DynamicPanelStatesEdit listEdit = DynamicPanelStatesEdit.DeleteStates(panelStates);
				List<IDiagramObject> nodes = Linq.ToList(GetTopNodes());
				IDiagramObject nextNode = Linq.FirstOrDefault(nodes, node => node is DynamicPanelState nodeState && nodeState.Index > index);
				if (nextNode == null)
				{
					nextNode = Linq.FirstOrDefault(Linq.Reverse(nodes), node => node is DynamicPanelState nodeState && nodeState.Index < index);
				}
				FocusNode(nextNode);
				ExecuteEdit(listEdit);
				return;
			}
			IDiagramObject panelTreeNode = Linq.FirstOrDefault(GetTopNodes(), node => node is DynamicPanelNode candidate && candidate.GetPanel() == dynPanel);
			Guid panelId = panelTreeNode != null ? panelTreeNode.UniqueIdentifier : Guid.Empty;
			DynamicPanelStatesEdit deleteEdit = DynamicPanelStatesEdit.DeleteStates(panelStates);
			List<DynamicPanelState> siblings = Linq.ToList(Linq.OfType<DynamicPanelState>(FindTreeNode(panelId).GetChildren()));
			DynamicPanelState nextState = Linq.FirstOrDefault(siblings, state => state.Index > index);
			if (nextState == null)
			{
				nextState = Linq.FirstOrDefault(Linq.Reverse(siblings), state => state.Index < index);
			}
			FocusNode(nextState);
			ExecuteEdit(deleteEdit);
		}

		private static Pair<string, IPanelState> ToNamedState(object state)
		{
			// Throws InvalidCastException unless state implements both INamedObject and
			// IPanelState.
			return new Pair<string, IPanelState>(((INamedObject)state).Name, (IPanelState)state);
		}

		private void EditState()
		{
			List<IDiagram> diagrams = Linq.ToList(Linq.Select(Linq.OfType<DynamicPanelState>(Selection), state => state.GetDiagram()));
			DiagramEditor.EndEditing(true);
			// A single diagram opens in this editor; several diagrams each open a package editor,
			// and the first is requested again last.
			if (diagrams.Count <= 1)
			{
				DiagramEditor.OpenDiagram(Linq.First(Linq.OfType<DynamicPanelState>(Selection)).GetDiagram(), null);
				return;
			}
			foreach (IDiagram diagram in diagrams)
			{
				Client.OpenPackageEditor(diagram.Guid, diagram.PackageId, false);
			}
			Client.OpenPackageEditor(diagrams[0].Guid, diagrams[0].PackageId, false);
		}

		private void DuplicateState(object sender, EventArgs e)
		{
			if (Linq.First(Selection) is DynamicPanelState)
			{
				DuplicateSelection(true);
			}
			DynamicPanelState dynamicPanelState = Linq.First(Selection) as DynamicPanelState;
			if (dynamicPanelState == null)
			{
				return;
			}
			// The selected state's next sibling is taken as the new copy and put into rename mode.
			DynamicPanelState duplicate = dynamicPanelState.GetNextSibling() as DynamicPanelState;
			if (duplicate == null)
			{
				return;
			}
			BeginStateRename(duplicate);
		}

		private void EditState(object sender, EventArgs e)
		{
			// Starts a rename only when the first selected item is a state.
			DynamicPanelState dynamicPanelState = Linq.First(Selection) as DynamicPanelState;
			if (dynamicPanelState != null)
			{
				BeginStateRename(dynamicPanelState);
			}
		}
	}
}
