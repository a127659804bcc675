/*
 * Runs a dialog that edits one case object: its description, its condition and an ordered set of
 * actions. BuildLayout creates every control and wires its events. A header row holds the
 * description and condition controls, and three panes below it list the action kinds, show the
 * case as a tree, and host an editor for the selected action. Picking a list entry builds a new
 * action, inserts it into the case through the model and selects the new node. A tree selection
 * change disposes the hosted editor and builds a new one chosen by the action's type name. Editors
 * get their diagram from the tree if it has one, otherwise from the case's owning package.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Interaction;

namespace tNDH
{
	public partial class CaseEditorDialog : CNUY.lNUB
	{
		private hOM0.wOMe headerPanel;
		private nUd5.yUdP descriptionLabel;
		private KUQl.PUQK descriptionBox;
		private oOIL.zOIq conditionButton;
		private oOIL.zOIq clearConditionButton;
		private WUWq.GridDefinition actionPickerGrid;
		private nUd5.yUdP addActionLabel;
		private YUp2.JUpJ actionListScroller;
		private Rgsq.MgsM actionList;
		private nUd5.yUdP organizeLabel;
		private YUp2.JUpJ caseTreeScroller;
		private Dg9N.Dg9g caseTree;
		private nUd5.yUdP configureLabel;
		private vUEa.oUEl editorHost;
		private vUEa.oUEl placeholderPanel;
		private nUd5.yUdP placeholderLabel;
		/// <summary>
		/// Among all the editors built in OnTreeSelectionChanged, only the move-action editor
		/// receives this value.
		/// </summary>
		private readonly Quaratia.Constants.IxEventType eventType;
		/// <summary>
		/// Action behind the selected tree node. OnTreeSelectionChanged recomputes it on every
		/// change and sets it to null when the node maps to no action or nothing is selected.
		/// </summary>
		private IxAction selectedAction;
		/// <summary>
		/// When it has a value, OnDialogShown looks this node up in the tree once the dialog
		/// appears.
		/// </summary>
		private readonly Guid? initialNodeId;
		private readonly qsM.MsA client;
		private readonly TycJ.pyc8 model;
		private readonly IxCase ixCase;
		/// <summary>
		/// Backing store for ResultAction.
		/// </summary>
		private IxAction resultAction;

		/// <summary>
		/// Builds nested grids and panels from the inside out, then sets the outermost grid as
		/// Content. Each field is assigned before its event handler is attached, so the handlers
		/// can reach the controls through the fields.
		/// </summary>
		private void BuildLayout()
		{
			WUWq.GridDefinition grid = new WUWq.GridDefinition();
			// Both root lists match the two children added at the end, header and body. The header
			// entry uses VUWy and the body entry uses PUWI.
			grid.iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI });
			grid.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.PUWI });
			grid.pUWp(5d);
			WUWq.GridDefinition rootGrid = grid;

			hOM0.wOMe header = new hOM0.wOMe(true, 0d, true, (IEnumerable<XOFN.YOFg>)null);
			// Vertical is false, so the description label, text box and both condition buttons sit
			// side by side in one row.
			header.Vertical = false;
			header.KO99(new BAW8.BoundingBox(10d, 10d, 10d, 5d));
			header.IOM4(5d);
			this.headerPanel = header;

			nUd5.yUdP description = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
			description.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(183784));
			description.KO99(new BAW8.BoundingBox(0d, 3d, 0d, 0d));
			description.UO9S(true);
			this.descriptionLabel = description;

			KUQl.PUQK descriptionInput = new KUQl.PUQK();
			descriptionInput.Width = 300d;
			this.descriptionBox = descriptionInput;
			// OnDescriptionChanged copies each text change straight into the case; nothing is
			// buffered.
			this.descriptionBox.FUv8(new EventHandler(this.OnDescriptionChanged));

			oOIL.zOIq condition = new oOIL.zOIq();
			// Starts with the same caption key that UpdateConditionButtons uses when the case has
			// no condition.
			condition.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(92286));
			condition.KO99(new BAW8.BoundingBox(10d, 0d, 0d, 0d));
			condition.UO9S(true);
			this.conditionButton = condition;
			this.conditionButton.GOLJ(new EventHandler<b14t.c14w>(this.OnConditionButtonClick));

			oOIL.zOIq clearCondition = new oOIL.zOIq();
			clearCondition.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(183806));
			clearCondition.KO99(new BAW8.BoundingBox(5d, 0d, 0d, 0d));
			clearCondition.UO9S(true);
			this.clearConditionButton = clearCondition;
			this.clearConditionButton.GOLJ(new EventHandler<b14t.c14w>(this.OnClearConditionClick));

			grid = new WUWq.GridDefinition();
			// The three entries line up with the three panes added to this grid at the end:
			// picker, organize and configure. The first uses VUWy, and the proportional entries
			// split the rest 4:5. For example, 900 units left over give 400 to the tree pane and
			// 500 to the editor pane.
			grid.iUWR(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.Proportional(4d, double.MinValue, double.MaxValue), iU02.GridSize.Proportional(5d, double.MinValue, double.MaxValue) });
			grid.bUWD(new iU02.GridSize[] { iU02.GridSize.PUWI });
			grid.KO99(new BAW8.BoundingBox(10d, 0d, 10d, 5d));
			grid.pUWp(10d);
			WUWq.GridDefinition bodyGrid = grid;

			grid = new WUWq.GridDefinition();
			// The picker pane is a single fixed entry of 220.
			grid.iUWR(new iU02.GridSize[] { iU02.GridSize.Fixed(220d, double.MinValue) });
			grid.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.PUWI });
			grid.pUWp(5d);
			this.actionPickerGrid = grid;

			nUd5.yUdP addAction = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
			addAction.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(183840));
			addAction.KO99(new BAW8.BoundingBox(0d, 3d, 0d, 3d));
			this.addActionLabel = addAction;

			YUp2.JUpJ listScroller = new YUp2.JUpJ();
			listScroller.NUzB(false);
			this.actionListScroller = listScroller;

			Rgsq.MgsM list = new Rgsq.MgsM();
			list.muL(true);
			list.DLlo(lLQ0.ELQe.ULf1(30244));
			this.actionList = list;
			// A choice in this list is handled by OnActionChosen, which inserts a new action into
			// the case.
			this.actionList.UgsB(new EventHandler<Rgsq.MgsM.yVOj>(this.OnActionChosen));

			grid = new WUWq.GridDefinition();
			grid.iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI });
			grid.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.PUWI });
			grid.pUWp(5d);
			grid.KO99(new BAW8.BoundingBox(0d, 0d, 0d, 0d));
			WUWq.GridDefinition organizeGrid = grid;

			nUd5.yUdP organize = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
			organize.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(183884));
			organize.KO99(new BAW8.BoundingBox(0d, 3d, 0d, 3d));
			this.organizeLabel = organize;

			YUp2.JUpJ treeScroller = new YUp2.JUpJ();
			treeScroller.KO99(new BAW8.BoundingBox(0d));
			treeScroller.NUzB(false);
			treeScroller.eUzG(true);
			this.caseTreeScroller = treeScroller;

			Dg9N.Dg9g tree = new Dg9N.Dg9g();
			tree.zOsc(true);
			tree.DLlo(lLQ0.ELQe.ULf1(30244));
			tree.UuA(Quaratia.Platform.TreeNodeFit.Wrap);
			this.caseTree = tree;
			// Dispose removes exactly these three tree handlers.
			this.caseTree.FKN(new EventHandler(this.OnTreeSelectionChanged));
			this.caseTree.MgHb(new EventHandler(this.OnTreeEditCondition));
			this.caseTree.EditPerforming += new EventHandler<V15o.N15m<R1w1.D1wy>>(this.OnNodeEdited);

			grid = new WUWq.GridDefinition();
			grid.iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI });
			grid.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.PUWI });
			grid.pUWp(5d);
			grid.KO99(new BAW8.BoundingBox(0d, 0d, 0d, 0d));
			WUWq.GridDefinition configureGrid = grid;

			nUd5.yUdP configure = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
			configure.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(183920));
			configure.KO99(new BAW8.BoundingBox(0d, 3d, 0d, 3d));
			this.configureLabel = configure;

			// Its Content is swapped by OnTreeSelectionChanged, either to a built editor or back
			// to the placeholder panel.
			vUEa.oUEl host = new vUEa.oUEl(Quaratia.Platform.LayoutAlignment.Stretch, Quaratia.Platform.LayoutAlignment.Stretch, default(BAW8.BoundingBox));
			host.eOsH(Quaratia.Platform.BorderStyle.FixedSingle);
			host.DLlo(lLQ0.ELQe.ULf1(30244));
			this.editorHost = host;

			vUEa.oUEl placeholder = new vUEa.oUEl(Quaratia.Platform.LayoutAlignment.Stretch, Quaratia.Platform.LayoutAlignment.Stretch, default(BAW8.BoundingBox));
			placeholder.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Near;
			placeholder.Padding = new BAW8.BoundingBox(5d);
			this.placeholderPanel = placeholder;

			nUd5.yUdP placeholderText = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
			// Empty at build time. OnTreeSelectionChanged fills in the text on each selection.
			placeholderText.Text = AIVB.sIVi.UIVh("");
			this.placeholderLabel = placeholderText;

			// Assembly runs innermost first: scrollers and the placeholder chain, then the three
			// panes, then body and header, and finally the root grid becomes Content.
			this.actionListScroller.Content = this.actionList;
			this.caseTreeScroller.Content = this.caseTree;
			this.placeholderPanel.vOFS(this.placeholderLabel, true);
			this.editorHost.vOFS(this.placeholderPanel, true);
			configureGrid.WOFX(new XOFN.YOFg[] { this.configureLabel, this.editorHost });
			organizeGrid.WOFX(new XOFN.YOFg[] { this.organizeLabel, this.caseTreeScroller });
			this.actionPickerGrid.WOFX(new XOFN.YOFg[] { this.addActionLabel, this.actionListScroller });
			bodyGrid.WOFX(new XOFN.YOFg[] { this.actionPickerGrid, organizeGrid, configureGrid });
			this.headerPanel.WOFX(new XOFN.YOFg[] { this.descriptionLabel, this.descriptionBox, this.conditionButton, this.clearConditionButton });
			rootGrid.WOFX(new XOFN.YOFg[] { this.headerPanel, bodyGrid });
			this.Content = rootGrid;
		}

		private Guid? InitialNodeId
		{
			get
			{
				return this.initialNodeId;
			}
		}

		public void RefreshCaseTree()
		{
			// Returns without effect if BuildLayout has not yet created the tree.
			Dg9N.Dg9g tree = this.caseTree;
			if (tree == null)
			{
				return;
			}
			tree.aLXb();
		}

		private void OnClearTreeSelection(object sender, O155.J15P e)
		{
			// Clears the tree's Document entirely instead of changing a selection inside it.
			this.caseTree.Document = null;
		}

		private void OnDialogShown(object sender, EventArgs e)
		{
			// With no initial id, the tree only receives focus. With one, the node found by vZ9
			// for that id goes to Cu9, and USr runs before focusing.
			Guid? nodeId = this.InitialNodeId;
			if (nodeId.HasValue)
			{
				this.caseTree.Cu9(this.caseTree.vZ9(this.InitialNodeId.Value));
				this.caseTree.USr();
			}
			this.caseTree.Focus();
		}

		public override void Dispose()
		{
			// New delegates built from the same target and method compare equal to the ones
			// attached in BuildLayout, so these calls remove those handlers. They run before
			// base.Dispose so the tree holds no references back to this dialog.
			this.caseTree.XKc(new EventHandler(this.OnTreeSelectionChanged));
			this.caseTree.DgHi(new EventHandler(this.OnTreeEditCondition));
			this.caseTree.EditPerforming -= new EventHandler<V15o.N15m<R1w1.D1wy>>(this.OnNodeEdited);
			base.Dispose();
		}

		/// <summary>
		/// Keeps the header in step with the case. A non-null condition gets a different caption
		/// and shows the clear button; a null condition restores the initial caption and hides it.
		/// </summary>
		private void UpdateConditionButtons()
		{
			if (this.IxCase.Condition != null)
			{
				this.conditionButton.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(184048));
				this.clearConditionButton.Visible = true;
			}
			else
			{
				this.conditionButton.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(92286));
				this.clearConditionButton.Visible = false;
			}
		}

		private void OnDescriptionChanged(object sender, EventArgs e)
		{
			// Runs on every change, so the case always holds the box's current text.
			this.IxCase.Description = this.descriptionBox.Text;
		}

		private void OnTreeEditCondition(object sender, EventArgs e)
		{
			this.EditCondition();
		}

		private void OnConditionButtonClick(object sender, b14t.c14w e)
		{
			this.EditCondition();
		}

		private void OnClearConditionClick(object sender, b14t.c14w e)
		{
			// The condition must be cleared first, because UpdateConditionButtons reads it to
			// choose the caption and the clear button's visibility.
			this.IxCase.Condition = null;
			this.UpdateConditionButtons();
		}

		/// <summary>
		/// Turns the chosen list key into a new action, inserts it into the case next to the
		/// current selection, then selects and focuses the new node. Several keys map to the same
		/// action kind, and where a kind takes a mode flag or enum, the key picks its value.
		/// </summary>
		private void OnActionChosen(object sender, Rgsq.MgsM.yVOj args)
		{
			IxAction action = null;
			string key = args.qVOb();
			// Either key of a pair yields the same action, here a window link with
			// LinkType.Current.
			if (key == lLQ0.ELQe.ULf1(57424) || key == lLQ0.ELQe.ULf1(57494))
			{
				// Every branch builds its action from this.Model.FORD().
				action = new IxLinkWindowAction(this.Model.FORD(), LinkType.Current);
			}
			else if (key == lLQ0.ELQe.ULf1(57704))
			{
				action = new IxLinkWindowAction(this.Model.FORD(), LinkType.Parent);
			}
			else if (key == lLQ0.ELQe.ULf1(57636))
			{
				action = new IxLinkWindowAction(this.Model.FORD(), LinkType.Popup);
			}
			else if (key == lLQ0.ELQe.ULf1(57566))
			{
				action = new IxLinkWindowAction(this.Model.FORD(), LinkType.New);
			}
			else if (key == lLQ0.ELQe.ULf1(57848) || key == lLQ0.ELQe.ULf1(57916))
			{
				action = new IxLinkFrameAction(this.Model.FORD(), LinkType.Frame);
			}
			else if (key == lLQ0.ELQe.ULf1(57994))
			{
				action = new IxLinkFrameAction(this.Model.FORD(), LinkType.ParentFrame);
			}
			else if (key == lLQ0.ELQe.ULf1(57774))
			{
				action = new IxCloseCurrentAction(this.Model.FORD());
			}
			else if (key == lLQ0.ELQe.ULf1(59314) || key == lLQ0.ELQe.ULf1(59224))
			{
				action = new IxEnableDisableWidgetsAction(this.Model.FORD(), EnableActionType.Enable);
			}
			else if (key == lLQ0.ELQe.ULf1(59390))
			{
				action = new IxEnableDisableWidgetsAction(this.Model.FORD(), EnableActionType.Disable);
			}
			else if (key == lLQ0.ELQe.ULf1(4638) || key == lLQ0.ELQe.ULf1(58326))
			{
				// The fade, move, rotate, size, opacity and panel-state actions also take
				// ClientSettings.ActionDurations. The link, enable and panel-order actions take a
				// mode instead.
				action = new IxFadeWidgetAction(this.Model.FORD(), FadeActionType.Show, Quaratia.Client.ClientSettings.ActionDurations);
			}
			else if (key == lLQ0.ELQe.ULf1(58394))
			{
				action = new IxFadeWidgetAction(this.Model.FORD(), FadeActionType.Hide, Quaratia.Client.ClientSettings.ActionDurations);
			}
			else if (key == lLQ0.ELQe.ULf1(58462))
			{
				action = new IxFadeWidgetAction(this.Model.FORD(), FadeActionType.Toggle, Quaratia.Client.ClientSettings.ActionDurations);
			}
			else if (key == lLQ0.ELQe.ULf1(4708))
			{
				action = new IxMoveWidgetAction(this.Model.FORD(), Quaratia.Client.ClientSettings.ActionDurations);
			}
			else if (key == lLQ0.ELQe.ULf1(4778))
			{
				action = new IxRotateWidgetAction(this.Model.FORD(), Quaratia.Client.ClientSettings.ActionDurations);
			}
			else if (key == lLQ0.ELQe.ULf1(4852))
			{
				action = new IxSetWidgetSizeAction(this.Model.FORD(), Quaratia.Client.ClientSettings.ActionDurations);
			}
			else if (key == lLQ0.ELQe.ULf1(4928))
			{
				action = new IxSetOpacityAction(this.Model.FORD(), Quaratia.Client.ClientSettings.ActionDurations);
			}
			else if (key == lLQ0.ELQe.ULf1(58074))
			{
				action = new IxSetPanelStateAction(this.Model.FORD(), Quaratia.Client.ClientSettings.ActionDurations);
			}
			else if (key == lLQ0.ELQe.ULf1(58630) || key == lLQ0.ELQe.ULf1(58554))
			{
				action = new IxSetPanelOrderAction(this.Model.FORD(), true);
			}
			else if (key == lLQ0.ELQe.ULf1(58714))
			{
				action = new IxSetPanelOrderAction(this.Model.FORD(), false);
			}
			else if (key == lLQ0.ELQe.ULf1(59078))
			{
				action = new IxScrollToWidgetAction(this.Model.FORD());
			}
			else if (key == lLQ0.ELQe.ULf1(59468))
			{
				action = new IxSetFocusOnWidgetAction(this.Model.FORD());
			}
			else if (key == lLQ0.ELQe.ULf1(59550) || key == lLQ0.ELQe.ULf1(59636))
			{
				action = new IxExpandCollapseTreeAction(this.Model.FORD(), true);
			}
			else if (key == lLQ0.ELQe.ULf1(59712))
			{
				action = new IxExpandCollapseTreeAction(this.Model.FORD(), false);
			}
			else if (key == lLQ0.ELQe.ULf1(59012))
			{
				action = new IxSetImageAction(this.Model.FORD());
			}
			else if (key == lLQ0.ELQe.ULf1(59156))
			{
				action = new IxSetAdaptiveViewAction(this.Model.FORD());
			}
			else if (key == lLQ0.ELQe.ULf1(2280))
			{
				action = new IxWaitAction(this.Model.FORD());
			}
			else if (key == lLQ0.ELQe.ULf1(60994))
			{
				action = new IxOtherAction(this.Model.FORD());
			}
			else if (key == lLQ0.ELQe.ULf1(61054))
			{
				action = new IxFireEventsAction(this.Model.FORD(), true);
			}
			else if (key == lLQ0.ELQe.ULf1(61126))
			{
				action = new IxFireEventsAction(this.Model.FORD(), false);
			}
			else if (key == lLQ0.ELQe.ULf1(60282))
			{
				action = new IxSetRepeaterToDataSetAction(this.Model.FORD());
			}
			else if (key == lLQ0.ELQe.ULf1(60006))
			{
				action = new IxAddItemsToDataSetAction(this.Model.FORD());
			}
			else if (key == lLQ0.ELQe.ULf1(60184))
			{
				action = new IxUpdateItemsInDataSetAction(this.Model.FORD());
			}
			else if (key == lLQ0.ELQe.ULf1(60090))
			{
				action = new IxDeleteItemsFromDataSetAction(this.Model.FORD());
			}
			else if (key == lLQ0.ELQe.ULf1(59792))
			{
				action = new IxModifyDataSetEditItemsAction(this.Model.FORD(), true);
			}
			else if (key == lLQ0.ELQe.ULf1(59894))
			{
				action = new IxModifyDataSetEditItemsAction(this.Model.FORD(), false);
			}
			else if (key == lLQ0.ELQe.ULf1(60372))
			{
				action = new IxAddFilterToRepeaterAction(this.Model.FORD());
			}
			else if (key == lLQ0.ELQe.ULf1(60460))
			{
				action = new IxRemoveFilterFromRepeaterAction(this.Model.FORD());
			}
			else if (key == lLQ0.ELQe.ULf1(60558))
			{
				action = new IxAddSortToRepeaterAction(this.Model.FORD());
			}
			else if (key == lLQ0.ELQe.ULf1(60642))
			{
				action = new IxRemoveSortFromRepeaterAction(this.Model.FORD());
			}
			else if (key == lLQ0.ELQe.ULf1(60736))
			{
				action = new IxSetRepeaterToPageAction(this.Model.FORD());
			}
			else if (key == lLQ0.ELQe.ULf1(60820))
			{
				action = new IxSetItemsPerRepeaterPageAction(this.Model.FORD());
			}
			else if (key == lLQ0.ELQe.ULf1(60914))
			{
				action = new IxRefreshRepeaterAction(this.Model.FORD());
			}
			else if (key == lLQ0.ELQe.ULf1(1564) || key == lLQ0.ELQe.ULf1(1640) || key == lLQ0.ELQe.ULf1(58794))
			{
				// For these three keys, the chosen key itself becomes the action's function name.
				action = new IxActionSetFunction(this.Model.FORD(), args.qVOb());
			}
			else if (key == lLQ0.ELQe.ULf1(1534) || key == lLQ0.ELQe.ULf1(58842) || key == lLQ0.ELQe.ULf1(58872) || key == lLQ0.ELQe.ULf1(58918) || key == lLQ0.ELQe.ULf1(58970))
			{
				// These five keys share one function name, taken from the first key in the
				// condition. The default literal starts with one value, and two of the keys
				// overwrite it, so the last matching assignment wins.
				IxActionSetFunction setFunction = new IxActionSetFunction(this.Model.FORD(), lLQ0.ELQe.ULf1(1534));
				setFunction.DefaultLiteralValue = lLQ0.ELQe.ULf1(1678);
				if (key == lLQ0.ELQe.ULf1(58918))
				{
					setFunction.DefaultLiteralValue = lLQ0.ELQe.ULf1(61196);
				}
				else if (key == lLQ0.ELQe.ULf1(58970))
				{
					setFunction.DefaultLiteralValue = lLQ0.ELQe.ULf1(1690);
				}
				action = setFunction;
			}

			// The insertion point comes from the tree's current node. If Sus returns null, a node
			// is taken from the tree's Children with WV7Y.
			fD0.rDe selectedNode = this.caseTree.Sus();
			if (selectedNode == null)
			{
				selectedNode = eVaz.mVap.WV7Y<fD0.rDe>(this.caseTree.Children);
			}
			byyy.NyyI caseNode = this.Model.qy9d(this.IxCase);
			// Places the new action right after the reference node. A node whose FC8 is 2 gives
			// index 3.
			int index = selectedNode.FC8() + 1;
			// When the reference node is the case node itself, the index comes from the case
			// node's MyyE instead.
			if (((DrZd.ErZt)(object)selectedNode).NrZQ() == caseNode)
			{
				index = caseNode.MyyE();
			}
			// The model creates the node under the case node at the computed index. Its bORZ
			// result is then passed to the tree's RSq and du3 so that the new node becomes
			// current.
			byyy.NyyI actionNode = this.Model.fy9n(null, caseNode, index, action);
			this.caseTree.RSq(actionNode.bORZ());
			this.caseTree.du3(actionNode.bORZ());
			this.caseTree.Focus();
		}

		private void OnTreeSelectionChanged(object sender, EventArgs e)
		{
			// The previous editor is disposed before anything else. If a later step throws, the
			// host still holds that disposed content.
			this.editorHost.Content.Dispose();
			byyy.NyyI node = this.caseTree.SelectedOutlineNode;
			// dy9E maps the outline node back to its model object. Anything that is not an
			// IxAction, such as the case itself, counts as no action.
			this.selectedAction = (node != null) ? (this.Model.dy9E(node) as IxAction) : null;
			if (this.selectedAction == null)
			{
				// No action selected: the host shows the placeholder panel with a fixed message,
				// and no editor is built.
				this.placeholderLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(184080));
				this.editorHost.Content = this.placeholderPanel;
				return;
			}
			// The placeholder shows the type name, but it is not shown on this path unless no
			// editor is found.
			this.placeholderLabel.Text = this.selectedAction.TypeName;
			vUEa.oUEl editor = null;
			string typeName = this.selectedAction.TypeName;
			// Chooses the editor by comparing the action's TypeName against the known keys. Most
			// editors take the diagram, the action and the client; a few take only the action or
			// only the client.
			if (typeName == lLQ0.ELQe.ULf1(2280))
			{
				editor = new zN74.qN75((IxWaitAction)this.selectedAction);
			}
			else if (typeName == lLQ0.ELQe.ULf1(59078))
			{
				editor = new hN5c.ScrollToWidgetActionEditor(this.Diagram, this.selectedAction, this.Client);
			}
			else if (typeName == lLQ0.ELQe.ULf1(60282))
			{
				editor = new zcNX.EcNW(this.Diagram, this.selectedAction, this.Client);
			}
			else if (typeName == lLQ0.ELQe.ULf1(57848))
			{
				editor = new VN4J.wN48(this.Diagram, (IxLinkFrameAction)this.selectedAction, this.Client);
			}
			else if (typeName == lLQ0.ELQe.ULf1(60820))
			{
				editor = new UcNb.PcNj(this.Diagram, this.selectedAction, this.Client);
			}
			else if (typeName == lLQ0.ELQe.ULf1(57424))
			{
				editor = new NN4i.hN4b((IxLinkWindowAction)this.selectedAction, this.Client);
			}
			else if (typeName == lLQ0.ELQe.ULf1(91852))
			{
				IxActionSetFunction setFunction = (IxActionSetFunction)this.selectedAction;
				// Set-function actions share one type name. The function name decides between the
				// variable-value editor and the general set-function editor.
				if (setFunction.SetFunction == lLQ0.ELQe.ULf1(58794))
				{
					editor = new FNCF.SetVariableValueEditor(this.Client, this.Diagram, setFunction);
				}
				else
				{
					editor = new DN53.VN5Y(this.Client, this.Diagram, setFunction);
				}
			}
			else if (typeName == lLQ0.ELQe.ULf1(60372))
			{
				editor = new Rcr2.KcrJ(this.Diagram, this.selectedAction, this.Client);
			}
			else if (typeName == lLQ0.ELQe.ULf1(90902))
			{
				editor = new XcVI.mcVV(this.Diagram, this.selectedAction, this.Client);
			}
			else if (typeName == lLQ0.ELQe.ULf1(59550))
			{
				editor = new dN6X.NN6W(this.Diagram, this.selectedAction, this.Client);
			}
			else if (typeName == lLQ0.ELQe.ULf1(59156))
			{
				// The adaptive-view editor also takes the diagram's adaptive view set, read
				// through AdaptiveViewSet.
				editor = new PN4R.TN4C((IxSetAdaptiveViewAction)this.selectedAction, this.Client, lyUF.QyUL.AdaptiveViewSet(this.Diagram));
			}
			else if (typeName == lLQ0.ELQe.ULf1(60558))
			{
				editor = new fcr8.jcr4(this.Diagram, this.selectedAction, this.Client);
			}
			else if (typeName == lLQ0.ELQe.ULf1(59012))
			{
				editor = new vN5u.jN5S(this.Diagram, this.selectedAction, this.Client);
			}
			else if (typeName == lLQ0.ELQe.ULf1(60994))
			{
				editor = new UN7h.LN7m((IxOtherAction)this.selectedAction);
			}
			else if (typeName == lLQ0.ELQe.ULf1(4778))
			{
				editor = new xNPQ.hNPo(this.Diagram, this.selectedAction, this.Client);
			}
			else if (typeName == lLQ0.ELQe.ULf1(60460))
			{
				editor = new pcgf.hcgQ(this.Diagram, this.selectedAction, this.Client);
			}
			else if (typeName == lLQ0.ELQe.ULf1(60006))
			{
				editor = new vccN.kccg(this.Diagram, this.selectedAction, this.Client);
			}
			else if (typeName == lLQ0.ELQe.ULf1(4852))
			{
				editor = new ecxb.Ycxj(this.Diagram, this.selectedAction, this.Client);
			}
			else if (typeName == lLQ0.ELQe.ULf1(60642))
			{
				editor = new Dcg2.mcgJ(this.Diagram, this.selectedAction, this.Client);
			}
			else if (typeName == lLQ0.ELQe.ULf1(61126))
			{
				IxFireEventsAction fireEvents = (IxFireEventsAction)this.selectedAction;
				// The Raised flag on fire-events actions picks between two editors with different
				// constructor argument orders.
				if (fireEvents.Raised)
				{
					editor = new wN7n.JN7v(this.Client, this.Diagram, fireEvents);
				}
				else
				{
					editor = new NNka.SNkl(this.Diagram, fireEvents, this.Client);
				}
			}
			else if (typeName == lLQ0.ELQe.ULf1(4638))
			{
				editor = new Acrc.DcrN(this.Diagram, this.selectedAction, this.Client);
			}
			else if (typeName == lLQ0.ELQe.ULf1(59468))
			{
				editor = new PN5T.SetFocusActionEditor(this.Diagram, this.selectedAction, this.Client);
			}
			else if (typeName == lLQ0.ELQe.ULf1(59224))
			{
				editor = new aN6h.EN6m(this.Diagram, this.selectedAction, this.Client);
			}
			else if (typeName == lLQ0.ELQe.ULf1(58074))
			{
				editor = new zNzO.dNzU(this.Diagram, this.selectedAction, this.Client);
			}
			else if (typeName == lLQ0.ELQe.ULf1(60914))
			{
				editor = new gcgo.ucgh(this.Diagram, this.selectedAction, this.Client);
			}
			else if (typeName == lLQ0.ELQe.ULf1(60184))
			{
				editor = new yccT.hccH(this.Diagram, this.selectedAction, this.Client);
			}
			else if (typeName == lLQ0.ELQe.ULf1(4708))
			{
				// This is the only editor that also receives eventType.
				editor = new YcrI.vcrV(this.Diagram, this.selectedAction, this.eventType, this.Client);
			}
			else if (typeName == lLQ0.ELQe.ULf1(57774))
			{
				editor = new qN4O.IN4U();
			}
			else if (typeName == lLQ0.ELQe.ULf1(58554))
			{
				editor = new LNzg.GNzr(this.Diagram, this.selectedAction, this.Client);
			}
			else if (typeName == lLQ0.ELQe.ULf1(60090))
			{
				editor = new wcVc.ecVN(this.Diagram, this.selectedAction, this.Client);
			}
			else if (typeName == lLQ0.ELQe.ULf1(60736))
			{
				editor = new Fccr.wccx(this.Diagram, this.selectedAction, this.Client);
			}
			else if (typeName == lLQ0.ELQe.ULf1(4928))
			{
				editor = new hN70.tN7e(this.Diagram, this.selectedAction, this.Client);
			}

			// An unrecognised type name ends in an exception. Its message includes the action's
			// type name and the name of its map.
			if (editor == null)
			{
				BIpd.yIpt map = this.selectedAction.IxMap.GyV4();
				string mapName = map.TypeName;
				eI6b.FI6j typedMap = (object)map as eI6b.FI6j;
				if (typedMap != null)
				{
					// When the map is an FI6j, the message uses its ActualTypeName joined to its
					// LI8Q value instead of the plain TypeName.
					mapName = string.Concat(typedMap.ActualTypeName, lLQ0.ELQe.ULf1(87758), typedMap.LI8Q());
				}
				throw new Exception(string.Concat(lLQ0.ELQe.ULf1(184134), this.selectedAction.TypeName, lLQ0.ELQe.ULf1(184172), mapName));
			}
			// Reached only after an editor was built; it replaces the disposed content.
			this.editorHost.Content = editor;
		}

		private void OnNodeEdited(object sender, V15o.N15m<R1w1.D1wy> e)
		{
			// Commits each node edit to the model as soon as the tree raises it.
			e.Value.Commit();
		}

		private qsM.MsA Client
		{
			get
			{
				return this.client;
			}
		}

		private TycJ.pyc8 Model
		{
			get
			{
				return this.model;
			}
		}

		private IxCase IxCase
		{
			get
			{
				return this.ixCase;
			}
		}

		/// <summary>
		/// Passes reads and writes straight through to the case tree's diagram.
		/// </summary>
		private SIDp.xID2 TreeDiagram
		{
			get
			{
				return this.caseTree.xg97();
			}
			set
			{
				this.caseTree.Yg9D(value);
			}
		}

		private SIDp.xID2 Diagram
		{
			get
			{
				// Uses the tree's diagram when it has one. Otherwise it resolves the package that
				// owns the case and reads that package's Diagram.
				if (this.TreeDiagram != null)
				{
					return this.TreeDiagram;
				}
				Guid packageId = this.IxCase.FORD().kFra();
				cOam.GOad owner;
				// A subpackage is looked up in the client's GLnl collection by its kFra id, with
				// an empty Guid as the second key. Any other package is used directly.
				if (this.IxCase.FORD().IsSubPackage)
				{
					owner = this.Client.GLnl()[packageId, default(Guid)];
				}
				else
				{
					owner = this.IxCase.FORD();
				}
				// A direct cast, so an owner that is not a gyUo throws InvalidCastException
				// instead of returning null.
				return ((oyUQ.gyUo)(object)owner).Diagram;
			}
		}

		/// <summary>
		/// Public read and write access to resultAction, with no extra logic in either accessor.
		/// </summary>
		public IxAction ResultAction
		{
			get
			{
				return this.resultAction;
			}
			set
			{
				this.resultAction = value;
			}
		}
	}
}
