/*
 * Edits a fade-widget action model. The user picks whether the action shows, hides or toggles a
 * widget, sets easing, slide easing and duration for each direction, and chooses a show type with
 * its lightbox colour, compress animation and compress distance options. The constructor builds
 * every control and wires each change event to a handler that writes into the model returned by
 * Itpl(), while jC6O copies the model back into the controls. For Show and Hide actions each
 * show-side or hide-side change is copied to the other side. In Toggle mode only show-side changes
 * carry over, and only while the two sides still match. The isSyncing flag is handed to
 * DisposableAction.Guard in VM8Z and wrapped around loading and mirroring, and it tells the
 * handlers not to copy a change back.
 */
namespace vyt
{
    using Qf6;
    using VxDz;
    using GnV;
    using hdw;
    using lFX;
    using C20;
    using Eff;
    using ugr;
    using tvx;
    using HgT;
    using JbL;
    using Htz;
    using VnM;
    using V0H;
    using Wgh;
    using eH7 = global::Quaratia.Platform.CollapsibleHeaderPanel;
    using hxuX;
    using jGp;
    using Kfp;
    using wxDc;
    using R0q;
    using ibZ;
    using hVv;
    using uvO;
    using P0y;
    using Sns;
    
    
    /// <summary>
    /// Itpl() yields the FadeWidgetActionModel being edited (see OnCustomDistanceChanged), and
    /// apart from customDistanceData the handlers keep no settings of their own, writing straight
    /// into that model.
    /// </summary>
    public class Ayv : oGD<Models.Interactions.WindowsAndPanels.FadeWidgetActionModel>
    {
        
        /// <summary>
        /// Colour editor for the lightbox show type; its Changed event writes the picked colour
        /// back to the model.
        /// </summary>
        private readonly Wire.ColorPickerWire lightboxColorPicker;
        
        /// <summary>
        /// The three radios share one group built in the constructor; whichever reports VsE0
        /// decides the fade action in OnActionTypeChanged.
        /// </summary>
        private readonly wfO showRadio;
        
        private readonly wfO hideRadio;
        
        private readonly wfO toggleRadio;
        
        /// <summary>
        /// Built by JbL.sbj.AMGx together with showEasingCombo, showSlideEasingCombo and
        /// showDurationBox, which come back through out parameters; showAnimationLabel is the first
        /// TextLabel found inside it.
        /// </summary>
        private readonly jni showAnimationPanel;
        
        private readonly TextLabel showAnimationLabel;
        
        private readonly QfZ showEasingCombo;
        
        private readonly G07 showDurationBox;
        
        private readonly QfZ showSlideEasingCombo;
        
        private readonly jni hideAnimationPanel;
        
        private readonly TextLabel hideAnimationLabel;

        private readonly QfZ hideEasingCombo;
        
        private readonly G07 hideDurationBox;

        private readonly QfZ hideSlideEasingCombo;
        
        /// <summary>
        /// Visible for Show and Toggle actions and hidden when the action is Hide.
        /// </summary>
        private readonly utm bringToFrontBox;
        
        /// <summary>
        /// Its items are rebuilt by UpdateShowTypeItems whenever the action changes, since Lightbox
        /// and Flyout are offered only for Show.
        /// </summary>
        private readonly QfZ showTypeCombo;
        
        private readonly jni compressAnimationPanel;
        
        private readonly QfZ compressEasingCombo;
        
        private readonly G07 compressDurationBox;
        
        private readonly jni compressDistancePanel;
        
        private readonly QfZ compressDistanceCombo;
        
        /// <summary>
        /// Row holding customDistanceBox and editDistanceButton; visible only while the compress
        /// distance type is Custom.
        /// </summary>
        private readonly JnP customDistanceRow;
        
        private readonly H0b customDistanceBox;
        
        private readonly bfW editDistanceButton;
        
        private readonly jni lightboxPanel;
        
        /// <summary>
        /// Kept only to pass to utpE when the custom distance editor is opened.
        /// </summary>
        private readonly Xdn editorContext;
        
