/*
 * Drives a toolbar mode for dynamic panels. DynamicPanelToolbar uses editor options, the selection
 * and the open dynamic panel to decide whether its navigator host is shown and which panel it
 * follows, and pairs its editor and team subscriptions between Enter and Leave. The nested
 * StateNavigator is a one-row grid holding a state label, a link and previous/next arrows;
 * clicking the label opens a drop-down with a state tree, built on first open, and an action list.
 * Arrow clicks either move to an adjacent diagram or step the selected panel's index through the
 * static SetPanelIndex. The navigator follows its CurrentPanel's events to refresh the label, the
 * arrows and an open tree, and StateLabelButton paints and shortens the label text.
 */
using System;
using Quaratia.DocumentModel.Objects;

namespace Quaratia.CrossPlatform.WindowlessControls.States
{
    /// <summary>
    /// Mode that owns one navigator host; the host's visibility and the hot zones are switched
    /// together by HideHotzoneMarkers and ShowTreePanel.
    /// </summary>
    public class DynamicPanelToolbar : cSr.DiagramMode
    {
        /// <summary>
        /// Created once in the constructor and used by every handler here; the hot zone added from
        /// its HyGT is among the zones that the hide and show methods toggle.
        /// </summary>
        private readonly cKE.rKh navigatorHost;

        public override void DragEnter(pvQ.DragDropEventArgs args)
        {
            // A drag entering only forwards to CyQj on the host; no base call is made.
            navigatorHost.CyQj();
        }

        /// <summary>
        /// Chooses in priority order what the navigator shows. Any of the three editor checks hides
        /// it outright. Next comes a panel taken from the selection that is not in all-states mode,
        /// then the open dynamic panel under the same condition. Otherwise the navigator is hidden
        /// and the host's panel is cleared.
        /// </summary>
        public void UpdateNavigator()
        {
            if (Editor.GetOptionA() || Editor.GetOptionB() || Editor.mMzW())
            {
                HideHotzoneMarkers();
                return;
            }
            DynamicPanel panel;
            // A selected panel in all-states mode falls through to the open-panel check rather
            // than hiding, so an open panel can still be shown.
            if (Wgh.zgc.rTqR<DynamicPanel>(Editor.Selection, out panel) && !panel.InAllStatesMode)
            {
                ShowTreePanel(panel);
                return;
            }
            if (Editor.GetOpenDynamicPanel() != null && !Editor.GetOpenDynamicPanel().InAllStatesMode)
            {
                ShowTreePanel(Editor.GetOpenDynamicPanel());
                return;
            }
            HideHotzoneMarkers();
            // Only this fallback clears the host's panel with gyQp(null); the option-driven exit
            // above leaves the previous panel attached while hidden.
            navigatorHost.gyQp(null);
        }

        /// <summary>
        /// The host must exist before AddHotZone and HideHotzoneMarkers, which both use it. Enter
        /// at the end adds the handlers that Leave removes, so the mode starts hidden but already
        /// listening.
        /// </summary>
        public DynamicPanelToolbar(PM6.RMZ editor) : base(editor, true)
        {
            navigatorHost = new cKE.rKh(this, editor);
            AddHotZone(navigatorHost.HyGT);
            HideHotzoneMarkers();
            Enter();
        }

        /// <summary>
        /// Toggles the flag read through wMAo by passing its negation to sMA8.
        /// </summary>
        private void HotzoneMarkerDoubleClick(object sender, EventArgs e)
        {
            Editor.sMA8(!Editor.wMAo());
        }

        /// <summary>
        /// Hides every registered hot zone and the host itself; ShowTreePanel reverses this.
        /// </summary>
        private void HideHotzoneMarkers()
        {
            foreach (LSO.Zone zone in HotZones)
            {
                zone.Visible = false;
            }
            navigatorHost.Visible = false;
        }

        private void ShowTreePanel(DynamicPanel panel)
        {
            // Returning when the same panel is already visible avoids resetting the host through
            // gyQp on every update; a hidden host with the same panel is still set again and
            // shown.
            if (panel == navigatorHost.qyQz() && navigatorHost.Visible)
            {
                return;
            }
            navigatorHost.gyQp(panel);
            navigatorHost.Visible = true;
            // The lambda passed with HotZones sets Visible on a zone, undoing the loop in
            // HideHotzoneMarkers.
            Wgh.zgc.IT4E<LSO.Zone>(HotZones, zone => zone.Visible = true);
        }

        public override void Enter()
        {
            // Same handler is attached to two editor events; Leave must detach from the same pair
            // to avoid leaks and double refreshes.
            Editor.AddHandlerFour(new EventHandler(GlobalCurrentPanelIndexChanged));
            Editor.AddHandlerThree(new EventHandler(GlobalCurrentPanelIndexChanged));
            // The team subscription is matched by the removal in Leave.
            Client.PCAU().Team.GvBJ(new EventHandler<Quaratia.Team.TeamPackageActionsEventArgs>(TeamChanged));
            base.Enter();
        }

