using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Interaction;

namespace gyr
{
    /// <summary>
    /// Action page of the link-to-window action: the link target editor, then a collapsible
    /// section with the window type list and the popup options, which show only while the action
    /// opens a popup. Build C's port of build A's NN4i.hN4b (made where A's tNDH.CaseEditorDialog
    /// makes it, as C's Ebc.hbB makes this; B's dispatcher makes zpG.Opq, declared nowhere).
    /// A's target selector RN8J.lN88 is declared nowhere; it is written here as the nested
    /// LinkTargetEditor on C's oyo.wyY (A's LinkEditing twin of which takes the same five
    /// arguments). A's window type list gN4w.zN4E and popup editor JN4Q.QN4o have no build C
    /// twin and are the nested LinkTypeList and PopupOptions.
    /// The window type caption (A 185272 -> C 181164) and the four window type names (A 89792,
    /// 89824, 89856, 89884 -> C 90708, 90740, 90772, 90800) are pinned by the readable twins
    /// Quaratia/Controls/LinkWindowActionControl.cs and WindowLinkTypeComboBox.cs, which hold
    /// these C ids at the same sites.
    /// </summary>
    public class HyI : JbL.sbj
    {
        private readonly IxLinkWindowAction linkWindowAction;

        private readonly PopupOptions popupOptions;

        private readonly LinkTargetEditor targetSelector;

        public HyI(IxLinkWindowAction action, hdw.Xdn client)
        {
            VxDz.txDm.oWct5B();
            VnM.jni panel = new VnM.jni(true, 0d, true, (IEnumerable<GnV.JnP>)null);
            panel.zsCZ(14d);
            Content = panel;
            linkWindowAction = action;
            targetSelector = new LinkTargetEditor(client, linkWindowAction.Target, linkWindowAction.AllowReloadAndBack, linkWindowAction.DataSet, linkWindowAction.IxMap.MemberDiagramObjectReference);
            Content.AddControl(targetSelector, true);
            LMGC(JbL.sbj.mMGk());
            LinkTypeList linkTypeList = new LinkTypeList(linkWindowAction);
            VnM.jni linkTypeSection = JbL.sbj.IMGv(hVv.VV2.DT1g(wxDc.FxDB.bJku(181164)), linkTypeList, true);
            Content.AddControl(linkTypeSection, true);
            PopupOptions options = new PopupOptions(linkWindowAction);
            // Popup options start hidden unless the action already opens a popup;
            // OnLinkTypeChanged keeps this in step afterwards.
            options.Visible = linkWindowAction.IsPopup;
            popupOptions = options;
            nMGZ().Content.AddControls(new GnV.JnP[] { linkTypeSection, popupOptions });
            nMGZ().Collapsed = false;
            Content.AddControl(nMGZ(), true);
            // Attached after the list has attached its own handler, so by the time this runs
            // the action already holds the new link type.
            linkTypeList.Ns1g(new EventHandler(OnLinkTypeChanged));
        }

        private void OnLinkTypeChanged(object sender, EventArgs e)
        {
            // Visibility and reload options change together inside one update scope so the layout
            // is refreshed once.
            using (IDisposable updateScope = BeginUpdateScope(true))
            {
                popupOptions.Visible = linkWindowAction.IsPopup;
                targetSelector.SetReloadAndBackVisible(linkWindowAction.AllowReloadAndBack);
            }
        }

        public override void sCs3()
        {
            targetSelector.UM7C();
        }

        /// <summary>
        /// The link target editor as the action pages use it: oyo.wyY without the popup link,
        /// with its target and the reload and back options open to the page (A's RN8J.lN88;
        /// qyF.UyJ uses it too).
        /// </summary>
        internal class LinkTargetEditor : oyo.wyY
        {
            public LinkTargetEditor(hdw.Xdn client, IxTarget target, bool allowReloadAndBack, UJo.BJY data, uJ0.ILifeCycleItem context)
                : base(client, target, allowReloadAndBack, data, context)
            {
                VxDz.txDm.oWct5B();
            }

            public new IxTarget Target
            {
                get { return base.Target; }
                set { base.Target = value; }
            }

            public void SetReloadAndBackVisible(bool visible)
            {
                CM7Y(visible);
            }
        }

