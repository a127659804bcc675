/*
 * Builds collapsible property groups for a side panel and handles their events, applying changes
 * to the diagram objects currently shown. Each Build method creates its controls and stores the
 * ones that handlers read back in fields. It wires the event handlers, saves the finished group
 * panel in a field and returns that same panel. Several handlers return at once while Ktlm is
 * true, so control changes made in that state are not applied to any object. Pinning dynamic
 * panels runs through a dialog, then a batch of edits is submitted to DiagramEditor, and then the
 * pin summary is recomputed. Repeaters and InlineFrames supply the object sets that the repeater
 * and inline-frame handlers act on.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace QuaratiaFramework40Up.QuaratiaFramework.Wrappers.Modules.Commands
{
    public partial class AddOnCommandsModule : Jqt.Jqv
    {

        /// <summary>
        /// Selects the dynamic panels from TtlW by type name and opens the properties window over
        /// them. Only an OK result builds one pin edit per panel, using the window's current
        /// settings. The summary label is refreshed on every path, including cancel, so it always
        /// reflects the panels' state after the dialog closes.
        /// </summary>
        private void btnPin_Click(object sender, C20.a2t e)
        {
            System.Collections.Generic.IEnumerable<Quaratia.DocumentModel.Objects.DynamicPanel> dynamicPanels = LJz.DiagramObjectExtensions.OfTypeName<Quaratia.DocumentModel.Objects.DynamicPanel>(TtlW, Wgh.zgc.WTqS<string>(wxDc.FxDB.bJku(16486)));
            qbu.Tbq panelPropertiesWindow = new qbu.Tbq(dynamicPanels);
            if (panelPropertiesWindow.Khp2() == Quaratia.Platform.AxDialogResult.OK)
            {
                // Collecting the edits in one container lets every panel's change go to mMUh in a
                // single call instead of one call per panel.
                gcD.wce panelPinEdits = new gcD.wce(System.Array.Empty<global::MelsaVanLib.Edits.CommandEditBase>());
                foreach (Quaratia.DocumentModel.Objects.DynamicPanel panel in dynamicPanels)
                {
                    panelPinEdits.Add(new Quaratia.DocumentModel.Objects.DynamicPanelPinEdit(panel, panelPropertiesWindow.PinToBrowser, panelPropertiesWindow.fMQD(), panelPropertiesWindow.eMQH(), panelPropertiesWindow.NMQ8(), panelPropertiesWindow.zMQ2(), panelPropertiesWindow.rMQe()));
                }
                DiagramEditor.mMUh(panelPinEdits, true);
            }
            SetPinSummaryText(Rtlk, dynamicPanels);
        }

        /// <summary>
        /// Produces one summary only when all panels agree. The first panel is kept in previous,
        /// and each later panel is compared with that first panel, because previous is never
        /// reassigned. The first mismatch sets the label to hGr.jGI.MtjP and stops. An empty
        /// sequence gives an empty label. A first panel that is not fixed gives the localized
        /// "Unpinned". Otherwise the label is the vertical text followed by the horizontal text.
        /// </summary>
        private static void SetPinSummaryText(GnV.JnP summaryLabel, System.Collections.Generic.IEnumerable<Quaratia.DocumentModel.Objects.DynamicPanel> panels)
        {
            Quaratia.DocumentModel.Objects.DynamicPanel previous = null;
            foreach (Quaratia.DocumentModel.Objects.DynamicPanel panel in panels)
            {
                // The first iteration only captures the reference panel, so a single panel never
                // reaches the comparison and always counts as agreeing.
                if (previous == null)
                {
                    previous = panel;
                    continue;
                }
                // Margins are compared only on an axis whose first-panel pin alignment is not
                // None. For example, two panels both with horizontal alignment None and horizontal
                // margins 5 and 10 still count as matching on that axis.
                if (previous.IsFixed == panel.IsFixed && previous.KeepPinnedInFront == panel.KeepPinnedInFront && previous.HorizontalPinAlignment == panel.HorizontalPinAlignment && previous.VerticalAlignment == panel.VerticalAlignment && ((previous.HorizontalPinAlignment == Quaratia.DocumentModel.Objects.PinAlignment.None || previous.HorizontalPinMargin == panel.HorizontalPinMargin) && (previous.VerticalPinAlignment == Quaratia.DocumentModel.Objects.PinAlignment.None || previous.VerticalPinMargin == panel.VerticalPinMargin)))
                    continue;
                summaryLabel.Text = hGr.jGI.MtjP;
                return;
            }
            // previous is null here only when the sequence was empty, since the first element
            // always sets it.
            if (previous == null)
            {
                summaryLabel.Text = "";
                return;
            }
            // Every panel reached this point with the same IsFixed value, so testing the first
            // panel settles the case for all of them.
            if (!previous.IsFixed)
            {
                summaryLabel.Text = hVv.VV2.DT1g("Unpinned");
                return;
            }
            string summaryString = "";
            string verticalSummaryString = null;
            // Each axis has three outcomes: None, Center, and every other alignment, which share
            // the default text. The two texts are joined with no separator. For example, vertical
            // Center with horizontal None gives the localized 63020 text directly followed by the
            // localized 63084 text.
            switch (previous.VerticalPinAlignment)
            {
                case Quaratia.DocumentModel.Objects.PinAlignment.None:
                    verticalSummaryString = hVv.VV2.DT1g(wxDc.FxDB.bJku(63040));
                    break;
                case Quaratia.DocumentModel.Objects.PinAlignment.Center:
                    verticalSummaryString = hVv.VV2.DT1g(wxDc.FxDB.bJku(63020));
                    break;
                default:
                    verticalSummaryString = hVv.VV2.DT1g(wxDc.FxDB.bJku(63000));
                    break;
            }
            summaryString += verticalSummaryString;
            string horizontalSummaryString = null;
            switch (previous.HorizontalPinAlignment)
            {
                case Quaratia.DocumentModel.Objects.PinAlignment.None:
                    horizontalSummaryString = hVv.VV2.DT1g(wxDc.FxDB.bJku(63084));
                    break;
                case Quaratia.DocumentModel.Objects.PinAlignment.Center:
                    horizontalSummaryString = hVv.VV2.DT1g(wxDc.FxDB.bJku(63068));
                    break;
                default:
                    horizontalSummaryString = hVv.VV2.DT1g(wxDc.FxDB.bJku(63054));
                    break;
            }
            summaryString += horizontalSummaryString;
            summaryLabel.Text = summaryString;
        }

        /// <summary>
        /// The sender is cast to Qf6.QfZ, so this handler only works when attached to that control
        /// type. The selected value is converted to PanelScrollbars and passed with the type names
        /// and the dynamic panels filtered from DiagramObjects. Unlike btnPin_Click, the panels
        /// here come from DiagramObjects, not TtlW.
        /// </summary>
        private void ScrollbarsList_Changed(object sender, EventArgs e)
        {
            if (Ktlm) return;
            Qf6.QfZ scrollbarsList = (Qf6.QfZ)sender;
            System.Collections.Generic.List<string> typeNames = Wgh.zgc.WTqS<string>(wxDc.FxDB.bJku(16486));
            gM2.bM9.Bymo(typeNames, (Quaratia.Platform.PanelScrollbars)scrollbarsList.sskJ(), LJz.DiagramObjectExtensions.OfTypeName<Quaratia.DocumentModel.Objects.DynamicPanel>(DiagramObjects, typeNames));
        }

        /// <summary>
        /// Filters on ObjectType first, then OfType drops any object whose runtime type is not
        /// Repeater. Because the LINQ query is deferred, every enumeration reflects the current
        /// DiagramObjects.
        /// </summary>
        protected System.Collections.Generic.IEnumerable<Quaratia.DocumentModel.Objects.Repeater> Repeaters
        {
            get
            {
                return DiagramObjects
                    .Where((YJv.oJ2 x) => x.ObjectType == Quaratia.DocumentModel.Objects.InteractiveObject.InteractiveObjectTypes.Repeater)
                    .OfType<Quaratia.DocumentModel.Objects.Repeater>();
            }
        }

        /// <summary>
        /// Builds the repeater group as a single toggle row inside a 230-wide body with 15 on each
        /// side and 12 below. The toggle is kept in dtlK because chkShowAll_CheckedChanged reads
        /// its Selected state.
        /// </summary>
        private GnV.JnP BuildRepeaterGroup()
        {
            Htz.utm showAll = new Htz.utm(hVv.VV2.DT1g(wxDc.FxDB.bJku(62854)), Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            showAll.Uv6v(Quaratia.Platform.ControlSize.Small);
            showAll.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(63096));
            dtlK = showAll;
            dtlK.Av6m(new System.EventHandler(chkShowAll_CheckedChanged));
            VnM.jni showAllRow = new VnM.jni(true, 0.0, true, null);
            showAllRow.Vertical = false;
            showAllRow.AddControl(dtlK, true);
            VnM.jni groupBody = new VnM.jni(true, 0.0, true, null);
            groupBody.Width = 230.0;
            groupBody.Margin = new global::Quaratia.RectD(15.0, 0.0, 15.0, 12.0);
            Tto.JnPProvider showAllMargin = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Left, Quaratia.Platform.LayoutAlignment.Top, default(global::Quaratia.RectD));
            showAllMargin.Content = showAllRow;
            groupBody.AddControl(showAllMargin, true);
            global::Quaratia.Platform.CollapsibleHeaderPanel repeaterGroup = new global::Quaratia.Platform.CollapsibleHeaderPanel(hVv.VV2.DT1g(wxDc.FxDB.bJku(63308)), null, false, false, -1.0, false);
            Tto.JnPProvider groupMargin = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Stretch, Quaratia.Platform.LayoutAlignment.Top, default(global::Quaratia.RectD));
            groupMargin.Content = groupBody;
            repeaterGroup.PEC(groupMargin);
            Dtl1 = repeaterGroup;
            return Dtl1;
        }

        /// <summary>
        /// Hands the repeaters, the toggle's value and a getter/setter pair for ShowOnAllStates to
        /// ltIT. The value is therefore applied through ltIT, not by assigning each repeater here.
        /// </summary>
        private void chkShowAll_CheckedChanged(object sender, EventArgs e)
        {
            if (Ktlm) return;
            System.Collections.Generic.IEnumerable<Quaratia.DocumentModel.Objects.Repeater> repeaters = Repeaters;
            bool showAll = dtlK.Selected;
            YgM.igb<Quaratia.DocumentModel.Objects.Repeater, bool> getter = (Quaratia.DocumentModel.Objects.Repeater x) => x.ShowOnAllStates;
            Hg3.agl<Quaratia.DocumentModel.Objects.Repeater, bool> setter = (Quaratia.DocumentModel.Objects.Repeater x, bool value) => x.ShowOnAllStates = value;
            this.ltIT<bool, Quaratia.DocumentModel.Objects.Repeater>(repeaters, showAll, getter, setter, true);
        }

        #region Fit Control

        /// <summary>
        /// Builds a row holding a size control and a pair of toggle buttons. Both buttons share
        /// FitToggle_Click and are kept in ktlE and ptlI so the handler can tell them apart by
        /// reference. The 90 width of the button group matches the two 45-wide buttons, and the row
        /// sits in a 260-wide container.
        /// </summary>
        private GnV.JnP BuildFitGroup()
        {
            VnM.jni fitRow = new VnM.jni(true, 0.0, true, null);
            fitRow.Vertical = false;
            fitRow.Margin = new global::Quaratia.RectD(14.0, 0.0, 0.0, 11.0);
            global::MelsaVan.Models.Grid.GridTrackSizeList sizeControl = Jqt.Jqv.otka(hVv.VV2.DT1g(wxDc.FxDB.bJku(63328)), xtPF(0L, 10000L, 32.0, Quaratia.Constants.PName.BUTTON_SIZE, null, Quaratia.Platform.ControlSize.Regular, false, null), 4, Quaratia.Platform.ControlSize.Micro);

            Eff.wfO btnStartBack = new Eff.wfO();
            btnStartBack.Text = wxDc.FxDB.bJku(3272);
            btnStartBack.esQd(new global::Geometry.Vector2D(10.0, 0.0));
            btnStartBack.Image = uvO.Hv0.left_radio;
            btnStartBack.Width = 45.0;
            btnStartBack.CornerRadius = 0.0;
            btnStartBack.msQ7(Quaratia.Platform.ControlContext.Tab);
            btnStartBack.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(56788));
            ktlE = btnStartBack;
            ktlE.fsEn(new System.EventHandler(FitToggle_Click));

            Eff.wfO btnEndBack = new Eff.wfO();
            btnEndBack.Text = wxDc.FxDB.bJku(3272);
            btnEndBack.CornerRadius = 0.0;
            btnEndBack.Image = uvO.Hv0.right_radio;
            btnEndBack.esQd(new global::Geometry.Vector2D(10.0, 0.0));
            btnEndBack.Width = 45.0;
            btnEndBack.msQ7(Quaratia.Platform.ControlContext.Tab);
            btnEndBack.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(56840));
            ptlI = btnEndBack;
            ptlI.fsEn(new System.EventHandler(FitToggle_Click));

            Sns.mfz btnWithPadding = new Sns.mfz(Quaratia.Platform.ControlSize.Regular, false, new Eff.wfO[] { ktlE, ptlI });
            btnWithPadding.zslK = true;
            btnWithPadding.qslB(wxDc.FxDB.bJku(63340));
            btnWithPadding.Pslm(true);
            btnWithPadding.Width = 90.0;

            global::MelsaVan.Models.Grid.GridTrackSizeList sizingAlignmentContainer = Jqt.Jqv.otka(hVv.VV2.DT1g(wxDc.FxDB.bJku(17600)), btnWithPadding, 5, Quaratia.Platform.ControlSize.Micro);
            sizingAlignmentContainer.Margin = new global::Quaratia.RectD(22.0, 0.0, 0.0, 0.0);

            fitRow.AddControls(new GnV.JnP[] { sizeControl, sizingAlignmentContainer });
            Tto.JnPProvider sizingWithPaddingMargin = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Left, Quaratia.Platform.LayoutAlignment.Top, default(global::Quaratia.RectD));
            sizingWithPaddingMargin.Width = 260.0;
            sizingWithPaddingMargin.AddControl(fitRow, true);

            global::Quaratia.Platform.CollapsibleHeaderPanel fitGroup = new global::Quaratia.Platform.CollapsibleHeaderPanel(hVv.VV2.DT1g(wxDc.FxDB.bJku(63392)), null, false, false, -1.0, false);
            Tto.JnPProvider groupMargin = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Stretch, Quaratia.Platform.LayoutAlignment.Top, default(global::Quaratia.RectD));
            groupMargin.Content = sizingWithPaddingMargin;
            fitGroup.PEC(groupMargin);
            rtlG = fitGroup;
            return rtlG;
        }

        /// <summary>
        /// A click whose sender reports false from VsE0 is ignored. Otherwise the same two property
        /// names receive true when the sender is ptlI and false when it is ktlE, applied through
        /// LtIy with gM2.bM9.ByWO.
        /// </summary>
        private void FitToggle_Click(object sender, EventArgs e)
        {
            if (Ktlm) return;
            Eff.wfO ctl = (Eff.wfO)sender;
            if (!ctl.VsE0()) return;
            string[] propertyNames = new string[] { wxDc.FxDB.bJku(16738), wxDc.FxDB.bJku(16672) };
            this.LtIy<bool>(gM2.bM9.ByWO, propertyNames, ReferenceEquals(ctl, this.ptlI));
        }

        #endregion

        /// <summary>
        /// Stacks two link-styled buttons in a 260-wide column with 12 between them. The first
        /// link's 162 right margin is part of its own layout. Both links are kept in fields, each
        /// with its own click handler.
        /// </summary>
        private GnV.JnP BuildLinksGroup()
        {
            Eff.wfO firstLink = new Eff.wfO();
            firstLink.WsGT(Quaratia.Platform.ControlSize.Small);
            firstLink.Link = true;
            firstLink.Qs8T(true);
            firstLink.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(63408));
            firstLink.Margin = new global::Quaratia.RectD(0.0, 0.0, 162.0, 0.0);
            xtlC = firstLink;
            xtlC.osDP(new System.EventHandler<C20.a2t>(FirstLink_Click));

            Eff.wfO secondLink = new Eff.wfO();
            secondLink.WsGT(Quaratia.Platform.ControlSize.Small);
            secondLink.Link = true;
            secondLink.Qs8T(true);
            secondLink.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(63442));
            ltlb = secondLink;
            ltlb.osDP(new System.EventHandler<C20.a2t>(SecondLink_Click));

            VnM.jni linksColumn = new VnM.jni(true, 0.0, true, null);
            linksColumn.zsCZ(12.0);
            linksColumn.Width = 260.0;
            linksColumn.Margin = new global::Quaratia.RectD(0.0, 0.0, 0.0, 15.0);
            linksColumn.AddControls(new GnV.JnP[] { xtlC, ltlb });

            global::Quaratia.Platform.CollapsibleHeaderPanel linksGroup = new global::Quaratia.Platform.CollapsibleHeaderPanel(hVv.VV2.DT1g(wxDc.FxDB.bJku(63464)), null, false, false, -1.0, false);
            Tto.JnPProvider groupMargin = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Stretch, Quaratia.Platform.LayoutAlignment.Top, default(global::Quaratia.RectD));
            groupMargin.Content = linksColumn;
            linksGroup.PEC(groupMargin);
            ptlZ = linksGroup;
            return ptlZ;
        }

        /// <summary>
        /// Delegates entirely to ByBw, passing null, and uses no state from this panel.
        /// </summary>
        private void FirstLink_Click(object sender, EventArgs e)
        {
            gM2.bM9.ByBw(null);
        }

        /// <summary>
        /// Passes DiagramEditor and the tree node objects, selected from DiagramObjects by type
        /// name, to JtA0.
        /// </summary>
        private void SecondLink_Click(object sender, EventArgs e)
        {
            hGr.jGI.JtA0(DiagramEditor, LJz.DiagramObjectExtensions.OfTypeName<Quaratia.DocumentModel.Objects.TreeNodeObject>(DiagramObjects, Wgh.zgc.WTqS<string>(wxDc.FxDB.bJku(18114))));
        }

        /// <summary>
        /// Builds a group holding one link in a row, indented 16 from the left, with 8 below it
        /// inside a 260-wide container. The link is kept in Ytlo.
        /// </summary>
        private GnV.JnP BuildBottomLinkGroup()
        {
            Eff.wfO bottomLink = new Eff.wfO();
            bottomLink.Link = true;
            bottomLink.Qs8T(true);
            bottomLink.Margin = new global::Quaratia.RectD(16.0, 0.0, 0.0, 0.0);
            Ytlo = bottomLink;
            Ytlo.osDP(new System.EventHandler<C20.a2t>(BottomLink_Click));

            VnM.jni linkRow = new VnM.jni(true, 0.0, true, null);
            linkRow.Vertical = false;
            linkRow.Margin = new global::Quaratia.RectD(0.0, 0.0, 0.0, 8.0);
            linkRow.AddControl(Ytlo, true);

            Tto.JnPProvider linkMargin = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Left, Quaratia.Platform.LayoutAlignment.Top, default(global::Quaratia.RectD));
            linkMargin.Width = 260.0;
            linkMargin.AddControl(linkRow, true);

            global::Quaratia.Platform.CollapsibleHeaderPanel linkGroup = new global::Quaratia.Platform.CollapsibleHeaderPanel(hVv.VV2.DT1g(wxDc.FxDB.bJku(63476)), null, false, false, -1.0, false);
            Tto.JnPProvider groupMargin = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Stretch, Quaratia.Platform.LayoutAlignment.Top, default(global::Quaratia.RectD));
            groupMargin.Content = linkMargin;
            linkGroup.PEC(groupMargin);
            mtl7 = linkGroup;
            return mtl7;
        }

        /// <summary>
        /// Opens the table menu popup for the type names from WTqS, independent of the current
        /// selection.
        /// </summary>
        private void BottomLink_Click(object sender, EventArgs e)
        {
            gM2.bM9.EditTableMenuPopup(Wgh.zgc.WTqS<string>(wxDc.FxDB.bJku(17962)));
        }

        #region Inline Frames

        /// <summary>
        /// Same two-step filter as Repeaters, first on ObjectType and then on the runtime type
        /// InlineFrame.
        /// </summary>
        protected System.Collections.Generic.IEnumerable<Quaratia.DocumentModel.Objects.InlineFrame> InlineFrames
        {
            get
            {
                return DiagramObjects
                    .Where((YJv.oJ2 x) => x.ObjectType == Quaratia.DocumentModel.Objects.InteractiveObject.InteractiveObjectTypes.InlineFrame)
                    .OfType<Quaratia.DocumentModel.Objects.InlineFrame>();
            }
        }

        /// <summary>
        /// The body stacks four items in this order with 13 between them: the manage-content row,
        /// the toggle kept in LtlH, the scrollbar list kept in ztl9, and the control returned by
        /// QtE6. The list is filled from InlineFrame.AllFrameScrollBarsStrings, and its change
        /// handler is UtEY.
        /// </summary>
        private GnV.JnP BuildInlineFrameGroup()
        {
            VnM.jni ucBody = new VnM.jni(true, 0.0, true, null);
            ucBody.zsCZ(13.0);
            ucBody.Width = 230.0;

            ztl9 = new Qf6.QfZ()
            {
                Width = 230.0
            };
            ztl9.ksk8(Quaratia.Platform.ControlSize.Small);
            ztl9.zskA(false);
            ztl9.ys3i(true);
            ztl9.Cs1s(true);
            ztl9.Ms3A(Quaratia.DocumentModel.Objects.InlineFrame.AllFrameScrollBarsStrings());
            ztl9.Ns1g(new System.EventHandler(UtEY));
            Htz.utm utm = new Htz.utm(hVv.VV2.DT1g(wxDc.FxDB.bJku(63504)), Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            utm.Uv6v(Quaratia.Platform.ControlSize.Small);
            LtlH = utm;
            LtlH.Av6m(new System.EventHandler(vtEU));
            ucBody.AddControls(new GnV.JnP[] { BuildManageContentRow(), LtlH, ztl9, QtE6() });
            Tto.JnPProvider ucMargin = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Stretch, Quaratia.Platform.LayoutAlignment.Top, default(global::Quaratia.RectD));
            ucMargin.Margin = new global::Quaratia.RectD(0.0, 0.0, 15.0, 17.0);
            ucMargin.Content = ucBody;
            qtld = new global::Quaratia.Platform.CollapsibleHeaderPanel(hVv.VV2.DT1g(wxDc.FxDB.bJku(63532)), null, false, false, -1.0, false);
            qtld.PEC(ucMargin);
            return qtld;
        }

        /// <summary>
        /// Both the button and the link label start hidden and both call ManageContent_Click, so
        /// whichever one is shown triggers the same action.
        /// </summary>
        private GnV.JnP BuildManageContentRow()
        {
            VnM.jni clientRow = new VnM.jni(false, 0.0, true, null);
            Eff.wfO refreshButton = new Eff.wfO(hVv.VV2.DT1g(wxDc.FxDB.bJku(63560)), Quaratia.Platform.ControlSize.Regular, false, true, Quaratia.Platform.ControlContext.Panel);
            refreshButton.Image = uvO.Hv0.@add;
            refreshButton.esGr(false);
            refreshButton.UsGZ(8.0);
            refreshButton.Qs8T(false);
            refreshButton.esQd(new global::Geometry.Vector2D(5.0, 0.0));
            refreshButton.dsGB(new global::Quaratia.SizeD(5.0, 0.0));
            refreshButton.Visible = false;
            rtlV = refreshButton;
            rtlV.osDP(new System.EventHandler<C20.a2t>(ManageContent_Click));
            FtlF = CreateLinkLabel();
            FtlF.Visible = false;
            FtlF.osDP(new System.EventHandler<C20.a2t>(ManageContent_Click));
            clientRow.AddControls(new GnV.JnP[] { rtlV, FtlF });
            return clientRow;
        }

        /// <summary>
        /// Returns a label with empty text, styled as a link. It uses the theme's link mouseover
        /// color, the cursor from OWCp and a font derived from its own default through vm5G.
        /// </summary>
        private static V0H.TextLabel CreateLinkLabel()
        {
            V0H.TextLabel client = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            client.JvrU(Quaratia.Platform.ControlSize.Small);
            client.tvpw(new System.Nullable<nxAg.NxAU>(norratra.HtN.avcn().LinkMouseoverColor));
            client.Cursor = bxT8.rxTa.OWCp();
            client.Font = client.Font.vm5G();

            return client;
        }

        /// <summary>
        /// Passes the current inline frames and Client to lymj. Since InlineFrames is deferred, it
        /// is enumerated against DiagramObjects as it stands when lymj reads it.
        /// </summary>
        private void ManageContent_Click(object sender, System.EventArgs e)
        {
            gM2.bM9.lymj(this.InlineFrames, Client);
        }

        #endregion


    }
}
