using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Interaction;

namespace Iis
{
    /// <summary>
    /// Action page of the set-panel-state action, built like ny6.HyZ: the state editor sits on
    /// the row of YCD.gCe (the set-panel-state model, A's wgEd.agEt) taken from uMIE, and fills
    /// the options section as well. The page class of builds A and B (zNzO.dNzU, made where A's
    /// tNDH.CaseEditorDialog makes it as C's Ebc.hbB makes this; B's Nmy.epz) is declared in
    /// no build; its editor is A's YNzs.KNzF (it alone reads agEt's state list), which has no
    /// build C twin and is ported here as the nested PanelStateEditor.
    /// The page title is not known. See PanelStateEditor for the texts left out.
    /// </summary>
    public class uyz : hGS.LGi<YCD.gCe>
    {
        public uyz(pJE.tJh pageList, IxAction action, hdw.Xdn client) : base(pageList, action, client)
        {
            VxDz.txDm.oWct5B();
        }

        protected override jGp.oGD<YCD.gCe> MC6H(hdw.Xdn client)
        {
            // LMGC must run before nMGZ, because the editor receives the result of nMGZ.
            LMGC(JbL.sbj.mMGk());
            var editor = new PanelStateEditor(client, nMGZ());
            editor.KtpZ((YCD.gCe)(object)uMIE().GetSelectedItem());
            return editor;
        }

        /// <summary>
        /// The state list (the panel's states, then next, previous, current and value), the value
        /// row, the show and hide animations, and in the options section the repeat row, bring to
        /// front, the show type and the compress rows. Build C's port of A's YNzs.KNzF onto
        /// jGp.oGD and the builders of JbL.sbj, with C's vyt.Ayv (A's xN21.rN2y) as the guide.
        /// Texts: the compress tooltip's pieces are pinned (C's Ayv holds them where A's rN2y
        /// holds KNzF's), and so is the repeat label, A 182640 -> C 178532 (A's zN74.qN75 and its
        /// C twin GbF.JbJ hold them for the label beside their numeric box). The captions and
        /// option texts (A ULf1(53856), 186458, 186494, 186506, 186530, 186556, 186586, 186662,
        /// 186706, 186756 and the count format 186806) are hidden strings whose build C ids are
        /// not known, so they are left out. A's change event for the owner
        /// (GNzC/hNzR) and the visibility getters (ANzK, bNza, SNz7) have no caller in build C
        /// and are left out, as is the tutorial callout A places beside the section header.
        /// </summary>
        private class PanelStateEditor : jGp.oGD<YCD.gCe>
        {
            private readonly Qf6.QfZ visibilityList;
            private readonly global::MelsaVan.Models.Grid.GridTrackSizeList valueGrid;
            private readonly P0y.H0b valueTextBox;
            private readonly Htz.utm optionCheckBox;
            private readonly VnM.jni repeatPanel;
            private readonly Htz.utm repeatCheckBox;
            private readonly R0q.G07 repeatCountBox;
            private readonly Htz.utm repeatOptionCheckBox;
            private readonly Qf6.QfZ showAnimationList;
            private readonly Qf6.QfZ showEasingList;
            private readonly R0q.G07 showDurationBox;
            private readonly Qf6.QfZ hideAnimationList;
            private readonly Qf6.QfZ hideEasingList;
            private readonly R0q.G07 hideDurationBox;
            private readonly Htz.utm bringToFrontCheckBox;
            private readonly Qf6.QfZ showTypeList;
            private readonly VnM.jni compressPanel;
            private readonly Qf6.QfZ compressDistanceList;
            private readonly GnV.JnP compressValueRow;
            private readonly P0y.H0b compressValueTextBox;
            private readonly Kfp.bfW compressValueButton;
            private readonly VnM.jni compressAnimationPanel;
            private readonly Qf6.QfZ compressEasingList;
            private readonly R0q.G07 compressDurationBox;
            private readonly hdw.Xdn client;
            private lFX.aFp valueContext;
            private lFX.aFp compressValueContext;