        /// <summary>
        /// The window type list: current, new, popup and parent window, in that order.
        /// </summary>
        private class LinkTypeList : Qf6.QfZ
        {
            private readonly IxLinkWindowAction linkWindowAction;

            public LinkTypeList(IxLinkWindowAction action)
            {
                VxDz.txDm.oWct5B();
                linkWindowAction = action;
                Cs1s(true);
                // The positions of the four names map to the link types below.
                Ms3A(new string[] { hVv.VV2.DT1g(wxDc.FxDB.bJku(90708)), hVv.VV2.DT1g(wxDc.FxDB.bJku(90740)), hVv.VV2.DT1g(wxDc.FxDB.bJku(90772)), hVv.VV2.DT1g(wxDc.FxDB.bJku(90800)) });
                zskA(false);
                ys3i(true);
                // Any link type outside the four cases leaves the initial selection untouched
                // before the handler is attached, so nothing is written back to the action here.
                switch (linkWindowAction.CurrentLinkType)
                {
                    case LinkType.Current:
                        Fsku(0);
                        break;
                    case LinkType.New:
                        Fsku(1);
                        break;
                    case LinkType.Popup:
                        Fsku(2);
                        break;
                    case LinkType.Parent:
                        Fsku(3);
                        break;
                }

                // Subscribed only after the initial selection so setting it does not write the
                // type back into the action.
                Ns1g(new EventHandler(OnSelectionChanged));
            }

            private LinkType GetSelectedLinkType()
            {
                switch (sskJ())
                {
                    case 0:
                        return LinkType.Current;
                    case 1:
                        return LinkType.New;
                    case 2:
                        return LinkType.Popup;
                    case 3:
                        return LinkType.Parent;
                    // An out-of-range index, including no selection, maps to Invalid rather than
                    // throwing.
                    default:
                        return LinkType.Invalid;
                }
            }

            private void OnSelectionChanged(object sender, EventArgs e)
            {
                linkWindowAction.CurrentLinkType = GetSelectedLinkType();
            }
        }

        /// <summary>
        /// The popup's position and size, and whether it opens centred instead of placed. The
        /// texts are build C's ids pinned by C's DalvoBex.LxHj (A's DAqb.rAqj) and jRE.oRh
        /// (A's INXR.DNXC).
        /// </summary>
        private class PopupOptions : VnM.jni
        {
            private Htz.utm centerWindowCheckBox;

            private R0q.G07 leftBox;

            private R0q.G07 topBox;

            private R0q.G07 widthBox;

            private R0q.G07 heightBox;

            private readonly IxLinkWindowAction action;

            private bool isLoading;

            public PopupOptions(IxLinkWindowAction linkWindowAction)
                : base(true, 0d, true, (IEnumerable<GnV.JnP>)null)
            {
                VxDz.txDm.oWct5B();
                // Controls must exist before the popup values are copied into them below.
                BuildLayout();
                // Loading the values fires the change handlers; this flag stops those handlers
                // from calling OnActionChanged while the editor only shows the stored state.
                isLoading = true;
                action = linkWindowAction;
                // Checking the box first also sets the left and top boxes' enabled state before
                // their values arrive.
                centerWindowCheckBox.Selected = action.Popup.PopupCenterWindow;
                leftBox.Value = action.Popup.PopupLeft;
                topBox.Value = action.Popup.PopupTop;
                widthBox.Value = action.Popup.PopupWidth;
                heightBox.Value = action.Popup.PopupHeight;
                isLoading = false;
            }

            private IxPopup GetPopup()
            {
                return action.Popup;
            }

