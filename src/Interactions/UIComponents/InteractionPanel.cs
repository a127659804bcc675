/*
 * A side panel that shows an interaction tree for the current target, plus a new-interaction area
 * holding a button, an event picker, and either a suggestions list or an empty-state indicator
 * depending on _showSuggestions. Setting Target or Targets runs UpdateEventState, which sets the
 * title, the events area visibility, the empty indicator and the suggestions. The picker is
 * refilled each time it opens, from the target's event types (in sections) and its raised events.
 * Picking a row or pressing its add button passes the event to the tree. A static factory turns an
 * action name into a new IxAction, and the nested controls draw suggestion entries, picker rows
 * and add buttons.
 */
using System;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform;
using IxStyleState = Quaratia.Platform.ObjectPersistanceContext.IxStyleState;

namespace Interactions.UIComponents
{
    public partial class InteractionPanel : wfu.Ofq
    {
        protected readonly VnM.jni ContentStack;
        protected readonly VnM.jni EventsStack;
        /// <summary>
        /// Backing store for SelectionChanged; HandleTreeSelectionChanged raises it with this panel
        /// as sender.
        /// </summary>
        private readonly rVz.qVm _selectionChanged;
        /// <summary>
        /// Created inline and raised last in HandleTreeContentChanged.
        /// </summary>
        private readonly rVz.qVm _contentChanged = new rVz.qVm();
        private readonly hdw.Xdn _client;
        private readonly uTC.ETT _interactionTree;
        private readonly global::Quaratia.Platform.CollapsibleHeaderPanel _titleLabel;
        private readonly VnM.jni _eventsArea;
        private readonly GnV.JnP _header;
        public Eff.wfO ActionButton;
        /// <summary>
        /// Null until BuildNewInteractionPanel runs. ReadOnly and the Target setter check for null,
        /// but RevealNewInteraction and RefreshSuggestions use it directly, so they need the panel
        /// to be built first.
        /// </summary>
        private VnM.jni _newInteractionPanel;
        /// <summary>
        /// Created only in suggestions mode. RefreshSuggestions and HandleInsertLinkChanged use it
        /// without a null check.
        /// </summary>
        private VnM.jni _suggestionsList;
        private Eff.wfO _newInteractionButton;
        /// <summary>
        /// Makes BuildNewInteractionPanel create either the suggestion label and list or the empty
        /// indicator, never both.
        /// </summary>
        private readonly bool _showSuggestions;
        private GnV.JnP _footer;
        public Gnl.Unr AddEventItem;
        /// <summary>
        /// Created on first read of InsertLinkSuggestion and reused after that, so it is only ever
        /// wired to its click handler once.
        /// </summary>
        private IxRaisedEventListControl _insertLinkSuggestion;
        private Af4.IfL _eventPicker;
        private V0H.TextLabel _suggestionsLabel;
        /// <summary>
        /// Stays null in suggestions mode, which makes UpdateEmptyIndicator return early.
        /// </summary>
        private VnM.jni _emptyIndicator;
        /// <summary>
        /// Null until Targets is first set. After any set it holds a new list, which is empty when
        /// null was assigned.
        /// </summary>
        private List<YJv.oJ2> _targets;

        public event EventHandler SelectionChanged
        {
            // Handlers are kept in _selectionChanged rather than in a compiler-generated delegate
            // field.
            add { _selectionChanged.Add(value, true); }
            remove { _selectionChanged.Remove(value); }
        }

        /// <summary>
        /// Raised after the tree's content changes and the panel has updated its indicator and
        /// suggestions.
        /// </summary>
        public event EventHandler ContentChanged
        {
            add { _contentChanged.Add(value, true); }
            remove { _contentChanged.Remove(value); }
        }

        private hdw.Xdn Client
        {
            get { return _client; }
        }

        public uTC.ETT InteractionTree
        {
            get { return _interactionTree; }
        }

        public global::Quaratia.Platform.CollapsibleHeaderPanel TitleLabel
        {
            get { return _titleLabel; }
        }

        public VnM.jni EventsArea
        {
            get { return _eventsArea; }
        }

        public GnV.JnP Header
        {
            get { return _header; }
        }

        public tn0.Vnt ScrollArea
        {
            get { return wsgm(); }
        }

        private void HandleAddCaseClicked(object sender, C20.a2t e)
        {
            // Forwards the click to InteractionTree.Oh0k and ignores the event arguments.
            InteractionTree.Oh0k();
        }

        public void InsertContent(GnV.JnP content)
        {
            // Index 1 places the content after the stack's first child, not at the very top.
            ContentStack.InsertControl(1, content, true);
        }

        protected override void OnResize(Uvp.DvW e)
        {
            // Taken before base.OnResize runs, so it compares the tree's width with the panel's
            // width as they were on entry.
            bool widthUnchanged = InteractionTree != null && InteractionTree.Width == Width;

            base.OnResize(e);

            // With no tree, or when cC24() reports true, the tree keeps its old width.
            if (InteractionTree == null || InteractionTree.cC24())
            {
                return;
            }

            InteractionTree.Width = Width;
            // X96(false) runs only when the widths already matched. For example, tree 300 and
            // panel 300 calls X96, while tree 280 and panel 300 only copies the width.
            if (widthUnchanged)
            {
                InteractionTree.X96(false);
            }
        }

        public bool ContainsItem(global::Geometry.Vector2D item)
        {
            // Hit testing is delegated to the tree's HostBounds.
            gxqi.Qxqy items = InteractionTree.HostBounds;
            return items.Contains(item);
        }

        private void HandleTreeContentChanged(object sender, EventArgs e)
        {
            // The indicator and the suggestions are refreshed before ContentChanged fires, so
            // subscribers see the updated state.
            UpdateEmptyIndicator();
            if (_showSuggestions)
            {
                RefreshSuggestions();
            }
            _contentChanged.Raise(this, EventArgs.Empty);
        }