            public PanelStateEditor(hdw.Xdn client, Quaratia.Platform.CollapsibleHeaderPanel optionsSection)
            {
                VxDz.txDm.oWct5B();
                this.client = client;
                // Content must exist before the visibility panel and the other panels are added
                // to it further down.
                VnM.jni contentPanel = new VnM.jni(true, 14d, true, (IEnumerable<GnV.JnP>)null);
                Content = contentPanel;
                VnM.jni visibilityPanel = JbL.sbj.IMGv(string.Empty, null, true);
                visibilityList = new Qf6.QfZ();
                visibilityList.zskA(false);
                visibilityList.ys3i(true);
                visibilityList.Cs1s(true);
                visibilityList.Bs1I(new EventHandler<tvx.evs>(OnVisibilityChanged));
                Kfp.bfW valueButton = new Kfp.bfW();
                valueButton.FsKY(true);
                valueButton.osDP(new EventHandler<C20.a2t>(OnValueButtonClicked));
                valueGrid = new global::MelsaVan.Models.Grid.GridTrackSizeList();
                valueGrid.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
                // Three columns: the label and the button keep their natural size, and the middle
                // column holds the text box, with a width of at least 20.
                valueGrid.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[]
                {
                    global::MelsaVan.Models.Grid.GridTrackSize.Fit,
                    global::MelsaVan.Models.Grid.GridTrackSize.Proportional(1d, 20d, double.MaxValue),
                    global::MelsaVan.Models.Grid.GridTrackSize.Fit
                });
                valueGrid.eshP(5d);
                valueGrid.Visible = false;
                V0H.TextLabel valueLabel = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
                valueLabel.Qs8T(true);
                valueLabel.VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center;
                valueTextBox = JbL.sbj.CreateTextBox();
                valueTextBox.qvzJ(new EventHandler(OnValueTextChanged));
                optionCheckBox = new Htz.utm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
                optionCheckBox.Visible = false;
                optionCheckBox.Av6m(new EventHandler(OnOptionChanged));
                valueGrid.AddControls(new GnV.JnP[] { valueLabel, valueTextBox, valueButton });
                visibilityPanel.AddControls(new GnV.JnP[] { visibilityList, valueGrid, optionCheckBox });
                Content.AddControl(visibilityPanel, true);
                VnM.jni showAnimationPanel = JbL.sbj.AMGx(out showAnimationList, out showEasingList, out showDurationBox, string.Empty);
                showAnimationList.Ms3A(IxConstants.AllEasings());
                showAnimationList.Bs1I(new EventHandler<tvx.evs>(OnShowAnimationChanged));
                showEasingList.Bs1I(new EventHandler<tvx.evs>(OnShowEasingChanged));
                showEasingList.Ms3A(IxConstants.ValidAnimationEasings());
                showDurationBox.pvXv(new EventHandler(OnShowDurationChanged));
                VnM.jni hideAnimationPanel = JbL.sbj.AMGx(out hideAnimationList, out hideEasingList, out hideDurationBox, string.Empty);
                hideAnimationList.Ms3A(IxConstants.AllEasings());
                hideAnimationList.Bs1I(new EventHandler<tvx.evs>(OnHideAnimationChanged));
                hideEasingList.Ms3A(IxConstants.ValidAnimationEasings());
                hideEasingList.Bs1I(new EventHandler<tvx.evs>(OnHideEasingChanged));
                hideDurationBox.pvXv(new EventHandler(OnHideDurationChanged));
                Content.AddControls(new GnV.JnP[] { showAnimationPanel, hideAnimationPanel });
                repeatPanel = new VnM.jni(true, 0d, true, (IEnumerable<GnV.JnP>)null);
                repeatPanel.zsCZ(4d);
                repeatPanel.Visible = false;
                repeatCheckBox = new Htz.utm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
                repeatCheckBox.Av6m(new EventHandler(OnRepeatChanged));
                repeatCountBox = new R0q.G07(true);
                repeatCountBox.nvLH(Quaratia.Platform.ControlSize.Regular);
                repeatCountBox.Width = 50d;
                // Only on the PC platform does the count box get a 5-unit left margin.
                repeatCountBox.Margin = (AppRuntime.AppHost.OperatingSystem == Quaratia.Platform.OS.PC) ? new global::Quaratia.RectD(5d, 0d, 0d, 0d) : new global::Quaratia.RectD(0d, 0d, 0d, 0d);
                repeatCountBox.pvXv(new EventHandler(OnRepeatCountChanged));
                V0H.TextLabel repeatLabel = JbL.sbj.vMGu(hVv.VV2.DT1g(wxDc.FxDB.bJku(178532)));
                repeatOptionCheckBox = new Htz.utm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
                repeatOptionCheckBox.Visible = false;
                repeatOptionCheckBox.Margin = new global::Quaratia.RectD(21d, 0d, 0d, 0d);
                repeatOptionCheckBox.Av6m(new EventHandler(OnRepeatOptionChanged));
                VnM.jni repeatRow = new VnM.jni(false, 0d, true, new GnV.JnP[] { repeatCheckBox, repeatCountBox, repeatLabel });
                repeatPanel.AddControls(new GnV.JnP[] { repeatRow, repeatOptionCheckBox });
                bringToFrontCheckBox = new Htz.utm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
                bringToFrontCheckBox.Av6m(new EventHandler(OnBringToFrontChanged));
                VnM.jni showTypePanel = JbL.sbj.gMGa(out showTypeList);
                showTypeList.Items = new ibZ.eb4[]
                {
                    new ibZ.eb4(ShowType.None, FadeActionType.Show),
                    new ibZ.eb4(ShowType.CompressVertical, FadeActionType.Toggle),
                    new ibZ.eb4(ShowType.CompressRight, FadeActionType.Toggle)
                };
                showTypeList.Bs1I(new EventHandler<tvx.evs>(OnShowTypeChanged));
                compressPanel = JbL.sbj.UMGg(out compressDistanceList, out compressValueRow, out compressValueTextBox, out compressValueButton);
                compressPanel.Visible = false;
                compressValueRow.Visible = false;
                compressDistanceList.Bs1I(new EventHandler<tvx.evs>(OnCompressDistanceChanged));
                compressValueTextBox.qvzJ(new EventHandler(OnCompressValueTextChanged));
                compressValueButton.osDP(new EventHandler<C20.a2t>(OnCompressValueButtonClicked));
                compressAnimationPanel = JbL.sbj.LMGi(out compressEasingList, out compressDurationBox);
                compressAnimationPanel.Visible = false;
                compressEasingList.Ms3A(IxConstants.ValidAnimationEasings());
                compressEasingList.Bs1I(new EventHandler<tvx.evs>(OnCompressEasingChanged));
                compressDurationBox.pvXv(new EventHandler(OnCompressDurationChanged));
                // These rows go into the options section rather than into Content directly, and
                // the section is added to Content last.
                optionsSection.GEZ().AddControls(new GnV.JnP[] { repeatPanel, bringToFrontCheckBox, showTypePanel, compressPanel, compressAnimationPanel });
                Content.AddControl(optionsSection, true);
            }