        /// <summary>
        /// Data that goes with the custom compress text: loaded from GetCompressScope, replaced by
        /// OnDistanceEdited, and passed together with customDistanceBox.Text to
        /// SetCustomCompressValue.
        /// </summary>
        private aFp customDistanceData;
        
        /// <summary>
        /// True while the editor itself is changing controls during loading or mirroring; the show
        /// and hide handlers test it and then skip mirroring.
        /// </summary>
        private bool isSyncing;
        
        public Ayv(Xdn context, eH7 optionsSection)
        {
            VxDz.txDm.oWct5B();
            VnM.jni contentPanel = new VnM.jni(true, 0, true, null);
            contentPanel.zsCZ(14);
            this.Content = contentPanel;
            this.editorContext = context;
            this.showRadio = JbL.sbj.FMG1(uvO.Hv0.ix_show, VV2.DT1g(wxDc.FxDB.bJku(0x164F2)));
            this.hideRadio = JbL.sbj.FMG1(uvO.Hv0.ix_hide, VV2.DT1g(wxDc.FxDB.bJku(0x164FE)));
            this.toggleRadio = JbL.sbj.FMG1(uvO.Hv0.ix_visible_toggle, VV2.DT1g(wxDc.FxDB.bJku(0x160CA)));
            // The group's single change handler, OnActionTypeChanged, serves all three radios.
            mfz actionTypeGroup = JbL.sbj.WMGK(new wfO[] { this.showRadio, this.hideRadio, this.toggleRadio });
            actionTypeGroup.Dsla(new System.EventHandler(this.OnActionTypeChanged));
            this.Content.AddControl(actionTypeGroup, true);
            this.showAnimationPanel = JbL.sbj.AMGx(out this.showEasingCombo, out this.showSlideEasingCombo, out this.showDurationBox, null);
            this.showAnimationLabel = Wgh.zgc.First<TextLabel>(Wgh.zgc.ATu5<TextLabel>(this.showAnimationPanel));
            // The main easing list comes from AllEasings, while the slide combo is limited to
            // ValidAnimationEasings; the hide side repeats the same setup.
            this.showEasingCombo.Ms3A(Quaratia.DocumentModel.Expressions.IxConstants.AllEasings());
            this.showEasingCombo.Bs1I(new System.EventHandler<evs>(this.OnShowEasingChanged));
            this.showSlideEasingCombo.Ms3A(Quaratia.DocumentModel.Expressions.IxConstants.ValidAnimationEasings());
            this.showSlideEasingCombo.Bs1I(new System.EventHandler<evs>(this.OnShowSlideEasingChanged));
            this.showDurationBox.pvXv(new System.EventHandler(this.OnShowDurationChanged));
            this.Content.AddControl(this.showAnimationPanel, true);
            this.hideAnimationPanel = JbL.sbj.AMGx(out this.hideEasingCombo, out this.hideSlideEasingCombo, out this.hideDurationBox, null);
            this.hideAnimationLabel = Wgh.zgc.First<TextLabel>(Wgh.zgc.ATu5<TextLabel>(this.hideAnimationPanel));
            this.hideEasingCombo.Ms3A(Quaratia.DocumentModel.Expressions.IxConstants.AllEasings());
            this.hideEasingCombo.Bs1I(new System.EventHandler<evs>(this.OnHideEasingChanged));
            this.hideSlideEasingCombo.Ms3A(Quaratia.DocumentModel.Expressions.IxConstants.ValidAnimationEasings());
            this.hideSlideEasingCombo.Bs1I(new System.EventHandler<evs>(this.OnHideSlideEasingChanged));
            this.hideDurationBox.pvXv(new System.EventHandler(this.OnHideDurationChanged));
            this.Content.AddControl(this.hideAnimationPanel, true);
            VnM.jni showTypePanel = JbL.sbj.gMGa(out this.showTypeCombo);
            // Until UpdateShowTypeItems runs, the combo holds only the None item.
            this.showTypeCombo.Items = new eb4[] {
                    new eb4(Quaratia.DocumentModel.Interaction.ShowType.None, Quaratia.DocumentModel.Interaction.FadeActionType.Show)};
            this.showTypeCombo.Bs1I(new System.EventHandler<evs>(this.OnShowTypeChanged));
            // The compress panels start hidden; UpdateOptionPanels shows them only for a compress
            // show type.
            this.compressAnimationPanel = JbL.sbj.LMGi(out this.compressEasingCombo, out this.compressDurationBox);
            this.compressAnimationPanel.Visible = false;
            this.compressEasingCombo.Ms3A(Quaratia.DocumentModel.Expressions.IxConstants.ValidAnimationEasings());
            this.compressEasingCombo.Bs1I(new System.EventHandler<evs>(this.OnCompressEasingChanged));
            this.compressDurationBox.pvXv(new System.EventHandler(this.OnCompressDurationChanged));
            this.compressDistancePanel = JbL.sbj.UMGg(out this.compressDistanceCombo, out this.customDistanceRow, out this.customDistanceBox, out this.editDistanceButton);
            this.compressDistancePanel.Visible = false;
            this.customDistanceRow.Visible = false;
            this.compressDistanceCombo.Bs1I(new System.EventHandler<evs>(this.OnCompressDistanceChanged));
            this.customDistanceBox.qvzJ(new System.EventHandler(this.OnCustomDistanceChanged));
            this.editDistanceButton.osDP(new System.EventHandler<a2t>(this.OnEditDistanceClicked));
            // The lightbox row lays out horizontally and stays hidden until the show type is
            // Lightbox.
            VnM.jni lightboxRow = new VnM.jni(true, 0, true, null);
            lightboxRow.Visible = false;
            lightboxRow.Vertical = false;
            lightboxRow.zsCZ(10);
            this.lightboxPanel = lightboxRow;
            // Starts on FadeWidgetInfo.DefaultLightboxColor with opacity allowed;
            // LoadLightboxColor replaces it from the model.
            Wire.ColorPickerWire colorPicker = new Wire.ColorPickerWire(new hxuX.Dxup(Quaratia.DocumentModel.Interaction.FadeWidgetInfo.DefaultLightboxColor), uvO.Hv0.fill_color_12, Quaratia.Platform.ControlSize.Regular, false);
            colorPicker.AllowOpacity = true;
            colorPicker.FillType = Quaratia.Constants.PName.FILL;
            this.lightboxColorPicker = colorPicker;
            this.lightboxPanel.AddControls(new JnP[] {
                        this.lightboxColorPicker.Editor,
                        new TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true) { Text = VV2.DT1g(wxDc.FxDB.bJku(0xD80C)) }});
            this.lightboxColorPicker.Changed += new System.EventHandler(this.OnLightboxColorChanged);
            utm bringToFront = new utm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            bringToFront.Text = VV2.DT1g(wxDc.FxDB.bJku(0x2C654));
            this.bringToFrontBox = bringToFront;
            this.bringToFrontBox.Av6m(new System.EventHandler(this.OnBringToFrontChanged));
            // The show type row, its dependent panels and the bring-to-front box all go into the
            // collapsible options section, which is then added below the animation panels.
            optionsSection.GEZ().AddControls(new JnP[] {
                        showTypePanel,
                        this.compressDistancePanel,
                        this.compressAnimationPanel,
                        this.lightboxPanel,
                        this.bringToFrontBox});
            this.Content.AddControl(optionsSection, true);
        }
        
