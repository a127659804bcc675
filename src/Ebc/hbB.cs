/*
 * Builds and runs an editor panel for one IxCase. A top row edits the case's description and
 * condition. A three-column body holds an action picker, a tree of the case's actions and an
 * editor for the selected action. In InitializeComponent the picker column gets a fixed width of
 * 220, and the tree and editor columns split the remaining width in a 4:5 ratio. Picking an entry
 * builds a new IxAction, inserts it into the case model through CaseModel and selects it in the
 * tree; each tree selection change then disposes the hosted editor and hosts one chosen by the
 * selected action's TypeName.
 */
using System;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform;

namespace Ebc
{
    public partial class hbB : H4h.k4c
    {
        private VnM.jni _descriptionStack;
        private V0H.TextLabel _descriptionLabel;
        private P0y.H0b _descriptionBox;
        private Eff.wfO _conditionToggle;
        private Eff.wfO _clearConditionToggle;
        /// <summary>
        /// Body column with the fixed 220 width; it stacks _actionPickerLabel above the scroll
        /// viewer that holds _actionPicker.
        /// </summary>
        private global::MelsaVan.Models.Grid.GridTrackSizeList _actionPickerPanel;
        private V0H.TextLabel _actionPickerLabel;
        private wfu.Ofq _actionPickerScroll;
        private NTq.VT7 _actionPicker;
        private V0H.TextLabel _actionTreeLabel;
        private wfu.Ofq _actionTreeScroll;
        private uTC.ETT _actionTree;
        private V0H.TextLabel _editorLabel;
        /// <summary>
        /// Hosts exactly one editor at a time. OnSelectedActionChanged disposes its content and
        /// replaces it with either a type-specific editor or _emptyEditorHost.
        /// </summary>
        private Tto.JnPProvider _editorHost;
        /// <summary>
        /// Placeholder hosted when no action is selected. It wraps _emptyEditorLabel, whose text
        /// OnSelectedActionChanged rewrites on every selection change.
        /// </summary>
        private Tto.JnPProvider _emptyEditorHost;
        private V0H.TextLabel _emptyEditorLabel;
        /// <summary>
        /// Read only when a move editor is built in OnSelectedActionChanged. No other editor
        /// receives it.
        /// </summary>
        private readonly IxEventType _eventType;
        /// <summary>
        /// Action resolved from the current tree selection. It is null when nothing is selected or
        /// when the selected node does not resolve to an IxAction, and then the placeholder is
        /// shown.
        /// </summary>
        private IxAction _selectedAction;
        /// <summary>
        /// Node to select on load. When it has no value, OnLoaded only focuses the tree.
        /// </summary>
        private readonly Guid? _initialNodeId;
        private readonly hdw.Xdn _client;
        private readonly IFe.lFK _caseModel;
        /// <summary>
        /// The case whose description, condition and action list this panel edits. Every handler
        /// reaches it through the IxCase property.
        /// </summary>
        private readonly IxCase _case;
        /// <summary>
        /// Touched only by OMlT and sMl0; nothing else in this class reads it.
        /// </summary>
        private IxAction _action;

        // Methods
        private void InitializeComponent()
        {
            global::MelsaVan.Models.Grid.GridTrackSizeList outerPanel;
            global::MelsaVan.Models.Grid.GridTrackSizeList bodyPanel;
            global::MelsaVan.Models.Grid.GridTrackSizeList treePanel;
            global::MelsaVan.Models.Grid.GridTrackSizeList editorPanel;
            global::MelsaVan.Models.Grid.GridTrackSizeList panel;

            panel = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            panel.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            panel.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            panel.eshP(5d);
            outerPanel = panel;

            VnM.jni descriptionStack = new VnM.jni(true, 0d, true, (IEnumerable<GnV.JnP>)null);
            descriptionStack.Vertical = false;
            descriptionStack.Margin = new global::Quaratia.RectD(10d, 10d, 10d, 5d);
            descriptionStack.zsCZ(5d);
            _descriptionStack = descriptionStack;

            V0H.TextLabel descriptionLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            descriptionLabel.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(179676));
            descriptionLabel.Margin = new global::Quaratia.RectD(0d, 3d, 0d, 0d);
            descriptionLabel.Qs8T(true);
            _descriptionLabel = descriptionLabel;