        public IxRaisedEventListControl InsertLinkSuggestion
        {
            get
            {
                // Built once. IsHighlighted comes from the tree's emptiness at that moment and is
                // not recomputed here later.
                if (_insertLinkSuggestion == null)
                {
                    // The entry pairs the OnClick event type with a string, and the same string
                    // key is passed through XBhw to give the explicit display text.
                    var suggestion = new IxRaisedEventListControl((IxEventType.OnClick, wxDc.FxDB.bJku(58340)), hmT.NmG.Exjs.XBhw(wxDc.FxDB.bJku(58340)));
                    suggestion.IsHighlighted = InteractionTree.IsEmpty;
                    _insertLinkSuggestion = suggestion;
                    _insertLinkSuggestion.osDP(new EventHandler<C20.a2t>(HandleInsertLinkSuggestionClicked));
                }
                return _insertLinkSuggestion;
            }
        }

        public bool InsertLinkSuggestionVisible
        {
            get
            {
                // Returns false when the suggestion was never created, when suggestions are
                // disabled, or when the list is hidden.
                if (_insertLinkSuggestion == null || _suggestionsList == null || !_suggestionsList.Visible)
                {
                    return false;
                }
                // Uses the same membership check that HandleInsertLinkChanged runs before it
                // inserts or removes the suggestion.
                return Wgh.zgc.zT4Q<GnV.JnP>(_suggestionsList, _insertLinkSuggestion);
            }
        }

        private void HandleInsertLinkChanged(object sender, EventArgs e)
        {
            // When the client's InsertLink setting reports gWdE() true, the suggestion is put into
            // the list if absent. Otherwise it is removed if present. Either branch reads
            // InsertLinkSuggestion, which creates it on first use.
            if (Client.DCA6().InsertLink.gWdE())
            {
                if (!Wgh.zgc.zT4Q<GnV.JnP>(_suggestionsList, InsertLinkSuggestion))
                {
                    // Index 0 keeps it ahead of the common-interaction suggestions, matching the
                    // order that RefreshSuggestions builds.
                    _suggestionsList.InsertControl(0, InsertLinkSuggestion, true);
                }
            }
            else if (Wgh.zgc.zT4Q<GnV.JnP>(_suggestionsList, InsertLinkSuggestion))
            {
                _suggestionsList.cC2p(InsertLinkSuggestion);
            }
        }

        private void SyncInteractionPanel(object sender, EventArgs e)
        {
            // Read-only is the inverse of Client.NCQo(). The Target setter applies the same rule.
            ReadOnly = !Client.NCQo();
        }

        public override bool ReadOnly
        {
            set
            {
                // The tree is made read-only and deactivated together. The optional controls below
                // are toggled only if they have been created.
                InteractionTree.ReadOnly = value;
                InteractionTree.SetActive(!value);
                if (_newInteractionPanel != null)
                {
                    _newInteractionPanel.SetActive(!value);
                }

                if (AddEventItem != null)
                {
                    AddEventItem.SetActive(!value);
                }

                if (_suggestionsList != null)
                {
                    _suggestionsList.SetActive(!value);
                }
            }
        }

