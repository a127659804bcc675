/*
 * Builds the property-panel controls for widget-specific options and turns their events into edits
 * on the targeted widgets. Each builder records its control in two shared dictionaries: Etjc holds
 * the targeted widget names and dtjN holds the WidgetSpecificProps kind. The handlers look both up
 * again by sender to choose a gM2.bM9, rtXt or mtpz call, so a control must be recorded before its
 * events fire. Button rows instead set Info.Value on command objects reached through
 * Client.DCA6(), and the vector-operation buttons mirror those commands' state back through
 * SetActive.
 */
namespace hGr
{
    public partial class jGI : global::MelsaVan.Models.Grid.GridTrackSizeList, ix7i.yx7y, Vp0.Gpt {
        /// <summary>
        /// Click handler for on/off buttons; it reads the button's Selected value and applies it to
        /// the widgets recorded for that button, chosen by the button's recorded kind.
        /// </summary>
        private void ytX0(object a , System.EventArgs        b        )
        {
            mv state = new mv();
            // When ytj0 returns false the click makes no edit and the button is not refocused
            // either.
            if (!ytj0()) {
                return;
            }
            // The cast fails for any sender that is not a Htz.utm; Selected is the new state
            // passed to every branch except ShowTreeNodeIcon.
            state.button = (Htz.utm)a;
            // Both lookups are keyed by the button itself, so it must have been added to Etjc and
            // dtjN when it was built.
            System.Collections.Generic.ICollection<string> targetedWidgets = Etjc[state.button];
            Quaratia.Platform.Controls.WidgetSpecificProps widgetType = dtjN[state.button];

            // A kind matching none of these branches makes no edit, but the button still gets
            // focus at the end.
            if (widgetType == Quaratia.Platform.Controls.WidgetSpecificProps.AutoUpdate)
            {
                // AutoUpdate, Readonly and FitToHtmlContent go through rtXt with a pair of mu.ecf
                // delegates and a final true; Readonly narrows the targets to PlainTextObject and
                // FitToHtmlContent to Repeater.
                this.rtXt<bool, YJv.oJ2>(LJz.DiagramObjectExtensions.OfTypeName(Widgets, targetedWidgets), state.button.Selected, mu.ecf.eey, mu.ecf.eez, true);
            }
            else if (widgetType == Quaratia.Platform.Controls.WidgetSpecificProps.ShowTreeNodeIcon)
            {
                // Instead of the Selected value, wtAy receives a YgM.igb built around state.ehi
                // for TreeNodeObject edits.
                wtAy(targetedWidgets, new YgM.igb<Quaratia.DocumentModel.Objects.TreeNodeObject, global::MelsaVanLib.Edits.CommandEditBase>(state.ehi));
            }
            else if (widgetType == Quaratia.Platform.Controls.WidgetSpecificProps.ErrorStyle)
            {
                // ErrorStyle, Selected, Disable and Propagate pass dtpj(targetedWidgets) as the
                // third argument; the other gM2.bM9 branches pass a filtered widget list, null, or
                // nothing in that place.
                gM2.bM9.NyB2(targetedWidgets, state.button.Selected, dtpj(targetedWidgets));
            }
            else if (widgetType == Quaratia.Platform.Controls.WidgetSpecificProps.IsPercentWidth)
            {
                // Only the DynamicPanel widgets among the targets are handed over for
                // IsPercentWidth.
                gM2.bM9.GymI(targetedWidgets, state.button.Selected, LJz.DiagramObjectExtensions.OfTypeName<Quaratia.DocumentModel.Objects.DynamicPanel>(Widgets, targetedWidgets));
            }
            else if (widgetType == Quaratia.Platform.Controls.WidgetSpecificProps.IsolateRadioButtons)
            {
                gM2.bM9.jymV(targetedWidgets, state.button.Selected, LJz.DiagramObjectExtensions.OfTypeName(Widgets, targetedWidgets));
            }
            else if (widgetType == Quaratia.Platform.Controls.WidgetSpecificProps.IsolateSelectionButtons)
            {
                gM2.bM9.wym2(targetedWidgets, state.button.Selected, LJz.DiagramObjectExtensions.OfTypeName(Widgets, targetedWidgets));
            }
            else if (widgetType == Quaratia.Platform.Controls.WidgetSpecificProps.Selected)
            {
                gM2.bM9.DyBH(targetedWidgets, state.button.Selected, dtpj(targetedWidgets));
            }
            else if (widgetType == Quaratia.Platform.Controls.WidgetSpecificProps.Readonly)
            {
                this.rtXt<bool, Quaratia.DocumentModel.Objects.PlainTextObject>(LJz.DiagramObjectExtensions.OfTypeName<Quaratia.DocumentModel.Objects.PlainTextObject>(Widgets, targetedWidgets), state.button.Selected, mu.ecf.eew, mu.ecf.eex, true);
            }
            else if (widgetType == Quaratia.Platform.Controls.WidgetSpecificProps.Disable)
            {
                gM2.bM9.JyBd(targetedWidgets, state.button.Selected, dtpj(targetedWidgets));
            }
            else if (widgetType == Quaratia.Platform.Controls.WidgetSpecificProps.Propagate)
            {
                gM2.bM9.GyBN(targetedWidgets, state.button.Selected, dtpj(targetedWidgets));
            }
            else if (widgetType == Quaratia.Platform.Controls.WidgetSpecificProps.FitToContent)
            {
                // FitToContent passes null where other branches pass widgets.
                gM2.bM9.bymG(targetedWidgets, state.button.Selected, null);
            }
            else if (widgetType == Quaratia.Platform.Controls.WidgetSpecificProps.FitToImage)
            {
                gM2.bM9.Xym3(targetedWidgets, state.button.Selected);
            }
            else if (widgetType == Quaratia.Platform.Controls.WidgetSpecificProps.FitToHtmlContent)
            {
                this.rtXt<bool, Quaratia.DocumentModel.Objects.Repeater>(LJz.DiagramObjectExtensions.OfTypeName<Quaratia.DocumentModel.Objects.Repeater>(Widgets, targetedWidgets), state.button.Selected, mu.ecf.eeu, mu.ecf.eev, true);
            }
            else if (widgetType == Quaratia.Platform.Controls.WidgetSpecificProps.AutoFitHeight)
            {
                gM2.bM9.KyBg(targetedWidgets, state.button.Selected);
            }
            else if (widgetType == Quaratia.Platform.Controls.WidgetSpecificProps.AutoFitWidth)
            {
                gM2.bM9.MyBx(targetedWidgets, state.button.Selected);
            }
            else if (widgetType == Quaratia.Platform.Controls.WidgetSpecificProps.PreserveCorners)
            {
                gM2.bM9.Mymi(targetedWidgets, state.button.Selected);
            }
            state.button.Focus();
        }
        /// <summary>
        /// Builds a row holding a label made from c and a Qf6.QfZ control, with d passed to Ns1B
        /// when given. For SelectionGroup and AssignRadio the items are refilled on focus by itXW
        /// and committed on LostFocus by JtXB. For DPScrollBars and InputType the items are fixed
        /// and JtXB is attached through Ns1g. Any other kind gets the control with only the shared
        /// setup and no handlers.
        /// </summary>
        private GnV.JnP vtXv(System.Collections.Generic.ICollection<string> a, Quaratia.Platform.Controls.WidgetSpecificProps b, string c, string d = null) {
            global::MelsaVan.Models.Grid.GridTrackSizeList layout = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            // Two Fit tracks hold the label and the control; the single track below is
            // OneProportion.
            layout.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            layout.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            layout.eshP(4d);
            layout.AddControl(JbL.sbj.GMGm(c, false), true);
            Qf6.QfZ control = new Qf6.QfZ();
            control.Cs1s(true);
            if (d != null) control.Ns1B(d);
            // Only these three groups of kinds get items or handlers.
            switch (b) {
                case Quaratia.Platform.Controls.WidgetSpecificProps.SelectionGroup:
                case Quaratia.Platform.Controls.WidgetSpecificProps.AssignRadio:
                    control.yskr(true); control.lskN(true); control.CskU(true); control.LostFocus += JtXB; control.Ys1d(JtXm); control.GotFocus += ItXs; break;
                // JtXB casts the chosen index straight to PanelScrollbars, so the position of each
                // name in ScrollBarNames must equal that enum's value; for example, picking the
                // third item gives (PanelScrollbars)2.
                case Quaratia.Platform.Controls.WidgetSpecificProps.DPScrollBars: control.zskA(false); control.ys3i(true); control.Ms3A(Quaratia.DocumentModel.Objects.PanelFunctions.ScrollBarNames); control.Ns1g(JtXB); break;
                case Quaratia.Platform.Controls.WidgetSpecificProps.InputType: {
                        control.zskA(false);
                        control.ys3i(true);
                        // Items follow the InputTypeFunctions.Values order, each turned to text by
                        // mu.ecf.efa; JtXB maps the chosen index back through that same order.
                        control.Ms3A(Wgh.zgc.Select<Quaratia.DocumentModel.Objects.InputType, string>(Quaratia.DocumentModel.Objects.InputTypeFunctions.Values(), mu.ecf.efa));
                        control.Ns1g(JtXB);
                        break;
                    }
            }
            control.ksk8(Quaratia.Platform.ControlSize.Regular);
            layout.AddControl(control, true);
            // Recording happens after the handlers are attached but before the row is returned, so
            // any event from the control can find its targets and kind.
            Etjc[control] = a;
            dtjN[control] = b;
            return layout;
        }
        private void ItXs(object a, System.EventArgs b) => itXW(a);
        private void JtXm(object a, tvx.evs b) => itXW(a);
        /// <summary>
        /// Refills the item list each time the control gains focus or raises the event attached
        /// with Ys1d, so the list shows the groups current at that moment. SelectionGroup uses
        /// oyBS(false) and AssignRadio uses oyBS(true); other kinds are left as they are.
        /// </summary>
        private void itXW(object a) {
            Qf6.QfZ control = (Qf6.QfZ)a;
            Quaratia.Platform.Controls.WidgetSpecificProps widgetType = dtjN[control];
            if (widgetType == Quaratia.Platform.Controls.WidgetSpecificProps.SelectionGroup) {
                control.Ms3A(gM2.bM9.oyBS(false));
            } else if (widgetType == Quaratia.Platform.Controls.WidgetSpecificProps.AssignRadio) {
                control.Ms3A(gM2.bM9.oyBS(true));
            }
        }
        /// <summary>
        /// Commits the control's current value to its recorded widgets, chosen by the control's
        /// recorded kind; kinds other than these four are ignored.
        /// </summary>
        private void JtXB(object a, System.EventArgs b) {
            Qf6.QfZ control = (Qf6.QfZ)a;
            System.Collections.Generic.ICollection<string> targetedWidgets = Etjc[control];
            Quaratia.Platform.Controls.WidgetSpecificProps widgetType = dtjN[control];

            if (widgetType == Quaratia.Platform.Controls.WidgetSpecificProps.AssignRadio) {
                // AssignRadio sends the typed text through mtpz with no ytj0 check, unlike
                // SelectionGroup and DPScrollBars below.
                mtpz<string>(gM2.bM9.PyWx, Etjc[control], control.Text);
            } else if (widgetType == Quaratia.Platform.Controls.WidgetSpecificProps.SelectionGroup) {
                if (ytj0()) {
                    gM2.bM9.OyBY(targetedWidgets, control.Text, dtpj(targetedWidgets));
                }
            } else if (widgetType == Quaratia.Platform.Controls.WidgetSpecificProps.InputType) {
                // The chosen index from sskJ is used directly as a position in Values, so the
                // combo items built in vtXv with that same Values order must stay in step with
                // it; reordering either side picks the wrong InputType.
                mtpz<Quaratia.DocumentModel.Objects.InputType>(gM2.bM9.Nymp, Etjc[control], Wgh.zgc.ITqD<Quaratia.DocumentModel.Objects.InputType>(Quaratia.DocumentModel.Objects.InputTypeFunctions.Values())[control.sskJ()]);
            } else if (widgetType == Quaratia.Platform.Controls.WidgetSpecificProps.DPScrollBars) {
                if (ytj0()) {
                    // The index is applied only to the DynamicPanel widgets among the targets.
                    gM2.bM9.Bymo(targetedWidgets, (Quaratia.Platform.PanelScrollbars)control.sskJ(), LJz.DiagramObjectExtensions.OfTypeName<Quaratia.DocumentModel.Objects.DynamicPanel>(Widgets, targetedWidgets));
                }
            }
        }
        /// <summary>
        /// Builds the image-import picker. Only ImportImage is accepted and any other kind throws.
        /// When the target names include "pic1" a VDq is built instead of a KD7, both with a 32 by
        /// 32 size. The control returned by SyVk is the one recorded in both dictionaries, so that
        /// inner control's events find the targets, while c itself is returned for layout.
        /// </summary>
        private GnV.JnP ktXJ(System.Collections.Generic.ICollection<string> a, Quaratia.Platform.Controls.WidgetSpecificProps b) {
            KD7 c = null;
            if (b == Quaratia.Platform.Controls.WidgetSpecificProps.ImportImage) {
                if (!(a.Contains("pic1"))) {
                    c = new KD7(this, a, b, new global::Quaratia.SizeD(32, 32), false);
                } else {
                    c = new VDq(this, a, b, new global::Quaratia.SizeD(32, 32), false);
                }
            } else {
                throw new System.Exception(string.Format("BUG: New WidgetSpecifPropType seen ({0}). Need to add menu button for this.", b));
            }
            Etjc[(GnV.JnP)c.SyVk()] = a;
            dtjN[(GnV.JnP)c.SyVk()] = b;
            return c;
        }
        /// <summary>
        /// Builds a horizontal row of two buttons whose images and tooltips come from the mWNI and
        /// vWNC command objects; a click sets that object's Info.Value to true. Only Etjc is filled
        /// here; no kind is recorded in dtjN.
        /// </summary>
        private GnV.JnP gtXu(System.Collections.Generic.ICollection<string> a) {
            var j = new VnM.jni(true, 0d, true, (System.Collections.Generic.IEnumerable<GnV.JnP>)null);
            j.Vertical = false;

            j.zsCZ(11d);

            Etjc[j] = a;

            var firstButton = new Eff.wfO();
            firstButton.Image = Client.DCA6().mWNI().rWda();
            firstButton.WsGT(Quaratia.Platform.ControlSize.Regular);
            firstButton.ToolTip = Client.DCA6().mWNI().EWdR();
            firstButton.osDP(TtXq);

            var secondButton = new Eff.wfO();
            secondButton.WsGT(Quaratia.Platform.ControlSize.Regular);
            secondButton.Image = Client.DCA6().vWNC().rWda();
            secondButton.ToolTip = Client.DCA6().vWNC().EWdR();
            secondButton.osDP(qtX4);

            j.AddControls(firstButton, secondButton);

            return j;
        }
        private void TtXq(object a , System.EventArgs b) {
            Client.DCA6().mWNI().Info.Value = true;
        }
        private void qtX4(object a , System.EventArgs b) {
            Client.DCA6().vWNC().Info.Value = true;
        }
        /// <summary>
        /// Builds a single-cell grid holding a link-style "Edit Objects" button in the shared font.
        /// The grid is recorded under the SvgToShapes kind, and clicking sets Info.Value on the
        /// YWck command object.
        /// </summary>
        private GnV.JnP MtXO(System.Collections.Generic.ICollection<string> a) {
            var j = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            j.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            j.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            j.eshP(5d);

            var z = new Eff.wfO(hVv.VV2.DT1g("Edit Objects"), Quaratia.Platform.ControlSize.Regular, false, true, Quaratia.Platform.ControlContext.Panel);
            z.Link = true;
            z.Qs8T(true);
            z.Font = sharedFormat;

            Etjc[j] = a;
            dtjN[j] = Quaratia.Platform.Controls.WidgetSpecificProps.SvgToShapes;

            z.osDP(OtXR);
            j.AddControls(z);

            return j;
        }
        private void OtXR(object a , C20.a2t b) {
            Client.DCA6().YWck().Info.Value = true;
        }
        /// <summary>
        /// Builds a horizontal row of flip buttons with fixed images and translated tooltips.
        /// Horizontal triggers mWNJ and vertical triggers KWNm by setting Info.Value to true. Only
        /// Etjc is filled for this row.
        /// </summary>
        private GnV.JnP VtXx(System.Collections.Generic.ICollection<string> a) {
            var j = new VnM.jni(true, 0d, true, (System.Collections.Generic.IEnumerable<GnV.JnP>)null);
            j.Vertical = false;

            j.zsCZ(11d);

            Etjc[j] = a;

            var flipHorizontalButton = new Eff.wfO();
            flipHorizontalButton.WsGT(Quaratia.Platform.ControlSize.Regular);
            flipHorizontalButton.Image = uvO.Hv0.flip_horizontal_12;
            flipHorizontalButton.ToolTip = hVv.VV2.DT1g("Flip Horizontally");
            flipHorizontalButton.osDP(atXa);

            var flipVerticalButton = new Eff.wfO();
            flipVerticalButton.WsGT(Quaratia.Platform.ControlSize.Regular);
            flipVerticalButton.Image = uvO.Hv0.flip_vert_12;
            flipVerticalButton.ToolTip = hVv.VV2.DT1g("Flip Vertically");
            flipVerticalButton.osDP(XtXi);

            j.AddControls(flipHorizontalButton, flipVerticalButton);

            return j;
        }
        private void atXa(object a , System.EventArgs b) {
            Client.DCA6().mWNJ().Info.Value = true;
        }
        private void XtXi(object a , System.EventArgs b) {
            Client.DCA6().KWNm().Info.Value = true;
        }
        /// <summary>
        /// Builds a row of four vector-operation buttons, Unite, Subtract, Intersect and Exclude,
        /// recorded under the VectorOps kind. Each button is kept in a field because the state
        /// handlers registered with oWdD on the matching command object read that field later.
        /// Those handlers therefore act on the buttons from the latest call. Clicks are attached
        /// separately with osDP.
        /// </summary>
        private GnV.JnP GtXg(System.Collections.Generic.ICollection<string> a) {
            var j = new VnM.jni(true, 0d, true, (System.Collections.Generic.IEnumerable<GnV.JnP>)null);
            j.Vertical = false;

            j.zsCZ(11d);

            Etjc[j] = a;
            dtjN[j] = Quaratia.Platform.Controls.WidgetSpecificProps.VectorOps;

            this.auxiliary1 = new Eff.wfO();
            auxiliary1.WsGT(Quaratia.Platform.ControlSize.Regular);
            auxiliary1.Image = uvO.Hv0.unite;
            auxiliary1.ToolTip = hVv.VV2.DT1g("Unite");
            Client.DCA6().UWcS().oWdD(WtXP);
            auxiliary1.osDP(GtXk);

            this.auxiliary2 = new Eff.wfO();
            auxiliary2.WsGT(Quaratia.Platform.ControlSize.Regular);
            auxiliary2.Image = uvO.Hv0.subtract;
            auxiliary2.ToolTip = hVv.VV2.DT1g("Subtract");
            Client.DCA6().AWcp().oWdD(etX3);
            auxiliary2.osDP(HtX1);

            this.auxiliary3 = new Eff.wfO();
            auxiliary3.WsGT(Quaratia.Platform.ControlSize.Regular);
            auxiliary3.Image = uvO.Hv0.intersect;
            auxiliary3.ToolTip = hVv.VV2.DT1g("Intersect");
            Client.DCA6().RWcY().oWdD(ztXK);
            auxiliary3.osDP(KtXQ);

            this.auxiliary4 = new Eff.wfO();
            auxiliary4.WsGT(Quaratia.Platform.ControlSize.Regular);
            auxiliary4.Image = uvO.Hv0.exclude;
            auxiliary4.ToolTip = hVv.VV2.DT1g("Exclude");
            Client.DCA6().IWNM().oWdD(dtXG);
            auxiliary4.osDP(xtXE);

            j.AddControls(auxiliary1, auxiliary2, auxiliary3, auxiliary4);

            return j;
        }
        /// <summary>
        /// Copies the gWdE result of UWcS onto auxiliary1 through SetActive whenever UWcS raises
        /// the event registered in GtXg.
        /// </summary>
        private void WtXP(object a , System.EventArgs b) {
            auxiliary1.SetActive(Client.DCA6().UWcS().gWdE());
        }
        /// <summary>
        /// Runs the Unite command by setting its Info.Value to true; the button's state then
        /// follows through WtXP.
        /// </summary>
        private void GtXk(object a , System.EventArgs b) {
            Client.DCA6().UWcS().Info.Value = true;
        }
        /// <summary>
        /// Copies the gWdE result of AWcp onto auxiliary2, the Subtract button, in the same way
        /// WtXP does for Unite.
        /// </summary>
        private void etX3(object a , System.EventArgs b) {
            auxiliary2.SetActive(Client.DCA6().AWcp().gWdE());
        }
    }
}
