/*
 * Builds and drives an editor pane for one IxCase. The pane has a header with a case label, a
 * description box and if/else options, and below it three areas: a picker of action types, a tree
 * of the case's actions and a host for the selected action's settings. Picking a type creates a
 * matching IxAction, inserts it under the case node through Editor, and selects the new node in
 * the tree. Selecting a tree node disposes the current settings content and shows a panel chosen
 * by the action's TypeName. The handlers all use controls that BuildLayout creates, so BuildLayout
 * has to run before any of them fire.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Interaction;

namespace TALRELIA
{
    public partial class YMt : mEc.hEL
    {
        private cwp.AwM _headerPanel;
        private eCr.MCy _caseNameLabel;
        private nCs.HCP _descriptionTextBox;
        private sWC.MWO _ifOption;
        private sWC.MWO _elseOption;
        /// <summary>
        /// Unlike the tree and settings grids, this grid is kept as a field rather than a local of
        /// BuildLayout.
        /// </summary>
        private GridDefinitions.GridDefinition _actionPickerGrid;
        private eCr.MCy _actionPickerLabel;
        private kWb.uWV _actionPickerScroller;
        private bkx.ykb _actionPicker;
        private eCr.MCy _actionTreeLabel;
        private kWb.uWV _actionTreeScroller;
        private Mkh.gkk _actionTree;
        private eCr.MCy _actionSettingsLabel;
        /// <summary>
        /// Its content is replaced on every tree selection: either the empty panel or a settings
        /// panel built for the selected action.
        /// </summary>
        private sO9.UIBase _actionSettingsHost;
        /// <summary>
        /// Reused whenever the selection is not an IxAction, so its label text is rewritten each
        /// time rather than rebuilt.
        /// </summary>
        private sO9.UIBase _emptySettingsPanel;
        private eCr.MCy _emptySettingsLabel;
        /// <summary>
        /// Read only when building the settings panel for the move-widget action type.
        /// </summary>
        private readonly Quaratia.Constants.IxEventType _eventType;
        /// <summary>
        /// Recomputed from the tree selection in OnActionSelected; null when the selected node does
        /// not map to an IxAction.
        /// </summary>
        private IxAction _selectedAction;
        /// <summary>
        /// Optional node id that OnLoaded selects in the tree; with no value, OnLoaded only focuses
        /// the tree.
        /// </summary>
        private readonly Guid? _initialSelection;
        private readonly iej.eew _client;
        private readonly y90.h9Q _editor;
        private readonly IxCase _ixCase;
        /// <summary>
        /// Stored by uGsm and returned by UGs9 only; no picker or tree handler reads or writes it,
        /// so it is separate from _selectedAction.
        /// </summary>
        private IxAction _action;

        /// <summary>
        /// Creates every control, wires their handlers and nests them bottom-up, so each container
        /// gets its children only after they exist; the root grid becomes Content last.
        /// </summary>
        private void BuildLayout()
        {
            GridDefinitions.GridDefinition rootGrid = new GridDefinitions.GridDefinition();
            rootGrid.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
            // Two sizes pair with the two children added at the end: the header takes Fit, so it
            // shrinks to its content, and the body takes the Star share of what remains.
            rootGrid.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Star });
            rootGrid.eYjO(5d);

            // The null argument gives the panel no initial children; the four header controls are
            // added near the end of this method.
            _headerPanel = new cwp.AwM(true, 0d, true, (IEnumerable<Qw3.kwG>)null);
            _headerPanel.Vertical = false;
            _headerPanel.PYL2(new NrVy.prKz(10d, 10d, 10d, 5d));
            _headerPanel.NYxC(5d);

            _caseNameLabel = new eCr.MCy("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            // Initial label text; the string comes from the fraD.xraI.qESJ lookup by number, as do
            // all fixed texts here.
            _caseNameLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(179326));
            _caseNameLabel.PYL2(new NrVy.prKz(0d, 3d, 0d, 0d));
            _caseNameLabel.bYLx(true);

            _descriptionTextBox = new nCs.HCP();
            _descriptionTextBox.Width = 300d;
            // Every text change goes straight to IxCase.Description through OnDescriptionChanged,
            // with no separate save step.
            _descriptionTextBox.uq8N(new EventHandler(OnDescriptionChanged));

            _ifOption = new sWC.MWO();
            // Same lookup as the no-condition text in UpdateConditionOptions, so the option starts
            // in the state that method sets when IxCase.Condition is null.
            _ifOption.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(92852));
            _ifOption.PYL2(new NrVy.prKz(10d, 0d, 0d, 0d));
            _ifOption.bYLx(true);
            _ifOption.eYmH(new EventHandler<P57.H55>(OnIfOptionChanged));

            _elseOption = new sWC.MWO();
            _elseOption.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(179348));
            _elseOption.PYL2(new NrVy.prKz(5d, 0d, 0d, 0d));
            _elseOption.bYLx(true);
            _elseOption.eYmH(new EventHandler<P57.H55>(OnElseOptionChanged));

            GridDefinitions.GridDefinition bodyGrid = new GridDefinitions.GridDefinition();
            // Three sizes for the three children added later: the picker grid fits its own fixed
            // 220 width, and the tree and settings grids split the rest 4:5. For example, 900
            // units left after the picker give the tree 400 and the settings area 500.
            bodyGrid.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Proportional(4d, double.MinValue, double.MaxValue), GridSizing.GridSize.Proportional(5d, double.MinValue, double.MaxValue) });
            bodyGrid.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
            bodyGrid.PYL2(new NrVy.prKz(10d, 0d, 10d, 5d));
            bodyGrid.eYjO(10d);

            _actionPickerGrid = new GridDefinitions.GridDefinition();
            // A single fixed 220 size, so the picker area keeps that width whatever the window
            // size.
            _actionPickerGrid.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Fixed(220d, double.MinValue) });
            // The label row fits its text and the scroller takes the remaining height; the tree
            // and settings grids use the same pattern.
            _actionPickerGrid.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Star });
            _actionPickerGrid.eYjO(5d);

            _actionPickerLabel = new eCr.MCy("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            _actionPickerLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(179382));
            _actionPickerLabel.PYL2(new NrVy.prKz(0d, 3d, 0d, 3d));

            _actionPickerScroller = new kWb.uWV();
            _actionPickerScroller.YY3C(false);

            _actionPicker = new bkx.ykb();
            _actionPicker.WZ2(true);
            _actionPicker.xFEv(fraD.xraI.qESJ(31478));
            // OnActionPicked turns the chosen entry into a new action in the tree.
            _actionPicker.K72i(new EventHandler<bkx.ykb.Jag>(OnActionPicked));

            GridDefinitions.GridDefinition treeGrid = new GridDefinitions.GridDefinition();
            treeGrid.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
            treeGrid.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Star });
            treeGrid.eYjO(5d);
            treeGrid.PYL2(new NrVy.prKz(0d, 0d, 0d, 0d));

            _actionTreeLabel = new eCr.MCy("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            _actionTreeLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(179426));
            _actionTreeLabel.PYL2(new NrVy.prKz(0d, 3d, 0d, 3d));

            _actionTreeScroller = new kWb.uWV();
            _actionTreeScroller.PYL2(new NrVy.prKz(0d));
            _actionTreeScroller.YY3C(false);
            _actionTreeScroller.UY3z(true);

            _actionTree = new Mkh.gkk();
            _actionTree.iYUB(true);
            // The tree is given the same qESJ(31478) string as the picker and the settings host.
            _actionTree.xFEv(fraD.xraI.qESJ(31478));
            _actionTree.gZ7(Quaratia.Platform.TreeNodeFit.Wrap);
            // Three tree handlers are added here; Dispose removes these same three before base
            // disposal.
            _actionTree.NZN(new EventHandler(OnActionSelected));
            _actionTree.h7qc(new EventHandler(OnTreeSelectionChanged));
            // Accepting a selection commits the edited value carried in the event arguments; see
            // OnAcceptSelection.
            _actionTree.zjQb(new EventHandler<C5a.j5B<CL3.EditBase>>(OnAcceptSelection));

            GridDefinitions.GridDefinition settingsGrid = new GridDefinitions.GridDefinition();
            settingsGrid.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
            settingsGrid.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Star });
            settingsGrid.eYjO(5d);
            settingsGrid.PYL2(new NrVy.prKz(0d, 0d, 0d, 0d));

            _actionSettingsLabel = new eCr.MCy("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            _actionSettingsLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(179462));
            _actionSettingsLabel.PYL2(new NrVy.prKz(0d, 3d, 0d, 3d));

            // Stretches both ways, with a default margin, so the settings panels swapped into it
            // fill their grid cell.
            _actionSettingsHost = new sO9.UIBase(Quaratia.Platform.LayoutAlignment.Stretch, Quaratia.Platform.LayoutAlignment.Stretch, default(NrVy.prKz));
            _actionSettingsHost.iYQg(Quaratia.Platform.BorderStyle.FixedSingle);
            _actionSettingsHost.xFEv(fraD.xraI.qESJ(31478));

            _emptySettingsPanel = new sO9.UIBase(Quaratia.Platform.LayoutAlignment.Stretch, Quaratia.Platform.LayoutAlignment.Stretch, default(NrVy.prKz));
            // Unlike the host, the empty panel aligns to the top, so its one label sits at the top
            // of the bordered area.
            _emptySettingsPanel.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Near;
            _emptySettingsPanel.Padding = new NrVy.prKz(5d);

            _emptySettingsLabel = new eCr.MCy("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            // Starts with an empty text; OnActionSelected writes either a lookup message or the
            // action's TypeName into it.
            _emptySettingsLabel.Text = DfF.nf1.i2JE("");

            _actionPickerScroller.Content = _actionPicker;
            _actionTreeScroller.Content = _actionTree;
            _emptySettingsPanel.lYUx(_emptySettingsLabel, true);
            // The host starts by showing the empty panel until a tree selection puts a settings
            // panel in its place.
            _actionSettingsHost.lYUx(_emptySettingsPanel, true);
            settingsGrid.LYU6(new Qw3.kwG[] { _actionSettingsLabel, _actionSettingsHost });
            treeGrid.LYU6(new Qw3.kwG[] { _actionTreeLabel, _actionTreeScroller });
            _actionPickerGrid.LYU6(new Qw3.kwG[] { _actionPickerLabel, _actionPickerScroller });
            bodyGrid.LYU6(new Qw3.kwG[] { _actionPickerGrid, treeGrid, settingsGrid });
            _headerPanel.LYU6(new Qw3.kwG[] { _caseNameLabel, _descriptionTextBox, _ifOption, _elseOption });
            rootGrid.LYU6(new Qw3.kwG[] { _headerPanel, bodyGrid });
            // Setting Content last means the whole tree of controls is attached in one step.
            Content = rootGrid;
        }

        private Guid? InitialSelection
        {
            get { return _initialSelection; }
        }

        /// <summary>
        /// Guarded so it can be called even when the tree has not been created yet; otherwise it
        /// passes straight to the tree's dFdO.
        /// </summary>
        public void EGsc()
        {
            if (this._actionTree != null)
                this._actionTree.dFdO();
        }

        private void OnValidationRequested(object sender, f5i.F5X e)
        {
            // Passes null to the tree's dFIp whenever validation is requested; the event arguments
            // are not read.
            _actionTree.dFIp(null);
        }

        private void OnLoaded(object sender, EventArgs e)
        {
            // The node is found through DfY from the stored id, then handed to jZY, and wfB is
            // called afterwards. Focus moves to the tree in both cases.
            Guid? selection = InitialSelection;
            if (selection.HasValue)
            {
                _actionTree.jZY(_actionTree.DfY(InitialSelection.Value));
                _actionTree.wfB();
            }
            _actionTree.Focus();
        }

        /// <summary>
        /// Detaches the three tree handlers added in BuildLayout, using new delegates that compare
        /// equal to the originals, before the base class disposes.
        /// </summary>
        public override void Dispose()
        {
            _actionTree.BZ0(new EventHandler(OnActionSelected));
            _actionTree.U7qI(new EventHandler(OnTreeSelectionChanged));
            _actionTree.XjQN(new EventHandler<C5a.j5B<CL3.EditBase>>(OnAcceptSelection));
            base.Dispose();
        }

        /// <summary>
        /// Keeps the header options in step with IxCase.Condition. With a condition, the if option
        /// gets different text and the else option is shown; without one, the else option is hidden
        /// and the if text goes back to its initial value from BuildLayout.
        /// </summary>
        private void UpdateConditionOptions()
        {
            if (IxCase.Condition != null)
            {
                _ifOption.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(179590));
                _elseOption.Visible = true;
                return;
            }
            _ifOption.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(92852));
            _elseOption.Visible = false;
        }

        private void OnDescriptionChanged(object sender, EventArgs e)
        {
            IxCase.Description = _descriptionTextBox.Text;
        }

        /// <summary>
        /// Both the tree's selection-changed event and the if option defer to dGsR.
        /// </summary>
        private void OnTreeSelectionChanged(object sender, EventArgs e) => dGsR();

        private void OnIfOptionChanged(object sender, P57.H55 e) => dGsR();

        /// <summary>
        /// Choosing the else option removes the case's condition and then refreshes the options,
        /// which hides the else option again.
        /// </summary>
        private void OnElseOptionChanged(object sender, P57.H55 e)
        {
            IxCase.Condition = null;
            UpdateConditionOptions();
        }

        /// <summary>
        /// Maps the picked entry's type string to a new IxAction. Each branch passes Editor.TngZ()
        /// to the action constructor, and several strings lead to the same action. The new action
        /// is then inserted into the tree after the current selection.
        /// </summary>
        private void OnActionPicked(object sender, bkx.ykb.Jag e)
        {
            IxAction action = null;
            string actionType = e.qOPx();
            // Two picker strings both give a frame link with LinkType.Frame; the window-link
            // branches below differ only in their LinkType value.
            if (actionType == fraD.xraI.qESJ(58510) || actionType == fraD.xraI.qESJ(58442))
            {
                action = new IxLinkFrameAction(Editor.TngZ(), LinkType.Frame);
            }
            else if (actionType == fraD.xraI.qESJ(58588))
            {
                action = new IxLinkFrameAction(Editor.TngZ(), LinkType.ParentFrame);
            }
            else if (actionType == fraD.xraI.qESJ(58018) || actionType == fraD.xraI.qESJ(58088))
            {
                action = new IxLinkWindowAction(Editor.TngZ(), LinkType.Current);
            }
            else if (actionType == fraD.xraI.qESJ(58230))
            {
                action = new IxLinkWindowAction(Editor.TngZ(), LinkType.Popup);
            }
            else if (actionType == fraD.xraI.qESJ(58298))
            {
                action = new IxLinkWindowAction(Editor.TngZ(), LinkType.Parent);
            }
            else if (actionType == fraD.xraI.qESJ(58160))
            {
                action = new IxLinkWindowAction(Editor.TngZ(), LinkType.New);
            }
            else if (actionType == fraD.xraI.qESJ(58368))
            {
                action = new IxCloseCurrentAction(Editor.TngZ());
            }
            else if (actionType == fraD.xraI.qESJ(1564) || actionType == fraD.xraI.qESJ(1640) || actionType == fraD.xraI.qESJ(59388))
            {
                // For these three strings the picked string itself is passed as the function of
                // the set-function action.
                action = new IxActionSetFunction(Editor.TngZ(), e.qOPx());
            }
            else if (actionType == fraD.xraI.qESJ(59436))
            {
                // Here the function is fixed to qESJ(1534) rather than the picked string, and the
                // default literal is set as well.
                IxActionSetFunction setFunction = new IxActionSetFunction(Editor.TngZ(), fraD.xraI.qESJ(1534));
                setFunction.DefaultLiteralValue = fraD.xraI.qESJ(1678);
                action = setFunction;
            }
            else if (actionType == fraD.xraI.qESJ(1534) || actionType == fraD.xraI.qESJ(59466) || actionType == fraD.xraI.qESJ(59564) || actionType == fraD.xraI.qESJ(59512))
            {
                IxActionSetFunction setFunction = new IxActionSetFunction(Editor.TngZ(), fraD.xraI.qESJ(1534));
                setFunction.DefaultLiteralValue = fraD.xraI.qESJ(1678);
                string pickedType = e.qOPx();
                // Every string in this group starts with the qESJ(1678) literal, and two of them
                // replace it. For example, picking qESJ(59512) sets the literal to qESJ(1678)
                // first and then to qESJ(61790).
                if (pickedType == fraD.xraI.qESJ(59512))
                    setFunction.DefaultLiteralValue = fraD.xraI.qESJ(61790);
                else if (pickedType == fraD.xraI.qESJ(59564))
                    setFunction.DefaultLiteralValue = fraD.xraI.qESJ(1690);
                action = setFunction;
            }
            else if (actionType == fraD.xraI.qESJ(58920) || actionType == fraD.xraI.qESJ(4638))
            {
                // The show, hide and toggle branches differ only in FadeActionType; each also gets
                // a value from Gei.deX.FIg(), as do the panel-state, move, rotate, size and
                // opacity actions.
                action = new IxFadeWidgetAction(Editor.TngZ(), FadeActionType.Show, Gei.deX.FIg());
            }
            else if (actionType == fraD.xraI.qESJ(58988))
            {
                action = new IxFadeWidgetAction(Editor.TngZ(), FadeActionType.Hide, Gei.deX.FIg());
            }
            else if (actionType == fraD.xraI.qESJ(59056))
            {
                action = new IxFadeWidgetAction(Editor.TngZ(), FadeActionType.Toggle, Gei.deX.FIg());
            }
            else if (actionType == fraD.xraI.qESJ(58668))
            {
                action = new IxSetPanelStateAction(Editor.TngZ(), Gei.deX.FIg());
            }
            else if (actionType == fraD.xraI.qESJ(59224) || actionType == fraD.xraI.qESJ(59148))
            {
                // The true or false flag is what separates these two picker groups; the
                // tree-expand, data-set edit and fire-events branches use the same pattern.
                action = new IxSetPanelOrderAction(Editor.TngZ(), true);
            }
            else if (actionType == fraD.xraI.qESJ(59308))
            {
                action = new IxSetPanelOrderAction(Editor.TngZ(), false);
            }
            else if (actionType == fraD.xraI.qESJ(59672))
            {
                action = new IxScrollToWidgetAction(Editor.TngZ());
            }
            else if (actionType == fraD.xraI.qESJ(60062))
            {
                action = new IxSetFocusOnWidgetAction(Editor.TngZ());
            }
            else if (actionType == fraD.xraI.qESJ(4708))
            {
                action = new IxMoveWidgetAction(Editor.TngZ(), Gei.deX.FIg());
            }
            else if (actionType == fraD.xraI.qESJ(4778))
            {
                action = new IxRotateWidgetAction(Editor.TngZ(), Gei.deX.FIg());
            }
            else if (actionType == fraD.xraI.qESJ(4852))
            {
                action = new IxSetWidgetSizeAction(Editor.TngZ(), Gei.deX.FIg());
            }
            else if (actionType == fraD.xraI.qESJ(4928))
            {
                action = new IxSetOpacityAction(Editor.TngZ(), Gei.deX.FIg());
            }
            else if (actionType == fraD.xraI.qESJ(59606))
            {
                action = new IxSetImageAction(Editor.TngZ());
            }
            else if (actionType == fraD.xraI.qESJ(59818) || actionType == fraD.xraI.qESJ(59908))
            {
                action = new IxEnableDisableWidgetsAction(Editor.TngZ(), EnableActionType.Enable);
            }
            else if (actionType == fraD.xraI.qESJ(59984))
            {
                action = new IxEnableDisableWidgetsAction(Editor.TngZ(), EnableActionType.Disable);
            }
            else if (actionType == fraD.xraI.qESJ(59750))
            {
                action = new IxSetAdaptiveViewAction(Editor.TngZ());
            }
            else if (actionType == fraD.xraI.qESJ(60144) || actionType == fraD.xraI.qESJ(60230))
            {
                action = new IxExpandCollapseTreeAction(Editor.TngZ(), true);
            }
            else if (actionType == fraD.xraI.qESJ(60306))
            {
                action = new IxExpandCollapseTreeAction(Editor.TngZ(), false);
            }
            else if (actionType == fraD.xraI.qESJ(60386))
            {
                action = new IxModifyDataSetEditItemsAction(Editor.TngZ(), true);
            }
            else if (actionType == fraD.xraI.qESJ(60488))
            {
                action = new IxModifyDataSetEditItemsAction(Editor.TngZ(), false);
            }
            else if (actionType == fraD.xraI.qESJ(60600))
            {
                action = new IxAddItemsToDataSetAction(Editor.TngZ());
            }
            else if (actionType == fraD.xraI.qESJ(60684))
            {
                action = new IxDeleteItemsFromDataSetAction(Editor.TngZ());
            }
            else if (actionType == fraD.xraI.qESJ(60778))
            {
                action = new IxUpdateItemsInDataSetAction(Editor.TngZ());
            }
            else if (actionType == fraD.xraI.qESJ(60876))
            {
                action = new IxSetRepeaterToDataSetAction(Editor.TngZ());
            }
            else if (actionType == fraD.xraI.qESJ(60966))
            {
                action = new IxAddFilterToRepeaterAction(Editor.TngZ());
            }
            else if (actionType == fraD.xraI.qESJ(61054))
            {
                action = new IxRemoveFilterFromRepeaterAction(Editor.TngZ());
            }
            else if (actionType == fraD.xraI.qESJ(61152))
            {
                action = new IxAddSortToRepeaterAction(Editor.TngZ());
            }
            else if (actionType == fraD.xraI.qESJ(61236))
            {
                action = new IxRemoveSortFromRepeaterAction(Editor.TngZ());
            }
            else if (actionType == fraD.xraI.qESJ(61330))
            {
                action = new IxSetRepeaterToPageAction(Editor.TngZ());
            }
            else if (actionType == fraD.xraI.qESJ(61414))
            {
                action = new IxSetItemsPerRepeaterPageAction(Editor.TngZ());
            }
            else if (actionType == fraD.xraI.qESJ(61508))
            {
                action = new IxRefreshRepeaterAction(Editor.TngZ());
            }
            else if (actionType == fraD.xraI.qESJ(61588))
            {
                action = new IxOtherAction(Editor.TngZ());
            }
            else if (actionType == fraD.xraI.qESJ(61648))
            {
                action = new IxFireEventsAction(Editor.TngZ(), true);
            }
            else if (actionType == fraD.xraI.qESJ(61720))
            {
                action = new IxFireEventsAction(Editor.TngZ(), false);
            }
            else if (actionType == fraD.xraI.qESJ(2280))
            {
                action = new IxWaitAction(Editor.TngZ());
            }

            // The insertion point is the tree's current node from fZq, or, when that is null, a
            // node that FHt.jHD.Q2eO takes from the tree's children.
            jVJ.OVo insertAfter = _actionTree.fZq();
            if (insertAfter == null)
                insertAfter = FHt.jHD.Q2eO<jVJ.OVo>(_actionTree.Children);
            s9X.g9f caseNode = Editor.SgJm(IxCase);
            // By default the new action goes right after the insertion node. If that node's pjU0()
            // is the case node itself, the index comes from caseNode.tguf() instead.
            int index = insertAfter.GetIndex() + 1;
            if (((snF.Un1)insertAfter).pjU0() == caseNode)
                index = caseNode.tguf();
            // Editor creates the node for the action under the case node at the computed index;
            // the tree then receives the new node's vngU() through zTO and IZl before it regains
            // focus.
            s9X.g9f actionNode = Editor.SgJf(null, caseNode, index, action);
            _actionTree.zTO(actionNode.vngU());
            _actionTree.IZl(actionNode.vngU());
            _actionTree.Focus();
        }

        /// <summary>
        /// Rebuilds the settings area for the tree's current selection. The old content is disposed
        /// first, then either the empty panel or a new panel for the action's TypeName takes its
        /// place.
        /// </summary>
        private void OnActionSelected(object sender, EventArgs e)
        {
            _actionSettingsHost.Content.Dispose();
            s9X.g9f selectedNode = _actionTree.xjQ6();
            // agJs maps the node to its model object; anything that is not an IxAction, and a
            // missing selection, both give null and lead to the empty panel.
            _selectedAction = selectedNode != null ? Editor.agJs(selectedNode) as IxAction : null;
            if (_selectedAction == null)
            {
                _emptySettingsLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(179622));
                _actionSettingsHost.Content = _emptySettingsPanel;
                return;
            }

            _emptySettingsLabel.Text = _selectedAction.TypeName;
            sO9.UIBase settingsPanel = null;
            string typeName = _selectedAction.TypeName;
            // TypeName is compared against the same qESJ lookup, so some numbers here also appear
            // in OnActionPicked. Most panels receive Diagram, the action and Client, and a few
            // take only the cast action.
            if (typeName == fraD.xraI.qESJ(58018))
            {
                settingsPanel = new zpG.Opq((IxLinkWindowAction)_selectedAction, Client);
            }
            else if (typeName == fraD.xraI.qESJ(58442))
            {
                settingsPanel = new zp9.mpR(Diagram, (IxLinkFrameAction)_selectedAction, Client);
            }
            else if (typeName == fraD.xraI.qESJ(61720))
            {
                IxFireEventsAction fireEventsAction = (IxFireEventsAction)_selectedAction;
                // Fire-events actions get one of two panels, chosen by their Raised flag.
                if (fireEventsAction.Raised)
                    settingsPanel = new SMd.rM3(Client, Diagram, fireEventsAction);
                else
                    settingsPanel = new wMJ.yMo(Diagram, fireEventsAction, Client);
            }
            else if (typeName == fraD.xraI.qESJ(59672))
            {
                settingsPanel = new Gpm.Opp(Diagram, _selectedAction, Client);
            }
            else if (typeName == fraD.xraI.qESJ(60778))
            {
                settingsPanel = new Xm2.VmC(Diagram, _selectedAction, Client);
            }
            else if (typeName == fraD.xraI.qESJ(60144))
            {
                settingsPanel = new Kpn.xpx(Diagram, _selectedAction, Client);
            }
            else if (typeName == fraD.xraI.qESJ(58668))
            {
                settingsPanel = new Nmy.epz(Diagram, _selectedAction, Client);
            }
            else if (typeName == fraD.xraI.qESJ(60684))
            {
                settingsPanel = new oml.Vmj(Diagram, _selectedAction, Client);
            }
            else if (typeName == fraD.xraI.qESJ(59148))
            {
                settingsPanel = new npw.QpW(Diagram, _selectedAction, Client);
            }
            else if (typeName == fraD.xraI.qESJ(61588))
            {
                settingsPanel = new hMG.MMq((IxOtherAction)_selectedAction);
            }
            else if (typeName == fraD.xraI.qESJ(61152))
            {
                settingsPanel = new hmM.AddCasesDialog(Diagram, _selectedAction, Client);
            }
            else if (typeName == fraD.xraI.qESJ(60966))
            {
                settingsPanel = new Umm.gmp(Diagram, _selectedAction, Client);
            }
            else if (typeName == fraD.xraI.qESJ(91430))
            {
                settingsPanel = new FQy.emz(Diagram, _selectedAction, Client);
            }
            else if (typeName == fraD.xraI.qESJ(60062))
            {
                settingsPanel = new Lp0.SpQ(Diagram, _selectedAction, Client);
            }
            else if (typeName == fraD.xraI.qESJ(4852))
            {
                settingsPanel = new jmK.fmN(Diagram, _selectedAction, Client);
            }
            else if (typeName == fraD.xraI.qESJ(61054))
            {
                settingsPanel = new tmu.Fm6(Diagram, _selectedAction, Client);
            }
            else if (typeName == fraD.xraI.qESJ(60600))
            {
                settingsPanel = new hm5.KmF(Diagram, _selectedAction, Client);
            }
            else if (typeName == fraD.xraI.qESJ(4928))
            {
                settingsPanel = new qMX.CMf(Diagram, _selectedAction, Client);
            }
            else if (typeName == fraD.xraI.qESJ(58368))
            {
                settingsPanel = new PpH.LpU();
            }
            else if (typeName == fraD.xraI.qESJ(59606))
            {
                settingsPanel = new vp8.ppa(Diagram, _selectedAction, Client);
            }
            else if (typeName == fraD.xraI.qESJ(61414))
            {
                settingsPanel = new emY.nmi(Diagram, _selectedAction, Client);
            }
            else if (typeName == fraD.xraI.qESJ(59750))
            {
                settingsPanel = new KpY.npi((IxSetAdaptiveViewAction)_selectedAction, Client, N9O.N97.AdaptiveViewSet(Diagram));
            }
            else if (typeName == fraD.xraI.qESJ(2280))
            {
                settingsPanel = new jM9.rMR((IxWaitAction)_selectedAction);
            }
            else if (typeName == fraD.xraI.qESJ(59818))
            {
                settingsPanel = new jpK.QpN(Diagram, _selectedAction, Client);
            }
            else if (typeName == fraD.xraI.qESJ(4708))
            {
                settingsPanel = new Tmk.LmA(Diagram, _selectedAction, _eventType, Client);
            }
            else if (typeName == fraD.xraI.qESJ(61508))
            {
                settingsPanel = new TmH.QmU(Diagram, _selectedAction, Client);
            }
            else if (typeName == fraD.xraI.qESJ(4778))
            {
                settingsPanel = new zpP.Qp4(Diagram, _selectedAction, Client);
            }
            else if (typeName == fraD.xraI.qESJ(92418))
            {
                IxActionSetFunction setFunction = (IxActionSetFunction)_selectedAction;
                // Set-function actions get one of two panels, depending on whether their
                // SetFunction equals qESJ(59388), one of the strings the picker passes straight
                // through.
                if (setFunction.SetFunction == fraD.xraI.qESJ(59388))
                    settingsPanel = new wM5.TMF(Client, Diagram, setFunction);
                else
                    settingsPanel = new MpZ.xpB(Client, Diagram, setFunction);
            }
            else if (typeName == fraD.xraI.qESJ(4638))
            {
                settingsPanel = new wmg.fmS(Diagram, _selectedAction, Client);
            }
            else if (typeName == fraD.xraI.qESJ(61236))
            {
                settingsPanel = new kmd.xm3(Diagram, _selectedAction, Client);
            }
            else if (typeName == fraD.xraI.qESJ(61330))
            {
                settingsPanel = new nm1.Umc(Diagram, _selectedAction, Client);
            }
            else if (typeName == fraD.xraI.qESJ(60876))
            {
                settingsPanel = new umD.amI(Diagram, _selectedAction, Client);
            }

            // A TypeName matched by no branch ends in an exception whose message includes the
            // action's TypeName and the name of its mapped type.
            if (settingsPanel == null)
            {
                gR7.TR5 mappedType = _selectedAction.IxMap.Ig1J();
                string mappedTypeName = mappedType.TypeName;
                FRF.sR1 specificType = mappedType as FRF.sR1;
                // For mapped types of class FRF.sR1, the reported name is built from
                // ActualTypeName, a qESJ(88286) separator and YgOD(), instead of the plain
                // TypeName.
                if (specificType != null)
                    mappedTypeName = string.Concat(specificType.ActualTypeName, fraD.xraI.qESJ(88286), specificType.YgOD());
                throw new Exception(string.Concat(fraD.xraI.qESJ(179676), _selectedAction.TypeName, fraD.xraI.qESJ(179714), mappedTypeName));
            }

            _actionSettingsHost.Content = settingsPanel;
        }

        private void OnAcceptSelection(object sender, C5a.j5B<CL3.EditBase> e)
        {
            // Commits the value carried by the event; no other state of this pane is changed.
            e.Value.Commit();
        }

        private iej.eew Client
        {
            get { return _client; }
        }

        private y90.h9Q Editor
        {
            get { return _editor; }
        }

        private IxCase IxCase
        {
            get { return _ixCase; }
        }

        /// <summary>
        /// Reads and writes the diagram held by the tree control itself.
        /// </summary>
        private mRL.NRt TreeDiagram
        {
            get { return _actionTree.T7go(); }
            set { _actionTree.i7gK(value); }
        }

        /// <summary>
        /// Prefers the tree's own diagram. Failing that, it uses the package from IxCase.TngZ()
        /// when that is not a sub-package, or otherwise looks it up in Client.HF3S() by the package
        /// id and a default Guid, then reads that package's Diagram.
        /// </summary>
        private mRL.NRt Diagram
        {
            get
            {
                if (TreeDiagram != null)
                    return TreeDiagram;

                // The id is computed in both cases but used only in the sub-package lookup.
                Guid packageId = IxCase.TngZ().PFVq();
                SzW.rz2 package;
                if (!IxCase.TngZ().IsSubPackage)
                    package = IxCase.TngZ();
                else
                    package = Client.HF3S()[packageId, default(Guid)];
                return ((E92.f9C)package).Diagram;
            }
        }

        public IxAction UGs9()
        {
            return _action;
        }

        /// <summary>
        /// Replaces the stored action that UGs9 returns; it does not update the tree, the picker or
        /// the settings host.
        /// </summary>
        public void uGsm(IxAction action)
        {
            _action = action;
        }
    }
}
