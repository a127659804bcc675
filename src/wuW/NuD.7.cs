namespace wuW
{
    using System;
    using System.Collections.Generic;
    using Quaratia.DocumentModel.Objects;
    using Quaratia.Platform;

    // The section builders below have a readable copy in
    // QuaratiaFramework40Up/.../AddOnCommandsModule.Remaining.cs, which uses this class's field names.
    public partial class NuD : Jqt.Jqv
    {
        protected IEnumerable<Repeater> Repeaters { get => Wgh.zgc.dTqw<Repeater>(Wgh.zgc.bTuF(DiagramObjects, (YJv.oJ2 diagramObject) => diagramObject is Repeater)); }

        private GnV.JnP mtEX()
        {
            Htz.utm fitToContent = new Htz.utm(hVv.VV2.DT1g(wxDc.FxDB.bJku(62854)), ControlSize.Regular, true, false, false, true);
            fitToContent.Uv6v(ControlSize.Small);
            fitToContent.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(63096));
            dtlK = fitToContent;
            dtlK.Av6m(new EventHandler(OnRepeaterFitToContentChanged));
            VnM.jni row = new VnM.jni(true, 0.0, true, null);
            row.Vertical = false;
            row.AddControl(dtlK, true);
            VnM.jni body = new VnM.jni(true, 0.0, true, null);
            body.Width = 230.0;
            body.Margin = new global::Quaratia.RectD(15.0, 0.0, 15.0, 12.0);
            Tto.JnPProvider rowHost = new Tto.JnPProvider(LayoutAlignment.Left, LayoutAlignment.Top, default(global::Quaratia.RectD));
            rowHost.Content = row;
            body.AddControl(rowHost, true);
            global::Quaratia.Platform.CollapsibleHeaderPanel section = new global::Quaratia.Platform.CollapsibleHeaderPanel(hVv.VV2.DT1g(wxDc.FxDB.bJku(63308)), null, false, false, -1.0, false);
            Tto.JnPProvider content = new Tto.JnPProvider(LayoutAlignment.Stretch, LayoutAlignment.Top, default(global::Quaratia.RectD));
            content.Content = body;
            section.PEC(content);
            Dtl1 = section;
            return Dtl1;
        }

        private void OnRepeaterFitToContentChanged(object sender, EventArgs e)
        {
            if (isUpdating)
            {
                return;
            }
            ApplyToObjects(Repeaters, dtlK.Selected, repeater => repeater.FitToContent, (repeater, value) => {
                repeater.FitToContent = value;
            });
        }

        /// <summary>
        /// The selection button section: the size of the button and which side it sits on, as a
        /// pair of toggles (left, right).
        /// </summary>
        private GnV.JnP UtEc()
        {
            VnM.jni row = new VnM.jni(true, 0.0, true, null);
            row.Vertical = false;
            row.Margin = new global::Quaratia.RectD(14.0, 0.0, 0.0, 11.0);
            global::MelsaVan.Models.Grid.GridTrackSizeList sizeField = Jqt.Jqv.otka(hVv.VV2.DT1g(wxDc.FxDB.bJku(63328)), xtPF(0L, 10000L, 32.0, Quaratia.Constants.PName.BUTTON_SIZE, null, ControlSize.Regular, false, null), 4, ControlSize.Micro);

            Eff.wfO leftButton = new Eff.wfO();
            leftButton.Text = wxDc.FxDB.bJku(3272);
            leftButton.esQd(new global::Geometry.Vector2D(10.0, 0.0));
            leftButton.Image = uvO.Hv0.left_radio;
            leftButton.Width = 45.0;
            leftButton.CornerRadius = 0.0;
            leftButton.msQ7(ControlContext.Tab);
            leftButton.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(56788));
            ktlE = leftButton;
            ktlE.fsEn(new EventHandler(OnButtonSideClick));

            Eff.wfO rightButton = new Eff.wfO();
            rightButton.Text = wxDc.FxDB.bJku(3272);
            rightButton.CornerRadius = 0.0;
            rightButton.Image = uvO.Hv0.right_radio;
            rightButton.esQd(new global::Geometry.Vector2D(10.0, 0.0));
            rightButton.Width = 45.0;
            rightButton.msQ7(ControlContext.Tab);
            rightButton.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(56840));
            ptlI = rightButton;
            ptlI.fsEn(new EventHandler(OnButtonSideClick));

            Sns.mfz sideGroup = new Sns.mfz(ControlSize.Regular, false, new Eff.wfO[] { ktlE, ptlI });
            sideGroup.zslK = true;
            sideGroup.qslB(wxDc.FxDB.bJku(63340));
            sideGroup.Pslm(true);
            sideGroup.Width = 90.0;
            global::MelsaVan.Models.Grid.GridTrackSizeList sideField = Jqt.Jqv.otka(hVv.VV2.DT1g(wxDc.FxDB.bJku(17600)), sideGroup, 5, ControlSize.Micro);
            sideField.Margin = new global::Quaratia.RectD(22.0, 0.0, 0.0, 0.0);

            row.AddControls(new GnV.JnP[] { sizeField, sideField });
            Tto.JnPProvider rowHost = new Tto.JnPProvider(LayoutAlignment.Left, LayoutAlignment.Top, default(global::Quaratia.RectD));
            rowHost.Width = 260.0;
            rowHost.AddControl(row, true);
            global::Quaratia.Platform.CollapsibleHeaderPanel section = new global::Quaratia.Platform.CollapsibleHeaderPanel(hVv.VV2.DT1g(wxDc.FxDB.bJku(63392)), null, false, false, -1.0, false);
            Tto.JnPProvider content = new Tto.JnPProvider(LayoutAlignment.Stretch, LayoutAlignment.Top, default(global::Quaratia.RectD));
            content.Content = rowHost;
            section.PEC(content);
            rtlG = section;
            return rtlG;
        }

        /// <summary>
        /// Only a click that leaves its button pressed counts; the right button writes true.
        /// </summary>
        private void OnButtonSideClick(object sender, EventArgs e)
        {
            if (isUpdating)
            {
                return;
            }
            Eff.wfO button = (Eff.wfO)sender;
            if (!button.VsE0())
            {
                return;
            }
            string[] buttonTypes = { wxDc.FxDB.bJku(16738), wxDc.FxDB.bJku(16672) };
            ApplySetting<bool>(gM2.bM9.ByWO, buttonTypes, ReferenceEquals(button, ptlI));
        }

        /// <summary>
        /// The tree section: two links; the second (treeRootRow) is hidden when the tree root is
        /// selected.
        /// </summary>
        private GnV.JnP dtEI()
        {
            Eff.wfO firstLink = new Eff.wfO();
            firstLink.WsGT(ControlSize.Small);
            firstLink.Link = true;
            firstLink.Qs8T(true);
            firstLink.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(63408));
            firstLink.Margin = new global::Quaratia.RectD(0.0, 0.0, 162.0, 0.0);
            xtlC = firstLink;
            xtlC.osDP(new EventHandler<C20.a2t>(OnTreePropertiesClick));

            Eff.wfO secondLink = new Eff.wfO();
            secondLink.WsGT(ControlSize.Small);
            secondLink.Link = true;
            secondLink.Qs8T(true);
            secondLink.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(63442));
            treeRootRow = secondLink;
            treeRootRow.osDP(new EventHandler<C20.a2t>(OnTreeNodesClick));

            VnM.jni links = new VnM.jni(true, 0.0, true, null);
            links.zsCZ(12.0);
            links.Width = 260.0;
            links.Margin = new global::Quaratia.RectD(0.0, 0.0, 0.0, 15.0);
            links.AddControls(new GnV.JnP[] { xtlC, treeRootRow });
            global::Quaratia.Platform.CollapsibleHeaderPanel section = new global::Quaratia.Platform.CollapsibleHeaderPanel(hVv.VV2.DT1g(wxDc.FxDB.bJku(63464)), null, false, false, -1.0, false);
            Tto.JnPProvider content = new Tto.JnPProvider(LayoutAlignment.Stretch, LayoutAlignment.Top, default(global::Quaratia.RectD));
            content.Content = links;
            section.PEC(content);
            ptlZ = section;
            return ptlZ;
        }

        private void OnTreePropertiesClick(object sender, EventArgs e)
        {
            gM2.bM9.ByBw(null);
        }

        private void OnTreeNodesClick(object sender, EventArgs e)
        {
            hGr.jGI.JtA0(DiagramEditor, LJz.DiagramObjectExtensions.OfTypeName<TreeNodeObject>(DiagramObjects, Wgh.zgc.WTqS<string>(wxDc.FxDB.bJku(18114))));
        }

        /// <summary>
        /// The menu section: one link whose text Update sets to the menus' padding.
        /// </summary>
        private GnV.JnP QtEH()
        {
            Eff.wfO paddingLink = new Eff.wfO();
            paddingLink.Link = true;
            paddingLink.Qs8T(true);
            paddingLink.Margin = new global::Quaratia.RectD(16.0, 0.0, 0.0, 0.0);
            Ytlo = paddingLink;
            Ytlo.osDP(new EventHandler<C20.a2t>(OnMenuPaddingClick));
            VnM.jni row = new VnM.jni(true, 0.0, true, null);
            row.Vertical = false;
            row.Margin = new global::Quaratia.RectD(0.0, 0.0, 0.0, 8.0);
            row.AddControl(Ytlo, true);
            Tto.JnPProvider rowHost = new Tto.JnPProvider(LayoutAlignment.Left, LayoutAlignment.Top, default(global::Quaratia.RectD));
            rowHost.Width = 260.0;
            rowHost.AddControl(row, true);
            global::Quaratia.Platform.CollapsibleHeaderPanel section = new global::Quaratia.Platform.CollapsibleHeaderPanel(hVv.VV2.DT1g(wxDc.FxDB.bJku(63476)), null, false, false, -1.0, false);
            Tto.JnPProvider content = new Tto.JnPProvider(LayoutAlignment.Stretch, LayoutAlignment.Top, default(global::Quaratia.RectD));
            content.Content = rowHost;
            section.PEC(content);
            mtl7 = section;
            return mtl7;
        }

        private void OnMenuPaddingClick(object sender, EventArgs e)
        {
            gM2.bM9.EditTableMenuPopup(Wgh.zgc.WTqS<string>(wxDc.FxDB.bJku(17962)));
        }

        private GnV.JnP WtEV()
        {
            VnM.jni body = new VnM.jni(true, 0.0, true, null);
            body.zsCZ(13.0);
            body.Width = 230.0;
            ztl9 = new Qf6.QfZ();
            ztl9.Width = 230.0;
            ztl9.ksk8(ControlSize.Small);
            ztl9.zskA(false);
            ztl9.ys3i(true);
            ztl9.Cs1s(true);
            ztl9.Ms3A(InlineFrame.AllFrameScrollBarsStrings());
            ztl9.Ns1g(new EventHandler(OnScrollBarsModeChanged));
            Htz.utm hideBorder = new Htz.utm(hVv.VV2.DT1g(wxDc.FxDB.bJku(63504)), ControlSize.Regular, true, false, false, true);
            hideBorder.Uv6v(ControlSize.Small);
            LtlH = hideBorder;
            LtlH.Av6m(new EventHandler(OnScrollBarsToggled));
            body.AddControls(new GnV.JnP[] { BuildManageContentRow(), LtlH, ztl9, CreatePreviewSection() });
            Tto.JnPProvider content = new Tto.JnPProvider(LayoutAlignment.Stretch, LayoutAlignment.Top, default(global::Quaratia.RectD));
            content.Margin = new global::Quaratia.RectD(0.0, 0.0, 15.0, 17.0);
            content.Content = body;
            global::Quaratia.Platform.CollapsibleHeaderPanel section = new global::Quaratia.Platform.CollapsibleHeaderPanel(hVv.VV2.DT1g(wxDc.FxDB.bJku(63532)), null, false, false, -1.0, false);
            section.PEC(content);
            qtld = section;
            return qtld;
        }

        /// <summary>
        /// The add button and the target link share one click handler; Update shows one of them.
        /// </summary>
        private GnV.JnP BuildManageContentRow()
        {
            VnM.jni row = new VnM.jni(false, 0.0, true, null);
            Eff.wfO addButton = new Eff.wfO(hVv.VV2.DT1g(wxDc.FxDB.bJku(63560)), ControlSize.Regular, false, true, ControlContext.Panel);
            addButton.Image = uvO.Hv0.@add;
            addButton.esGr(false);
            addButton.UsGZ(8.0);
            addButton.Qs8T(false);
            addButton.esQd(new global::Geometry.Vector2D(5.0, 0.0));
            addButton.dsGB(new global::Quaratia.SizeD(5.0, 0.0));
            addButton.Visible = false;
            rtlV = addButton;
            rtlV.osDP(new EventHandler<C20.a2t>(OnManageContentClick));
            FtlF = OtES();
            FtlF.Visible = false;
            FtlF.osDP(new EventHandler<C20.a2t>(OnManageContentClick));
            row.AddControls(new GnV.JnP[] { rtlV, FtlF });
            return row;
        }

        /// <summary>
        /// A label drawn as a link; its colour is read from the theme once, when it is built.
        /// </summary>
        private static V0H.TextLabel OtES()
        {
            V0H.TextLabel label = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            label.JvrU(ControlSize.Small);
            label.tvpw(new Nullable<nxAg.NxAU>(norratra.HtN.avcn().LinkMouseoverColor));
            label.Cursor = bxT8.rxTa.OWCp();
            label.Font = label.Font.vm5G();
            return label;
        }

        private void OnManageContentClick(object sender, EventArgs e)
        {
            gM2.bM9.lymj(otI6(), Client);
        }
    }
}