            protected override void jC6O()
            {
                if (Itpl() == null)
                {
                    return;
                }
                valueContext = Itpl().Yh4r();
                valueTextBox.Text = Itpl().Kh4Y();
                optionCheckBox.Selected = Itpl().ChOu();
                repeatCheckBox.Selected = Itpl().Repeat;
                repeatCountBox.Value = Itpl().UhOx();
                repeatOptionCheckBox.Selected = Itpl().fhOg();
                // The text is cleared before the items are replaced, so stale text is not matched
                // against the new list.
                visibilityList.Text = "";
                visibilityList.Ms3A(Itpl().qh4c());
                visibilityList.Fsku(Itpl().Nh4S());
                showAnimationList.Fsku(Itpl().uh4X());
                showEasingList.Fsku(Itpl().oh4L());
                showDurationBox.Text = Itpl().bhOt().ToString();
                // An animation index below 1 disables the duration box, but nothing here enables
                // it again for other values; the change handlers do that.
                if (Itpl().uh4X() < 1)
                {
                    showDurationBox.SetActive(false);
                }
                showEasingList.Visible = IxConstants.IsSlideType((FadeEasingType)Itpl().uh4X());
                hideAnimationList.Fsku(Itpl().YhOy());
                hideEasingList.Fsku(Itpl().WhOv());
                hideDurationBox.Text = Itpl().NhOW().ToString();
                if (Itpl().YhOy() < 1)
                {
                    hideDurationBox.SetActive(false);
                }
                hideEasingList.Visible = IxConstants.IsSlideType((FadeEasingType)Itpl().YhOy());
                bringToFrontCheckBox.Selected = Itpl().QhO3();
                compressValueContext = Itpl().FhOH();
                compressValueTextBox.Text = Itpl().thOV();
                // Selecting the show type fires its change handler, which also writes the
                // compress settings back to the model.
                SelectShowType(Itpl().IhOQ(), Itpl().Vertical);
                // Called again after SelectShowType so the compress fields show the model's
                // values even when the selection did not change and no handler fired.
                UpdateCompressAnimation();
            }

