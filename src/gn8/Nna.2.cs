/*
 * Refreshes a property-panel partial class from the currently selected widgets, builds its
 * dynamic-panel section, and writes some edits back through LQ5.rQF. Update runs one branch of a
 * mutually exclusive flag chain (OjsC, ijxG, Gjx4, DjxR, bjxg, ejx1), so only the first true flag
 * is handled; the connector branch under ljsv runs independently, and Aj6O always runs last.
 * Type-name lists come from fraD.xraI.qESJ and feed CRj.LogicExtensions.OfTypeNames to filter
 * widgets by kind. The event handlers do nothing while QjsD is true, and UpdateSectionVisibility
 * maps the same flags onto the section containers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.Objects;

namespace gn8
{
    public partial class Nna : yxO.zx7
    {
        private void Update(IEnumerable<FRF.sR1> widgets)
        {
            if (this.OjsC)
            {
                List<string> list = FHt.jHD.B2eT<string>(fraD.xraI.qESJ(16486));
                IEnumerable<DynamicPanel> source = CRj.LogicExtensions.OfTypeNames<DynamicPanel>(widgets, list);
                // The selector counts states per panel: when ryg3 accepts the panel's package
                // reference, it counts the states stored under that package in
                // PanelStatesByPackages; otherwise it uses PanelStateCount. The fallback passed to
                // ajNK is 0.
                this.njst.fYS0(fAG.eAq.ajNK<int, DynamicPanel>(0, source, delegate(DynamicPanel a)
                {
                    MzC.xzO packageInfo = a.wtZ5<Quaratia.DocumentModel.Objects.PanelIndexReferenceType>(-1);
                    if (Quaratia.Core.Utils.PackageReferenceUtils.ryg3(packageInfo))
                    {
                        return fraD.xraI.xyLX<Quaratia.DocumentModel.Objects.PanelState>(a.PanelStatesByPackages[packageInfo].Values, false).Count;
                    }
                    return a.PanelStateCount;
                }));
                // zj6l receives the label Ljx7 and panels taken from tjsp, not from the widgets
                // argument, so the label text comes from that collection.
                this.zj6l(this.Ljx7, CRj.LogicExtensions.OfTypeNames<DynamicPanel>(this.tjsp, list));
                this.Hjsz.Selected = fAG.eAq.ajNK<bool, DynamicPanel>(false, source, (DynamicPanel o) => o.Repeat);
                this.Mjxr.Selected = fAG.eAq.ajNK<bool, DynamicPanel>(false, source, (DynamicPanel o) => o.FitToContent);
            }
            else if (this.ijxG)
            {
                List<string> list2 = FHt.jHD.B2eT<string>(fraD.xraI.qESJ(16426));
                IEnumerable<Repeater> source2 = CRj.LogicExtensions.OfTypeNames<Repeater>(widgets, list2);
                // sjx2 is tied to repeaters whose RepeaterBehavior is Grid, with false as the
                // fallback.
                this.sjx2.Selected = fAG.eAq.ajNK<bool, Repeater>(false, source2, (Repeater o) => o.Globalad<RepeaterBehavior>(false) == RepeaterBehavior.Grid);
            }
            else if (this.Gjx4)
            {
                IEnumerable<Screenshot> first = CRj.LogicExtensions.OfTypeNames<Screenshot>(widgets, FHt.jHD.B2eT<string>(fraD.xraI.qESJ(16224)));
                // An empty Guid, which is also the fallback, sends control to the branch that
                // handles screenshots without a resolved reference.
                Guid guid = fAG.eAq.ajNK<Guid, Screenshot>(Guid.Empty, first, fAG.eAq.fjCs);
                this.gjxU.oFSc();
                string text = null;
                if (guid == Guid.Empty)
                {
                    // When b2eI holds for the predicate "has no cache items", text becomes ij8j
                    // and both IjxQ and gjxU are hidden; otherwise IjxQ stays visible but VYLW is
                    // given false.
                    if (FHt.jHD.b2eI<Screenshot>(first, (Screenshot img) => !img.bB91(false).Any<Quaratia.DocumentModel.Core.CacheData.Item>()))
                    {
                        text = fAG.eAq.ij8j;
                        this.IjxQ.Visible = false;
                        this.gjxU.Visible = false;
                    }
                    else
                    {
                        this.IjxQ.Visible = true;
                        this.gjxU.Visible = false;
                        this.IjxQ.VYLW(false);
                    }
                }
                else
                {
                    Screenshot screenshot = FHt.jHD.First<Screenshot>(first);
                    this.IjxQ.Visible = true;
                    this.gjxU.Visible = true;
                    this.IjxQ.VYLW(true);
                    MzC.xzO packageInfo = screenshot.ReferredPackageInfo;
                    if (packageInfo != null)
                    {
                        text = packageInfo.jnjj();
                        this.Ij6Z(screenshot);
                    }
                }
                if (text == null)
                {
                    this.mjxA.Visible = false;
                    this.Xjx6.Visible = true;
                }
                else
                {
                    this.Xjx6.Visible = false;
                    this.mjxA.Text = text;
                    this.mjxA.Visible = true;
                }
                this.wjxk.jOKq().Selected = fAG.eAq.ajNK<bool, Screenshot>(false, CRj.LogicExtensions.OfTypeNames<Screenshot>(widgets, FHt.jHD.B2eT<string>(fraD.xraI.qESJ(16224))), (Screenshot o) => o.OpacityMaskTypeInheritanceMode == ImageInheritanceState.Literal);
                this.wjxk.tOK2().VYLW(!this.wjxk.jOKq().Selected);
                this.wjxk.PanX = fAG.eAq.ajNK<double, Screenshot>(0.0, first, (Screenshot o) => o.OpacityMaskOffset.X);
                this.wjxk.PanY = fAG.eAq.ajNK<double, Screenshot>(0.0, first, (Screenshot o) => o.OpacityMaskOffset.Y);
                // Scaling is shown as a percentage, and the fallback is 1.0: a scaling of 0.5
                // gives Zoom 50, and the fallback gives 100.
                this.wjxk.Zoom = fAG.eAq.ajNK<double, Screenshot>(1.0, first, (Screenshot o) => o.OpacityMaskScaling) * 100.0;
                // The first widget of the whole selection is cast to Screenshot, so LOo0 receives
                // null when that widget is a different kind, even if later widgets are
                // screenshots.
                this.wjxk.LOo0(FHt.jHD.First<FRF.sR1>(widgets) as Screenshot);
                // Blur, then the alpha, red and green mask channels fill qjxs, Njx9, Cjxx and sjxm
                // in that order, each with 0.0 as the fallback.
                this.qjxs.Value = fAG.eAq.ajNK<double, Screenshot>(0.0, first, (Screenshot o) => o.OpacityMaskBlurAmount);
                this.Njx9.Value = fAG.eAq.ajNK<double, Screenshot>(0.0, first, (Screenshot o) => o.OpacityMaskColors.Alpha);
                this.Cjxx.Value = fAG.eAq.ajNK<double, Screenshot>(0.0, first, (Screenshot o) => o.OpacityMaskColors.Red);
                this.sjxm.Value = fAG.eAq.ajNK<double, Screenshot>(0.0, first, (Screenshot o) => o.OpacityMaskColors.Green);
            }
            else if (this.DjxR)
            {
                IEnumerable<InlineFrame> enumerable = CRj.LogicExtensions.OfTypeNames<InlineFrame>(widgets, FHt.jHD.B2eT<string>(fraD.xraI.qESJ(16360)));
                string text2 = fAG.eAq.sjCe(enumerable);
                // When D2qK holds for text2, njxS is hidden and vjx5 is shown; otherwise text2 is
                // shown in njxS.
                if (hUM.aUs.D2qK(text2))
                {
                    this.njxS.Visible = false;
                    this.vjx5.Visible = true;
                }
                else
                {
                    this.vjx5.Visible = false;
                    this.njxS.Text = text2;
                    this.njxS.Visible = true;
                }
                // The index is the preview value minus FramePreview.Low, so Low maps to 0.
                this.ijx3.fYS0(fAG.eAq.ajNK<int, InlineFrame>(0, enumerable, (InlineFrame a) => a.Globalad<FramePreview>(false) - FramePreview.Low));
                // kjxF is inverted relative to the property: it is selected when
                // ForceReloadOnRefresh is false.
                this.kjxF.Selected = fAG.eAq.ajNK<bool, InlineFrame>(false, enumerable, (InlineFrame a) => !a.ForceReloadOnRefresh);
                FramePreview preview = fAG.eAq.ajNK<FramePreview, InlineFrame>(default(FramePreview), enumerable, (InlineFrame a) => a.Globalad<FramePreview>(false));
                // The preview value is converted to a name index for Sjxy, and RjxJ is visible
                // only when the preview is Custom.
                this.Sjxy.fYS0(InlineFrame.PreviewTypeToNameIndex(preview));
                this.RjxJ.Visible = (preview == FramePreview.Custom);
            }
            else if (this.bjxg)
            {
                this.UpdateSelectionButtonType(widgets);
            }
            else if (this.ejx1)
            {
                IEnumerable<MenuObject> enumerable2 = CRj.LogicExtensions.OfTypeNames<MenuObject>(widgets, FHt.jHD.B2eT<string>(fraD.xraI.qESJ(17962)));
                // When no menu objects are among the widgets, CgOT of the first widget is tried
                // instead and, if it is a MenuObject, becomes a one-element sequence.
                if (FHt.jHD.IsEmpty(enumerable2))
                {
                    MenuObject menuObject = FHt.jHD.First<FRF.sR1>(widgets).CgOT() as MenuObject;
                    if (menuObject != null)
                    {
                        enumerable2 = FHt.jHD.B2eT<MenuObject>(menuObject);
                    }
                }
                // The fallback is 3.0, and each menu's value is read as an int with default 3, so
                // a default shows as "3" after double.ToString.
                this.Rjxl.Text = fAG.eAq.ajNK<double, MenuObject>(3.0, enumerable2, (MenuObject o) => (double)o.Globalad<int>(3)).ToString();
            }
            if (this.ljsv)
            {
                // c2ed turns the filtered connectors into a List because
                // UpdateConnectorTypeButtons indexes it and reads Count.
                this.UpdateConnectorTypeButtons(FHt.jHD.c2ed<Connector>(CRj.LogicExtensions.OfTypeNames<Connector>(widgets, FHt.jHD.B2eT<string>(fraD.xraI.qESJ(17778)))));
            }
            this.Aj6O();
        }

        /// <summary>
        /// Radio buttons and the other kind are filtered by two type names; TjxY and qjxn always
        /// receive opposite values from the Radio check.
        /// </summary>
        private void UpdateSelectionButtonType(IEnumerable<FRF.sR1> widgets)
        {
            IEnumerable<SelectionButton> source = CRj.LogicExtensions.OfTypeNames<SelectionButton>(widgets, new string[]
            {
                fraD.xraI.qESJ(16738),
                fraD.xraI.qESJ(16672)
            });
            bool selected = fAG.eAq.ajNK<bool, SelectionButton>(false, source, (SelectionButton o) => o.SelectionButtonType == SelectionButtonType.Radio);
            this.TjxY.lYka(!selected);
            this.qjxn.lYka(selected);
        }

        /// <summary>
        /// Builds the dynamic-panel section and stores it in xjs8, which UpdateSectionVisibility
        /// shows or hides by OjsC, so xjs8 stays null until this runs.
        /// </summary>
        private Qw3.kwG CreateDynamicPanelSection()
        {
            cwp.AwM content = new cwp.AwM(true, 0.0, true, null);
            content.NYxC(17.0);
            content.Width = 230.0;
            eCr.MCy headerLabel = new eCr.MCy(DfF.nf1.i2JE(fraD.xraI.qESJ(62446)).ToUpper(), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Micro, true);
            // njst is created here and later filled by Update, so Update's OjsC branch depends on
            // this method having run first.
            this.njst = new wWE.mWT();
            this.njst.BY5F(Quaratia.Platform.ControlSize.Small);
            this.njst.iY5f(false);
            this.njst.tYy7(true);
            this.njst.OYyv(true);
            this.njst.bYyf(Quaratia.DocumentModel.Objects.PanelFunctions.ScrollBarNames);
            this.njst.Width = 230.0;
            cwp.AwM scrollBarRow = new cwp.AwM(true, 5.0, true, null);
            scrollBarRow.LYU6(new Qw3.kwG[]
            {
                headerLabel,
                this.njst
            });
            // Handlers are attached after the controls are configured: Cj6R for njst, zj61 for
            // Hjsz, OnFitToContentChanged for Mjxr, and xj6u for vjxj.
            this.njst.TYJG(new EventHandler(this.Cj6R));
            this.Hjsz = new LOj.XOw(DfF.nf1.i2JE(fraD.xraI.qESJ(62466)), Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            this.Hjsz.Aqvp(Quaratia.Platform.ControlSize.Small);
            this.Hjsz.eqvX(new EventHandler(this.zj61));
            this.Mjxr = new LOj.XOw(DfF.nf1.i2JE(fraD.xraI.qESJ(62498)), Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            this.Mjxr.Aqvp(Quaratia.Platform.ControlSize.Small);
            this.Mjxr.eqvX(new EventHandler(this.OnFitToContentChanged));
            this.vjxj = new sWC.MWO(DfF.nf1.i2JE(fraD.xraI.qESJ(62550)), Quaratia.Platform.ControlSize.Regular, false, true, Quaratia.Platform.ControlContext.Panel);
            this.vjxj.fYdw(Quaratia.Platform.ControlSize.Small);
            this.vjxj.Link = true;
            this.vjxj.bYLx(true);
            this.vjxj.eYmH(new EventHandler<P57.H55>(this.xj6u));
            // Ljx7 starts with empty text and is filled by zj6l during Update.
            this.Ljx7 = new eCr.MCy("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            this.Ljx7.fqBU(Quaratia.Platform.ControlSize.Small);
            // The grid gets one Fit size and a Fit/Star pair, laid out so that vjxj keeps its
            // natural width and Ljx7 takes the remaining space.
            GridDefinitions.GridDefinition stateRow = new GridDefinitions.GridDefinition();
            stateRow.qYrN(new GridSizing.GridSize[]
            {
                GridSizing.GridSize.Fit
            });
            stateRow.CYrC(new GridSizing.GridSize[]
            {
                GridSizing.GridSize.Fit,
                GridSizing.GridSize.Star
            });
            stateRow.eYjO(5.0);
            stateRow.LYU6(new Qw3.kwG[]
            {
                this.vjxj,
                this.Ljx7
            });
            content.LYU6(new Qw3.kwG[]
            {
                scrollBarRow,
                this.Hjsz,
                this.Mjxr,
                stateRow
            });
            sO9.UIBase container = new sO9.UIBase(Quaratia.Platform.LayoutAlignment.Center, Quaratia.Platform.LayoutAlignment.Fill, default(NrVy.prKz));
            container.PYL2(new NrVy.prKz(0.0, 0.0, 15.0, 15.0));
            container.Content = content;
            Quaratia.Controls.SectionHeading section = new Quaratia.Controls.SectionHeading(DfF.nf1.i2JE(fraD.xraI.qESJ(62582)), null, false, false, -1.0, false);
            section.Content = container;
            this.xjs8 = section;
            return this.xjs8;
        }

        private void OnFitToContentChanged(object sender, EventArgs e)
        {
            // While QjsD is true the toggle change is not written back to the document.
            if (this.QjsD)
            {
                return;
            }
            List<string> list = FHt.jHD.B2eT<string>(fraD.xraI.qESJ(16486));
            // The new Mjxr state is applied to the dynamic panels in tjsp, filtered by the same
            // type-name list used in Update.
            LQ5.rQF.LOYM(list, this.Mjxr.Selected, CRj.LogicExtensions.OfTypeNames<DynamicPanel>(this.tjsp, list));
        }

        private void OnConnectorTypeClick(object sender, EventArgs e)
        {
            if (this.QjsD)
            {
                return;
            }
            sWC.MWO button = (sWC.MWO)sender;
            // pjs0 maps to 3, sjsB to 1 and PjsN to 2; any other sender, including Wjsb, leaves
            // connectorType at 0.
            int connectorType = 0;
            if (button == this.pjs0)
            {
                connectorType = 3;
            }
            else if (button == this.sjsB)
            {
                connectorType = 1;
            }
            else if (button == this.PjsN)
            {
                connectorType = 2;
            }
            // The chosen value is applied through qOno to objects matching the connector type
            // name.
            LQ5.rQF.qOno(new string[]
            {
                fraD.xraI.qESJ(17778)
            }, connectorType);
        }

        private void UpdateConnectorTypeButtons(List<Connector> connectors)
        {
            // All four buttons are cleared first, so a mixed selection or an unmatched type leaves
            // every button off.
            this.sjsB.lYka(false);
            this.Wjsb.lYka(false);
            this.PjsN.lYka(false);
            this.pjs0.lYka(false);
            Quaratia.Platform.ConnectorType obj = FHt.jHD.First<Connector>(connectors).ConnType;
            bool flag = true;
            // Each connector from index 1 onward is compared with the first; the first mismatch
            // ends the loop and marks the selection as mixed.
            for (int i = 1; i < connectors.Count; i++)
            {
                if (connectors[i].ConnType != obj)
                {
                    flag = false;
                    break;
                }
            }
            if (flag)
            {
                // Straight lights Wjsb, SharpTurn lights sjsB, Line lights PjsN and SimpleCurve
                // lights pjs0; any other type leaves all four buttons cleared.
                if (obj == Quaratia.Platform.ConnectorType.Straight)
                {
                    this.Wjsb.lYka(true);
                    return;
                }
                if (obj == Quaratia.Platform.ConnectorType.SharpTurn)
                {
                    this.sjsB.lYka(true);
                    return;
                }
                if (obj == Quaratia.Platform.ConnectorType.Line)
                {
                    this.PjsN.lYka(true);
                    return;
                }
                if (obj == Quaratia.Platform.ConnectorType.SimpleCurve)
                {
                    this.pjs0.lYka(true);
                }
            }
        }

        /// <summary>
        /// Both arguments are ignored; the handler is static because it only calls
        /// ReflowConnectors.
        /// </summary>
        private static void OnReflowConnectors(object sender, object e)
        {
            LQ5.rQF.ReflowConnectors();
        }

        private void UpdateSectionVisibility()
        {
            // Each section is null-checked because sections such as xjs8 exist only after their
            // builder method has run, and each one's visibility follows the same flag that selects
            // its branch in Update.
            if (this.BjsX != null)
            {
                this.BjsX.Visible = this.ljsv;
            }
            if (this.cjsH != null)
            {
                this.cjsH.Visible = this.NjsV;
            }
            if (this.xjs8 != null)
            {
                this.xjs8.Visible = this.OjsC;
            }
            if (this.vjxi != null)
            {
                this.vjxi.Visible = this.DjxR;
            }
            if (this.Jjxd != null)
            {
                this.Jjxd.Visible = this.Gjx4;
            }
            if (this.Ujxu != null)
            {
                this.Ujxu.Visible = this.ejx1;
            }
            if (this.kjxO != null)
            {
                this.kjxO.Visible = this.ijxG;
            }
            if (this.fjxI != null)
            {
                this.fjxI.Visible = this.Fjxc;
            }
            if (this.Ojxq != null)
            {
                this.Ojxq.Visible = this.bjxg;
            }
        }
    }
}