        /// <summary>
        /// Removes the same three subscriptions that Enter adds. A new delegate for the same method
        /// and target compares equal, so removal works without storing the instances.
        /// </summary>
        public override void Leave()
        {
            Editor.RemoveHandlerFour(new EventHandler(GlobalCurrentPanelIndexChanged));
            Editor.RemoveHandlerThree(new EventHandler(GlobalCurrentPanelIndexChanged));
            Client.PCAU().Team.TvBu(new EventHandler<Quaratia.Team.TeamPackageActionsEventArgs>(TeamChanged));
            base.Leave();
        }

        /// <summary>
        /// Looks up the team status for the project id from Client.ux6 and passes only its
        /// CanSubmit flag to the host through FyQX.
        /// </summary>
        private void TeamChanged(object sender, Quaratia.Team.TeamPackageActionsEventArgs e)
        {
            Guid projectId = Client.ux6();
            Quaratia.Platform.TeamStatus.TeamItemStatus team = Client.PCAU().Team.BvsA(projectId);
            navigatorHost.FyQX(team.CanSubmit);
        }

        /// <summary>
        /// Both editor events that Enter wires up arrive here and lead to the same refresh.
        /// </summary>
        private void GlobalCurrentPanelIndexChanged(object sender, EventArgs e)
        {
            RefreshNavigator();
        }

        private void RefreshNavigator()
        {
            navigatorHost.uyQA();
        }

        /// <summary>
        /// Static, so it can be applied to any panel passed as object; the object must be both a
        /// DynamicPanel and a YJv.oJ2, or a cast throws. Returns false and changes nothing when the
        /// index is already current, which lets CyclePanel skip raising its editor event.
        /// </summary>
        public static bool SetPanelIndex(object panelAsObject, int index, bool threadSafe = true)
        {
            var panel = (DynamicPanel)panelAsObject;
            if (panel.CurrentPanelIndex == index)
            {
                return false;
            }
            ((YJv.oJ2)panelAsObject).InvalidateArea();
            panel.CurrentPanelIndex = index;
            ((YJv.oJ2)panelAsObject).u0hF(true, true);
            // With threadSafe false only the D0ht call with an empty array is skipped; the index
            // change and the other calls still happen.
            if (threadSafe)
            {
                ((YJv.oJ2)panelAsObject).D0ht(Array.Empty<gxqi.Qxqy>());
            }
            return true;
        }

        /// <summary>
        /// Uses the editor's open dynamic panel, not the navigator's panel, to find the diagram in
        /// the given direction (+1 or -1 from the arrow handlers).
        /// </summary>
        public void GoToAdjacentDiagram(int direction)
        {
            OpenDiagram(Editor.GetOpenDynamicPanel().GetAdjacentDiagram(direction));
        }

