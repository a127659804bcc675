/*
 * Deletes, edits, renames, duplicates and opens the widgets selected in the FSM view, and routes
 * delete and clipboard shortcut keys. The current selection (Selected(), SelectedIds()) is the
 * shared state. Most methods read it first and branch on the type of the first selected widget:
 * design page, state shape, dynamic panel or page node. Changes to a dynamic panel's states go
 * through Rename_ExecuteCommand, which gets the panel's full ordered list of (name, state) pairs
 * and can bundle extra change records into one command. Deleting states moves focus to a surviving
 * state before the command runs, and duplicating restores the selection afterwards.
 */
using Quaratia;
using Quaratia.Constants;
using Quaratia.DocumentModel.Objects;
using Quaratia.Lib;
using Quaratia.Lib.Base;
using Quaratia.Platform;
using Quaratia.UI;
using Quaratia.UI.Controls;
using Quaratia.UI.Dialogs;
using Quaratia.UI.Sketch;
using IO.PDB;
using System;
using System.Collections.Generic;
using System.Linq;

namespace tSp
{
	public partial class FSM
	{
		/// <summary>
		/// Returns false on an empty selection. If the first selected widget is a design page, the
		/// selected diagram objects are deleted through the diagram editor. A state shape goes to
		/// DeleteState, and any other type returns false. OnMenuOpening uses the result to decide
		/// whether to cancel the shortcut.
		/// </summary>
		private bool DeleteNode(bool allAdaptiveViews = false)
		{
			List<AxWidget> sel = Selected().ToList();
			if (!sel.Any<AxWidget>())
			{
				return false;
			}
			if (sel[0] is AxDesignPage)
			{
				AxDesignPage page = (AxDesignPage)sel[0];
				List<DiagramObject> list = SelectedDiagramObjects();
				// The disposable from Client.mRo is held across the diagram switch and the delete,
				// and is released in the finally block even if the delete throws.
				IDisposable disposable = Client.mRo(true, null);
				try
				{
					// If the page belongs to a diagram other than the one shown, that diagram is
					// shown first so that Delete acts on the editor that holds the objects.
					if (page.Model().ParentDiagram() != DiagramEditor.Diagram)
					{
						this.ShowDiagramOf(page);
					}
					DiagramEditor.Delete(allAdaptiveViews, list);
				}
				finally
				{
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
				return true;
			}
			AxShape axWidget = sel[0] as AxShape;
			return axWidget != null && this.DeleteState(axWidget);
		}

		/// <summary>
		/// Deletes the selected states. It then goes to the focused state's diagram, but only if
		/// the editor's active context is still the one the state was in and exactly one widget is
		/// selected. It returns true in every case, even when DeleteSelectedStates returned without
		/// deleting anything.
		/// </summary>
		private bool DeleteState(AxShape axState)
		{
			DiagramContext context = axState.Context();
			this.DeleteSelectedStates();
			if (DiagramEditor.ActiveContext() != context)
			{
				return true;
			}
			if (Selected().Count() != 1)
			{
				return true;
			}
			AxShape focusedState = this.FocusedWidget() as AxShape;
			if (focusedState != null)
			{
				DiagramEditor.ViewModel().GotoState(focusedState.StateDiagram());
			}
			return true;
		}

		private void deleteState_Click(object sender, EventArgs e)
		{
			this.RemoveState();
		}

		private void deleteDynamicPanel_Click(object sender, EventArgs e)
		{
			this.DeleteDynamicPanel();
		}

		/// <summary>
		/// The owner panel is taken from the first selected shape only, so the selection must
		/// contain at least one AxShape. The panels of the other shapes are not checked.
		/// </summary>
		private DynamicPanelStateOrderEdit CreateOrderEdit(List<AxWidget> selected, int newIndex)
		{
			List<AxShape> list = selected.OfType<AxShape>().Cast<AxShape>().ToList<AxShape>();
			DynamicPanel dynamicPanel = list[0].PanelState().OwnerPanel();
			List<DynamicPanelState> list2 = new List<DynamicPanelState>();
			using (List<AxShape>.Enumerator enumerator = list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					AxShape axShape = enumerator.Current;
					list2.Add(axShape.PanelState());
				}
			}
			return new DynamicPanelStateOrderEdit(dynamicPanel, list2, newIndex);
		}

