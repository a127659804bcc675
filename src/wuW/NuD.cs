/*
 * Fills the type-specific sections of a selection editor from the selected diagram objects, and
 * writes control changes back through gM2.bM9. Update reads the selection flags kept elsewhere in
 * the class and fills at most one type section, then the connector toggles and the timeline
 * editor. AtEG shows or hides each section from the same flags. RtEd and PtEC build the connector
 * and panel sections and store them in the fields that AtEG and Update use, so they must run
 * before either touches those controls. Most change handlers check isUpdating, so that filling
 * controls from the model does not write the values back.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using hGr;
using hVv;
using LJz;
using Wgh;
using wxDc;
using YgM;
using YJv;

namespace wuW
{
    using H0d = V0H.TextLabel;

    public partial class NuD : Jqt.Jqv
    {
        /// <summary>
        /// The else-if chain fills at most one section, checked in the order images, shapes,
        /// screenshots, text fields, tables, menus. The connector toggles (only when
        /// anyInSelection) and LoadTimelineEditor run after the chain whichever branch ran. Each
        /// jtpL call gets a fallback value, the objects and a selector; the selectors are cached in
        /// jn fields through ??=, so they are created on first use and reused on every later
        /// update.
        /// </summary>
        private void Update(IEnumerable<oJ2> widgets)
        {
            if (allImages)
            {
                // One type-name list from a single string id filters both the widgets passed in
                // and the class's diagramObjects; the button handlers gtE8, etEb and qtED filter
                // with the same id.
                List<string> panelTypes = zgc.WTqS<string>(FxDB.bJku(16486));
                IEnumerable<DynamicPanel> panels = DiagramObjectExtensions.OfTypeName<DynamicPanel>(widgets, panelTypes);
                ktla.Fsku(jGI.jtpL<int, DynamicPanel>(0, panels, jn.dok ??= new igb<DynamicPanel, int>(jn.dnw.dqb)));
                // The pin summary label Rtlk is built from diagramObjects rather than from
                // widgets, the same source that htE7 uses when it rebuilds the label.
                jGI.EtAC(Rtlk, DiagramObjectExtensions.OfTypeName<DynamicPanel>(diagramObjects, panelTypes));
                gtli.Selected = jGI.jtpL<bool, DynamicPanel>(false, panels, jn.dol ??= new igb<DynamicPanel, bool>(jn.dnw.dqe));
                mtlg.Selected = jGI.jtpL<bool, DynamicPanel>(false, panels, jn.dom ??= new igb<DynamicPanel, bool>(jn.dnw.dqf));
            }
            else if (allShapes)
            {
                List<string> repeaterTypes = zgc.WTqS<string>(FxDB.bJku(16426));
                IEnumerable<Repeater> repeaters = DiagramObjectExtensions.OfTypeName<Repeater>(widgets, repeaterTypes);
                dtlK.Selected = jGI.jtpL<bool, Repeater>(false, repeaters, jn.doo ??= new igb<Repeater, bool>(jn.dnw.dqg));
            }
            else if (allScreenshots)
            {
                IEnumerable<Screenshot> screenshots = DiagramObjectExtensions.OfTypeName<Screenshot>(widgets, zgc.WTqS<string>(FxDB.bJku(16224)));
                // This selector is a new igb on every call rather than a cached jn field; the
                // resulting id decides which visibility path follows.
                Guid packageId = jGI.jtpL<Guid, Screenshot>(Guid.Empty, screenshots, new igb<Screenshot, Guid>(jGI.dtAn));
                btlr.ClearControls();
                string packageName = null;
                // With an empty id, the WTqi test over the screenshots chooses between two cases.
                // In one, the name comes from jGI.MtjP and both otlp and btlr are hidden. In the
                // other, otlp stays visible but inactive and no name is set.
                if (packageId == Guid.Empty)
                {
                    if (zgc.WTqi<Screenshot>(screenshots, jn.doq ??= new igb<Screenshot, bool>(jn.dnw.dqh)))
                    {
                        packageName = jGI.MtjP;
                        otlp.Visible = false;
                        btlr.Visible = false;
                    }
                    else
                    {
                        otlp.Visible = true;
                        btlr.Visible = false;
                        otlp.SetActive(false);
                    }
                }
                else
                {
                    // A non-empty id is handled through the first screenshot only.
                    // ShowInteractionLabels runs only when that screenshot has package info;
                    // otherwise packageName stays null.
                    Screenshot firstScreenshot = zgc.First<Screenshot>(screenshots);
                    otlp.Visible = true;
                    btlr.Visible = true;
                    otlp.SetActive(true);
                    vzf.wzO packageInfo = firstScreenshot.ReferredPackageInfo;
                    if (packageInfo != null)
                    {
                        packageName = packageInfo.rmhH();
                        ShowInteractionLabels(firstScreenshot);
                    }
                }
                // A null name shows the OtlS placeholder in place of the htlN label, and the two
                // are never visible together.
                if (packageName == null)
                {
                    htlN.Visible = false;
                    OtlS.Visible = true;
                }
                else
                {
                    OtlS.Visible = false;
                    htlN.Text = packageName;
                    htlN.Visible = true;
                }
                // The header is filled from a fresh filter of widgets with the same type id. The
                // editor row is then active only while the header is not selected.
                screenshotHandler.Header.Selected = jGI.jtpL<bool, Screenshot>(false, DiagramObjectExtensions.OfTypeName<Screenshot>(widgets, zgc.WTqS<string>(FxDB.bJku(16224))), jn.dor ??= new igb<Screenshot, bool>(jn.dnw.dqi));
                screenshotHandler.EditorRow.SetActive(!screenshotHandler.Header.Selected);
                screenshotHandler.PanX = jGI.jtpL<double, Screenshot>(0d, screenshots, jn.dos ??= new igb<Screenshot, double>(jn.dnw.dqj));
                screenshotHandler.PanY = jGI.jtpL<double, Screenshot>(0d, screenshots, jn.dot ??= new igb<Screenshot, double>(jn.dnw.dqk));
                // Zoom is shown as a percentage: a stored factor of 1.5 becomes 150, and the
                // fallback of 1 gives 100.
                screenshotHandler.Zoom = jGI.jtpL<double, Screenshot>(1d, screenshots, jn.dou ??= new igb<Screenshot, double>(jn.dnw.dql)) * 100d;
                // The as operator gives null when the first widget is not a Screenshot, so Ry9t
                // may receive null.
                screenshotHandler.Ry9t(zgc.First<oJ2>(widgets) as Screenshot);
                Ptln.Value = jGI.jtpL<double, Screenshot>(0d, screenshots, jn.dov ??= new igb<Screenshot, double>(jn.dnw.dqm));
                jtlY.Value = jGI.jtpL<double, Screenshot>(0d, screenshots, jn.dow ??= new igb<Screenshot, double>(jn.dnw.dqn));
                WtlU.Value = jGI.jtpL<double, Screenshot>(0d, screenshots, jn.dox ??= new igb<Screenshot, double>(jn.dnw.dqo));
                Xtl6.Value = jGI.jtpL<double, Screenshot>(0d, screenshots, jn.doy ??= new igb<Screenshot, double>(jn.dnw.dqp));
            }
            else if (allTextFields)
            {
                IEnumerable<InlineFrame> frames = DiagramObjectExtensions.OfTypeName<InlineFrame>(widgets, zgc.WTqS<string>(FxDB.bJku(16360)));
                string target = jGI.mtAb(frames);
                // An empty target shows the rtlV placeholder and hides FtlF; otherwise FtlF shows
                // the target text.
                if (global::MelsaVan.StringExtensions.IsEmpty(target))
                {
                    FtlF.Visible = false;
                    rtlV.Visible = true;
                }
                else
                {
                    rtlV.Visible = false;
                    FtlF.Text = target;
                    FtlF.Visible = true;
                }
                // Mtl2 below shows the preview mode through InlineFrame.GetFramePreview, and the
                // wtlf section appears only for the Custom preview.
                ztl9.Fsku(jGI.jtpL<int, InlineFrame>(0, frames, jn.doz ??= new igb<InlineFrame, int>(jn.dnw.dqq)));
                LtlH.Selected = jGI.jtpL<bool, InlineFrame>(false, frames, jn.dpa ??= new igb<InlineFrame, bool>(jn.dnw.dqr));
                FramePreview preview = jGI.jtpL<FramePreview, InlineFrame>(default(FramePreview), frames, jn.dpb ??= new igb<InlineFrame, FramePreview>(jn.dnw.dqs));
                Mtl2.Fsku(InlineFrame.GetFramePreview(preview));
                wtlf.Visible = preview == FramePreview.Custom;
                if (preview == FramePreview.Custom)
                {
                    jGI.jtpL<BmV.ImageAsset, InlineFrame>(BmV.ImageAsset.Empty, frames, jn.dpc ??= new igb<InlineFrame, BmV.ImageAsset>(jn.dnw.dqt));
                }
            }
            else if (allTables)
            {
                stEQ(widgets);
            }
            else if (allMenus)
            {
                // When no widget matches the menu type list, the first widget's W0TY result is
                // used as a one-element list if it is a MenuObject; otherwise menus stays empty
                // and only the fallback can apply.
                IEnumerable<MenuObject> menus = DiagramObjectExtensions.OfTypeName<MenuObject>(widgets, zgc.WTqS<string>(FxDB.bJku(17962)));
                if (zgc.IsEmpty(menus))
                {
                    MenuObject parentMenu = zgc.First<oJ2>(widgets).W0TY() as MenuObject;
                    if (parentMenu != null)
                    {
                        menus = zgc.WTqS<MenuObject>(parentMenu);
                    }
                }
                // The fallback padding is 3. ToString formats the value with the current culture.
                double padding = jGI.jtpL<double, MenuObject>(3d, menus, jn.dpd ??= new igb<MenuObject, double>(jn.dnw.dqu));
                Ytlo.Text = padding.ToString();
            }
            if (anyInSelection)
            {
                // ITqD gives RtEE a List<Connector>, which it indexes directly.
                RtEE(zgc.ITqD<Connector>(DiagramObjectExtensions.OfTypeName<Connector>(widgets, zgc.WTqS<string>(FxDB.bJku(17778)))));
            }
            LoadTimelineEditor();
        }

        /// <summary>
        /// The two button type ids form one filter. The two controls get opposite states: a
        /// selected result switches ptlI on and ktlE off, and an unselected result does the
        /// reverse.
        /// </summary>
        private void stEQ(IEnumerable<oJ2> widgets)
        {
            string[] buttonTypes = { FxDB.bJku(16738), FxDB.bJku(16672) };
            IEnumerable<SelectionButton> buttons = DiagramObjectExtensions.OfTypeName<SelectionButton>(widgets, buttonTypes);
            bool selected = jGI.jtpL<bool, SelectionButton>(false, buttons, jn.dpe ??= new igb<SelectionButton, bool>(jn.dnw.dqv));
            ktlE.KsEv(!selected);
            ptlI.KsEv(selected);
        }

        /// <summary>
        /// Each section is null until its builder has run, for example htlJ after RtEd and Ntlx
        /// after PtEC. The null checks let this run before any section exists. Only timelineSection
        /// follows anyInInput; the others follow the selection flags.
        /// </summary>
        private void AtEG()
        {
            if (htlJ != null)
            {
                htlJ.Visible = anyInSelection;
            }
            if (Ntlx != null)
            {
                Ntlx.Visible = allImages;
            }
            if (Dtl1 != null)
            {
                Dtl1.Visible = allShapes;
            }
            if (jtle != null)
            {
                jtle.Visible = allScreenshots;
            }
            if (qtld != null)
            {
                qtld.Visible = allTextFields;
            }
            if (rtlG != null)
            {
                rtlG.Visible = allTables;
            }
            if (ptlZ != null)
            {
                ptlZ.Visible = allTreeNodes;
            }
            if (mtl7 != null)
            {
                mtl7.Visible = allMenus;
            }
            if (timelineSection != null)
            {
                timelineSection.Visible = anyInInput;
            }
        }

        /// <summary>
        /// The connector section: the four connector style toggles (sharp turn, rounded turn, line,
        /// simple curve), each writing its type through PtEZ, and a button that reflows the
        /// connectors. No build keeps this builder; the tooltips are hidden strings whose ids are
        /// not known, so they are left out, and the toggles' icon names (hidden strings too) are
        /// their fields' names, as uvO.Hv0 names its own.
        /// </summary>
        private GnV.JnP RtEd()
        {
            // The toggles go into the row in this order (sharp turn, rounded turn, line, simple
            // curve), followed by the reflow button. RtEE and PtEZ tell the toggles apart by field
            // reference, not by position.
            Gtlu = CreateConnectorTypeToggle(uvO.Hv0.rvCz(nameof(Gtlu)));
            Ttlq = CreateConnectorTypeToggle(uvO.Hv0.rvCz(nameof(Ttlq)));
            Rtl4 = CreateConnectorTypeToggle(uvO.Hv0.rvCz(nameof(Rtl4)));
            UtlO = CreateConnectorTypeToggle(uvO.Hv0.rvCz(nameof(UtlO)));
            Eff.wfO reflowButton = new Eff.wfO(uvO.Hv0.rvCz("connector_reflow"), new global::Quaratia.SizeD(0d, 0d), false, false, null);
            reflowButton.qsEc(new EventHandler<QvZ.Sv4>(ctEl));
            VnM.jni row = new VnM.jni(true, 4d, true, null);
            row.Vertical = false;
            row.AddControls(new GnV.JnP[] { Gtlu, Ttlq, Rtl4, UtlO, reflowButton });
            // Storing the provider in htlJ is what lets AtEG show or hide the connector section
            // later.
            htlJ = new Tto.JnPProvider(LayoutAlignment.Left, LayoutAlignment.Top, new global::Quaratia.RectD(15d, 0d, 15d, 12d));
            htlJ.Content = row;
            return htlJ;
        }

        /// <summary>
        /// Every connector toggle uses the same PtEZ handler, which tells them apart by comparing
        /// the sender with the four fields.
        /// </summary>
        private Eff.wfO CreateConnectorTypeToggle(ox7b.IImage image)
        {
            Eff.wfO toggle = new Eff.wfO(image, new global::Quaratia.SizeD(0d, 0d), false, false, null);
            toggle.Toggle = true;
            toggle.fsEn(new EventHandler(PtEZ));
            return toggle;
        }

        /// <summary>
        /// All four toggles are cleared first, so a mixed or unlisted connector type leaves none
        /// pressed. For example, types Line, Line press Rtl4; Line, SimpleCurve press nothing. The
        /// loop starts at 1 because the first connector's type is the reference.
        /// </summary>
        private void RtEE(List<Connector> connectors)
        {
            Gtlu.KsEv(false);
            Ttlq.KsEv(false);
            Rtl4.KsEv(false);
            UtlO.KsEv(false);
            ConnectorType type = zgc.First<Connector>(connectors).ConnType;
            bool allSame = true;
            for (int i = 1; i < connectors.Count; i++)
            {
                if (connectors[i].ConnType != type)
                {
                    allSame = false;
                    break;
                }
            }
            if (allSame)
            {
                if (type == ConnectorType.RoundedTurn)
                {
                    Ttlq.KsEv(true);
                    return;
                }
                if (type == ConnectorType.SharpTurn)
                {
                    Gtlu.KsEv(true);
                    return;
                }
                if (type == ConnectorType.Line)
                {
                    Rtl4.KsEv(true);
                    return;
                }
                if (type == ConnectorType.SimpleCurve)
                {
                    UtlO.KsEv(true);
                }
            }
        }

        /// <summary>
        /// The reflow passes no selection to gM2.bM9 and uses neither the sender nor the event
        /// data.
        /// </summary>
        private static void ctEl(object sender, object e)
        {
            gM2.bM9.ReflowConnectors();
        }

        /// <summary>
        /// isUpdating being set means the controls are being filled in from the model, and a change made
        /// then must not be written back.
        /// </summary>
        private void PtEZ(object sender, EventArgs e)
        {
            if (!isUpdating)
            {
                // The cast assumes the sender is one of the toggles that CreateConnectorTypeToggle
                // wired to this handler.
                Eff.wfO button = (Eff.wfO)sender;
                int connectorType;
                if (button == UtlO)
                {
                    // These numbers are passed to dyWP and must stay in step with the button each
                    // one is paired with; any other button, including the rounded-turn button, gives 0.
                    connectorType = 3;
                }
                else if (button == Gtlu)
                {
                    connectorType = 1;
                }
                else if (button == Rtl4)
                {
                    connectorType = 2;
                }
                else
                {
                    connectorType = 0;
                }
                // The type list holds the connector type id that Update also uses to pick
                // connectors for RtEE.
                gM2.bM9.dyWP(new string[] { FxDB.bJku(17778) }, connectorType);
            }
        }

        /// <summary>
        /// Builds the image section as a 230-wide column: the scroll bar choice with its upper-case
        /// label, two options, and a row holding the pin link button with the Rtlk summary. Each
        /// control is stored in the field that Update fills and that its handler reads.
        /// </summary>
        private GnV.JnP PtEC()
        {
            VnM.jni content = new VnM.jni(true, 0d, true, (IEnumerable<GnV.JnP>)null);
            content.zsCZ(17d);
            content.Width = 230d;
            H0d scrollBarsLabel = new H0d(VV2.DT1g(FxDB.bJku(62834)).ToUpper(), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Micro, true);
            Qf6.QfZ scrollBars = new Qf6.QfZ();
            scrollBars.ksk8(ControlSize.Small);
            scrollBars.zskA(false);
            scrollBars.ys3i(true);
            scrollBars.Cs1s(true);
            scrollBars.Ms3A(PanelFunctions.ScrollBarNames);
            scrollBars.Width = 230d;
            // ktla is assigned before its row is built and its handler is attached, so gtE8 and
            // Update both read this same list control.
            ktla = scrollBars;
            VnM.jni scrollBarsRow = new VnM.jni(true, 5d, true, (IEnumerable<GnV.JnP>)null);
            scrollBarsRow.AddControls(new GnV.JnP[] { scrollBarsLabel, ktla });
            ktla.Ns1g(new EventHandler(gtE8));
            Htz.utm firstOption = new Htz.utm(VV2.DT1g(FxDB.bJku(62854)), ControlSize.Regular, true, false, false, true);
            firstOption.Uv6v(ControlSize.Small);
            gtli = firstOption;
            // gtli writes through qtED and mtlg through etEb; Update sets both from the selected
            // panels' values.
            gtli.Av6m(new EventHandler(qtED));
            Htz.utm secondOption = new Htz.utm(VV2.DT1g(FxDB.bJku(62886)), ControlSize.Regular, true, false, false, true);
            secondOption.Uv6v(ControlSize.Small);
            mtlg = secondOption;
            mtlg.Av6m(new EventHandler(etEb));
            Eff.wfO linkButton = new Eff.wfO(VV2.DT1g(FxDB.bJku(62938)), ControlSize.Regular, false, true, ControlContext.Panel);
            linkButton.WsGT(ControlSize.Small);
            linkButton.Link = true;
            linkButton.Qs8T(true);
            ptlP = linkButton;
            ptlP.osDP(new EventHandler<C20.a2t>(htE7));
            H0d statesLabel = new H0d(VV2.DT1g(FxDB.bJku(62970)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            statesLabel.JvrU(ControlSize.Small);
            Rtlk = statesLabel;
            global::MelsaVan.Models.Grid.GridTrackSizeList linkRow = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            linkRow.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            // Two tracks, Fit then OneProportion, match the two controls added below in order. The
            // link button keeps its own size and the label takes the proportional space, with a
            // spacing of 5.
            linkRow.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            linkRow.eshP(5d);
            linkRow.AddControls(new GnV.JnP[] { ptlP, Rtlk });
            content.AddControls(new GnV.JnP[] { scrollBarsRow, gtli, mtlg, linkRow });
            Tto.JnPProvider container = new Tto.JnPProvider(LayoutAlignment.Stretch, LayoutAlignment.Near, default(global::Quaratia.RectD));
            container.Margin = new global::Quaratia.RectD(0d, 0d, 15d, 15d);
            container.Content = content;
            // The collapsible header uses the same string id as the Rtlk label. Storing the
            // section in Ntlx lets AtEG show it only when allImages is set.
            global::Quaratia.Platform.CollapsibleHeaderPanel section = new global::Quaratia.Platform.CollapsibleHeaderPanel(VV2.DT1g(FxDB.bJku(62970)), null, false, false, -1d, false);
            section.PEC(container);
            Ntlx = section;
            return Ntlx;
        }

        /// <summary>
        /// The scroll bar list is filled in PanelScrollbars order, so the index is the value.
        /// </summary>
        private void gtE8(object sender, EventArgs e)
        {
            if (!isUpdating)
            {
                List<string> panelTypes = zgc.WTqS<string>(FxDB.bJku(16486));
                // The selected index is cast directly to PanelScrollbars and applied to the panels
                // in diagramObjects, not to a widgets list.
                gM2.bM9.Bymo(panelTypes, (PanelScrollbars)ktla.sskJ(), DiagramObjectExtensions.OfTypeName<DynamicPanel>(diagramObjects, panelTypes));
            }
        }

        /// <summary>
        /// Opens the pin-to-browser dialog for the selected panels (as jGI.TtAZ does); all pin
        /// edits go in as one batch, and the summary label is rebuilt even on cancel.
        /// </summary>
        private void htE7(object sender, C20.a2t e)
        {
            IEnumerable<DynamicPanel> panels = DiagramObjectExtensions.OfTypeName<DynamicPanel>(diagramObjects, zgc.WTqS<string>(FxDB.bJku(16486)));
            qbu.Tbq dialog = new qbu.Tbq(panels);
            if (dialog.Khp2() == AxDialogResult.OK)
            {
                // The batch starts empty and gets one DynamicPanelPinEdit per selected panel, each
                // carrying the same dialog values. mMUh then receives them all together.
                gcD.wce edits = new gcD.wce(Array.Empty<global::MelsaVanLib.Edits.CommandEditBase>());
                foreach (DynamicPanel panel in panels)
                {
                    edits.Add(new DynamicPanelPinEdit(panel, dialog.PinToBrowser, dialog.fMQD(), dialog.eMQH(), dialog.NMQ8(), dialog.zMQ2(), dialog.rMQe()));
                }
                DiagramEditor.mMUh(edits, true);
            }
            jGI.EtAC(Rtlk, panels);
        }

        private void etEb(object sender, EventArgs e)
        {
            if (!isUpdating)
            {
                List<string> panelTypes = zgc.WTqS<string>(FxDB.bJku(16486));
                // The new value applies to the selected panels, and diagramObjects is filtered by the same
                // type list.
                gM2.bM9.GymI(panelTypes, mtlg.Selected, DiagramObjectExtensions.OfTypeName<DynamicPanel>(diagramObjects, panelTypes));
            }
        }

        private void qtED(object sender, EventArgs e)
        {
            if (!isUpdating)
            {
                List<string> panelTypes = zgc.WTqS<string>(FxDB.bJku(16486));
                // The checkbox value gtli.Selected goes to bymG with the panel type list and the
                // matching panels from diagramObjects.
                gM2.bM9.bymG(zgc.WTqS<string>(FxDB.bJku(16486)), gtli.Selected, DiagramObjectExtensions.OfTypeName<DynamicPanel>(diagramObjects, panelTypes));
            }
        }
    }
}