        private void CyclePanel(DynamicPanel panel, int direction)
        {
            // Clamps instead of wrapping: with 3 states at index 2, direction +1 gives Clamp(3, 0,
            // 2) = 2, so SetPanelIndex returns false and aMSj is not raised; index 0 with -1
            // behaves the same way.
            int index = global::Shared.Numerics.NumberExtensions.Clamp(panel.CurrentPanelIndex + direction, 0, panel.NumberOfPanelStates - 1);
            if (SetPanelIndex(panel, index, true))
            {
                Editor.aMSj(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Opens the diagram through eM6m, then clears the selection inside the scope returned by
        /// XM6J, which the using block disposes even if SelectOnlyObject throws.
        /// </summary>
        public void OpenDiagram(pJE.tJh diagram)
        {
            Editor.eM6m(diagram, null);
            using (Editor.XM6J())
            {
                Editor.SelectOnlyObject(null, false, true);
            }
        }

        /// <summary>
        /// One-row grid control. The label opens the drop-down, the link selects the current panel,
        /// and the arrows change the state or the diagram. The drop-down, its frame and the action
        /// list are built once in the constructor; only the tree inside is created later.
        /// </summary>
        public class StateNavigator : global::MelsaVan.Models.Grid.GridTrackSizeList
        {
            private readonly Eff.wfO addStateButton;
            private readonly VnM.jni actionList;
            private readonly StateLabelButton stateLabel;
            private readonly nfA.afH dropDown;
            private Eff.wfO previousButton;
            private Eff.wfO nextButton;
            private Gnl.Unr editPanelLink;
            private string stateToolTip;
            private Bay.Uab stateTree;
            private readonly wfu.Ofq treeHost;
            /// <summary>
            /// Frame that holds the drop-down content; its Content is resized before each show, and
            /// its height is reset again when states are edited while the drop-down is open.
            /// </summary>
            private readonly nth.VtB<global::MelsaVan.Models.Grid.GridTrackSizeList> dropDownFrame;
            private DynamicPanel currentPanel;
            private readonly uxCs.jxTz commands;
            /// <summary>
            /// Static property key, created in the static constructor and used to attach this
            /// navigator to its label.
            /// </summary>
            private static readonly pnc.hno<StateNavigator> LabelOwnerProperty;
            private PM6.RMZ editor;
            private DynamicPanelToolbar toolbar;
            private bool canEdit;
            /// <summary>
            /// Height in pixels of the fixed action-list row; it feeds both the drop-down height
            /// and the LimitToScreen minimum.
            /// </summary>
            private static readonly int ActionListHeight;
            private bool isSyncing;
            /// <summary>
            /// Handler list behind DropDownVisibilityChanged; it is raised on every show and every
            /// hide of the drop-down.
            /// </summary>
            private readonly rVz.qVm dropDownVisibleChangedHandlers;
            private readonly rVz.qVm stateChangedHandlers;

            public StateLabelButton StateLabel
            {
                get { return stateLabel; }
            }

            private nfA.afH DropDown
            {
                get { return dropDown; }
            }

            public Eff.wfO PreviousButton
            {
                get { return previousButton; }
                private set { previousButton = value; }
            }

            public Eff.wfO NextButton
            {
                get { return nextButton; }
                private set { nextButton = value; }
            }

            /// <summary>
            /// The setter copies the value to the label only once the label exists; before that
            /// only the field changes.
            /// </summary>
            private string StateToolTip
            {
                get { return stateToolTip; }
                set
                {
                    stateToolTip = value;
                    if (StateLabel != null)
                    {
                        StateLabel.ToolTip = stateToolTip;
                    }
                }
            }

            private Bay.Uab StateTree
            {
                get { return stateTree; }
                set { stateTree = value; }
            }

            /// <summary>
            /// Handed to the tree each time the drop-down opens and cleared again on hide.
            /// </summary>
            private hdw.Xdn EditorClient
            {
                get { return editor.Client; }
            }

            /// <summary>
            /// Builds the fixed parts in dependency order: the label comes before the popup that
            /// anchors to it, and the frame and its content come before the popup that displays
            /// them. The grid gets one row of height 26 and four column sizes: Fit, OneProportion,
            /// Fit, Fit.
            /// </summary>
            public StateNavigator(PM6.RMZ editor, uxCs.jxTz commands, DynamicPanelToolbar toolbar)
            {
                stateToolTip = hVv.VV2.DT1g("");
                dropDownVisibleChangedHandlers = new rVz.qVm();
                stateChangedHandlers = new rVz.qVm();
                this.editor = editor;
                this.toolbar = toolbar;
                this.commands = commands;
                Height = 26d;
                nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fixed(Height, double.MinValue) });
                Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit });

                var label = new StateLabelButton("", true);
                label.ToolTip = "";
                stateLabel = label;
                // Attaches this navigator to the label under LabelOwnerProperty, which the static
                // constructor has already created.
                fnN.xn3.TsF3<StateNavigator>(StateLabel, LabelOwnerProperty, this);
                // Needed because StateToolTip was set while StateLabel was still null, so its
                // setter could not update the label.
                StateLabel.ToolTip = StateToolTip;
                StateLabel.osDP(new EventHandler<C20.a2t>(StateLabelClicked));

                var next = new Eff.wfO();
                next.EsQz(Quaratia.Platform.WindowlessControls.CustomDrawType.NextArrow);
                next.WsGT(Quaratia.Platform.ControlSize.Small);
                next.esGr(false);
                next.msQ7(Quaratia.Platform.ControlContext.PanelExt);
                next.MinimumWidth = 22d;
                next.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(209060));
                NextButton = next;
                NextButton.osDP(new EventHandler<C20.a2t>(NextClicked));

                var previous = new Eff.wfO();
                previous.EsQz(Quaratia.Platform.WindowlessControls.CustomDrawType.PreviousArrow);
                previous.WsGT(Quaratia.Platform.ControlSize.Small);
                previous.esGr(false);
                previous.msQ7(Quaratia.Platform.ControlContext.PanelExt);
                previous.MinimumWidth = 22d;
                previous.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(209084));
                PreviousButton = previous;
                PreviousButton.osDP(new EventHandler<C20.a2t>(PreviousClicked));

                var frame = new nth.VtB<global::MelsaVan.Models.Grid.GridTrackSizeList>(Quaratia.Platform.LayoutAlignment.Fit, Quaratia.Platform.LayoutAlignment.Fit, default(global::Quaratia.RectD));
                frame.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
                frame.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
                dropDownFrame = frame;
                dropDownFrame.KeyPress += new EventHandler<rvy.pvb>(PaintDropDownFrame);

                // The add-state button is kept in a field so CanEdit can enable or disable it; the
                // all-states item needs no field.
                Tto.JnPProvider addStateItem = CreateMenuItem(uvO.Hv0.add_state_alt, wxDc.FxDB.bJku(67902), new EventHandler<C20.a2t>(AddStateClicked));
                addStateButton = (Eff.wfO)addStateItem.Content;
                Tto.JnPProvider allStatesItem = CreateMenuItem(uvO.Hv0.all_states, wxDc.FxDB.bJku(209116), new EventHandler<C20.a2t>(AllStatesClicked));

                actionList = new VnM.jni(true, 0d, true, null);
                var separator = new GnV.JnP();
                separator.MinimumHeight = 1d;
                separator.Height = 1d;
                separator.tCsB(wxDc.FxDB.bJku(32224));
                // The action list shows a 1-high separator, then the add-state item, then the
                // all-states item.
                actionList.AddControls(new GnV.JnP[] { separator, addStateItem, allStatesItem });

