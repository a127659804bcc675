/*
 * Builds the editing controls for widget-specific properties and applies user changes back to the
 * widgets. Each builder creates a control and records in Jg1O the widget ids it edits; most
 * builders also record in lg1A the property it stands for. The shared handlers DgVd and
 * OnComboValueChanged later look both up from the event sender and dispatch to the matching
 * Ocmk.Hcma setter or generic helper. Group combos rebuild their option list each time they open
 * or are activated. The image, flip, SVG and vector-operation buttons set Info.Value on client
 * command objects, and the vector-operation buttons are kept in fields so command-change
 * notifications can update them.
 */
namespace YgcR
{
    public partial class XgcC : WUWq.GridDefinition, RAki.OAkb, iVn9.sVns
    {
        /// <summary>
        /// Shared toggle handler for property buttons. It looks up the widget ids and the property
        /// recorded for the sender, passes the button's Selected state to the setter for that
        /// property, and returns focus to the button. A property not listed in the switch changes
        /// nothing, but focus still returns.
        /// </summary>
        private void DgVd(object sender, System.EventArgs e)
        {
            // The mu instance holds the button so that the ShowTreeNodeIcon case can build its
            // delegate from state.egh on the same instance.
            XgcC.mu state = new XgcC.mu();
            state.button = (HUwh.IUwm)sender;
            // Both maps are keyed by the control as YOFg, so the sender is cast to that type for
            // the lookup. A builder must have registered the button before it is clicked.
            System.Collections.Generic.ICollection<string> widgetIds = Jg1O[(XOFN.YOFg)state.button];
            Quaratia.Platform.Controls.WidgetSpecificProps prop = lg1A[(XOFN.YOFg)state.button];
            switch (prop)
            {
                case Quaratia.Platform.Controls.WidgetSpecificProps.Disable:
                    // Disable, Selected, Propagate and ErrorStyle also pass egVO(widgetIds). The
                    // fit and autofit cases pass only the ids and the flag.
                    Ocmk.Hcma.PcQG(widgetIds, state.button.Selected, this.egVO(widgetIds));
                    break;
                case Quaratia.Platform.Controls.WidgetSpecificProps.Selected:
                    Ocmk.Hcma.ecQw(widgetIds, state.button.Selected, this.egVO(widgetIds));
                    break;
                case Quaratia.Platform.Controls.WidgetSpecificProps.PreserveCorners:
                    Ocmk.Hcma.wchy(widgetIds, state.button.Selected);
                    break;
                case Quaratia.Platform.Controls.WidgetSpecificProps.FitToContent:
                    Ocmk.Hcma.dchF(widgetIds, state.button.Selected, null);
                    break;
                case Quaratia.Platform.Controls.WidgetSpecificProps.Propagate:
                    Ocmk.Hcma.McQv(widgetIds, state.button.Selected, this.egVO(widgetIds));
                    break;
                case Quaratia.Platform.Controls.WidgetSpecificProps.Readonly:
                    // kgVi receives the matching widgets of one type, the new value, a getter, a
                    // setter and a final true. Here the getter reads cgNb and the setter writes
                    // vgN6.
                    this.kgVi<bool, Quaratia.DocumentModel.Objects.PlainTextObject>(eIpl.DiagramObjectExtensions.SelectionFilter<Quaratia.DocumentModel.Objects.PlainTextObject>(this.Widgets, widgetIds), state.button.Selected, (Quaratia.DocumentModel.Objects.PlainTextObject o) => o.cgNb, (Quaratia.DocumentModel.Objects.PlainTextObject o1, bool p) => o1.vgN6 = p, true);
                    break;
                case Quaratia.Platform.Controls.WidgetSpecificProps.ShowTreeNodeIcon:
                    // Unlike the other cases, the Selected state is not passed. fgIw gets the ids
                    // and a delegate built from state.egh.
                    this.fgIw(widgetIds, new LVaf.gVah<Quaratia.DocumentModel.Objects.TreeNodeObject, R1w1.D1wy>(state.egh));
                    break;
                case Quaratia.Platform.Controls.WidgetSpecificProps.IsolateRadioButtons:
                    // IsolateRadioButtons and IsolateSelectionButtons pass the widgets picked from
                    // this.Widgets by the ids, as well as the ids themselves.
                    Ocmk.Hcma.Gchd(widgetIds, state.button.Selected, eIpl.DiagramObjectExtensions.SelectionFilter(this.Widgets, widgetIds));
                    break;
                case Quaratia.Platform.Controls.WidgetSpecificProps.IsPercentWidth:
                    // IsPercentWidth passes only the DynamicPanel objects among the ids.
                    Ocmk.Hcma.Dch9(widgetIds, state.button.Selected, eIpl.DiagramObjectExtensions.SelectionFilter<Quaratia.DocumentModel.Objects.DynamicPanel>(this.Widgets, widgetIds));
                    break;
                case Quaratia.Platform.Controls.WidgetSpecificProps.IsolateSelectionButtons:
                    Ocmk.Hcma.Vchm(widgetIds, state.button.Selected, eIpl.DiagramObjectExtensions.SelectionFilter(this.Widgets, widgetIds));
                    break;
                case Quaratia.Platform.Controls.WidgetSpecificProps.AutoFitWidth:
                    Ocmk.Hcma.QcQV(widgetIds, state.button.Selected);
                    break;
                case Quaratia.Platform.Controls.WidgetSpecificProps.AutoFitHeight:
                    Ocmk.Hcma.scQ1(widgetIds, state.button.Selected);
                    break;
                case Quaratia.Platform.Controls.WidgetSpecificProps.FitToImage:
                    Ocmk.Hcma.QchA(widgetIds, state.button.Selected);
                    break;
                case Quaratia.Platform.Controls.WidgetSpecificProps.FitToHtmlContent:
                    // FitToHtmlContent applies only to Repeater objects, reading wg4Y and writing
                    // zh4H through kgVi.
                    this.kgVi<bool, Quaratia.DocumentModel.Objects.Repeater>(eIpl.DiagramObjectExtensions.SelectionFilter<Quaratia.DocumentModel.Objects.Repeater>(this.Widgets, widgetIds), state.button.Selected, (Quaratia.DocumentModel.Objects.Repeater r) => r.wg4Y, (Quaratia.DocumentModel.Objects.Repeater r1, bool a1) => r1.zh4H = a1, true);
                    break;
                case Quaratia.Platform.Controls.WidgetSpecificProps.AutoUpdate:
                    // AutoUpdate uses the same getter and setter pattern on FI6j objects, reading
                    // cgaD and writing vgaI.
                    this.kgVi<bool, eI6b.FI6j>(eIpl.DiagramObjectExtensions.SelectionFilter(this.Widgets, widgetIds), state.button.Selected, (eI6b.FI6j o) => o.cgaD, (eI6b.FI6j o1, bool p) => o1.vgaI = p, true);
                    break;
                case Quaratia.Platform.Controls.WidgetSpecificProps.ErrorStyle:
                    Ocmk.Hcma.LcQm(widgetIds, state.button.Selected, this.egVO(widgetIds));
                    break;
            }

            state.button.Focus();
        }