		private void editState_Click(object sender, EventArgs e)
		{
			this.Edit();
		}

		/// <summary>
		/// Returns false only for an empty selection or when there is no selected diagram object;
		/// every other path returns true. A page node navigates within the current diagram using an
		/// empty page id. State shapes open their state pages. Any other object is activated as a
		/// link, and if that fails a name prompt is shown for sub-design references or repeaters.
		/// </summary>
		public bool Edit()
		{
			List<AxWidget> sel = Selected().ToList();
			if (!sel.Any<AxWidget>())
			{
				return false;
			}
			if (sel[0] is AxPageNode)
			{
				AxClient client = this.Client;
				Guid id = this.DiagramEditor.Diagram.Id();
				Guid pageId = default(Guid);
				client.GoToPage(id, pageId, false);
				return true;
			}
			AxDesignPage design = sel[0] as AxDesignPage;
			if (sel[0] is AxShape)
			{
				this.OpenStates();
				return true;
			}
			DiagramObject widget = this.SelectedDiagramObjects().FirstOrDefault<DiagramObject>();
			if (widget == null)
			{
				return false;
			}
			// lateEdit records that the editor had to show another diagram and choose the object
			// as context first. ActivateLink is told this, and no rename prompt follows in that
			// case.
			bool lateEdit = false;
			bool inDiagram;
			// An object counts as part of the shown diagram when its owning diagram is that
			// diagram. It also counts when its owner is a PanelDiagram whose package id is among
			// the shown diagram's package ids, such as a widget inside a dynamic panel state of
			// this page.
			if (widget.M0TD() == this.DiagramEditor.Diagram)
			{
				inDiagram = true;
			}
			else if (widget.M0TD() is PanelDiagram)
			{
				inDiagram = this.DiagramEditor.Diagram.PackageIds().Contains(widget.M0TD().PackageId());
			}
			else
			{
				inDiagram = false;
			}
			if (!inDiagram)
			{
				// Dynamic panels and repeaters outside the shown diagram are not switched to; they
				// go straight to ActivateLink with lateEdit false.
				if (!(widget is DynamicPanel) && !(widget is Repeater))
				{
					this.ShowDiagramOf(design);
					this.DiagramEditor.ChooseAsContext(widget, true, false);
					lateEdit = true;
				}
			}
			if (!this.DiagramEditor.ActivateLink(false, lateEdit))
			{
				if (!lateEdit)
				{
					ReferenceDiagramObject axRefDiagram = widget as ReferenceDiagramObject;
					if (axRefDiagram != null)
					{
						this.DiagramEditor.PromptForSubDesignName(axRefDiagram);
					}
					else
					{
						Repeater axRepeater = widget as Repeater;
						if (axRepeater != null)
						{
							this.DiagramEditor.PromptForRepeaterName(axRepeater);
						}
					}
				}
				return true;
			}
			return true;
		}

		/// <summary>
		/// While text is being edited, only the base handler runs. Otherwise Back or Delete, with
		/// or without Control, cancels the menu only if CanDelete and DeleteNode both succeed, and
		/// IsAllViewsKey picks the all-adaptive-views delete. Events that stay uncancelled go to
		/// the diagram editor and skip the base handler.
		/// </summary>
		protected internal override void OnMenuOpening(AxCancelMenuOpeningEvent e)
		{
			if (!this.IsEditingText())
			{
				AxKeys key = e.ShortcutKey();
				if (key == AxKeys.Back || key == AxKeys.Delete || key == (AxKeys.Control | AxKeys.Back) || key == (AxKeys.Control | AxKeys.Delete))
				{
					e.SetCancel(this.CanDelete() && this.DeleteNode(KeyHelper.IsAllViewsKey(e.ShortcutKey())));
				}
				// This clipboard chain is separate from the delete test; each matched cut, copy or
				// paste shortcut always cancels the event.
				if (e.ShortcutKey() == Client.KF3R().Cut.Shortcut)
				{
					this.CutSelection();
					e.SetCancel(true);
				}
				else if (e.ShortcutKey() == Client.KF3R().Copy.Shortcut)
				{
					this.CopySelection();
					e.SetCancel(true);
				}
				else if (e.ShortcutKey() == Client.KF3R().Paste.Shortcut)
				{
					this.PasteSelection();
					e.SetCancel(true);
				}
				if (!e.IsCancelled())
				{
					this.DiagramEditor.HandleMenuOpening(e);
					return;
				}
			}
			base.OnMenuOpening(e);
		}