        public static IxAction getFreshIxAction(object ixActionObject, object actionWidget)
        {
            IxAction currentControl = null;
            // A non-string argument throws here. A name that matches no branch makes the method
            // return null.
            string actionName = (string)ixActionObject;

            // Every branch compares against a string from wxDc.FxDB.bJku, and several names map to
            // the same action kind. Each branch casts actionWidget to gzw.qzn, which throws when
            // the widget has another type.
            if (actionName == wxDc.FxDB.bJku(58406) || actionName == wxDc.FxDB.bJku(58476))
            {
                currentControl = new IxLinkWindowAction((gzw.qzn)actionWidget, LinkType.Current);
            }
            else if (actionName == wxDc.FxDB.bJku(58548))
            {
                currentControl = new IxLinkWindowAction((gzw.qzn)actionWidget, LinkType.New);
            }
            else if (actionName == wxDc.FxDB.bJku(58686))
            {
                currentControl = new IxLinkWindowAction((gzw.qzn)actionWidget, LinkType.Parent);
            }
            else if (actionName == wxDc.FxDB.bJku(58618))
            {
                currentControl = new IxLinkWindowAction((gzw.qzn)actionWidget, LinkType.Popup);
            }
            else if (actionName == wxDc.FxDB.bJku(58898) || actionName == wxDc.FxDB.bJku(58830))
            {
                currentControl = new IxLinkFrameAction((gzw.qzn)actionWidget, LinkType.Frame);
            }
            else if (actionName == wxDc.FxDB.bJku(58976))
            {
                currentControl = new IxLinkFrameAction((gzw.qzn)actionWidget, LinkType.ParentFrame);
            }
            else if (actionName == wxDc.FxDB.bJku(58756))
            {
                currentControl = new IxCloseCurrentAction((gzw.qzn)actionWidget);
            }
            else if (actionName == wxDc.FxDB.bJku(59056))
            {
                // Several action kinds receive a fresh pdN.Yd3.CB0() result on every call.
                currentControl = new IxSetPanelStateAction((gzw.qzn)actionWidget, pdN.Yd3.CB0());
            }
            else if (actionName == wxDc.FxDB.bJku(59132))
            {
                // This branch and the next differ from the one above only in the initializer,
                // which sets DefaultSetStateType to Next or Previous.
                currentControl = new IxSetPanelStateAction((gzw.qzn)actionWidget, pdN.Yd3.CB0())
                                 {DefaultSetStateType = SetStateType.Next};
            }
            else if (actionName == wxDc.FxDB.bJku(59216))
            {
                currentControl = new IxSetPanelStateAction((gzw.qzn)actionWidget, pdN.Yd3.CB0())
                                 {DefaultSetStateType = SetStateType.Previous};
            }
            else if (actionName == wxDc.FxDB.bJku(59536) || actionName == wxDc.FxDB.bJku(59612))
            {
                // The boolean argument tells the paired branches apart; the same pattern recurs
                // for expand/collapse, the data-set edit items and fire-events actions.
                currentControl = new IxSetPanelOrderAction((gzw.qzn)actionWidget, true);
            }
            else if (actionName == wxDc.FxDB.bJku(59696))
            {
                currentControl = new IxSetPanelOrderAction((gzw.qzn)actionWidget, false);
            }
            else if (actionName == wxDc.FxDB.bJku(4638) || actionName == wxDc.FxDB.bJku(59308))
            {
                // Show, Hide and Toggle share one action class and differ only in FadeActionType.
                currentControl = new IxFadeWidgetAction((gzw.qzn)actionWidget, FadeActionType.Show, pdN.Yd3.CB0());
            }
            else if (actionName == wxDc.FxDB.bJku(59376))
            {
                currentControl = new IxFadeWidgetAction((gzw.qzn)actionWidget, FadeActionType.Hide, pdN.Yd3.CB0());
            }
            else if (actionName == wxDc.FxDB.bJku(59444))
            {
                currentControl = new IxFadeWidgetAction((gzw.qzn)actionWidget, FadeActionType.Toggle, pdN.Yd3.CB0());
            }
            else if (actionName == wxDc.FxDB.bJku(4708))
            {
                currentControl = new IxMoveWidgetAction((gzw.qzn)actionWidget, pdN.Yd3.CB0());
            }
            else if (actionName == wxDc.FxDB.bJku(4778))
            {
                currentControl = new IxRotateWidgetAction((gzw.qzn)actionWidget, pdN.Yd3.CB0());
            }
            else if (actionName == wxDc.FxDB.bJku(4852))
            {
                currentControl = new IxSetWidgetSizeAction((gzw.qzn)actionWidget, pdN.Yd3.CB0());
            }
            else if (actionName == wxDc.FxDB.bJku(4928))
            {
                currentControl = new IxSetOpacityAction((gzw.qzn)actionWidget, pdN.Yd3.CB0());
            }
            else if (actionName == wxDc.FxDB.bJku(59994))
            {
                currentControl = new IxSetImageAction((gzw.qzn)actionWidget);
            }
            else if (actionName == wxDc.FxDB.bJku(60060))
            {
                currentControl = new IxScrollToWidgetAction((gzw.qzn)actionWidget);
            }
            else if (actionName == wxDc.FxDB.bJku(60138))
            {
                currentControl = new IxSetAdaptiveViewAction((gzw.qzn)actionWidget);
            }
            else if (actionName == wxDc.FxDB.bJku(60206) || actionName == wxDc.FxDB.bJku(60296))
            {
                currentControl = new IxEnableDisableWidgetsAction((gzw.qzn)actionWidget, EnableActionType.Enable);
            }
            else if (actionName == wxDc.FxDB.bJku(60372))
            {
                currentControl = new IxEnableDisableWidgetsAction((gzw.qzn)actionWidget, EnableActionType.Disable);
            }
            else if (actionName == wxDc.FxDB.bJku(60450))
            {
                currentControl = new IxSetFocusOnWidgetAction((gzw.qzn)actionWidget);
            }
            else if (actionName == wxDc.FxDB.bJku(60532) || actionName == wxDc.FxDB.bJku(60618))
            {
                currentControl = new IxExpandCollapseTreeAction((gzw.qzn)actionWidget, true);
            }
            else if (actionName == wxDc.FxDB.bJku(60694))
            {
                currentControl = new IxExpandCollapseTreeAction((gzw.qzn)actionWidget, false);
            }
            else if (actionName == wxDc.FxDB.bJku(60774))
            {
                currentControl = new IxModifyDataSetEditItemsAction((gzw.qzn)actionWidget, true);
            }
            else if (actionName == wxDc.FxDB.bJku(60876))
            {
                currentControl = new IxModifyDataSetEditItemsAction((gzw.qzn)actionWidget, false);
            }
            else if (actionName == wxDc.FxDB.bJku(60988))
            {
                currentControl = new IxAddItemsToDataSetAction((gzw.qzn)actionWidget);
            }
            else if (actionName == wxDc.FxDB.bJku(61072))
            {
                currentControl = new IxDeleteItemsFromDataSetAction((gzw.qzn)actionWidget);
            }
            else if (actionName == wxDc.FxDB.bJku(61166))
            {
                currentControl = new IxUpdateItemsInDataSetAction((gzw.qzn)actionWidget);
            }
            else if (actionName == wxDc.FxDB.bJku(61264))
            {
                currentControl = new IxSetRepeaterToDataSetAction((gzw.qzn)actionWidget);
            }
            else if (actionName == wxDc.FxDB.bJku(61354))
            {
                currentControl = new IxAddFilterToRepeaterAction((gzw.qzn)actionWidget);
            }
            else if (actionName == wxDc.FxDB.bJku(61442))
            {
                currentControl = new IxRemoveFilterFromRepeaterAction((gzw.qzn)actionWidget);
            }
            else if (actionName == wxDc.FxDB.bJku(61540))
            {
                currentControl = new IxAddSortToRepeaterAction((gzw.qzn)actionWidget);
            }
            else if (actionName == wxDc.FxDB.bJku(61624))
            {
                currentControl = new IxRemoveSortFromRepeaterAction((gzw.qzn)actionWidget);
            }
            else if (actionName == wxDc.FxDB.bJku(61718))
            {
                currentControl = new IxSetRepeaterToPageAction((gzw.qzn)actionWidget);
            }
            else if (actionName == wxDc.FxDB.bJku(61802))
            {
                currentControl = new IxSetItemsPerRepeaterPageAction((gzw.qzn)actionWidget);
            }
            else if (actionName == wxDc.FxDB.bJku(61896))
            {
                currentControl = new IxRefreshRepeaterAction((gzw.qzn)actionWidget);
            }
            else if (actionName == wxDc.FxDB.bJku(61976))
            {
                currentControl = new IxOtherAction((gzw.qzn)actionWidget);
            }
            else if (actionName == wxDc.FxDB.bJku(62036))
            {
                currentControl = new IxFireEventsAction((gzw.qzn)actionWidget, true);
            }
            else if (actionName == wxDc.FxDB.bJku(62108))
            {
                currentControl = new IxFireEventsAction((gzw.qzn)actionWidget, false);
            }
            else if (actionName == wxDc.FxDB.bJku(2280))
            {
                currentControl = new IxWaitAction((gzw.qzn)actionWidget);
            }
            else if (actionName == wxDc.FxDB.bJku(59776) || actionName == wxDc.FxDB.bJku(1640) || actionName == wxDc.FxDB.bJku(1564))
            {
                // These three names pass actionName itself, so the action keeps whichever name
                // matched.
                currentControl = new IxActionSetFunction((gzw.qzn)actionWidget, actionName);
            }
            else if (actionName == wxDc.FxDB.bJku(59824))
            {
                currentControl = new IxActionSetFunction((gzw.qzn)actionWidget, actionName) {DefaultLiteralValue = wxDc.FxDB.bJku(1678)};
            }
            else if (actionName == wxDc.FxDB.bJku(1534) || actionName == wxDc.FxDB.bJku(59854) || actionName == wxDc.FxDB.bJku(59900) || actionName == wxDc.FxDB.bJku(59952))
            {
                // Four names collapse into one action built with the bJku(1534) name, not
                // actionName, and start with the bJku(1678) literal. For example, the 59900 name
                // ends with the 62178 literal, while 1534 and 59854 keep 1678.
                IxActionSetFunction action = new IxActionSetFunction((gzw.qzn)actionWidget, wxDc.FxDB.bJku(1534)) {DefaultLiteralValue = wxDc.FxDB.bJku(1678)};
                if (actionName == wxDc.FxDB.bJku(59900))
                {
                    action.DefaultLiteralValue = wxDc.FxDB.bJku(62178);
                }
                else if (actionName == wxDc.FxDB.bJku(59952))
                {
                    action.DefaultLiteralValue = wxDc.FxDB.bJku(1690);
                }
                currentControl = action;
            }

            return currentControl;
        }