        /// <summary>
        /// Copies the model into the controls and does nothing while there is no model.
        /// </summary>
        protected override void jC6O()
        {
            if (this.Itpl() == null)
            {
                return;
            }
            // Loading runs inside the VM8Z scope so that any change handler raised by these
            // setters sees isSyncing and does not copy one side's settings onto the other.
            using (this.VM8Z())
            {
                this.SetActive(true);
                this.showEasingCombo.Fsku(this.Itpl().Easing);
                this.showDurationBox.Text = this.Itpl().GetDurationText();
                this.showSlideEasingCombo.Fsku(this.Itpl().GetAnimationShow());
                this.hideEasingCombo.Fsku(this.Itpl().EasingHide);
                this.hideDurationBox.Text = this.Itpl().GetDurationHideText();
                this.hideSlideEasingCombo.Fsku(this.Itpl().GetAnimationHide());
                this.customDistanceData = this.Itpl().GetCompressScope();
                this.customDistanceBox.Text = this.Itpl().GetCompressText();
                this.bringToFrontBox.Selected = this.Itpl().BringToFront;
                // One radio is selected per action; a value outside these three cases leaves the
                // radios as they were.
                switch (this.Itpl().GetFadeAction())
                {
                    case Quaratia.DocumentModel.Interaction.FadeActionType.Hide:
                        this.hideRadio.KsEv(true);
                        break;
                    case Quaratia.DocumentModel.Interaction.FadeActionType.Show:
                        this.showRadio.KsEv(true);
                        break;
                    case Quaratia.DocumentModel.Interaction.FadeActionType.Toggle:
                        this.toggleRadio.KsEv(true);
                        break;
                }
                // Compress values are loaded only for a compress show type; otherwise the compress
                // controls keep what they had.
                if (Quaratia.DocumentModel.Interaction.ShowTypeExtensions.Compress(this.Itpl().GetShowType()))
                {
                    this.LoadCompressAnimation();
                }
                // An easing below 1 disables the duration and hides the slide combo, matching
                // OnShowEasingChanged, which enables the duration only at 1 or above.
                if (this.Itpl().Easing < 1)
                {
                    this.showDurationBox.SetActive(false);
                    this.showSlideEasingCombo.Visible = false;
                }
                if (this.Itpl().EasingHide < 1)
                {
                    this.hideDurationBox.SetActive(false);
                    this.hideSlideEasingCombo.Visible = false;
                }
            }
        }
        