		/// <summary>
		/// Acts only on state shapes. It selects the widget, sends a left click at zero coordinates
		/// so the view reacts as it does to a mouse-down, and scrolls the widget into view.
		/// </summary>
		private void SelectAndShowState(AxWidget widget)
		{
			if (!(widget is AxShape))
			{
				return;
			}
			this.SelectWidget(widget);
			this.OnWidgetMouseDown(widget, new AxMouseEventArgs(AxMouseButtons.Left, 0L, MouseEventKind.Click, 0d, 0d, 0d, 0d, false), true);
			this.ScrollToWidget(widget);
		}

		/// <summary>
		/// Replaces the selection with every child of the focused widget's parent, which includes
		/// the focused widget itself. It does nothing on an empty selection or when the focused
		/// widget has no parent.
		/// </summary>
		protected override void SelectAll()
		{
			if (!Selected().Any<AxWidget>() || this.FocusedWidget().ParentWidget() == null)
			{
				return;
			}
			this.SetSelectedIds(this.FocusedWidget().ParentWidget().Children()
				.Select((AxWidget w) => w.Id()).ToList<Guid>());
		}

		/// <summary>
		/// The command is skipped when the name is unchanged. After an edit, the selection ids
		/// captured at the start are restored.
		/// </summary>
		public override void RenameWidget(AxWidget axWidget, string newName)
		{
			List<Guid> list = this.SelectedIds().ToList<Guid>();
			AxDynamicPanel axPanel = axWidget as AxDynamicPanel;
			if (axPanel != null)
			{
				DynamicPanel panel = axPanel.GetPanel();
				if (panel.Name == newName)
				{
					return;
				}
				// A panel rename passes every state with its current name and order; only the
				// panel name changes.
				List<Pair<string, DynamicPanelState>> list2 = new List<Pair<string, DynamicPanelState>>();
				using (IEnumerator<DynamicPanelState> enumerator = panel.PanelStates.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						DynamicPanelState dynamicPanelState = enumerator.Current;
						list2.Add(new Pair<string, DynamicPanelState>(dynamicPanelState.Name, dynamicPanelState));
					}
				}
				this.Rename_ExecuteCommand(panel, newName, list2, null);
			}
			else
			{
				AxShape axShape = axWidget as AxShape;
				if (axShape != null)
				{
					DynamicPanel dynamicPanel = axShape.PanelState().OwnerPanel();
					List<Pair<string, DynamicPanelState>> states = new List<Pair<string, DynamicPanelState>>();
					// The ordered state list is rebuilt with only this state's name replaced. For
					// example, states A, B, C with B renamed to D give A, D, C.
					foreach (DynamicPanelState state in dynamicPanel.PanelStates)
					{
						if (state != axShape.PanelState())
						{
							states.Add(new Pair<string, DynamicPanelState>(state.Name, state));
							continue;
						}
						if (state.Name == newName)
						{
							return;
						}
						states.Add(new Pair<string, DynamicPanelState>(newName, state));
					}
					this.Rename_ExecuteCommand(dynamicPanel, dynamicPanel.Name, states, null);
				}
				else if (axWidget is AxDesignPage)
				{
					// Design pages use a RenameObjectEdit on their matching diagram object.
					DiagramObject diagramObject = this.GetDiagramObjects(this.Client, new AxWidget[] { axWidget }).FirstOrDefault<DiagramObject>();
					if (diagramObject.Name == newName)
					{
						return;
					}
					this.ExecuteCommand(new RenameObjectEdit(diagramObject, newName));
				}
			}
			this.SetSelectedIds(list);
		}