        private void HandleTreeSelectionChanged(object sender, S2p.ValueEventArgs<global::MelsaVanLib.Edits.CommandEditBase> e)
        {
            // The tree's selection argument is dropped. Subscribers get EventArgs.Empty and must
            // read the selection from the tree.
            _selectionChanged.Raise(this, EventArgs.Empty);
        }

        private void HandleIgnoredEvent(object sender, EventArgs e)
        {
        }

        public IFe.lFK Target
        {
            // The tree's CCD8() result is cast explicitly, so a value of another type throws here.
            get { return (IFe.lFK)InteractionTree.CCD8(); }
            set
            {
                // Order matters. Read-only is refreshed first, then the tree gets the value, then
                // the event state is updated, and finally NFg(null) runs. UpdateEventState is
                // called only once the new-interaction panel exists, because it uses _eventPicker
                // without a check.
                ReadOnly = !Client.NCQo();
                InteractionTree.QCDk(value);
                if (_newInteractionPanel != null)
                {
                    UpdateEventState();
                }
                InteractionTree.NFg(null);
            }
        }

        public void FocusInteractionTree()
        {
            // Does nothing when the tree is missing or not effectively active, for example after
            // ReadOnly = true deactivated it.
            if (InteractionTree == null || !InteractionTree.IsEffectivelyActive())
            {
                return;
            }

            InteractionTree.Focus();
            if (InteractionTree.GetSelectedItem() == null)
            {
                // When nothing is selected after focusing, L9Q is called on the tree.
                InteractionTree.L9Q();
            }
        }

        private void BuildNewInteractionPanel()
        {
            var eventPicker = new Af4.IfL();
            eventPicker.yskr(true);
            eventPicker.Xs3l(true);
            eventPicker.Cs1s(true);
            eventPicker.bskz(false);
            // The picker is configured through a series of flag setters before any handlers are
            // attached.
            eventPicker.qs3b(50);
            eventPicker.GsPM(hVv.VV2.DT1g(wxDc.FxDB.bJku(62192)));
            eventPicker.Xs3Y(true);
            eventPicker.AsPs(true);
            eventPicker.ysPT(true);
            // Matches the new-interaction button's minimum height of 28.
            eventPicker.MinimumHeight = 28d;
            _eventPicker = eventPicker;
            // Picked, opening and closed handlers drive the picker's lifecycle: fill on opening,
            // add on pick, swap back to the button on close.
            _eventPicker.Bs1I(new EventHandler<tvx.evs>(HandleEventPicked));
            _eventPicker.Ys1d(new EventHandler<tvx.evs>(HandleEventPickerOpening));
            _eventPicker.Os1F(new EventHandler(HandleEventPickerClosed));

            var newInteractionButton = new Eff.wfO(hVv.VV2.DT1g(wxDc.FxDB.bJku(62226)), ControlSize.Regular, true, false, ControlContext.Panel);
            newInteractionButton.EsQz(Quaratia.Platform.WindowlessControls.CustomDrawType.PrimaryButton);
            newInteractionButton.Margin = new global::Quaratia.RectD(16d, 0d, 16d, 0d);
            newInteractionButton.MinimumHeight = 28d;
            _newInteractionButton = newInteractionButton;
            _newInteractionButton.osDP(new EventHandler<C20.a2t>(HandleNewInteractionClicked));

            // Starts with no children; they are added below in an order that depends on the mode.
            _newInteractionPanel = new VnM.jni(true, 0d, true, (IEnumerable<GnV.JnP>)null);
            // The picker starts hidden. HandleNewInteractionClicked swaps the button for it, and
            // HandleEventPickerClosed swaps back.
            _eventPicker.Visible = false;

            // Suggestions mode returns early, so _emptyIndicator stays null. In the other mode,
            // _suggestionsLabel and _suggestionsList stay null.
            if (_showSuggestions)
            {
                var suggestionsLabel = new V0H.TextLabel(hVv.VV2.DT1g(wxDc.FxDB.bJku(62260)), AppRuntime.AppHost.Assets.yvN3(), AxStringAlignment.Center, AxStringAlignment.Center, ControlSize.Regular, true);
                suggestionsLabel.Margin = new global::Quaratia.RectD(0d, 40d, 0d, 5d);
                suggestionsLabel.SetStyleName(wxDc.FxDB.bJku(32816));
                _suggestionsLabel = suggestionsLabel;

                var suggestionsList = new VnM.jni(true, 8d, true, (IEnumerable<GnV.JnP>)null);
                suggestionsList.Margin = new global::Quaratia.RectD(15d, 6d, 15d, 40d);
                _suggestionsList = suggestionsList;

                // The children stack as button, picker, suggestions label, suggestions list.
                _newInteractionPanel.AddControls(new GnV.JnP[] {_newInteractionButton, _eventPicker, _suggestionsLabel, _suggestionsList});
                return;
            }

            var emptyIndicator = new VnM.jni(true, 12d, true, (IEnumerable<GnV.JnP>)null);
            emptyIndicator.Margin = new global::Quaratia.RectD(16d, 25d, 16d, 0d);
            _emptyIndicator = emptyIndicator;

            var image = new Y0n.Y0f(uvO.Hv0.empty_ix_indicator);
            var imageHost = new Tto.JnPProvider(LayoutAlignment.Near, LayoutAlignment.Center, default(global::Quaratia.RectD));
            imageHost.Content = image;

            var emptyLabel = new V0H.TextLabel(hVv.VV2.DT1g(wxDc.FxDB.bJku(62302)), AppRuntime.AppHost.Assets.yvN3(), AxStringAlignment.Center, AxStringAlignment.Center, ControlSize.Regular, true);
            emptyLabel.SetStyleName(wxDc.FxDB.bJku(32816));

            _emptyIndicator.AddControls(new GnV.JnP[] {imageHost, emptyLabel});
            // Without suggestions, the empty indicator (image above label) takes the place of the
            // label and list.
            _newInteractionPanel.AddControls(new GnV.JnP[] {_newInteractionButton, _eventPicker, _emptyIndicator});
        }