        /// <summary>
        /// Shows the option panels that fit the model's current show type, reloading their values
        /// first. For example, Lightbox loads the colour and shows the lightbox row with both
        /// compress panels hidden, while CompressRight hides the lightbox row and loads and shows
        /// the compress panels.
        /// </summary>
        private void UpdateOptionPanels()
        {
            if (this.Itpl().GetShowType() == Quaratia.DocumentModel.Interaction.ShowType.Lightbox)
            {
                this.LoadLightboxColor();
                this.lightboxPanel.Visible = true;
            }
            else
            {
                this.lightboxPanel.Visible = false;
            }
            if (Quaratia.DocumentModel.Interaction.ShowTypeExtensions.Compress(this.Itpl().GetShowType()))
            {
                this.LoadCompressAnimation();
                this.compressAnimationPanel.Visible = true;
                this.compressDistancePanel.Visible = true;
            }
            else
            {
                this.compressAnimationPanel.Visible = false;
                this.compressDistancePanel.Visible = false;
            }
        }

        private void LoadLightboxColor()
        {
            this.lightboxColorPicker.Fill = this.Itpl().GetLightbox().Cm7N();
        }

        private void LoadCompressAnimation()
        {
            this.compressDurationBox.Value = this.Itpl().GetCompressDuration();
            this.compressEasingCombo.Fsku(this.Itpl().GetCompressEasing());
        }

        /// <summary>
        /// Writes the picker's colour straight to the model on every Changed event.
        /// </summary>
        private void OnLightboxColorChanged(object sender, System.EventArgs e)
        {
            this.Itpl().SetLightbox(this.lightboxColorPicker.Fill.Color);
        }
        
        /// <summary>
        /// Hands DisposableAction.Guard the SetSyncing callback and the current isSyncing value;
        /// jC6O and the three Sync methods wrap their control changes in the returned scope.
        /// </summary>
        public System.IDisposable VM8Z()
        {
            return Disposables.DisposableAction.Guard(new ugr.Callback<bool>(this.SetSyncing), this.isSyncing);
        }
        