            P0y.H0b descriptionBox = new P0y.H0b();
            descriptionBox.Width = 300d;
            _descriptionBox = descriptionBox;
            _descriptionBox.qvzJ(new EventHandler(OnDescriptionChanged));

            Eff.wfO conditionToggle = new Eff.wfO();
            conditionToggle.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(93202));
            conditionToggle.Margin = new global::Quaratia.RectD(10d, 0d, 0d, 0d);
            conditionToggle.Qs8T(true);
            _conditionToggle = conditionToggle;
            _conditionToggle.osDP(new EventHandler<C20.a2t>(OnConditionToggled));

            Eff.wfO clearConditionToggle = new Eff.wfO();
            clearConditionToggle.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(179698));
            clearConditionToggle.Margin = new global::Quaratia.RectD(5d, 0d, 0d, 0d);
            clearConditionToggle.Qs8T(true);
            _clearConditionToggle = clearConditionToggle;
            _clearConditionToggle.osDP(new EventHandler<C20.a2t>(OnClearConditionToggled));

            panel = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            panel.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Proportional(4d, double.MinValue, double.MaxValue), global::MelsaVan.Models.Grid.GridTrackSize.Proportional(5d, double.MinValue, double.MaxValue) });
            panel.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            panel.Margin = new global::Quaratia.RectD(10d, 0d, 10d, 5d);
            panel.eshP(10d);
            bodyPanel = panel;

            panel = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            panel.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fixed(220d, double.MinValue) });
            panel.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            panel.eshP(5d);
            _actionPickerPanel = panel;

            V0H.TextLabel actionPickerLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            actionPickerLabel.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(179732));
            actionPickerLabel.Margin = new global::Quaratia.RectD(0d, 3d, 0d, 3d);
            _actionPickerLabel = actionPickerLabel;

            wfu.Ofq actionPickerScroll = new wfu.Ofq();
            actionPickerScroll.psgq(false);
            _actionPickerScroll = actionPickerScroll;

            NTq.VT7 actionPicker = new NTq.VT7();
            actionPicker.SetDetached(true);
            actionPicker.tCsB(wxDc.FxDB.bJku(31478));
            _actionPicker = actionPicker;
            _actionPicker.zhTd(new EventHandler<NTq.VT7.mDT>(OnActionPicked));

            panel = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            panel.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            panel.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            panel.eshP(5d);
            panel.Margin = new global::Quaratia.RectD(0d, 0d, 0d, 0d);
            treePanel = panel;

            V0H.TextLabel actionTreeLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            actionTreeLabel.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(179776));
            actionTreeLabel.Margin = new global::Quaratia.RectD(0d, 3d, 0d, 3d);
            _actionTreeLabel = actionTreeLabel;

            wfu.Ofq actionTreeScroll = new wfu.Ofq();
            actionTreeScroll.Margin = new global::Quaratia.RectD(0d);
            actionTreeScroll.psgq(false);
            actionTreeScroll.MsgR(true);
            _actionTreeScroll = actionTreeScroll;

            uTC.ETT actionTree = new uTC.ETT();
            actionTree.Ws7G(true);
            actionTree.tCsB(wxDc.FxDB.bJku(31478));
            actionTree.UF4(TreeNodeFit.Wrap);
            _actionTree = actionTree;
            _actionTree.nVv(new EventHandler(OnSelectedActionChanged));
            _actionTree.Hhvl(new EventHandler(OnTreeItemsChanged));
            _actionTree.Et7q(new EventHandler<S2p.ValueEventArgs<global::MelsaVanLib.Edits.CommandEditBase>>(OnTreeEditCommitted));

            panel = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            panel.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            panel.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            panel.eshP(5d);
            panel.Margin = new global::Quaratia.RectD(0d, 0d, 0d, 0d);
            editorPanel = panel;

            V0H.TextLabel editorLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            editorLabel.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(179812));
            editorLabel.Margin = new global::Quaratia.RectD(0d, 3d, 0d, 3d);
            _editorLabel = editorLabel;

            Tto.JnPProvider editorHost = new Tto.JnPProvider(LayoutAlignment.Stretch, LayoutAlignment.Stretch, default(global::Quaratia.RectD));
            editorHost.hs7F(BorderStyle.FixedSingle);
            editorHost.tCsB(wxDc.FxDB.bJku(31478));
            _editorHost = editorHost;

            Tto.JnPProvider emptyEditorHost = new Tto.JnPProvider(LayoutAlignment.Stretch, LayoutAlignment.Stretch, default(global::Quaratia.RectD));
            emptyEditorHost.VerticalAlignment = LayoutAlignment.Near;
            emptyEditorHost.Padding = new global::Quaratia.RectD(5d);
            _emptyEditorHost = emptyEditorHost;

            V0H.TextLabel emptyEditorLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            emptyEditorLabel.Text = hVv.VV2.DT1g("OK");
            _emptyEditorLabel = emptyEditorLabel;

            _actionPickerScroll.Content = _actionPicker;
            _actionTreeScroll.Content = _actionTree;
            _emptyEditorHost.AddControl(_emptyEditorLabel, true);
            _editorHost.AddControl(_emptyEditorHost, true);

            editorPanel.AddControls(new GnV.JnP[] { _editorLabel, _editorHost });
            treePanel.AddControls(new GnV.JnP[] { _actionTreeLabel, _actionTreeScroll });
            _actionPickerPanel.AddControls(new GnV.JnP[] { _actionPickerLabel, _actionPickerScroll });
            bodyPanel.AddControls(new GnV.JnP[] { _actionPickerPanel, treePanel, editorPanel });
            _descriptionStack.AddControls(new GnV.JnP[] { _descriptionLabel, _descriptionBox, _conditionToggle, _clearConditionToggle });
            outerPanel.AddControls(new GnV.JnP[] { _descriptionStack, bodyPanel });
            Content = outerPanel;
        }

        private Guid? InitialNodeId
        {
            get { return _initialNodeId; }
        }

        /// <summary>
        /// The null check turns this into a no-op while _actionTree is unset. The field stays unset
        /// until InitializeComponent assigns it.
        /// </summary>
        public void LMIf()
        {
            uTC.ETT tree = _actionTree;
            if (tree != null)
            {
                tree.QCRL();
            }
        }

        /// <summary>
        /// Clears the tree selection by passing null to QCDk and ignores the event arguments.
        /// </summary>
        private void ClearTreeSelection(object sender, h2J.VariableEventArgs e)
        {
            _actionTree.QCDk(null);
        }

        /// <summary>
        /// Runs the initial selection before focusing, so the tree gets focus with the requested
        /// node already chosen. Without an initial node id, only the focus step runs.
        /// </summary>
        private void OnLoaded(object sender, EventArgs e)
        {
            Guid? nodeId = InitialNodeId;
            if (nodeId.HasValue)
            {
                // y9g looks up the tree item for the stored id, and NFg receives that item. The
                // zHT call follows, after the selection step.
                _actionTree.NFg(_actionTree.y9g(nodeId.Value));
                _actionTree.zHT();
            }
            _actionTree.Focus();
        }

        /// <summary>
        /// Detaches the three tree handlers before the base dispose. New delegate instances can
        /// remove the old handlers because C# delegates compare equal by target and method.
        /// </summary>
        public override void Dispose()
        {
            _actionTree.RemoveSelectedHandler(new EventHandler(OnSelectedActionChanged));
            _actionTree.yhvZ(new EventHandler(OnTreeItemsChanged));
            _actionTree.rt74(new EventHandler<S2p.ValueEventArgs<global::MelsaVanLib.Edits.CommandEditBase>>(OnTreeEditCommitted));
            base.Dispose();
        }

        /// <summary>
        /// Keeps the two toggles consistent with the case's condition. While a condition is set,
        /// the first toggle shows the text from key 179940 and the clear toggle is visible.
        /// Otherwise the first toggle reverts to its initial text and the clear toggle is hidden.
        /// </summary>
        private void UpdateConditionToggles()
        {
            if (IxCase.Condition != null)
            {
                _conditionToggle.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(179940));
                _clearConditionToggle.Visible = true;
            }
            else
            {
                _conditionToggle.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(93202));
                _clearConditionToggle.Visible = false;
            }
        }

        /// <summary>
        /// Writes the box text straight into the case on every change, so the description never
        /// lags behind the box.
        /// </summary>
        private void OnDescriptionChanged(object sender, EventArgs e)
        {
            IxCase.Description = _descriptionBox.Text;
        }

        /// <summary>
        /// Tree item changes and the condition toggle both make the same oMIU call and ignore their
        /// arguments.
        /// </summary>
        private void OnTreeItemsChanged(object sender, EventArgs e)
        {
            oMIU();
        }

        private void OnConditionToggled(object sender, C20.a2t e)
        {
            oMIU();
        }

        /// <summary>
        /// Clears the condition on the case first, then refreshes the toggles, so the first toggle
        /// reverts to its initial text and this one hides itself.
        /// </summary>
        private void OnClearConditionToggled(object sender, C20.a2t e)
        {
            IxCase.Condition = null;
            UpdateConditionToggles();
        }

        /// <summary>
        /// Maps the picked key to a new action and inserts it into the case's action list. Every
        /// action constructor receives CaseModel.Vmsi() as its first argument.
        /// </summary>
        private void OnActionPicked(object sender, NTq.VT7.mDT args)
        {
            IxAction action = null;
            // The key is compared by string value against each looked-up string, and the first
            // matching branch wins. Several keys can lead to the same action with the same
            // settings; for example, keys 60296 and 60206 both build an Enable action.
            string actionType = args.By2o();

            if (actionType == wxDc.FxDB.bJku(61976))
                action = new IxOtherAction(CaseModel.Vmsi());
            else if (actionType == wxDc.FxDB.bJku(60296) || actionType == wxDc.FxDB.bJku(60206))
                action = new IxEnableDisableWidgetsAction(CaseModel.Vmsi(), EnableActionType.Enable);
            else if (actionType == wxDc.FxDB.bJku(60372))
                action = new IxEnableDisableWidgetsAction(CaseModel.Vmsi(), EnableActionType.Disable);
            else if (actionType == wxDc.FxDB.bJku(60988))
                action = new IxAddItemsToDataSetAction(CaseModel.Vmsi());
            else if (actionType == wxDc.FxDB.bJku(61166))
                action = new IxUpdateItemsInDataSetAction(CaseModel.Vmsi());
            else if (actionType == wxDc.FxDB.bJku(61072))
                action = new IxDeleteItemsFromDataSetAction(CaseModel.Vmsi());
            else if (actionType == wxDc.FxDB.bJku(59376))
                action = new IxFadeWidgetAction(CaseModel.Vmsi(), FadeActionType.Hide, pdN.Yd3.CB0());
            else if (actionType == wxDc.FxDB.bJku(4638) || actionType == wxDc.FxDB.bJku(59308))
                action = new IxFadeWidgetAction(CaseModel.Vmsi(), FadeActionType.Show, pdN.Yd3.CB0());
            else if (actionType == wxDc.FxDB.bJku(59444))
                action = new IxFadeWidgetAction(CaseModel.Vmsi(), FadeActionType.Toggle, pdN.Yd3.CB0());
            else if (actionType == wxDc.FxDB.bJku(60138))
                action = new IxSetAdaptiveViewAction(CaseModel.Vmsi());
            else if (actionType == wxDc.FxDB.bJku(59612) || actionType == wxDc.FxDB.bJku(59536))
                action = new IxSetPanelOrderAction(CaseModel.Vmsi(), true);
            else if (actionType == wxDc.FxDB.bJku(59696))
                action = new IxSetPanelOrderAction(CaseModel.Vmsi(), false);
            else if (actionType == wxDc.FxDB.bJku(62108))
                action = new IxFireEventsAction(CaseModel.Vmsi(), false);
            else if (actionType == wxDc.FxDB.bJku(62036))
                action = new IxFireEventsAction(CaseModel.Vmsi(), true);
            else if (actionType == wxDc.FxDB.bJku(60618) || actionType == wxDc.FxDB.bJku(60532))
                action = new IxExpandCollapseTreeAction(CaseModel.Vmsi(), true);
            else if (actionType == wxDc.FxDB.bJku(60694))
                action = new IxExpandCollapseTreeAction(CaseModel.Vmsi(), false);
            else if (actionType == wxDc.FxDB.bJku(58686))
                action = new IxLinkWindowAction(CaseModel.Vmsi(), LinkType.Parent);
            else if (actionType == wxDc.FxDB.bJku(58476) || actionType == wxDc.FxDB.bJku(58406))
                action = new IxLinkWindowAction(CaseModel.Vmsi(), LinkType.Current);
            else if (actionType == wxDc.FxDB.bJku(58548))
                action = new IxLinkWindowAction(CaseModel.Vmsi(), LinkType.New);
            else if (actionType == wxDc.FxDB.bJku(58618))
                action = new IxLinkWindowAction(CaseModel.Vmsi(), LinkType.Popup);
            else if (actionType == wxDc.FxDB.bJku(58898) || actionType == wxDc.FxDB.bJku(58830))
                action = new IxLinkFrameAction(CaseModel.Vmsi(), LinkType.Frame);
            else if (actionType == wxDc.FxDB.bJku(58976))
                action = new IxLinkFrameAction(CaseModel.Vmsi(), LinkType.ParentFrame);
            else if (actionType == wxDc.FxDB.bJku(61540))
                action = new IxAddSortToRepeaterAction(CaseModel.Vmsi());
            else if (actionType == wxDc.FxDB.bJku(61624))
                action = new IxRemoveSortFromRepeaterAction(CaseModel.Vmsi());
            else if (actionType == wxDc.FxDB.bJku(61354))
                action = new IxAddFilterToRepeaterAction(CaseModel.Vmsi());
            else if (actionType == wxDc.FxDB.bJku(61442))
                action = new IxRemoveFilterFromRepeaterAction(CaseModel.Vmsi());
            else if (actionType == wxDc.FxDB.bJku(61718))
                action = new IxSetRepeaterToPageAction(CaseModel.Vmsi());
            else if (actionType == wxDc.FxDB.bJku(61264))
                action = new IxSetRepeaterToDataSetAction(CaseModel.Vmsi());
            else if (actionType == wxDc.FxDB.bJku(61802))
                action = new IxSetItemsPerRepeaterPageAction(CaseModel.Vmsi());
            else if (actionType == wxDc.FxDB.bJku(61896))
                action = new IxRefreshRepeaterAction(CaseModel.Vmsi());
            else if (actionType == wxDc.FxDB.bJku(60774))
                action = new IxModifyDataSetEditItemsAction(CaseModel.Vmsi(), true);
            else if (actionType == wxDc.FxDB.bJku(60876))
                action = new IxModifyDataSetEditItemsAction(CaseModel.Vmsi(), false);
            else if (actionType == wxDc.FxDB.bJku(60060))
                action = new IxScrollToWidgetAction(CaseModel.Vmsi());
            else if (actionType == wxDc.FxDB.bJku(59056))
                action = new IxSetPanelStateAction(CaseModel.Vmsi(), pdN.Yd3.CB0());
            else if (actionType == wxDc.FxDB.bJku(60450))
                action = new IxSetFocusOnWidgetAction(CaseModel.Vmsi());
            else if (actionType == wxDc.FxDB.bJku(59994))
                action = new IxSetImageAction(CaseModel.Vmsi());
            else if (actionType == wxDc.FxDB.bJku(4778))
                action = new IxRotateWidgetAction(CaseModel.Vmsi(), pdN.Yd3.CB0());
            else if (actionType == wxDc.FxDB.bJku(4708))
                action = new IxMoveWidgetAction(CaseModel.Vmsi(), pdN.Yd3.CB0());
            else if (actionType == wxDc.FxDB.bJku(4852))
                action = new IxSetWidgetSizeAction(CaseModel.Vmsi(), pdN.Yd3.CB0());
            else if (actionType == wxDc.FxDB.bJku(4928))
                action = new IxSetOpacityAction(CaseModel.Vmsi(), pdN.Yd3.CB0());
            else if (actionType == wxDc.FxDB.bJku(58756))
                action = new IxCloseCurrentAction(CaseModel.Vmsi());
            else if (actionType == wxDc.FxDB.bJku(2280))
                action = new IxWaitAction(CaseModel.Vmsi());
            else if (actionType == wxDc.FxDB.bJku(1640) || actionType == wxDc.FxDB.bJku(59776) || actionType == wxDc.FxDB.bJku(1564))
                action = new IxActionSetFunction(CaseModel.Vmsi(), args.By2o());
            else if (actionType == wxDc.FxDB.bJku(59824))
            {
                // Here the key is not used as the function name. The function always comes from
                // key 1534, and the default literal from key 1678.
                IxActionSetFunction setFunction = new IxActionSetFunction(CaseModel.Vmsi(), wxDc.FxDB.bJku(1534));
                setFunction.DefaultLiteralValue = wxDc.FxDB.bJku(1678);
                action = setFunction;
            }
            else if (actionType == wxDc.FxDB.bJku(59952) || actionType == wxDc.FxDB.bJku(59900) || actionType == wxDc.FxDB.bJku(1534) || actionType == wxDc.FxDB.bJku(59854))
            {
                // Starts with the same defaults as the branch above, then overrides the literal. A
                // key equal to bJku(59900) gets bJku(62178), a key equal to bJku(59952) gets
                // bJku(1690), and keys 1534 and 59854 keep bJku(1678).
                IxActionSetFunction setFunction = new IxActionSetFunction(CaseModel.Vmsi(), wxDc.FxDB.bJku(1534));
                setFunction.DefaultLiteralValue = wxDc.FxDB.bJku(1678);
                string literalType = args.By2o();
                if (literalType == wxDc.FxDB.bJku(59900))
                    setFunction.DefaultLiteralValue = wxDc.FxDB.bJku(62178);
                else if (literalType == wxDc.FxDB.bJku(59952))
                    setFunction.DefaultLiteralValue = wxDc.FxDB.bJku(1690);
                action = setFunction;
            }

            // Decides the insert position from the current selection. With no selection, the item
            // that RTqu returns from the tree's children is used instead.
            tQX.ElementBase selectedNode = _actionTree.GetSelectedItem();
            if (selectedNode == null)
            {
                selectedNode = Wgh.zgc.RTqu<tQX.ElementBase>(_actionTree.Children);
            }
            // The case's own node in the case model; every new action is added as a child of this
            // node.
            iFk.TreeMapNode parent = CaseModel.H01Y(IxCase);
            // By default the new action goes right after the reference item. For example, an item
            // at index 2 gives an insert index of 3.
            int index = selectedNode.GetIndex() + 1;
            // When the reference item's ltDO() equals the case node, the index becomes the child
            // count. For example, with 4 children the action is appended at index 4, after all
            // existing actions.
            if (((Ou9.euE)selectedNode).ltDO() == parent)
            {
                index = parent.GetChildrenCount();
            }
            // A01L receives null first, then the parent, the index and the new action, and returns
            // the created node. That node's EmsJ() value is passed to SHR and then fFE before
            // focus returns to the tree.
            iFk.TreeMapNode added = CaseModel.A01L(null, parent, index, action);
            _actionTree.SHR(added.EmsJ());
            _actionTree.fFE(added.EmsJ());
            _actionTree.Focus();
        }

        /// <summary>
        /// Rebuilds the editor pane for the current tree selection.
        /// </summary>
        private void OnSelectedActionChanged(object sender, EventArgs e)
        {
            // Disposes whatever the host holds before anything else, so the previous editor is
            // released even when the new selection resolves to no action.
            _editorHost.Content.Dispose();

            iFk.TreeMapNode selectedNode = _actionTree.JtDS();
            // J01S maps the node back to its model object. The as-cast yields null for anything
            // that is not an IxAction, which routes it to the placeholder path.
            _selectedAction = (selectedNode != null) ? CaseModel.J01S(selectedNode) as IxAction : null;

            if (_selectedAction == null)
            {
                // With no action, the placeholder shows the text from key 179972 and the method
                // returns early without building an editor.
                _emptyEditorLabel.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(179972));
                _editorHost.Content = _emptyEditorHost;
                return;
            }

            // Sets the placeholder label to the type name even though the editor replaces the
            // placeholder below. The label keeps this text until the next selection overwrites it.
            _emptyEditorLabel.Text = _selectedAction.TypeName;
            Tto.JnPProvider editor = null;
            string actionType = _selectedAction.TypeName;

            // Chooses the editor by comparing TypeName against one looked-up string per branch,
            // with the first match winning. Most editors receive Diagram, the action and Client,
            // while a few take only the cast action or no arguments.
            if (actionType == wxDc.FxDB.bJku(61072))
                editor = new aim.siw(Diagram, _selectedAction, Client);
            else if (actionType == wxDc.FxDB.bJku(59536))
                editor = new Xyn.wyf(Diagram, _selectedAction, Client);
            else if (actionType == wxDc.FxDB.bJku(62108))
            {
                // For this type, the editor depends on the action's Raised flag: a
                // VariableDetailsDropDown when it is false and a DbP.fbl when it is true.
                IxFireEventsAction fireEvents = (IxFireEventsAction)_selectedAction;
                if (!fireEvents.Raised)
                    editor = new VariableDetails.VariableDetailsDropDown(Diagram, fireEvents, Client);
                else
                    editor = new DbP.fbl(Client, Diagram, fireEvents);
            }
            else if (actionType == wxDc.FxDB.bJku(4928))
                editor = new cb3.jbV(Diagram, _selectedAction, Client);
            else if (actionType == wxDc.FxDB.bJku(2280))
                editor = new GbF.JbJ((IxWaitAction)_selectedAction);
            else if (actionType == wxDc.FxDB.bJku(61442))
                editor = new Ci1.fi5(Diagram, _selectedAction, Client);
            else if (actionType == wxDc.FxDB.bJku(61166))
                editor = new UiO.Hi0(Diagram, _selectedAction, Client);
            else if (actionType == wxDc.FxDB.bJku(60206))
                editor = new WyA.fyH(Diagram, _selectedAction, Client);
            else if (actionType == wxDc.FxDB.bJku(58756))
                editor = new wyg.NyU();
            else if (actionType == wxDc.FxDB.bJku(4708))
                editor = new Editors.Moving.MoveActionPanel(Diagram, _selectedAction, _eventType, Client);
            else if (actionType == wxDc.FxDB.bJku(60060))
                editor = new yyi.uyy(Diagram, _selectedAction, Client);
            else if (actionType == wxDc.FxDB.bJku(61354))
                editor = new yii.niy(Diagram, _selectedAction, Client);
            else if (actionType == wxDc.FxDB.bJku(61802))
                editor = new mik.ActionEditorHost(Diagram, _selectedAction, Client);
            else if (actionType == wxDc.FxDB.bJku(4638))
                editor = new Editors.Fading.FadeActionPanel(Diagram, _selectedAction, Client);
            else if (actionType == wxDc.FxDB.bJku(61540))
                editor = new iib.uiR(Diagram, _selectedAction, Client);
            else if (actionType == wxDc.FxDB.bJku(60532))
                editor = new Nyu.cyq(Diagram, _selectedAction, Client);
            else if (actionType == wxDc.FxDB.bJku(59056))
                editor = new Iis.uyz(Diagram, _selectedAction, Client);
            else if (actionType == wxDc.FxDB.bJku(61896))
                editor = new Mig.PlainActionEditor(Diagram, _selectedAction, Client);
            else if (actionType == wxDc.FxDB.bJku(4778))
                editor = new ny6.HyZ(Diagram, _selectedAction, Client);
            else if (actionType == wxDc.FxDB.bJku(92768))
            {
                // For this type, the editor depends on which function the action sets. The
                // function from key 59776 gets one editor, and every other function shares the
                // second.
                IxActionSetFunction setFunction = (IxActionSetFunction)_selectedAction;
                if (setFunction.SetFunction == wxDc.FxDB.bJku(59776))
                    editor = new yb2.Gb9(Client, Diagram, setFunction);
                else
                    editor = new sye.lyK(Client, Diagram, setFunction);
            }
            else if (actionType == wxDc.FxDB.bJku(91818))
                editor = new GMs.Giz(Diagram, _selectedAction, Client);
            else if (actionType == wxDc.FxDB.bJku(61624))
                editor = new DiP.pil(Diagram, _selectedAction, Client);
            else if (actionType == wxDc.FxDB.bJku(58406))
                editor = new gyr.HyI((IxLinkWindowAction)_selectedAction, Client);
            else if (actionType == wxDc.FxDB.bJku(61976))
                editor = new ebr.NbI((IxOtherAction)_selectedAction);
            else if (actionType == wxDc.FxDB.bJku(58830))
                editor = new qyF.UyJ(Diagram, (IxLinkFrameAction)_selectedAction, Client);
            else if (actionType == wxDc.FxDB.bJku(59994))
                editor = new iyW.TyD(Diagram, _selectedAction, Client);
            else if (actionType == wxDc.FxDB.bJku(4852))
                editor = new Editors.Options.OptionsActionPanel(Diagram, _selectedAction, Client);
            else if (actionType == wxDc.FxDB.bJku(60138))
                editor = new Nyk.MyN((IxSetAdaptiveViewAction)_selectedAction, Client, RFO.SF0.AdaptiveViewSet(Diagram));
            else if (actionType == wxDc.FxDB.bJku(61264))
                editor = new qio.ViY(Diagram, _selectedAction, Client);
            else if (actionType == wxDc.FxDB.bJku(60988))
                editor = new ii2.Oi9(Diagram, _selectedAction, Client);
            else if (actionType == wxDc.FxDB.bJku(60450))
                editor = new PyS.XyM(Diagram, _selectedAction, Client);
            else if (actionType == wxDc.FxDB.bJku(61718))
                editor = new kiE.wih(Diagram, _selectedAction, Client);

            // A type with no matching branch leaves the editor null and ends in an exception
            // instead of leaving the host empty.
            if (editor == null)
            {
                uJ0.ILifeCycleItem target = _selectedAction.IxMap.MemberDiagramObjectReference;
                string targetType = target.TypeName;
                YJv.oJ2 typedTarget = target as YJv.oJ2;
                if (typedTarget != null)
                {
                    // When the target is a YJv.oJ2, the message uses its ActualTypeName and K00w()
                    // joined by the key 88674 string, instead of the plain TypeName.
                    targetType = string.Concat(typedTarget.ActualTypeName, wxDc.FxDB.bJku(88674), typedTarget.K00w());
                }
                // The message joins two fixed strings with the action's type name and the target
                // description built above.
                throw new Exception(string.Concat(wxDc.FxDB.bJku(180026), _selectedAction.TypeName, wxDc.FxDB.bJku(180064), targetType));
            }

            // Reached only with a non-null editor, which replaces the placeholder or the disposed
            // editor.
            _editorHost.Content = editor;
        }

        /// <summary>
        /// Commits each edit the tree reports, so tree edits apply through the edit's own Commit.
        /// </summary>
        private void OnTreeEditCommitted(object sender, S2p.ValueEventArgs<global::MelsaVanLib.Edits.CommandEditBase> e)
        {
            e.Value.Commit();
        }

        private hdw.Xdn Client
        {
            get { return _client; }
        }

        private IFe.lFK CaseModel
        {
            get { return _caseModel; }
        }

        private IxCase IxCase
        {
            get { return _case; }
        }

        /// <summary>
        /// Reads and writes the diagram held by the tree itself. Diagram below prefers this value
        /// whenever it is set.
        /// </summary>
        private pJE.tJh TreeDiagram
        {
            get { return _actionTree.Mh0j(); }
            set { _actionTree.Dh0L(value); }
        }

        /// <summary>
        /// Resolves the diagram handed to most editors. The tree's diagram wins when set; otherwise
        /// the diagram comes from the package that holds the case.
        /// </summary>
        private pJE.tJh Diagram
        {
            get
            {
                if (TreeDiagram != null)
                {
                    return TreeDiagram;
                }
                // The package id is read up front but used only on the sub-package path.
                Guid packageId = IxCase.Vmsi().WCEd();
                gzw.qzn package;
                // A sub-package is looked up in Client.aCAs() by the package id with an empty
                // second Guid. Any other package is the case's own package.
                if (IxCase.Vmsi().IsSubPackage)
                {
                    package = Client.aCAs()[packageId, default(Guid)];
                }
                else
                {
                    package = IxCase.Vmsi();
                }
                // The explicit cast throws InvalidCastException if the resolved package is not a
                // yFn.SFf.
                return ((yFn.SFf)package).Diagram;
            }
        }

        /// <summary>
        /// Returns the value last stored by sMl0, or null if none has been stored.
        /// </summary>
        public IxAction OMlT()
        {
            return _action;
        }

        /// <summary>
        /// Stores the action without validation or side effects; passing null clears it.
        /// </summary>
        public void sMl0(IxAction action)
        {
            _action = action;
        }
    }
}