            private void UpdateVisibilityControls()
            {
                // The visibility options are counted from the end of the list. The last option
                // shows the value grid, and the third and fourth from last show the option
                // checkbox and the repeat panel.
                int count = new List<string>(Itpl().qh4c()).Count;
                bool showValue = visibilityList.sskJ() == count - 1;
                bool showOption = visibilityList.sskJ() == count - 3 || visibilityList.sskJ() == count - 4;
                if (valueGrid.Visible != showValue)
                {
                    valueGrid.Visible = showValue;
                }
                if (optionCheckBox.Visible != showOption)
                {
                    optionCheckBox.Visible = showOption;
                    // The repeat panel always follows the option checkbox, so it never appears
                    // without it.
                    repeatPanel.Visible = showOption;
                }
            }

            private void UpdateCompressAnimation()
            {
                compressDurationBox.Value = Itpl().WhOC();
                compressEasingList.Fsku(Itpl().ThOI());
            }

            private void SelectShowType(bool compress, bool vertical)
            {
                ShowType type = compress ? (vertical ? ShowType.CompressVertical : ShowType.CompressRight) : ShowType.None;
                // The result is treated as "not found" when it is not positive, and then the
                // first entry, which is None, is selected.
                int index = Wgh.zgc.fTq4<GnV.JnP>(showTypeList.Items, new HgT.ag8<GnV.JnP>(item => ((ibZ.eb4)item).iMGd() == type));
                showTypeList.Fsku((index > 0) ? index : 0);
            }

            private void OnVisibilityChanged(object sender, tvx.evs e)
            {
                if (Itpl() != null)
                {
                    Itpl().bh4n(visibilityList.sskJ());
                }
                UpdateVisibilityControls();
            }

            private void OnShowAnimationChanged(object sender, tvx.evs e)
            {
                if (Itpl() == null)
                {
                    return;
                }
                using (GtpQ(default))
                {
                    // When show and hide used the same animation, the hide animation follows the
                    // new show choice. The check must come before the show value is written, or
                    // the two would always compare equal.
                    if (Itpl().uh4X() == Itpl().YhOy())
                    {
                        hideAnimationList.Fsku(showAnimationList.sskJ());
                        hideDurationBox.SetActive(Itpl().YhOy() > 0);
                    }
                    Itpl().ph4A(showAnimationList.sskJ());
                    showDurationBox.SetActive(Itpl().uh4X() > 0);
                    showEasingList.Visible = IxConstants.IsSlideType((FadeEasingType)Itpl().uh4X());
                }
            }

            private void OnShowEasingChanged(object sender, tvx.evs e)
            {
                if (Itpl() == null)
                {
                    return;
                }
                using (GtpQ(default))
                {
                    // Hide easing follows show easing only while the two are equal before the
                    // change.
                    if (Itpl().oh4L() == Itpl().WhOv())
                    {
                        hideEasingList.Fsku(showEasingList.sskJ());
                    }
                    Itpl().wh4z(showEasingList.sskJ());
                }
            }

            private void OnShowDurationChanged(object sender, EventArgs e)
            {
                if (Itpl() == null)
                {
                    return;
                }
                using (GtpQ(default))
                {
                    // Show and hide durations stay linked only while they are equal; once they
                    // differ, only the show duration is updated.
                    if (Itpl().bhOt() != Itpl().NhOW())
                    {
                        Itpl().YhOh(showDurationBox.Value);
                        return;
                    }
                    hideDurationBox.Value = showDurationBox.Value;
                    Itpl().YhOh(showDurationBox.Value);
                }
            }

            private void OnHideAnimationChanged(object sender, tvx.evs e)
            {
                if (Itpl() != null)
                {
                    Itpl().lhOT(hideAnimationList.sskJ());
                    hideDurationBox.SetActive(Itpl().YhOy() > 0);
                    hideEasingList.Visible = IxConstants.IsSlideType((FadeEasingType)Itpl().YhOy());
                }
            }

            private void OnHideEasingChanged(object sender, tvx.evs e)
            {
                if (Itpl() != null)
                {
                    Itpl().ahOs(hideEasingList.sskJ());
                }
            }

            private void OnHideDurationChanged(object sender, EventArgs e)
            {
                if (Itpl() != null)
                {
                    Itpl().ChOB(hideDurationBox.Value);
                }
            }

            private void OnValueTextChanged(object sender, EventArgs e)
            {
                Itpl()?.qh45(valueTextBox.Text, valueContext);
            }