        private void OnShowEasingChanged(object sender, evs e)
        {
            using (this.GtpQ(default))
            {
                // Mirroring runs before the model is written, so the action and IsEasingReversed
                // checks still see the old settings. For Show or Hide the hide easing always
                // follows as the reverse. For Toggle it follows only if it was already the reverse
                // of the previous show easing, so a separately chosen hide easing is left alone.
                if (!this.isSyncing)
                {
                    if (this.Itpl().GetFadeAction() != Quaratia.DocumentModel.Interaction.FadeActionType.Toggle || this.Itpl().IsEasingReversed())
                    {
                        this.SyncEasing(true);
                    }
                }
                this.Itpl().Easing = this.showEasingCombo.sskJ();
                // Easing values below 1 disable the duration box, and the slide easing combo
                // appears only for slide-type easings.
                this.showDurationBox.SetActive(this.Itpl().Easing >= 1);
                this.showSlideEasingCombo.Visible = Quaratia.DocumentModel.Expressions.IxConstants.IsSlideType((Quaratia.DocumentModel.Expressions.FadeEasingType)this.Itpl().Easing);
            }
        }
        
        private void OnShowSlideEasingChanged(object sender, evs e)
        {
            using (this.GtpQ(default))
            {
                // Same rule as OnShowEasingChanged, but SyncSlideEasing copies the slide easing
                // unchanged instead of reversing it.
                if (!this.isSyncing)
                {
                    if (this.Itpl().GetFadeAction() != Quaratia.DocumentModel.Interaction.FadeActionType.Toggle || this.Itpl().IsEasingReversed())
                    {
                        this.SyncSlideEasing(true);
                    }
                }
                this.Itpl().SetAnimationShow(this.showSlideEasingCombo.sskJ());
            }
        }
        
        private void OnShowDurationChanged(object sender, System.EventArgs e)
        {
            using (this.GtpQ(default))
            {
                if (!this.isSyncing)
                {
                    // In Toggle mode the hide duration follows only when it equalled the show
                    // duration before this edit. For example, with Duration 500 and DurationHide
                    // 500, typing 700 sets the hide box to 700; with DurationHide 300 the hide box
                    // stays at 300.
                    if (this.Itpl().GetFadeAction() != Quaratia.DocumentModel.Interaction.FadeActionType.Toggle || this.Itpl().Duration == this.Itpl().DurationHide)
                    {
                        this.SyncDuration(true);
                    }
                }
                this.Itpl().Duration = this.showDurationBox.Value;
            }
        }
        
        private void OnHideEasingChanged(object sender, evs e)
        {
            using (this.GtpQ(default))
            {
                // Hide-side edits are mirrored to the show side only for Show and Hide actions, so
                // in Toggle mode changing a hide setting never changes the show setting.
                if (!this.isSyncing && this.Itpl().GetFadeAction() != Quaratia.DocumentModel.Interaction.FadeActionType.Toggle)
                {
                    this.SyncEasing(false);
                }
                this.Itpl().EasingHide = this.hideEasingCombo.sskJ();
                this.hideDurationBox.SetActive(this.Itpl().EasingHide >= 1);
                this.hideSlideEasingCombo.Visible = Quaratia.DocumentModel.Expressions.IxConstants.IsSlideType((Quaratia.DocumentModel.Expressions.FadeEasingType)this.Itpl().EasingHide);
            }
        }
        
        private void OnHideSlideEasingChanged(object sender, evs e)
        {
            using (this.GtpQ(default))
            {
                if (!this.isSyncing && this.Itpl().GetFadeAction() != Quaratia.DocumentModel.Interaction.FadeActionType.Toggle)
                {
                    this.SyncSlideEasing(false);
                }
                this.Itpl().SetAnimationHide(this.hideSlideEasingCombo.sskJ());
            }
        }
        
        private void OnHideDurationChanged(object sender, System.EventArgs e)
        {
            using (this.GtpQ(default))
            {
                if (!this.isSyncing && this.Itpl().GetFadeAction() != Quaratia.DocumentModel.Interaction.FadeActionType.Toggle)
                {
                    this.SyncDuration(false);
                }
                this.Itpl().DurationHide = this.hideDurationBox.Value;
            }
        }
        