            private void BuildLayout()
            {
                global::MelsaVan.Models.Grid.GridTrackSizeList grid = new global::MelsaVan.Models.Grid.GridTrackSizeList(
                    new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit },
                    new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
                grid.NshR(4d);
                grid.cshi(18d);
                zsCZ(14d);
                grid.AddControls(new GnV.JnP[]
                {
                    CreateValueRow(hVv.VV2.DT1g(wxDc.FxDB.bJku(63084)), hVv.VV2.DT1g(wxDc.FxDB.bJku(100660)), out leftBox),
                    CreateValueRow(hVv.VV2.DT1g(wxDc.FxDB.bJku(63672)), hVv.VV2.DT1g(wxDc.FxDB.bJku(100660)), out topBox),
                    CreateValueRow(hVv.VV2.DT1g(wxDc.FxDB.bJku(99620)), hVv.VV2.DT1g(wxDc.FxDB.bJku(100660)), out widthBox),
                    CreateValueRow(hVv.VV2.DT1g(wxDc.FxDB.bJku(99634)), hVv.VV2.DT1g(wxDc.FxDB.bJku(100660)), out heightBox)
                });
                centerWindowCheckBox = CreateCheckBox(hVv.VV2.DT1g(wxDc.FxDB.bJku(63068)));
                // Handlers are attached only after every control is created, since each handler
                // writes through fields that must not be null.
                centerWindowCheckBox.Av6m(new EventHandler(OnCenterWindowChanged));
                leftBox.pvXv(new EventHandler(OnLeftChanged));
                topBox.pvXv(new EventHandler(OnTopChanged));
                widthBox.pvXv(new EventHandler(OnWidthChanged));
                heightBox.pvXv(new EventHandler(OnHeightChanged));
                AddControls(new GnV.JnP[] { grid, centerWindowCheckBox });
            }

            /// <summary>
            /// A row of caption, whole-number input starting at 0 (minimum 0) and unit label
            /// (A's FNaU.aNa1.ENaq).
            /// </summary>
            private static global::MelsaVan.Models.Grid.GridTrackSizeList CreateValueRow(string caption, string unit, out R0q.G07 input)
            {
                global::MelsaVan.Models.Grid.GridTrackSizeList row = new global::MelsaVan.Models.Grid.GridTrackSizeList(
                    new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit },
                    new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fixed(35d, double.MinValue), global::MelsaVan.Models.Grid.GridTrackSize.Proportional(35d, 35d, 150d), global::MelsaVan.Models.Grid.GridTrackSize.Fit });
                V0H.TextLabel label = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
                label.Text = caption;
                // The caption aligns Far vertically, unlike the captions of JbL.sbj.GMGm.
                label.VerticalAlignment = Quaratia.Platform.AxStringAlignment.Far;
                label.Font = JbL.sbj.lMG8;
                V0H.TextLabel unitLabel = JbL.sbj.vMGu(unit);
                input = new R0q.G07(true);
                input.Value = 0d;
                input.jvpI(0d);
                input.hvp5(true);
                row.AddControls(new GnV.JnP[] { label, input, unitLabel });
                return row;
            }

            private static Htz.utm CreateCheckBox(string text)
            {
                Htz.utm checkBox = new Htz.utm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
                checkBox.Text = text;
                checkBox.Qs8T(true);
                checkBox.Uv6v(Quaratia.Platform.ControlSize.Small);
                checkBox.Font = norratra.HtN.Current.yvN3();
                return checkBox;
            }

            /// <summary>
            /// A centred popup ignores its left and top values, so those two boxes are disabled
            /// whenever the box is checked and enabled when it is cleared.
            /// </summary>
            private void OnCenterWindowChanged(object sender, EventArgs e)
            {
                GetPopup().PopupCenterWindow = centerWindowCheckBox.Selected;
                bool positionEnabled = !centerWindowCheckBox.Selected;
                topBox.SetActive(positionEnabled);
                leftBox.SetActive(positionEnabled);
                // Only a change made by the user, not one made during loading, calls
                // OnActionChanged.
                if (!isLoading)
                {
                    action.OnActionChanged();
                }
            }

            private void OnLeftChanged(object sender, EventArgs e)
            {
                GetPopup().PopupLeft = leftBox.Value;
                if (!isLoading)
                {
                    action.OnActionChanged();
                }
            }

            private void OnTopChanged(object sender, EventArgs e)
            {
                GetPopup().PopupTop = topBox.Value;
                if (!isLoading)
                {
                    action.OnActionChanged();
                }
            }

            private void OnWidthChanged(object sender, EventArgs e)
            {
                GetPopup().PopupWidth = widthBox.Value;
                if (!isLoading)
                {
                    action.OnActionChanged();
                }
            }

            private void OnHeightChanged(object sender, EventArgs e)
            {
                GetPopup().PopupHeight = heightBox.Value;
                if (!isLoading)
                {
                    action.OnActionChanged();
                }
            }
        }
    }
}