            private void OnValueButtonClicked(object sender, C20.a2t e)
            {
                // The editor returns its result through SetValue, which stores the new context
                // before it writes the model.
                utpE(client, valueContext, valueTextBox.Text, false, new Action<lFX.aFp, string>(SetValue));
            }

            private void OnOptionChanged(object sender, EventArgs e)
            {
                // These handlers dereference Itpl() without a null check, so they rely on a model
                // being bound whenever the controls can raise events.
                Itpl().XhOq(optionCheckBox.Selected);
            }

            private void OnRepeatChanged(object sender, EventArgs e)
            {
                Itpl().Repeat = repeatCheckBox.Selected;
                repeatOptionCheckBox.Visible = repeatCheckBox.Selected;
            }

            private void OnRepeatCountChanged(object sender, EventArgs e)
            {
                // A's caption of the repeat option, formatted from the model's count, is a hidden
                // string whose build C id is not known, so it is left out.
                Itpl().uhOa(repeatCountBox.Value);
            }

            private void OnRepeatOptionChanged(object sender, EventArgs e)
            {
                Itpl().ihOP(repeatOptionCheckBox.Selected);
            }

            private void OnBringToFrontChanged(object sender, EventArgs e)
            {
                Itpl().dhO1(bringToFrontCheckBox.Selected);
            }

            private void OnShowTypeChanged(object sender, tvx.evs e)
            {
                // Items are all eb4, so the cast holds; the show type decides both the compress
                // flag and the orientation.
                ShowType type = ((ibZ.eb4)showTypeList.isk4()).iMGd();
                bool compress = ShowTypeExtensions.Compress(type);
                bool vertical = ShowTypeExtensions.Vertical(type);
                using (GtpQ(default))
                {
                    Itpl().AhOG(compress);
                    Itpl().Vertical = vertical;
                    // The compress panels are shown only for the two compress types; None hides
                    // them.
                    compressAnimationPanel.Visible = compress;
                    compressPanel.Visible = compress;
                    UpdateCompressAnimation();
                    UpdateCompressControls();
                }
            }

            private void UpdateCompressControls()
            {
                // The distance list depends on the orientation, so it is rebuilt before the
                // stored distance is selected by its enum value as an index.
                compressDistanceList.Ms3A(JbL.sbj.XMGP(true, Itpl().Vertical));
                compressDistanceList.Fsku((int)Itpl().FhO8());
                compressValueTextBox.tvjr(GetCompressToolTip(Itpl().Vertical));
            }

            /// <summary>
            /// The tooltip is put together from three pieces, and the middle piece is chosen by
            /// orientation (the same pieces as vyt.Ayv's).
            /// </summary>
            private string GetCompressToolTip(bool vertical)
            {
                return wxDc.FxDB.bJku(181890) + (vertical ? wxDc.FxDB.bJku(80854) : wxDc.FxDB.bJku(80840)) + wxDc.FxDB.bJku(181934);
            }

            private void OnCompressDistanceChanged(object sender, tvx.evs e)
            {
                Itpl().HhOd((CompressDistance)compressDistanceList.sskJ());
                // The custom value row is visible only while the distance is Custom.
                compressValueRow.Visible = Itpl().FhO8() == CompressDistance.Custom;
            }

            private void OnCompressValueTextChanged(object sender, EventArgs e)
            {
                Itpl()?.oh4e(compressValueTextBox.Text, compressValueContext);
            }

            private void OnCompressValueButtonClicked(object sender, C20.a2t e)
            {
                utpE(client, compressValueContext, compressValueTextBox.Text, false, new Action<lFX.aFp, string>(SetCompressValue));
            }

            private void OnCompressEasingChanged(object sender, tvx.evs e)
            {
                Itpl().XhOl(compressEasingList.sskJ());
                // An easing index of 0 disables the compress duration box.
                compressDurationBox.SetActive(Itpl().ThOI() > 0);
            }

            private void OnCompressDurationChanged(object sender, EventArgs e)
            {
                Itpl().RhOb(compressDurationBox.Value);
            }

            private void SetValue(lFX.aFp context, string text)
            {
                valueContext = context;
                valueTextBox.Text = text;
                Itpl().qh45(valueTextBox.Text, valueContext);
            }

            private void SetCompressValue(lFX.aFp context, string text)
            {
                compressValueContext = context;
                compressValueTextBox.Text = text;
                Itpl().oh4e(compressValueTextBox.Text, compressValueContext);
            }
        }
    }
}