        /// <summary>
        /// Writes into the opposite combo the value GetEasingReverse gives for the source combo's
        /// selection, with fromShow true copying show to hide. Because this runs inside VM8Z, the
        /// other combo's handler, if the set raises it, skips mirroring and the two handlers cannot
        /// keep copying back and forth.
        /// </summary>
        private void SyncEasing(bool fromShow = true)
        {
            int num;
            using (this.VM8Z())
            {
                num = Quaratia.DocumentModel.Interaction.IxFadeWidgetAction.GetEasingReverse(fromShow ? this.showEasingCombo.sskJ() : this.hideEasingCombo.sskJ());
                if (fromShow)
                {
                    this.hideEasingCombo.Fsku(num);
                    return;
                }
                this.showEasingCombo.Fsku(num);
            }
        }
        
        /// <summary>
        /// Like SyncEasing, but copies the slide easing unchanged in the chosen direction.
        /// </summary>
        private void SyncSlideEasing(bool fromShow = true)
        {
            using (this.VM8Z())
            {
                if (fromShow)
                {
                    this.hideSlideEasingCombo.Fsku(this.showSlideEasingCombo.sskJ());
                    return;
                }
                this.showSlideEasingCombo.Fsku(this.hideSlideEasingCombo.sskJ());
            }
        }
        
        /// <summary>
        /// Copies the duration value in the chosen direction under the same VM8Z scope.
        /// </summary>
        private void SyncDuration(bool fromShow = true)
        {
            using (this.VM8Z())
            {
                if (fromShow)
                {
                    this.hideDurationBox.Value = this.showDurationBox.Value;
                    return;
                }
                this.showDurationBox.Value = this.hideDurationBox.Value;
            }
        }
        
        /// <summary>
        /// Rebuilds the show type choices for the current action. Show gets five items (None,
        /// Lightbox, Flyout and the two compress types), while Hide and Toggle get only None and
        /// the two compress types, tagged with the current action.
        /// </summary>
        private void UpdateShowTypeItems()
        {
            if (this.Itpl().GetFadeAction() == Quaratia.DocumentModel.Interaction.FadeActionType.Show)
            {
                this.showTypeCombo.Items = new eb4[] {
                        new eb4(Quaratia.DocumentModel.Interaction.ShowType.None, Quaratia.DocumentModel.Interaction.FadeActionType.Show),
                        new eb4(Quaratia.DocumentModel.Interaction.ShowType.Lightbox, Quaratia.DocumentModel.Interaction.FadeActionType.Show),
                        new eb4(Quaratia.DocumentModel.Interaction.ShowType.Flyout, Quaratia.DocumentModel.Interaction.FadeActionType.Show),
                        new eb4(Quaratia.DocumentModel.Interaction.ShowType.CompressVertical, Quaratia.DocumentModel.Interaction.FadeActionType.Show),
                        new eb4(Quaratia.DocumentModel.Interaction.ShowType.CompressRight, Quaratia.DocumentModel.Interaction.FadeActionType.Show)};
            }
            else
            {
                this.showTypeCombo.Items = new eb4[] {
                    new eb4(Quaratia.DocumentModel.Interaction.ShowType.None, this.Itpl().GetFadeAction()),
                    new eb4(Quaratia.DocumentModel.Interaction.ShowType.CompressVertical, this.Itpl().GetFadeAction()),
                    new eb4(Quaratia.DocumentModel.Interaction.ShowType.CompressRight, this.Itpl().GetFadeAction())};
            }
            // Selects the item matching the model's show type, and any result not above zero falls
            // back to the first item, None. For example, a model on Lightbox that switches to Hide
            // finds no match, so None is selected, and OnActionTypeChanged then also resets the
            // model to None.
            int num = Wgh.zgc.fTq4<JnP>(this.showTypeCombo.Items, new ag8<JnP>(this.MatchesShowType));
            this.showTypeCombo.Fsku((num > 0) ? num : 0);
        }
        