        private void HandleNewInteractionClicked(object sender, EventArgs e)
        {
            // Hides the button, shows the picker and calls zsP1 on it.
            _newInteractionButton.Visible = false;
            _eventPicker.Visible = true;
            _eventPicker.zsP1();
        }

        private void HandleEventPickerOpening(object sender, tvx.evs e)
        {
            // DsPf runs before the null check, so it happens on every opening. With no Target,
            // nothing is added after it.
            _eventPicker.DsPf();
            if (Target == null)
            {
                return;
            }

            // Computed once and passed to every row, so all rows in one opening agree on showing
            // add buttons.
            bool showAddButtons = InteractionTree.Ah0V();
            // Sections of plain event types come first, and raised events are appended after them.
            if (Wgh.zgc.tTqa<IxEventType>(Target.V04H()))
            {
                AddEventSections(Target.V04H(), showAddButtons);
            }

            IEnumerable<IxRaisedEventInfo> raisedEvents = Target.e04V();
            if (!Wgh.zgc.tTqa<IxRaisedEventInfo>(raisedEvents))
            {
                return;
            }

            foreach (IxRaisedEventInfo info in raisedEvents)
            {
                // Cast explicitly, so a member reference of another type throws. The reference is
                // fetched again on each pass.
                var reference = (Quaratia.DocumentModel.Objects.ReferenceDiagramObject)Target.MemberDiagramObjectReference;
                Guid packageId = reference.ReferredPackageId;
                string typeName = reference.FriendlyTypeName;

                var item = new IxRaisedEventControl(info.Name, typeName, packageId, info.RaisedEventInfoId, showAddButtons);
                item.AddRequested += HandleRaisedEventAddRequested;
                _eventPicker.FsPV(item);

                // A raised event the target already has (x0qr returns non-null) is still listed
                // and still wired, but made unselectable.
                if (Target.x0qr(packageId, info.RaisedEventInfoId) != null)
                {
                    item.IsSelectable = false;
                }
            }
        }

        private void AddEventSections(IEnumerable<IxEventType> eventTypes, bool showAddButtons)
        {
            uJ0.ILifeCycleItem owner = Target.MemberDiagramObjectReference;
            // Each group from GroupEventType becomes one section with its own header.
            foreach (KeyValuePair<string, IEnumerable<IxEventType>> section in IxEvent.GroupEventType(eventTypes, owner))
            {
                AddEventSection(owner, section.Key, section.Value, showAddButtons);
            }
        }

        private void AddEventSection(uJ0.ILifeCycleItem owner, string sectionName, IEnumerable<IxEventType> eventTypes, bool showAddButtons)
        {
            // The types are copied to a list first, so the emptiness check and the loop walk the
            // same items. An empty group adds no header.
            List<IxEventType> events = Wgh.zgc.ITqD<IxEventType>(eventTypes);
            if (!Wgh.zgc.PTqx<IxEventType>(events))
            {
                return;
            }

            _eventPicker.FsPV(Qf6.QfZ.VsPN(hVv.VV2.DT1g(sectionName)));
            foreach (IxEventType eventType in events)
            {
                var item = new IxRaisedEventControl(eventType, showAddButtons, owner);
                item.AddRequested += HandleEventAddRequested;
                _eventPicker.FsPV(item);

                // The same rule as for raised events, queried with default Guids, disables types
                // the target already uses.
                if (Target.s0qV(eventType, default(Guid), default(Guid)) != null)
                {
                    item.IsSelectable = false;
                }
            }
        }

        private void HandleEventPicked(object sender, tvx.evs e)
        {
            // BsPj runs even when nothing was picked.
            _eventPicker.BsPj();
            if (e.nvgd() == null)
            {
                return;
            }

            // Raised events are sent to the tree by id through yh0E, and every other row by
            // EventType through yh0G.
            var item = (IxRaisedEventControl)e.nvgd();
            if (item.IsRaisedEvent)
            {
                InteractionTree.yh0E(item.RaisedEventId);
            }
            else
            {
                InteractionTree.yh0G(item.EventType);
            }
            // qsPC runs only after a successful pick.
            _eventPicker.qsPC();
        }

        private void HandleEventPickerClosed(object sender, EventArgs e)
        {
            // Restores the state that BuildNewInteractionPanel set up.
            _newInteractionButton.Visible = true;
            _eventPicker.Visible = false;
        }