        /// <summary>
        /// Builds one labelled combo row: a grid holding the label and then the combo, both added
        /// through vOFS. The combo is registered in Jg1O and lg1A under the given ids and property.
        /// OnComboValueChanged and RefreshGroupOptions use that entry later to find what it edits.
        /// </summary>
        private XOFN.YOFg ygVm(System.Collections.Generic.ICollection<string> widgetIds, Quaratia.Platform.Controls.WidgetSpecificProps prop, string label, string toolTip = null)
        {
            WUWq.GridDefinition row = new WUWq.GridDefinition();
            row.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.VUWy });
            row.iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI });
            row.pUWp(4.0);
            row.vOFS(FNaU.aNa1.GNaM(label, false), true);
            Quaratia.Components.ComboBox combo = new Quaratia.Components.ComboBox();
            combo.AutoSizeDropDownWidth = true;
            // A null toolTip leaves the combo without one.
            if (toolTip != null)
            {
                combo.kONd(toolTip);
            }

            switch (prop)
            {
                // SelectionGroup and AssignRadio share setup. They notify through OOjM rather than
                // SelectedIndexChanged. Their items are filled by RefreshGroupOptions on drop-down
                // opening and activation, not here.
                case Quaratia.Platform.Controls.WidgetSpecificProps.SelectionGroup:
                case Quaratia.Platform.Controls.WidgetSpecificProps.AssignRadio:
                {
                    combo.BOgM(true);
                    combo.jOgI(true);
                    combo.zOgU(true);
                    combo.OOjM(this.OnComboValueChanged);
                    combo.DropDownOpening += this.OnGroupComboDropDown;
                    combo.JOjU(this.OnGroupComboActivated);
                    break;
                }

                // Fixed-choice combos are made non-editable and filled once. Item order matters
                // because OnComboValueChanged turns the selected index back into a value.
                case Quaratia.Platform.Controls.WidgetSpecificProps.DPScrollBars:
                {
                    combo.IsEditable = false;
                    combo.OpenOnClick = true;
                    combo.PONF(Quaratia.DocumentModel.Objects.PanelFunctions.ScrollBarNames);
                    combo.SelectedIndexChanged += this.OnComboValueChanged;
                    break;
                }

                case Quaratia.Platform.Controls.WidgetSpecificProps.InputType:
                {
                    combo.IsEditable = false;
                    combo.OpenOnClick = true;
                    // Items are InputTypeFunctions.vy6O() mapped through fy6l, in that order. The
                    // value handler indexes the same sequence.
                    combo.PONF(eVaz.mVap.Select<Quaratia.DocumentModel.Objects.InputType, string>(Quaratia.DocumentModel.Objects.InputTypeFunctions.vy6O(), Quaratia.DocumentModel.Objects.InputTypeFunctions.fy6l));
                    combo.SelectedIndexChanged += this.OnComboValueChanged;
                    break;
                }
            }

            // A property outside the three cases gets a plain combo with no items and no change
            // handler, but it is still registered below.
            combo.DOr8(Quaratia.Platform.ControlSize.Regular);
            row.vOFS(combo, true);
            this.Jg1O[combo] = widgetIds;
            this.lg1A[combo] = prop;
            return row;
        }

        private void OnGroupComboActivated(object sender, System.EventArgs e)
        {
            this.RefreshGroupOptions(sender);
        }

        private void OnGroupComboDropDown(object sender, B148.r144 e)
        {
            this.RefreshGroupOptions(sender);
        }

        /// <summary>
        /// Fills a group combo from gcQn each time it opens or is activated, so the list is built
        /// when it is used rather than when the row was made. SelectionGroup asks with false and
        /// AssignRadio with true. Any other property leaves the items as they are.
        /// </summary>
        private void RefreshGroupOptions(object sender)
        {
            Quaratia.Components.ComboBox combo = (Quaratia.Components.ComboBox)sender;
            Quaratia.Platform.Controls.WidgetSpecificProps prop = this.lg1A[combo];
            if (prop == Quaratia.Platform.Controls.WidgetSpecificProps.SelectionGroup)
            {
                combo.PONF(Ocmk.Hcma.gcQn(false));
            }
            else if (prop == Quaratia.Platform.Controls.WidgetSpecificProps.AssignRadio)
            {
                combo.PONF(Ocmk.Hcma.gcQn(true));
            }
        }

        /// <summary>
        /// Applies a combo's new value to the widgets that ygVm registered it for.
        /// </summary>
        private void OnComboValueChanged(object sender, System.EventArgs e)
        {
            Quaratia.Components.ComboBox combo = (Quaratia.Components.ComboBox)sender;
            System.Collections.Generic.ICollection<string> widgetIds = this.Jg1O[combo];
            Quaratia.Platform.Controls.WidgetSpecificProps prop = this.lg1A[combo];
            switch (prop)
            {
                case Quaratia.Platform.Controls.WidgetSpecificProps.SelectionGroup:
                    // SelectionGroup uses combo.Text rather than the selected index.
                    Ocmk.Hcma.FcQW(widgetIds, combo.Text, this.egVO(widgetIds));
                    break;
                case Quaratia.Platform.Controls.WidgetSpecificProps.DPScrollBars:
                    // The selected index is cast directly to PanelScrollbars. The position of each
                    // name in PanelFunctions.ScrollBarNames must therefore equal the enum value it
                    // stands for: index 2 becomes the value 2.
                    Ocmk.Hcma.MchY(widgetIds, (Quaratia.Platform.PanelScrollbars)combo.cOrm(), eIpl.DiagramObjectExtensions.SelectionFilter<Quaratia.DocumentModel.Objects.DynamicPanel>(this.Widgets, widgetIds));
                    break;
                case Quaratia.Platform.Controls.WidgetSpecificProps.InputType:
                    // The index is mapped back through the same vy6O() sequence that filled the
                    // combo. Choosing the third item gives index 2 and so the third InputType,
                    // which vgV9 applies through QchS.
                    this.vgV9<Quaratia.DocumentModel.Objects.InputType>(new JVaR.kVa7<System.Collections.Generic.ICollection<string>, Quaratia.DocumentModel.Objects.InputType>(Ocmk.Hcma.QchS), this.Jg1O[combo], eVaz.mVap.lVD1<Quaratia.DocumentModel.Objects.InputType>(Quaratia.DocumentModel.Objects.InputTypeFunctions.vy6O())[combo.cOrm()]);
                    break;
                case Quaratia.Platform.Controls.WidgetSpecificProps.AssignRadio:
                    // AssignRadio passes the combo text through vgV9 with OcoV.
                    this.vgV9<string>(new JVaR.kVa7<System.Collections.Generic.ICollection<string>, string>(Ocmk.Hcma.OcoV), this.Jg1O[combo], combo.Text);
                    break;
            }
        }

        /// <summary>
        /// Builds the image-import control, the only property this method accepts; any other
        /// property throws with a formatted message. Both variants are 32 by 32.
        /// </summary>
        private XOFN.YOFg BgVv(System.Collections.Generic.ICollection<string> widgetIds, Quaratia.Platform.Controls.WidgetSpecificProps prop)
        {
            XgcC.JV1P control;
            if (prop == Quaratia.Platform.Controls.WidgetSpecificProps.ImportImage)
            {
                // When the ids contain this one specific id, the OVUI variant is built instead of
                // JV1P. Both take the same arguments.
                if (!widgetIds.Contains(lLQ0.ELQe.ULf1(16710)))
                {
                    control = new XgcC.JV1P(this, widgetIds, prop, new global::Geometry.Size2D(32.0, 32.0), false);
                }
                else
                {
                    control = new XgcC.OVUI(this, widgetIds, prop, new global::Geometry.Size2D(32.0, 32.0), false);
                }
            }
            else
            {
                throw new System.Exception(string.Format(lLQ0.ELQe.ULf1(85932), prop));
            }

            // The maps are keyed by control.xVUr(), not by the control returned. Lookups must
            // therefore use what xVUr() returns.
            Jg1O[(XOFN.YOFg)control.xVUr()] = widgetIds;
            lg1A[(XOFN.YOFg)control.xVUr()] = prop;
            return control;
        }

        /// <summary>
        /// Builds a horizontal panel of two buttons whose images and tooltips come from client
        /// command objects. Only the ids are registered; there is no lg1A entry.
        /// </summary>
        private XOFN.YOFg lgVn(System.Collections.Generic.ICollection<string> widgetIds)
        {
            hOM0.wOMe panel = new hOM0.wOMe(true, 0.0, true, null);
            panel.Vertical = false;
            panel.IOM4(11.0);
            Jg1O[panel] = widgetIds;
            oOIL.zOIq firstButton = new oOIL.zOIq();
            firstButton.Image = Client.qLnu().WMlE().DMvg();
            firstButton.nOIp(Quaratia.Platform.ControlSize.Regular);
            firstButton.ToolTip = Client.qLnu().WMlE().fMvx();
            firstButton.GOLJ(this.OnFirstImageCommandClick);
            oOIL.zOIq secondButton = new oOIL.zOIq();
            secondButton.nOIp(Quaratia.Platform.ControlSize.Regular);
            secondButton.Image = Client.qLnu().NMld().DMvg();
            secondButton.ToolTip = Client.qLnu().NMld().fMvx();
            secondButton.GOLJ(this.OnSecondImageCommandClick);
            panel.WOFX(new XOFN.YOFg[] { firstButton, secondButton });
            return panel;
        }

        /// <summary>
        /// Each click sets Info.Value to true on its command. The ids recorded for the panel are
        /// not used by these handlers.
        /// </summary>
        private void OnFirstImageCommandClick(object sender, System.EventArgs e)
        {
            Client.qLnu().WMlE().Info.Value = true;
        }

        private void OnSecondImageCommandClick(object sender, System.EventArgs e)
        {
            Client.qLnu().NMld().Info.Value = true;
        }

        /// <summary>
        /// Builds a one-cell grid holding a link-style button and registers both the ids and
        /// SvgToShapes.
        /// </summary>
        private XOFN.YOFg jgVW(System.Collections.Generic.ICollection<string> widgetIds)
        {
            WUWq.GridDefinition panel = new WUWq.GridDefinition();
            panel.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy });
            panel.iUWR(new iU02.GridSize[] { iU02.GridSize.VUWy });
            panel.pUWp(5.0);
            oOIL.zOIq link = new oOIL.zOIq(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(86028)), Quaratia.Platform.ControlSize.Regular, false, true, Quaratia.Platform.ControlContext.Panel);
            link.Link = true;
            link.UO9S(true);
            link.Font = XgcC.gg11;
            Jg1O[panel] = widgetIds;
            lg1A[panel] = Quaratia.Platform.Controls.WidgetSpecificProps.SvgToShapes;
            link.GOLJ(this.OnSvgToShapesClick);
            panel.WOFX(new XOFN.YOFg[] { link });
            return panel;
        }

        /// <summary>
        /// Sets Info.Value to true on the client command returned by MMKj.
        /// </summary>
        private void OnSvgToShapesClick(object sender, b14t.c14w e)
        {
            Client.qLnu().MMKj().Info.Value = true;
        }

        /// <summary>
        /// Builds a horizontal panel with the two flip buttons and registers only the ids. Each
        /// click sets Info.Value on its own command.
        /// </summary>
        private XOFN.YOFg GgVZ(System.Collections.Generic.ICollection<string> widgetIds)
        {
            hOM0.wOMe panel = new hOM0.wOMe(true, 0.0, true, null);
            panel.Vertical = false;
            panel.IOM4(11.0);
            Jg1O[panel] = widgetIds;
            oOIL.zOIq flipHorizontalButton = new oOIL.zOIq();
            flipHorizontalButton.nOIp(Quaratia.Platform.ControlSize.Regular);
            flipHorizontalButton.Image = pU1q.HU1M.flip_horizontal_12;
            flipHorizontalButton.ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(86074));
            flipHorizontalButton.GOLJ(this.OnFlipHorizontalClick);
            oOIL.zOIq flipVerticalButton = new oOIL.zOIq();
            flipVerticalButton.nOIp(Quaratia.Platform.ControlSize.Regular);
            flipVerticalButton.Image = pU1q.HU1M.flip_vert_12;
            flipVerticalButton.ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(86108));
            flipVerticalButton.GOLJ(this.OnFlipVerticalClick);
            panel.WOFX(new XOFN.YOFg[] { flipHorizontalButton, flipVerticalButton });
            return panel;
        }

        private void OnFlipHorizontalClick(object sender, System.EventArgs e)
        {
            Client.qLnu().mMlU().Info.Value = true;
        }

        private void OnFlipVerticalClick(object sender, System.EventArgs e)
        {
            Client.qLnu().OMlI().Info.Value = true;
        }

        /// <summary>
        /// Builds the four vector-operation buttons and registers the ids under VectorOps. Each
        /// button is stored in a field so the change handler subscribed here through gMvH can reach
        /// it later. The fields therefore hold the buttons from the most recent call.
        /// </summary>
        private XOFN.YOFg sgVK(System.Collections.Generic.ICollection<string> widgetIds)
        {
            hOM0.wOMe panel = new hOM0.wOMe(true, 0.0, true, null);
            panel.Vertical = false;
            panel.IOM4(11.0);
            Jg1O[panel] = widgetIds;
            lg1A[panel] = Quaratia.Platform.Controls.WidgetSpecificProps.VectorOps;

            oOIL.zOIq uniteButton = new oOIL.zOIq();
            uniteButton.nOIp(Quaratia.Platform.ControlSize.Regular);
            uniteButton.Image = pU1q.HU1M.unite;
            uniteButton.ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(56818));
            this.Ng1g = uniteButton;
            Client.qLnu().XMKa().gMvH(this.OnUniteCommandChanged);
            Ng1g.GOLJ(this.OnUniteClick);

            oOIL.zOIq subtractButton = new oOIL.zOIq();
            subtractButton.nOIp(Quaratia.Platform.ControlSize.Regular);
            subtractButton.Image = pU1q.HU1M.subtract;
            subtractButton.ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(56832));
            this.Xg1N = subtractButton;
            Client.qLnu().tMK6().gMvH(this.OnSubtractCommandChanged);
            Xg1N.GOLJ(this.OnSubtractClick);

            oOIL.zOIq intersectButton = new oOIL.zOIq();
            intersectButton.nOIp(Quaratia.Platform.ControlSize.Regular);
            intersectButton.Image = pU1q.HU1M.intersect;
            intersectButton.ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(56852));
            this.mg1c = intersectButton;
            Client.qLnu().XMKD().gMvH(new System.EventHandler(this.tgVD));
            mg1c.GOLJ(new System.EventHandler<b14t.c14w>(this.egVC));

            oOIL.zOIq excludeButton = new oOIL.zOIq();
            excludeButton.nOIp(Quaratia.Platform.ControlSize.Regular);
            excludeButton.Image = pU1q.HU1M.exclude;
            excludeButton.ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(56874));
            this.Dg1V = excludeButton;
            Client.qLnu().FMlx().gMvH(new System.EventHandler(this.bgVR));
            Dg1V.GOLJ(new System.EventHandler<b14t.c14w>(this.bgV6));

            panel.WOFX(new XOFN.YOFg[] { Ng1g, Xg1N, mg1c, Dg1V });
            return panel;
        }

        /// <summary>
        /// Whenever the unite command reports a change, passes its current VMvM() result to the
        /// stored unite button through nO94.
        /// </summary>
        private void OnUniteCommandChanged(object sender, System.EventArgs e)
        {
            Ng1g.nO94(Client.qLnu().XMKa().VMvM());
        }

        private void OnUniteClick(object sender, System.EventArgs e)
        {
            Client.qLnu().XMKa().Info.Value = true;
        }

        /// <summary>
        /// Does the same as the unite handler, for the subtract button and its command.
        /// </summary>
        private void OnSubtractCommandChanged(object sender, System.EventArgs e)
        {
            Xg1N.nO94(Client.qLnu().tMK6().VMvM());
        }

        /// <summary>
        /// Sets Info.Value to true on the subtract command, as the unite click does for its own.
        /// </summary>
        private void OnSubtractClick(object sender, System.EventArgs e)
        {
            Client.qLnu().tMK6().Info.Value = true;
        }
    }
}