		/// <summary>
		/// When additionalChanges has entries, they are combined with the states edit into one
		/// CompositeChange, with the states edit first, so that both run as a single command.
		/// </summary>
		private void Rename_ExecuteCommand(DynamicPanel panel, string panelName, List<Pair<string, DynamicPanelState>> states, List<ChangeRecord> additionalChanges = null)
		{
			DynamicPanelStatesEdit dynamicPanelStatesEdit = new DynamicPanelStatesEdit(panel, panelName, states, false);
			if (additionalChanges != null && additionalChanges.Any<ChangeRecord>())
			{
				CompositeChange reProcess = new CompositeChange(new ChangeRecord[] { dynamicPanelStatesEdit });
				reProcess.Add(additionalChanges);
				this.ExecuteCommand(reProcess);
				return;
			}
			this.ExecuteCommand(dynamicPanelStatesEdit);
		}

		/// <summary>
		/// Does nothing when no shapes are selected or when the selection covers all of the panel's
		/// states, so a panel keeps at least one state. Before the delete, focus moves to the first
		/// candidate state whose index is above the lowest deleted index, or else to the last one
		/// below it. For example, deleting index 2 of states 0 to 4 focuses 3, and deleting index 4
		/// focuses 3.
		/// </summary>
		private void DeleteSelectedStates()
		{
			List<AxShape> list = Selected().OfType<AxShape>().ToList<AxShape>();
			if (!list.Any<AxShape>())
			{
				return;
			}
			DynamicPanel dynPanel = list[0].PanelState().OwnerPanel();
			if (dynPanel.PanelStateIds.Count() == list.Count)
			{
				return;
			}
			int index = list.Select((AxShape s) => s.PanelState().Index).Min();
			DynamicPanelState[] states = list.Select((AxShape s) => s.PanelState()).ToArray<DynamicPanelState>();
			// When all states are shown, candidates are searched among all visible widgets that
			// belong to this panel. Otherwise they are searched among the children of the panel's
			// widget.
			if (this.IsShowingAllStates())
			{
				DynamicPanelStatesEdit deleteEdit = DynamicPanelStatesEdit.DeleteStates(states);
				List<AxWidget> widgets = this.VisibleWidgets().ToList<AxWidget>();
				AxWidget nextWidget = widgets.FirstOrDefault((AxWidget w) => w is AxShape && ((AxShape)w).PanelState().OwnerPanel() == dynPanel && ((AxShape)w).PanelState().Index > index);
				if (nextWidget == null)
				{
					nextWidget = Enumerable.Reverse(widgets).FirstOrDefault((AxWidget w) => w is AxShape && ((AxShape)w).PanelState().OwnerPanel() == dynPanel && ((AxShape)w).PanelState().Index < index);
				}
				this.FocusWidget(nextWidget);
				this.ExecuteCommand(deleteEdit);
				return;
			}
			AxWidget panelWidget = this.VisibleWidgets().FirstOrDefault((AxWidget w) => w is AxDynamicPanel && ((AxDynamicPanel)w).GetPanel() == dynPanel);
			Guid panelId = panelWidget != null ? panelWidget.Id() : Guid.Empty;
			DynamicPanelStatesEdit dynamicPanelStatesEdit = DynamicPanelStatesEdit.DeleteStates(states);
			List<AxShape> stateShapes = this.WidgetById(panelId).Children().OfType<AxShape>().ToList<AxShape>();
			AxShape nextState = stateShapes.FirstOrDefault((AxShape s) => s.PanelState().Index > index);
			if (nextState == null)
			{
				nextState = Enumerable.Reverse(stateShapes).FirstOrDefault((AxShape s) => s.PanelState().Index < index);
			}
			this.FocusWidget(nextState);
			this.ExecuteCommand(dynamicPanelStatesEdit);
		}