        public IEnumerable<YJv.oJ2> Targets
        {
            get { return _targets; }
            set
            {
                // When the new sequence matches the current one under LTqb, the rebuild is
                // skipped. Assigning null always goes through.
                if (value != null && Wgh.zgc.LTqb<YJv.oJ2>(_targets, value, true))
                {
                    return;
                }

                // A new list is made, so later changes to the caller's sequence do not reach
                // _targets. Null becomes an empty list.
                _targets = (value == null ? null : Wgh.zgc.ITqD<YJv.oJ2>(value)) ?? new List<YJv.oJ2>();
                // Runs RC6d().XhmL() on the tree before the event state is recomputed.
                InteractionTree.RC6d().XhmL();
                UpdateEventState();
            }
        }

        private void UpdateEventState()
        {
            // Only the first target decides the title. A VectorShape gets one fixed text, any
            // other type gets its FriendlyTypeName in upper case plus a suffix, and no target or
            // no targets gets a third text.
            if (Target != null && Wgh.zgc.PTqx<YJv.oJ2>(Targets))
            {
                if (Wgh.zgc.First<YJv.oJ2>(Targets) is Quaratia.DocumentModel.Objects.VectorShape)
                {
                    TitleLabel.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(62488));
                }
                else
                {
                    TitleLabel.Text = Wgh.zgc.First<YJv.oJ2>(Targets).FriendlyTypeName.ToUpper() + hVv.VV2.DT1g(wxDc.FxDB.bJku(62528));
                }
            }
            else
            {
                TitleLabel.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(62558));
            }

            // Uses the same two checks that HandleEventPickerOpening uses to decide what to list.
            if (Target != null && (Wgh.zgc.tTqa<IxEventType>(Target.V04H()) || Wgh.zgc.tTqa<IxRaisedEventInfo>(Target.e04V())))
            {
                EventsArea.Visible = true;
                // _eventPicker is used without a check, which is why the Target setter calls this
                // only after the panel is built.
                _eventPicker.GsPM(hVv.VV2.DT1g(wxDc.FxDB.bJku(62596)));
                if (AddEventItem != null)
                {
                    AddEventItem.Visible = true;
                }
            }
            else
            {
                EventsArea.Visible = false;
                if (AddEventItem != null)
                {
                    AddEventItem.Visible = false;
                }
            }