        private void UpdateCompressDistance()
        {
            // The distance choices depend on whether the show type is vertical. The selection uses
            // the CompressDistance value cast to int as the item index, so the list order must
            // follow the enum values.
            this.compressDistanceCombo.Ms3A(JbL.sbj.XMGP(false, Quaratia.DocumentModel.Interaction.ShowTypeExtensions.Vertical(this.Itpl().GetShowType())));
            this.compressDistanceCombo.Fsku((int)this.Itpl().GetCompressDistanceType());
            this.customDistanceBox.tvjr(this.BuildDistanceTip(Quaratia.DocumentModel.Interaction.ShowTypeExtensions.Vertical(this.Itpl().GetShowType())));
        }
        
        /// <summary>
        /// Joins three looked-up strings, with the middle one chosen by direction.
        /// </summary>
        private string BuildDistanceTip(bool vertical)
        {
            string text = wxDc.FxDB.bJku(0x2C682);
            string text2;
            if (vertical)
            {
                text2 = wxDc.FxDB.bJku(0x13BD6);
            }
            else
            {
                text2 = wxDc.FxDB.bJku(0x13BC8);
            }
            return ((text + text2) + wxDc.FxDB.bJku(0x2C6AE));
        }
        
        /// <summary>
        /// Applies the radio choice to the model and then rearranges the panels. Show displays only
        /// the show animation panel, Hide only the hide one, and Toggle both with separate labels;
        /// bring-to-front is hidden only for Hide.
        /// </summary>
        private void OnActionTypeChanged(object sender, System.EventArgs e)
        {
            using (this.GtpQ(default))
            {
                if (this.showRadio.VsE0())
                {
                    this.Itpl().SetFadeAction(Quaratia.DocumentModel.Interaction.FadeActionType.Show);
                    // Items are rebuilt after SetFadeAction because UpdateShowTypeItems reads the
                    // new action back from the model.
                    this.UpdateShowTypeItems();
                    if (this.Itpl().GetShowType() == Quaratia.DocumentModel.Interaction.ShowType.Lightbox)
                    {
                        this.LoadLightboxColor();
                        this.lightboxPanel.Visible = true;
                    }
                    this.showAnimationLabel.Text = VV2.DT1g(wxDc.FxDB.bJku(0x2C6C0));
                    this.showAnimationPanel.Visible = true;
                    this.hideAnimationPanel.Visible = false;
                    this.bringToFrontBox.Visible = true;
                }
                else
                {
                    if (this.hideRadio.VsE0())
                    {
                        this.Itpl().SetFadeAction(Quaratia.DocumentModel.Interaction.FadeActionType.Hide);
                        this.UpdateShowTypeItems();
                        this.hideAnimationLabel.Text = VV2.DT1g(wxDc.FxDB.bJku(0x2C6C0));
                        this.hideAnimationPanel.Visible = true;
                        this.showAnimationPanel.Visible = false;
                        this.bringToFrontBox.Visible = false;
                    }
                    else
                    {
                        if (this.toggleRadio.VsE0())
                        {
                            this.Itpl().SetFadeAction(Quaratia.DocumentModel.Interaction.FadeActionType.Toggle);
                            this.UpdateShowTypeItems();
                            this.showAnimationLabel.Text = VV2.DT1g(wxDc.FxDB.bJku(0x2C6D2));
                            this.showAnimationPanel.Visible = true;
                            this.hideAnimationLabel.Text = VV2.DT1g(wxDc.FxDB.bJku(0x2C6EE));
                            this.hideAnimationPanel.Visible = true;
                            this.bringToFrontBox.Visible = true;
                        }
                    }
                    // Lightbox and Flyout are offered only for Show, so outside Show the lightbox
                    // row is hidden and any non-compress show type is reset to None, while
                    // compress types are kept.
                    this.lightboxPanel.Visible = false;
                    if (!Quaratia.DocumentModel.Interaction.ShowTypeExtensions.Compress(this.Itpl().GetShowType()))
                    {
                        this.Itpl().SetShowType(Quaratia.DocumentModel.Interaction.ShowType.None);
                    }
                }
                // Runs last so the option panels reflect the show type as possibly reset above.
                this.UpdateOptionPanels();
            }
        }
        