		/// <summary>
		/// The argument must cast to both NamedObject and DynamicPanelState, or the cast throws.
		/// </summary>
		private static Pair<string, DynamicPanelState> ToNamedState(object state)
		{
			return new Pair<string, DynamicPanelState>(((NamedObject)state).Name, (DynamicPanelState)state);
		}

		/// <summary>
		/// With zero or one selected state shape, the context is cleared and the first shape's
		/// state diagram is opened; First throws when there is no shape. With several shapes, each
		/// page is passed to Client.uFYD, and the first page is passed once more at the end.
		/// </summary>
		private void OpenStates()
		{
			List<PageReference> pages = Selected().OfType<AxShape>().Select((AxShape s) => s.StatePage()).ToList<PageReference>();
			this.DiagramEditor.ClearContext(true);
			if (pages.Count <= 1)
			{
				this.DiagramEditor.OpenDiagram(Selected().OfType<AxShape>().First<AxShape>().StateDiagram(), null);
				return;
			}
			foreach (PageReference page in pages)
			{
				this.Client.uFYD(page.Id(), page.PackageId, false);
			}
			this.Client.uFYD(pages[0].Id(), pages[0].PackageId, false);
		}

		/// <summary>
		/// After duplicating with content, this selects and shows the widget that follows the first
		/// selected shape, which is where DuplicateStates inserts that shape's copy.
		/// </summary>
		private void DuplicateState(object sender, EventArgs e)
		{
			if (!(Selected().First<AxWidget>() is AxShape))
			{
				return;
			}
			this.DuplicateStates(true);
			AxShape axShape = Selected().First<AxWidget>() as AxShape;
			if (axShape == null)
			{
				return;
			}
			AxShape nextState = axShape.NextWidget() as AxShape;
			if (nextState == null)
			{
				return;
			}
			this.SelectAndShowState(nextState);
		}

		/// <summary>
		/// Rebuilds the panel's whole state list, inserting a copy directly after each state whose
		/// SubPackageId is among the selected ids. GetNewStateName checks against a name set that
		/// grows with each copy, so several copies never share a name. Any side changes from
		/// duplication run with the states edit as one command, and the selection is then restored
		/// and refreshed.
		/// </summary>
		private void DuplicateStates(bool withContent)
		{
			List<Guid> ids = this.SelectedIds().ToList<Guid>();
			DynamicPanel panel = Selected().OfType<AxShape>().ToList<AxShape>()[0].PanelState().OwnerPanel();
			List<Pair<string, DynamicPanelState>> list = new List<Pair<string, DynamicPanelState>>();
			NameSet<string> names = panel.PanelDiagrams.Select((PanelDiagram d) => d.Name).ToNameSet();
			List<ChangeRecord> additionalChanges = new List<ChangeRecord>();
			foreach (DynamicPanelState item in panel.PanelStates)
			{
				list.Add(new Pair<string, DynamicPanelState>(item.Name, item));
				if (ids.Contains(item.SubPackageId))
				{
					DuplicateResult result = null;
					DynamicPanelState copy = withContent ? item.Duplicate(item.Document(), item.Id(), out result) : null;
					if (withContent)
					{
						RepeaterFunctions.AllowEveryCache(copy.Diagram, true);
					}
					if (result != null && result.HasChanges())
					{
						additionalChanges.Add((ChangeRecord)ChangeFactory.ForDuplicate(item.Owner(), result, null));
					}
					string newStateName = panel.GetNewStateName(names, this.NewStateName);
					list.Add(new Pair<string, DynamicPanelState>(newStateName, copy));
					names.Add(newStateName);
				}
			}
			this.Rename_ExecuteCommand(panel, panel.Name, list, additionalChanges);
			this.SetSelectedIds(ids);
			this.RefreshSelection();
		}

		/// <summary>
		/// Runs ProcessSelection only when exactly one widget is selected.
		/// </summary>
		private void selectionMenuItem_Click(object sender, EventArgs e)
		{
			if (Selected().Count() != 1)
			{
				return;
			}
			this.ProcessSelection(null);
		}
	}
}