                var content = new global::MelsaVan.Models.Grid.GridTrackSizeList();
                content.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
                // Two rows: the tree takes the remaining height and the action list a fixed
                // ActionListHeight (53), so the drop-down height must add that 53 on top of the
                // tree rows.
                content.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.Fixed(ActionListHeight, double.MinValue) });
                content.tCsB(wxDc.FxDB.bJku(31478));

                var host = new wfu.Ofq();
                host.psgq(false);
                host.hs7F(Quaratia.Platform.BorderStyle.None);
                // The host starts empty; ShowDropDown puts the tree into it on the first open.
                treeHost = host;
                content.AddControls(new GnV.JnP[] { treeHost, actionList });
                dropDownFrame.Content = content;

                // Popup anchored to StateLabel through qsxc, with the frame as its content through
                // fsxn; its visibility change drives tree population and teardown.
                var popup = new nfA.afH(true);
                popup.WsxL(true);
                popup.qsxc(StateLabel);
                popup.fsxn(dropDownFrame);
                popup.Psax(true);
                popup.Dsag(true);
                dropDown = popup;
                DropDown.QsaZ(new EventHandler(DropDownVisibleChanged));

                editPanelLink = new Gnl.Unr();
                editPanelLink.osDP(new EventHandler<C20.a2t>(EditPanelClicked));
                AddControls(new GnV.JnP[] { StateLabel, editPanelLink, PreviousButton, NextButton });
            }

            /// <summary>
            /// Makes the current panel the only selected object in the editor.
            /// </summary>
            private void EditPanelClicked(object sender, C20.a2t e)
            {
                editor.SelectOnlyObject(CurrentPanel, false, true);
            }

            /// <summary>
            /// Wraps a menu button in an item padded 18 on the left. The same click handler goes to
            /// both the button and the item, and the item repaints when it changes and is
            /// highlighted while RsoB reports true.
            /// </summary>
            private Tto.JnPProvider CreateMenuItem(ox7b.IImage icon, string text, EventHandler<C20.a2t> click)
            {
                Eff.wfO button = CreateMenuButton(icon, text);
                button.osDP(click);
                var item = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Start, Quaratia.Platform.LayoutAlignment.Center, default(global::Quaratia.RectD));
                item.Padding = new global::Quaratia.RectD(18d, 0d, 0d, 0d);
                item.Content = button;
                item.KeyPress += new EventHandler<rvy.pvb>(PaintMenuItem);
                item.vsdj(new EventHandler(MenuItemChanged));
                item.osDP(click);
                return item;
            }

            /// <summary>
            /// Invalidates the sender so that PaintMenuItem runs again with the item's new state.
            /// </summary>
            private void MenuItemChanged(object sender, EventArgs e)
            {
                ((GnV.JnP)sender).Invalidate(false, false);
            }

            private void PaintMenuItem(object sender, rvy.pvb e)
            {
                // Draws nothing unless RsoB is true; otherwise it fills the client rectangle with
                // the theme HighlightColor.
                if (!((GnV.JnP)sender).RsoB())
                {
                    return;
                }
                Ix7j.jx7C graphics = e.uvkq();
                nxAg.NxAU color = norratra.HtN.avcn().HighlightColor;
                graphics.tCym(color.Pm7S(), ((GnV.JnP)sender).ClientRectangle);
            }

            private Eff.wfO CreateMenuButton(ox7b.IImage icon, string text)
            {
                var button = new Eff.wfO(icon, hVv.VV2.DT1g(text), Quaratia.Platform.Position.Left, 5, Quaratia.Platform.ControlSize.Regular);
                button.SetStyleName(wxDc.FxDB.bJku(143190));
                button.esGr(false);
                button.vsGA(false);
                return button;
            }

            /// <summary>
            /// When the navigator follows the open dynamic panel, the arrow moves to the adjacent
            /// diagram. Otherwise it steps the index of the panel taken from the selection and
            /// refreshes the label and arrows. If neither case applies, nothing happens.
            /// </summary>
            private void NextClicked(object sender, C20.a2t e)
            {
                if (CurrentPanel == editor.GetOpenDynamicPanel())
                {
                    toolbar.GoToAdjacentDiagram(1);
                    return;
                }
                DynamicPanel panel;
                if (Wgh.zgc.rTqR<DynamicPanel>(editor.Selection, out panel))
                {
                    toolbar.CyclePanel(panel, 1);
                    RefreshState();
                }
            }

            /// <summary>
            /// Mirror of NextClicked with direction -1.
            /// </summary>
            private void PreviousClicked(object sender, C20.a2t e)
            {
                if (CurrentPanel == editor.GetOpenDynamicPanel())
                {
                    toolbar.GoToAdjacentDiagram(-1);
                    return;
                }
                DynamicPanel panel;
                if (Wgh.zgc.rTqR<DynamicPanel>(editor.Selection, out panel))
                {
                    toolbar.CyclePanel(panel, -1);
                    RefreshState();
                }
            }

            /// <summary>
            /// Stores the flag and applies it to the add-state button at once; the tree receives it
            /// only if it already exists.
            /// </summary>
            public bool CanEdit
            {
                get { return canEdit; }
                set
                {
                    canEdit = value;
                    addStateButton.SetActive(value);
                    if (StateTree == null)
                    {
                        return;
                    }
                    StateTree.Ws7G(value);
                    StateTree.ReadOnly = !value;
                }
            }

            private void AddStateClicked(object sender, C20.a2t e)
            {
                // StateTree is set here because the add-state item lives in the drop-down, and
                // ShowDropDown creates the tree before it first shows the drop-down.
                StateTree.at9i(CurrentPanel);
            }

            private void AllStatesClicked(object sender, C20.a2t e)
            {
                // Hides the drop-down before handing the current panel to the editor's iMrO.
                DropDown.Hide();
                editor.iMrO(CurrentPanel);
            }

            /// <summary>
            /// Strokes a rounded-rectangle path over the frame bounds, using the theme
            /// PopupBorderColor and a pen built from MvN7.
            /// </summary>
            private void PaintDropDownFrame(object sender, rvy.pvb e)
            {
                Ix7j.jx7C graphics = e.uvkq();
                nxAg.NxAU color = norratra.HtN.avcn().PopupBorderColor;
                global::Strokes.StrokePen pen = color.lm7n(norratra.HtN.Current.MvN7());
                var bounds = dropDownFrame.Bounds;
                graphics.tCyd(pen, rxAc.PathData.FromRoundedRectangle(bounds, default(global::Quaratia.RectD?), Quaratia.Platform.BoxModel.BorderBox, 0d));
            }

            /// <summary>
            /// Leaves focus alone when any loaded item is an oQD whose Acm returns true; the tree
            /// takes focus only when no item does.
            /// </summary>
            private void TreeLoaded(object sender, tvx.evs e)
            {
                foreach (nQS.jQM item in StateTree.cVd)
                {
                    var node = item as tQW.oQD;
                    if (node != null && node.Acm())
                    {
                        return;
                    }
                }
                StateTree.Focus();
            }

            private void TreeItemActivated(object sender, tvx.evs e)
            {
                // Activating a tree item closes the drop-down.
                DropDown.Hide();
            }

            private void StateLabelClicked(object sender, C20.a2t e)
            {
                ShowDropDown();
            }

            /// <summary>
            /// Does nothing when Isx0 reports false. The tree is built on the first call only and
            /// then reused, starting out editable. The size is recomputed on every open because the
            /// state count and names can change between opens.
            /// </summary>
            private void ShowDropDown()
            {
                if (!DropDown.Isx0())
                {
                    return;
                }
                if (StateTree == null)
                {
                    var tree = new Bay.Uab(null);
                    tree.Ws7G(true);
                    tree.ReadOnly = false;
                    tree.kFw(false);
                    tree.UF4(Quaratia.Platform.TreeNodeFit.Trim);
                    StateTree = tree;
                    StateTree.MVO(new EventHandler<tvx.evs>(TreeLoaded));
                    StateTree.TVP(new EventHandler<tvx.evs>(TreeItemActivated));
                    treeHost.Content = StateTree;
                }
                dropDownFrame.Content.Size = new global::Quaratia.SizeD(GetDropDownWidth(), GetDropDownHeight());
                // Places the popup just below the label, at x 0 and y equal to the label's height.
                DropDown.ssxQ(new global::Geometry.Vector2D(0d, StateLabel.Height));
                DropDown.Show();
                // Keys are subscribed after Show; DropDownVisibleChanged unsubscribes them when
                // the popup hides, which keeps the pair balanced.
                SubscribeKeys();
            }

            public void HideDropDown()
            {
                DropDown.Hide();
            }

            /// <summary>
            /// Shows between 2 and 15 rows of 26. One state gives 2*26+53+12 = 117; 20 states are
            /// capped at 15 rows, giving 390+65 = 455, before LimitToScreen trims the result.
            /// </summary>
            private double GetDropDownHeight()
            {
                int visibleRows = Math.Min(Math.Max(CurrentPanel.NumberOfPanelStates, 2), 15);
                return LimitToScreen(visibleRows * 26 + ActionListHeight + 12);
            }

            /// <summary>
            /// Measures the name picked from PanelStateNames by the Length-keyed HTqs and RTqu
            /// calls and adds 75, clamped to the range 125 to 270. A 40-wide name gives 125, a
            /// 150-wide name gives 225, and a 250-wide name gives 270.
            /// </summary>
            private double GetDropDownWidth()
            {
                string longestName = Wgh.zgc.RTqu<string>(Wgh.zgc.HTqs<string, int>(CurrentPanel.PanelStateNames, name => name.Length));
                global::Quaratia.SizeD size = GnV.JnP.AsDf(longestName, norratra.HtN.Current.BvNx(), 10000d, true);
                return Math.Min(Math.Max(size.Width + 75d, 125d), 270d);
            }

            /// <summary>
            /// Caps the height at the value TClg returns for the label's screen position, minus 10.
            /// The cap never falls below 52 + ActionListHeight = 105, so a tight space still yields
            /// at least 105.
            /// </summary>
            protected double LimitToScreen(double height)
            {
                int minimum = 52 + ActionListHeight;
                global::Geometry.Vector2D location = StateLabel.PointToScreen(DropDown.ysxK());
                double maximum = Math.Max(AppRuntime.AppHost.Services.TClg(location, location.Y, StateLabel.Host) - 10d, (double)minimum);
                if (height > maximum)
                {
                    height = maximum;
                }
                return height;
            }

            private void SubscribeKeys()
            {
                DropDown.gsxS().KeyStroke += new EventHandler<Cvq.gv7>(DropDownKeyDown);
            }

            private void UnsubscribeKeys()
            {
                DropDown.gsxS().KeyStroke -= new EventHandler<Cvq.gv7>(DropDownKeyDown);
            }

            /// <summary>
            /// Lets Undo and Redo shortcuts work while focus is in the popup. When a command passes
            /// gWdE and the key matches any of its shortcuts, its Info.Value is set to true and the
            /// event is marked with RvPa(true). Undo is checked first and returns, so one key never
            /// triggers both.
            /// </summary>
            private void DropDownKeyDown(object sender, Cvq.gv7 e)
            {
                Quaratia.Constants.AxKeys key = hVv.VV2.RT1P(e.ivPu());
                if (commands.Undo.gWdE() && Wgh.zgc.WTqi<MelsaVan.Commands.Shortcuts.CommandShortcut>(commands.Undo.Info.wW94(), shortcut => shortcut.aW9e() == key))
                {
                    commands.Undo.Info.Value = true;
                    e.RvPa(true);
                    return;
                }
                if (commands.Redo.gWdE() && Wgh.zgc.WTqi<MelsaVan.Commands.Shortcuts.CommandShortcut>(commands.Redo.Info.wW94(), shortcut => shortcut.aW9e() == key))
                {
                    commands.Redo.Info.Value = true;
                    e.RvPa(true);
                }
            }

            /// <summary>
            /// St9l receives the panel first, then Search runs with Filter and an empty string,
            /// then fFE receives the current state's PackageId. CurrentPanel and its
            /// CurrentPanelState must be non-null.
            /// </summary>
            public void SearchTree()
            {
                StateTree.St9l(CurrentPanel);
                StateTree.Search(new Predicate<tQX.ElementBase>(Filter), "", false);
                StateTree.fFE(CurrentPanel.CurrentPanelState.PackageId);
            }

            /// <summary>
            /// Keeps every za6 node. Other nodes get an owner from a Pau page (nC6p) or from a Kai
            /// item (ztHX().j0gK()). Nodes that are not Kai are dropped when the owner is null or
            /// when a0mM matches it. A remaining node passes when its owner is the current panel
            /// or, for a Kai item, when its ptFs is that panel.
            /// </summary>
            private bool Filter(tQX.ElementBase node)
            {
                if (node is haR.za6)
                {
                    return true;
                }
                var page = node as kaa.Pau;
                var item = node as kaM.Kai;
                YJv.oJ2 owner;
                if (page != null)
                {
                    owner = page.nC6p();
                }
                else if (item != null)
                {
                    owner = item.ztHX().j0gK();
                }
                else
                {
                    owner = null;
                }
                // A Kai item skips these checks, so one with a null owner can still pass through
                // the ptFs test below.
                if (!(node is kaM.Kai))
                {
                    if (owner == null)
                    {
                        return false;
                    }
                    if (rJw.PJn.a0mM(owner, wxDc.FxDB.bJku(16486)))
                    {
                        return false;
                    }
                }
                DynamicPanel panel = CurrentPanel;
                if (owner == panel)
                {
                    return true;
                }
                // Reference comparison through object casts.
                return item != null && (object)item.ptFs() == (object)panel;
            }

            public bool IsSyncing
            {
                get { return isSyncing; }
                set { isSyncing = value; }
            }

            private void DropDownVisibleChanged(object sender, EventArgs e)
            {
                // On show, the popup's gsxS takes focus and the tree is populated inside a guard
                // built from SetSyncing and the current IsSyncing. On hide, keys are unsubscribed,
                // xH1 and YHJ run, and the tree Client is cleared. Listeners are raised in both
                // cases.
                if (DropDown.Visible)
                {
                    DropDown.gsxS().Focus();
                    using (Disposables.DisposableAction.Guard(new ugr.Callback<bool>(SetSyncing), IsSyncing))
                    {
                        PopulateTree();
                    }
                }
                else
                {
                    UnsubscribeKeys();
                    StateTree.xH1();
                    StateTree.YHJ();
                    StateTree.Client = null;
                }
                dropDownVisibleChangedHandlers.Raise(sender, e);
            }

            private void PopulateTree()
            {
                // Client is set before SearchTree and QCRL run; a non-null Client is also what
                // OnPanelStateMoved uses to decide whether to reload the tree.
                StateTree.Client = EditorClient;
                SearchTree();
                StateTree.QCRL();
            }

            public event EventHandler DropDownVisibilityChanged
            {
                add { dropDownVisibleChangedHandlers.Add(value, true); }
                remove { dropDownVisibleChangedHandlers.Remove(value); }
            }

            public event EventHandler StateChanged
            {
                add { stateChangedHandlers.Add(value, true); }
                remove { stateChangedHandlers.Remove(value); }
            }

            /// <summary>
            /// Equal values return at once, so handlers are never attached twice. Handlers move
            /// from the old panel to the new one, and RefreshState in between updates the label and
            /// arrows. Assigning null hides the label and disables both arrows.
            /// </summary>
            public DynamicPanel CurrentPanel
            {
                get { return currentPanel; }
                set
                {
                    if (currentPanel == value)
                    {
                        return;
                    }
                    if (currentPanel != null)
                    {
                        currentPanel.PanelStateMoved -= new EventHandler(OnPanelStateMoved);
                        currentPanel.PanelStatesEdit -= new EventHandler(PanelStatesEdited);
                        currentPanel.CurrentPanelIndexChanged -= new EventHandler(PanelIndexChanged);
                    }
                    currentPanel = value;
                    RefreshState();
                    if (currentPanel != null)
                    {
                        currentPanel.PanelStateMoved += new EventHandler(OnPanelStateMoved);
                        currentPanel.PanelStatesEdit += new EventHandler(PanelStatesEdited);
                        currentPanel.CurrentPanelIndexChanged += new EventHandler(PanelIndexChanged);
                    }
                }
            }

            private void PanelIndexChanged(object sender, EventArgs e)
            {
                RefreshState();
            }

            /// <summary>
            /// With 3 states, index 0 disables Previous and enables Next, and index 2 does the
            /// reverse; a null panel disables both.
            /// </summary>
            public void UpdateArrowButtons()
            {
                PreviousButton.SetActive(CurrentPanel != null && CurrentPanel.CurrentPanelIndex > 0);
                NextButton.SetActive(CurrentPanel != null && CurrentPanel.CurrentPanelIndex < CurrentPanel.NumberOfPanelStates - 1);
            }

            /// <summary>
            /// Only the height is recomputed while the drop-down is open; the width stays as it was
            /// set at the last ShowDropDown.
            /// </summary>
            private void PanelStatesEdited(object sender, EventArgs e)
            {
                RefreshState();
                if (DropDown.Visible)
                {
                    double height = GetDropDownHeight();
                    dropDownFrame.Content.Height = height;
                }
            }

            /// <summary>
            /// Reloads the tree through QCRL only while a Client is set, which is between
            /// PopulateTree and the drop-down hiding; the arrows are updated either way.
            /// </summary>
            private void OnPanelStateMoved(object sender, EventArgs e)
            {
                Bay.Uab tree = StateTree;
                hdw.Xdn client = tree != null ? tree.Client : null;
                if (client != null)
                {
                    StateTree.QCRL();
                }
                UpdateArrowButtons();
            }

            /// <summary>
            /// Shows the panel's current state, or an empty, hidden label when there is no panel.
            /// </summary>
            public void RefreshState()
            {
                DynamicPanel panel = CurrentPanel;
                ShowState((object)panel != null ? panel.CurrentPanelState : null);
                UpdateArrowButtons();
            }

            private void ShowState(global::Quaratia.Diagram.Interface.PanelState state)
            {
                if (state != null)
                {
                    StateLabel.Text = state.Name;
                }
                else
                {
                    StateLabel.Text = "";
                }
                // The width is refitted before the visibility change, so the label is sized to the
                // new text when it appears.
                UpdateLabelWidth();
                StateLabel.Visible = state != null;
            }

            /// <summary>
            /// Gives the label the width left after both arrows and 10 more; for example, a width
            /// of 200 with two 22-wide arrows leaves 146.
            /// </summary>
            public void UpdateLabelWidth()
            {
                double maxWidth = Width - PreviousButton.Width - NextButton.Width - 10d;
                StateLabel.FitWidth(maxWidth);
            }

            /// <summary>
            /// Calls xH1 on the tree if it has been created; before the first open it does nothing.
            /// </summary>
            public void ResetTree()
            {
                Bay.Uab tree = StateTree;
                if (tree != null)
                {
                    tree.xH1();
                }
            }

            /// <summary>
            /// ActionListHeight is set here, before any instance exists, because the constructor
            /// and the size calculations read it.
            /// </summary>
            static StateNavigator()
            {
                LabelOwnerProperty = new pnc.hno<StateNavigator>(wxDc.FxDB.bJku(180378), null);
                ActionListHeight = 53;
            }

            private void SetSyncing(bool value)
            {
                IsSyncing = value;
            }

            /// <summary>
            /// Link-style label that draws its own text, shortened to fit, plus an optional
            /// triangle rotated 180 degrees.
            /// </summary>
            public class StateLabelButton : Gnl.Unr
            {
                private bool showArrow;

                public StateLabelButton(string text, bool showArrow = false)
                {
                    Text = text;
                    Font = norratra.HtN.Current.Rvnw();
                    this.showArrow = showArrow;
                }

                /// <summary>
                /// The text box starts at the client origin and is as wide as the full measured
                /// text, centered vertically with ellipsis trimming; the text itself has already
                /// been cut by GetDisplayText. Hover (RsoB) selects a different theme color, and
                /// the brush also depends on the render state.
                /// </summary>
                public override void OnPaint(rvy.pvb e)
                {
                    Ix7j.jx7C graphics = e.uvkq();
                    var format = new bxAt.VxAv(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None);
                    format.VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center;
                    format.Trimming = Quaratia.Platform.AxStringTrimming.EllipsisCharacter;
                    string text = GetDisplayText();
                    pxAF.gxAJ font = Font;

                    Quaratia.Platform.ButtonRenderState renderState = GetRenderState();
                    nxAg.NxAU textColor = RsoB() ? norratra.HtN.avcn().GvEz() : norratra.HtN.avcn().wvIt();
                    yxAb.GxAR brush = G2e.a2K.Qvik(renderState, textColor, textColor, norratra.HtN.avcn().DisabledTextColor);

                    global::Quaratia.SizeD textSize = GnV.JnP.AsDf(text, font, 10000d, true);
                    double textWidth = textSize.Width;
                    gxqi.Qxqy bounds = ClientRectangle;
                    var textBounds = new gxqi.Qxqy(bounds.Location, textWidth, ClientRectangle.Height);
                    graphics.fCxL(text, font, brush, textBounds, format);

                    if (!showArrow)
                    {
                        return;
                    }
                    // The arrow area sits 4 to the right of the text box's dCh9 point and is 7
                    // wide. The triangle box is 4 high and starts at fWya() - arrowWidth / 2,
                    // which is integer division: 7 / 2 = 3.
                    int arrowWidth = 7;
                    var arrowArea = new gxqi.Qxqy(textBounds.dCh9() + new global::Geometry.Vector2D(4d, 0d), new global::Quaratia.SizeD(arrowWidth, ClientRectangle.Height));
                    var arrow = new rxAc.PathData(0d, Quaratia.Platform.BoxModel.BorderBox);
                    var arrowBounds = new gxqi.Qxqy(new global::Geometry.Vector2D(arrowArea.Left, arrowArea.fWya() - arrowWidth / 2), new global::Quaratia.SizeD(arrowArea.Width, 4d));
                    arrow.AddTriangle((nxqb.IPointQuad)arrowBounds, 180d, Quaratia.Platform.Drawing.TurnDirection.None);
                    graphics.gCy3(brush, arrow);
                }

                /// <summary>
                /// The width is the text width plus 15, capped at maxWidth: text 100 wide with
                /// maxWidth 80 gives 80, and GetDisplayText then shortens the text. MinimumWidth is
                /// set to the same value.
                /// </summary>
                public void FitWidth(double maxWidth)
                {
                    global::Quaratia.SizeD size = GnV.JnP.AsDf(Text, Font, 10000d, true);
                    double width = global::Shared.Numerics.NumberExtensions.Min(size.Width + 15d, maxWidth);
                    MinimumWidth = width;
                    Width = width;
                }

                /// <summary>
                /// Returns empty when Width is 15 or less. Otherwise it drops the last character
                /// and trims, repeating until the shortened text plus the bJku(32214) suffix, plus
                /// 15, fits Width or the text is empty. The suffix is appended only if something
                /// was removed. For example, with Width 60 and text measuring 80, 95 &gt; 60, so
                /// characters go until text plus suffix measures 45 or less.
                /// </summary>
                private string GetDisplayText()
                {
                    if (Width <= 15d)
                    {
                        return "";
                    }
                    string text = Text;
                    bool truncated = false;
                    double textWidth = GnV.JnP.AsDf(Text, Font, 10000d, true).Width + 15d;
                    while (textWidth > Width)
                    {
                        truncated = true;
                        // Trimming after each removal stops whitespace from being left in front of
                        // the suffix.
                        text = text.Remove(text.Length - 1).Trim();
                        textWidth = GnV.JnP.AsDf(string.Concat(text, wxDc.FxDB.bJku(32214)), Font, 10000d, true).Width + 15d;
                        if (global::MelsaVan.StringExtensions.IsEmpty(text))
                        {
                            break;
                        }
                    }
                    if (truncated)
                    {
                        text = string.Concat(text, wxDc.FxDB.bJku(32214));
                    }
                    return text;
                }

                /// <summary>
                /// Starts at Normal and ORs in one flag per condition, so states combine; for
                /// example, a hovered but inactive label gives Normal | MouseOver | Disabled.
                /// </summary>
                protected Quaratia.Platform.ButtonRenderState GetRenderState()
                {
                    Quaratia.Platform.ButtonRenderState state = Quaratia.Platform.ButtonRenderState.Normal;
                    if (gs8e())
                    {
                        state = state | Quaratia.Platform.ButtonRenderState.Focused;
                    }
                    if (csoO())
                    {
                        state = state | Quaratia.Platform.ButtonRenderState.Capture;
                    }
                    if (RsoB())
                    {
                        state = state | Quaratia.Platform.ButtonRenderState.MouseOver;
                    }
                    if (!IsEffectivelyActive())
                    {
                        state = state | Quaratia.Platform.ButtonRenderState.Disabled;
                    }
                    return state;
                }
            }
        }
    }
}