            // Ends the same way as HandleTreeContentChanged, but does not raise ContentChanged.
            UpdateEmptyIndicator();
            if (_showSuggestions)
            {
                RefreshSuggestions();
            }
        }

        public void RevealNewInteraction()
        {
            if (!_newInteractionPanel.Visible)
            {
                return;
            }

            IEnumerable<YJv.oJ2> targets = Targets;
            // Runs for zero or one target and is skipped for null or for two or more. It passes
            // the panel to XsgM, then calls PerformClick on the button that is wired to
            // HandleNewInteractionClicked.
            if (targets != null && Wgh.zgc.Count(targets) < 2)
            {
                XsgM(_newInteractionPanel);
                _newInteractionButton.PerformClick();
            }
        }

        private void RefreshSuggestions()
        {
            // While the panel is hidden the list keeps its previous contents.
            if (!_newInteractionPanel.Visible)
            {
                return;
            }

            // The list is rebuilt from scratch. Only exactly one target yields suggestions; zero
            // or several leave it empty and hidden.
            _suggestionsList.ClearControls();
            if (Wgh.zgc.Count(Targets) == 1)
            {
                YJv.oJ2 target = Wgh.zgc.First<YJv.oJ2>(Targets);
                if (Client.DCA6().InsertLink.gWdE())
                {
                    _suggestionsList.AddControl(InsertLinkSuggestion, true);
                }

                foreach ((IxEventType, string) suggestedEvent in target.GetAvailableCommonInteractions())
                {
                    var suggestion = new IxRaisedEventListControl(suggestedEvent, null);
                    // The highlighting is the reverse of the insert-link entry's: common
                    // suggestions are highlighted when the tree is not empty, and insert-link when
                    // it is empty. Each rebuild makes new controls and wires FtGb to them.
                    suggestion.IsHighlighted = !InteractionTree.IsEmpty;
                    _suggestionsList.AddControl(suggestion, true);
                    suggestion.osDP(new EventHandler<C20.a2t>(FtGb));
                }
            }

            // The list and its label are shown only when at least one control was added.
            bool hasSuggestions = Wgh.zgc.PTqx<GnV.JnP>(_suggestionsList);
            _suggestionsList.Visible = hasSuggestions;
            _suggestionsLabel.Visible = hasSuggestions;
        }

        private void UpdateEmptyIndicator()
        {
            if (_emptyIndicator == null)
            {
                return;
            }
            // The indicator is shown exactly when GH6() returns 0.
            _emptyIndicator.Visible = InteractionTree.GH6() == 0;
        }

        /// <summary>
        /// A suggestion adds its event to the tree, the same way a picked plain event does.
        /// </summary>
        private void FtGb(object sender, C20.a2t e)
        {
            // Only Item1 of the entry is used. Item2 serves only the display text.
            InteractionTree.yh0G(((IxRaisedEventListControl)sender).EventEntry.Item1);
        }

        private void HandleInsertLinkSuggestionClicked(object sender, C20.a2t e)
        {
            // The click only sets the client's InsertLink value to true. The suggestion list is
            // changed in HandleInsertLinkChanged.
            Client.DCA6().InsertLink.Info.Value = true;
        }

        private void HandleEventAddRequested(object sender, k2n.VariableEventArgs<IxRaisedEventControl> e)
        {
            // The add-button path also runs BsPj, then hands the tree the result of Target.X0qY
            // for the row's event type.
            _eventPicker.BsPj();
            InteractionTree.Hh02(Target.X0qY(e.nvgd().EventType), true);
        }

        private void HandleRaisedEventAddRequested(object sender, k2n.VariableEventArgs<IxRaisedEventControl> e)
        {
            _eventPicker.BsPj();
            IxRaisedEventControl item = e.nvgd();
            // Raised events are resolved by both package id and raised-event id.
            InteractionTree.Hh02(Target.e0q6(item.PackageId, item.RaisedEventId), true);
        }

        public partial class IxRaisedEventListControl : Gnl.Unr
        {
            /// <summary>
            /// Set only by the style-state constructor. EventEntry is set only by the tuple
            /// constructor, so the other field keeps its default.
            /// </summary>
            public readonly IxStyleState StyleState;
            public readonly (IxEventType, string) EventEntry;
            private bool _isHighlighted;

            /// <summary>
            /// The style-state constructor indexes this table, so a state outside these six keys
            /// throws KeyNotFoundException.
            /// </summary>
            public static readonly Dictionary<IxStyleState, string> StyleStateNames = new Dictionary<IxStyleState, string>
            {
                { IxStyleState.MouseOver, hVv.VV2.DT1g(wxDc.FxDB.bJku(203284)) },
                { IxStyleState.MouseDown, hVv.VV2.DT1g(wxDc.FxDB.bJku(203306)) },
                { IxStyleState.Selected, hVv.VV2.DT1g(wxDc.FxDB.bJku(85924)) },
                { IxStyleState.Disabled, hVv.VV2.DT1g(wxDc.FxDB.bJku(85904)) },
                { IxStyleState.Focused, hVv.VV2.DT1g(wxDc.FxDB.bJku(203328)) },
                { IxStyleState.Hint, hVv.VV2.DT1g(wxDc.FxDB.bJku(86724)) }
            };

            public bool IsHighlighted
            {
                get { return _isHighlighted; }
                set { _isHighlighted = value; }
            }

            /// <summary>
            /// Both public constructors chain here for the corner radius of 7 and the height of 23.
            /// </summary>
            private IxRaisedEventListControl()
            {
                CornerRadius = 7d;
                Height = 23d;
            }

            public IxRaisedEventListControl(IxStyleState styleState) : this()
            {
                StyleState = styleState;
                Text = StyleStateNames[StyleState] + hVv.VV2.DT1g(wxDc.FxDB.bJku(203244));
            }

            public IxRaisedEventListControl((IxEventType, string) commonIx, string text = null) : this()
            {
                EventEntry = commonIx;
                // ?? binds looser than +, so an explicit text is used as given. With null, the
                // text is the event note, a separator and the formatted Item2. RefreshSuggestions
                // passes null, and InsertLinkSuggestion passes its own text.
                Text = text ?? IxEvent.GetNoteByEventType(EventEntry.Item1, false) + wxDc.FxDB.bJku(203274) + hmT.NmG.Exjs.XBhw(EventEntry.Item2);
            }

            public override bool QCD6()
            {
                // Always returns false for this control.
                return false;
            }

            protected override void mC2Q(EventArgs args)
            {
                base.mC2Q(args);
                // Repaints after the base handling.
                Invalidate(false, false);
            }

            public override void OnPaint(rvy.pvb args)
            {
                base.OnPaint(args);
                // One rounded path from ClientRectangle serves both the hover fill and the border.
                rxAc.PathData bounds = rxAc.PathData.FromRoundedCorners(ClientRectangle, 3d, new global::Quaratia.RectD(1d), BoxModel.BorderBox, Position.All);

                // The hover fill is drawn only while RsoB() holds and the control is active. The
                // border and the text are always drawn, in colors chosen by the active state.
                if (RsoB() && IsEffectivelyActive())
                {
                    nxAg.NxAU hoverColor = norratra.HtN.avcn().ButtonMouseoverColor;
                    args.uvkq().gCy3(hoverColor.Pm7S(), bounds);
                }

                nxAg.NxAU borderColor = IsEffectivelyActive() ? norratra.HtN.avcn().MediumUiColor : norratra.HtN.avcn().YvGm();
                args.uvkq().tCyd(borderColor.lm7n(1d), bounds);

                // The initializer overrides the constructor's Near alignments, centering the text
                // both ways with word trimming.
                var format = new bxAt.VxAv(AxStringAlignment.Near, AxStringAlignment.Near, AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None)
                {
                    HorizontalAlignment = AxStringAlignment.Center,
                    VerticalAlignment = AxStringAlignment.Center,
                    Trimming = AxStringTrimming.Word
                };

                Ix7j.jx7C graphics = args.uvkq();
                string text = Text;
                pxAF.gxAJ font = norratra.HtN.Current.yvN3();
                nxAg.NxAU textColor = IsEffectivelyActive() ? norratra.HtN.avcn().MediumTextColor : norratra.HtN.avcn().DisabledTextColor;
                graphics.fCxL(text, font, textColor.Pm7S(), ClientRectangle, format);
            }
        }

        public class IxRaisedEventControl : global::MelsaVan.Models.Grid.GridTrackSizeList
        {
            /// <summary>
            /// The raised-event, style-state and header constructors each set one of IsRaisedEvent,
            /// IsStyleState or IsHeader. The event-type constructor sets none of them and only
            /// fills EventType.
            /// </summary>
            public readonly IxEventType EventType;
            public readonly bool IsStyleState;
            public readonly IxStyleState StyleState;
            public readonly bool IsRaisedEvent;
            public readonly Guid RaisedEventId;
            public readonly Guid PackageId;
            public readonly bool IsHeader;
            private readonly V0H.TextLabel _label;
            private RaisedEventControlItemLabel _addButton;
            private bool _isSelectable;
            private readonly global::Events.WeakEvent<k2n.VariableEventArgs<IxRaisedEventControl>> _addRequested = new global::Events.WeakEvent<k2n.VariableEventArgs<IxRaisedEventControl>>();

            public override string Text
            {
                get
                {
                    // The text always comes from the inner label; this class has no setter of its
                    // own.
                    return _label.Text;
                }
            }

            public bool IsSelectable
            {
                get { return _isSelectable; }
                set
                {
                    _isSelectable = value;
                    // Besides storing the flag, the setter writes it through TsF3 under
                    // Qf6.QfZ.Rs1f and switches the label's style name.
                    fnN.xn3.TsF3<bool>(this, Qf6.QfZ.Rs1f, _isSelectable);
                    _label.SetStyleName(_isSelectable ? wxDc.FxDB.bJku(53518) : wxDc.FxDB.bJku(53554));
                }
            }

            public override pxAF.gxAJ Font
            {
                get
                {
                    return base.Font;
                }
                set
                {
                    // The reference check stops repeated assignments from being pushed on again. A
                    // new font goes to the label and, if present, the add button.
                    if (ReferenceEquals(base.Font, value))
                    {
                        return;
                    }

                    base.Font = value;
                    _label.Font = value;
                    if (_addButton != null)
                    {
                        _addButton.Font = value;
                    }
                }
            }

            public IxRaisedEventControl(string name, string typeName, Guid packageId, Guid raisedEventId, bool showAddButton)
            {
                IsRaisedEvent = true;
                RaisedEventId = raisedEventId;
                PackageId = packageId;
                _label = new V0H.TextLabel(name, null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
                ToolTip = IxEvent.FormatEventText(name, typeName);
                BuildLayout(showAddButton);
            }

            public IxRaisedEventControl(IxStyleState styleState, bool showAddButton, uJ0.ILifeCycleItem owner)
            {
                IsStyleState = true;
                StyleState = styleState;
                _label = new V0H.TextLabel(YGy.wGb.atpO[styleState], null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
                ToolTip = YGy.wGb.atpt(styleState, owner);
                BuildLayout(showAddButton);
            }

            public IxRaisedEventControl(IxEventType eventType, bool showAddButton, uJ0.ILifeCycleItem owner)
            {
                // Owners of type yFn.SFf change the note text chosen for the label.
                bool isSpecialOwner = owner is yFn.SFf;
                EventType = eventType;
                _label = new V0H.TextLabel(IxEvent.GetNoteByEventType(eventType, isSpecialOwner), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
                ToolTip = IxEvent.ToPublishedEventType(eventType, owner);
                BuildLayout(showAddButton);
            }

            public static IxRaisedEventControl CreateHeader(object text)
            {
                // Casts text to string, so a non-string throws, and passes the new header through
                // x0K.P0S.BswP.
                return x0K.P0S.BswP<IxRaisedEventControl>(new IxRaisedEventControl((string)text));
            }

            protected IxRaisedEventControl(string text)
            {
                // _label must be assigned before IsSelectable is set, because that setter restyles
                // the label. IsHeader must be set before BuildLayout, which branches on it.
                _label = Qf6.QfZ.VsPN(hVv.VV2.DT1g(text));
                IsHeader = true;
                IsSelectable = false;
                BuildLayout(false);
            }

            private void BuildLayout(bool showAddButton)
            {
                // Headers get one OneProportion track in each call. Other rows get two tracks in
                // the second call, OneProportion then Fit, for the label and the optional button
                // added after it.
                if (IsHeader)
                {
                    nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] {global::MelsaVan.Models.Grid.GridTrackSize.OneProportion});
                    Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] {global::MelsaVan.Models.Grid.GridTrackSize.OneProportion});
                }
                else
                {
                    nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] {global::MelsaVan.Models.Grid.GridTrackSize.Fit});
                    Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] {global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.Fit});
                }

                Margin = new global::Quaratia.RectD(0d, 1d);
                // The minimum size is the label's LvrX() plus 20 in width, and the height snaps to
                // that minimum.
                MinimumSize = _label.LvrX() + new global::Quaratia.SizeD(20d, 0d);
                Height = MinimumHeight;
                AddControl(_label, true);

                // Without an add button the row holds only its label.
                if (!showAddButton)
                {
                    return;
                }

                _addButton = new RaisedEventControlItemLabel(hVv.VV2.DT1g(wxDc.FxDB.bJku(20994)));
                // Clicking the button raises AddRequested with this row, which the panel routes to
                // HandleEventAddRequested or HandleRaisedEventAddRequested.
                _addButton.osDP(new EventHandler<C20.a2t>(HandleAddButtonClick));
                var buttonHost = new Tto.JnPProvider(LayoutAlignment.Fit, LayoutAlignment.Fit, default(global::Quaratia.RectD))
                {
                    VerticalAlignment = LayoutAlignment.Center,
                    HorizontalAlignment = LayoutAlignment.Fit,
                    Content = _addButton
                };
                AddControl(buttonHost, true);
            }

            public event EventHandler<k2n.VariableEventArgs<IxRaisedEventControl>> AddRequested
            {
                add { _addRequested.Add(value, true); }
                remove { _addRequested.Remove(value); }
            }

            private void HandleAddButtonClick(object sender, C20.a2t e)
            {
                _addRequested.Raise(this, new k2n.VariableEventArgs<IxRaisedEventControl>(this));
            }
        }

        private class RaisedEventControlItemLabel : V0H.TextLabel
        {
            public RaisedEventControlItemLabel(string text) : base(text, null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
            {
            }

            public override void lCMn(QvZ.Sv4 args)
            {
                // Sets the focused state and repaints before the base call. qC2J below clears it
                // the same way.
                SetFocused(true);
                Invalidate(false, false);
                base.lCMn(args);
            }

            public override void qC2J(QvZ.Sv4 args)
            {
                SetFocused(false);
                Invalidate(false, false);
                base.qC2J(args);
            }

            protected override void mC2Q(EventArgs args)
            {
                Invalidate(false, false);
                base.mC2Q(args);
            }

            public override void OnPaint(rvy.pvb args)
            {
                Ix7j.jx7C graphics = args.uvkq();
                // Flags are combined with bitwise OR. For example, a hovered disabled label yields
                // MouseOver | Disabled before the WviK conversion.
                ButtonRenderState state = ButtonRenderState.Normal;
                if (gs8e())
                {
                    state |= ButtonRenderState.Focused;
                }
                if (csoO())
                {
                    state |= ButtonRenderState.Capture;
                }
                if (RsoB())
                {
                    state |= ButtonRenderState.MouseOver;
                }
                if (!IsEffectivelyActive())
                {
                    state |= ButtonRenderState.Disabled;
                }

                var button = new WvJ.yvk();
                button.pvl6(ControlContext.Form);
                button.MvlN(ControlType.Button);
                button.State = G2e.a2K.WviK(state);
                // The button's rectangle is ClientRectangle combined with 3d through the +
                // operator.
                button.KvZt(ClientRectangle + 3d);
                // The button is drawn with empty text, and base.OnPaint runs afterwards so the
                // label's own painting goes over the button background.
                button.Text = "";
                norratra.HtN.Bvcm(graphics, button, false, 2d, null, null, null, null);

                base.OnPaint(args);
            }
        }
    }
}