        /// <summary>
        /// WM8p and SM8A report whether the lightbox and compress animation panels are visible,
        /// while PM8L and wMdw report VsE0 for the show and toggle radios, the same test
        /// OnActionTypeChanged uses.
        /// </summary>
        public bool WM8p()
        {
            return this.lightboxPanel.Visible;
        }
        
        public bool SM8A()
        {
            return this.compressAnimationPanel.Visible;
        }
        
        public bool PM8L()
        {
            return this.showRadio.VsE0();
        }
        
        public bool wMdw()
        {
            return this.toggleRadio.VsE0();
        }
        
        private void OnShowTypeChanged(object sender, evs e)
        {
            // The model is written first because UpdateOptionPanels and UpdateCompressDistance
            // both read the show type back from it.
            this.Itpl().SetShowType(((eb4)this.showTypeCombo.isk4()).iMGd());
            this.UpdateOptionPanels();
            this.UpdateCompressDistance();
        }
        
        private void OnCompressEasingChanged(object sender, evs e)
        {
            this.Itpl().SetCompressEasing(this.compressEasingCombo.sskJ());
            // The compress duration is editable only for an easing above 0.
            this.compressDurationBox.SetActive(this.Itpl().GetCompressEasing() > 0);
        }
        
        private void OnCompressDistanceChanged(object sender, evs e)
        {
            this.Itpl().SetCompressDistanceType((Quaratia.DocumentModel.Interaction.CompressDistance)this.compressDistanceCombo.sskJ());
            // The custom row is shown only for the Custom distance type.
            this.customDistanceRow.Visible = this.Itpl().GetCompressDistanceType() == Quaratia.DocumentModel.Interaction.CompressDistance.Custom;
        }
        
        private void OnCustomDistanceChanged(object sender, System.EventArgs e)
        {
            // Edits are ignored when no model is loaded; otherwise the text is stored together
            // with the current customDistanceData.
            Models.Interactions.WindowsAndPanels.FadeWidgetActionModel action = this.Itpl();
            if (action != null)
            {
                action.SetCustomCompressValue(this.customDistanceBox.Text, this.customDistanceData);
            }
        }
        
        private void OnEditDistanceClicked(object sender, a2t e)
        {
            // Passes utpE the context, current data and text, with OnDistanceEdited as the
            // callback that receives the new data and text.
            this.utpE(this.editorContext, this.customDistanceData, this.customDistanceBox.Text, false, new System.Action<aFp, string>(this.OnDistanceEdited));
        }
        
        private void OnCompressDurationChanged(object sender, System.EventArgs e)
        {
            this.Itpl().SetCompressDuration(this.compressDurationBox.Value);
        }
        
        private void OnBringToFrontChanged(object sender, System.EventArgs e)
        {
            this.Itpl().BringToFront = this.bringToFrontBox.Selected;
        }
        
        /// <summary>
        /// Callback passed to DisposableAction.Guard in VM8Z; it is the only code here that writes
        /// isSyncing.
        /// </summary>
        private void SetSyncing(bool value)
        {
            this.isSyncing = value;
        }
        
        private bool MatchesShowType(JnP item)
        {
            // Predicate for UpdateShowTypeItems; every combo item is cast to eb4 to compare its
            // show type with the model's.
            return (((eb4)item).iMGd() == this.Itpl().GetShowType());
        }
        
        private void OnDistanceEdited(aFp data, string text)
        {
            // customDistanceData is stored before the text is set, so if setting the text raises
            // OnCustomDistanceChanged, that handler already pairs the new text with the new data;
            // the model is then written explicitly either way.
            this.customDistanceData = data;
            this.customDistanceBox.Text = text;
            this.Itpl().SetCustomCompressValue(this.customDistanceBox.Text, this.customDistanceData);
        }
    }
}
