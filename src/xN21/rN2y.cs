/*
 * Builds and drives an editor panel for a fade widget action, read from and written to the object
 * that Wgce() returns. The panel has buttons for show, hide or toggle, show and hide animation
 * rows with easing and duration, a show-type picker, and optional rows for placement, compress
 * distance, fill color and bring-to-front. tLKO copies the model into the controls inside an hN2q
 * scope. Each change handler writes one control's value back, and most handlers run inside
 * sgcQ(null). SyncAnimation, SyncEasing and SyncDuration mirror values between the show and hide
 * controls, guarded by isSyncing. OnActionTypeChanged rebuilds the show-type list and then lets
 * UpdateOptionRows decide which optional rows appear.
 */
using System;
using System.Collections.Generic;

namespace xN21
{
    public class rN2y : kgcm.lgct<TgYH.IxFadeWidgetAction>
    {
        readonly UPw.ColorFillSelector fillColorPicker;
        /// <summary>
        /// These three buttons form one group. tLKO selects one of them from FadeType, and
        /// OnActionTypeChanged, lN2X and cN2S ask each with dOyz which one is selected.
        /// </summary>
        readonly oOIL.zOIq showOption, hideOption, toggleOption;
        readonly hOM0.wOMe showAnimationRow;
        readonly nUd5.yUdP showAnimationLabel;
        readonly Quaratia.Components.ComboBox showAnimationPicker;
        readonly mUmu.NumericTextBox showDurationInput;
        readonly Quaratia.Components.ComboBox showEasingPicker;
        readonly hOM0.wOMe hideAnimationRow;
        readonly nUd5.yUdP hideAnimationLabel;
        readonly Quaratia.Components.ComboBox hideAnimationPicker;
        readonly mUmu.NumericTextBox hideDurationInput;
        readonly Quaratia.Components.ComboBox hideEasingPicker;
        readonly HUwh.IUwm bringToFrontOption;
        readonly Quaratia.Components.ComboBox showTypePicker;
        readonly hOM0.wOMe placementRow;
        readonly Quaratia.Components.ComboBox placementPicker;
        readonly mUmu.NumericTextBox placementInput;
        readonly hOM0.wOMe compressRow;
        readonly Quaratia.Components.ComboBox compressDistancePicker;
        readonly XOFN.YOFg customDistanceRow;
        readonly KUQl.PUQK customDistanceInput;
        readonly EOVT.MOVH customDistanceButton;
        readonly hOM0.wOMe fillRow;
        /// <summary>
        /// This field is not readonly because tLKO and OnCustomDistanceEdited replace it. It always
        /// travels with customDistanceInput.Text into OptionalPackage_Set.
        /// </summary>
        lyIT.IyIH customDistanceContext;
        readonly qsM.MsA editorContext;
        /// <summary>
        /// Every mirroring branch in the show and hide handlers tests this flag first. SetSyncing
        /// is its only writer, and hN2q hands SetSyncing to QVS4.
        /// </summary>
        bool isSyncing;

        /// <summary>
        /// Rows added to Content appear in the order they are added: action buttons, show row, hide
        /// row, then b. The show-type, compress, placement, fill and bring-to-front rows are placed
        /// inside b.Utw() instead.
        /// </summary>
        public rN2y(qsM.MsA a, mtr.Jtx b)
        {
            dLvA.DLvO.MTTr();
            var content = new hOM0.wOMe(true, 0d, true, (IEnumerable<XOFN.YOFg>)null);
            content.IOM4(14d);
            Content = content;
            editorContext = a;
            showOption = FNaU.aNa1.tNaw(pU1q.HU1M.ix_show, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(90462)));
            hideOption = FNaU.aNa1.tNaw(pU1q.HU1M.ix_hide, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(90474)));
            toggleOption = FNaU.aNa1.tNaw(pU1q.HU1M.ix_visible_toggle, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(89398)));
            // The group's SelectionChanged event is the only path into OnActionTypeChanged, which
            // sets FadeType and the row visibility.
            POUh.SimpleButtonGroup actionTypeGroup = FNaU.aNa1.CNat(new oOIL.zOIq[] { showOption, hideOption, toggleOption });
            actionTypeGroup.SelectionChanged += new System.EventHandler(OnActionTypeChanged);
            Content.vOFS(actionTypeGroup, true);
            // TNab returns the row and hands back its animation picker, easing picker and duration
            // input through out parameters. The label is taken as the first yUdP that qVk1 finds
            // inside the row, so that OnActionTypeChanged can retitle it.
            showAnimationRow = FNaU.aNa1.TNab(out showAnimationPicker, out showEasingPicker, out showDurationInput, null);
            showAnimationLabel = eVaz.mVap.First<nUd5.yUdP>(eVaz.mVap.qVk1<nUd5.yUdP>(showAnimationRow));
            // The animation picker is filled from AllEasings, while the easing picker gets
            // ValidAnimationEasings. The selected animation value is later compared with 1 and
            // passed to IsSlideType.
            showAnimationPicker.PONF(Quaratia.DocumentModel.Expressions.IxConstants.AllEasings());
            showAnimationPicker.nON7(new System.EventHandler<B148.r144>(OnShowAnimationChanged));
            showEasingPicker.PONF(Quaratia.DocumentModel.Expressions.IxConstants.ValidAnimationEasings());
            showEasingPicker.nON7(new System.EventHandler<B148.r144>(OnShowEasingChanged));
            showDurationInput.AddTextEdited(new System.EventHandler(OnShowDurationChanged));
            Content.vOFS(showAnimationRow, true);
            hideAnimationRow = FNaU.aNa1.TNab(out hideAnimationPicker, out hideEasingPicker, out hideDurationInput, null);
            hideAnimationLabel = eVaz.mVap.First<nUd5.yUdP>(eVaz.mVap.qVk1<nUd5.yUdP>(hideAnimationRow));
            hideAnimationPicker.PONF(Quaratia.DocumentModel.Expressions.IxConstants.AllEasings());
            hideAnimationPicker.nON7(new System.EventHandler<B148.r144>(OnHideAnimationChanged));
            hideEasingPicker.PONF(Quaratia.DocumentModel.Expressions.IxConstants.ValidAnimationEasings());
            hideEasingPicker.nON7(new System.EventHandler<B148.r144>(OnHideEasingChanged));
            hideDurationInput.AddTextEdited(new System.EventHandler(OnHideDurationChanged));
            Content.vOFS(hideAnimationRow, true);
            hOM0.wOMe showTypeRow = FNaU.aNa1.XNai(out showTypePicker);
            // The show-type picker starts with a single None entry. UpdateShowTypes replaces this
            // list once an action type is chosen.
            showTypePicker.Items = new CNaS.FNaZ[] { new CNaS.FNaZ(Quaratia.DocumentModel.Interaction.ShowType.None, Quaratia.DocumentModel.Interaction.FadeActionType.Show) };
            showTypePicker.nON7(new System.EventHandler<B148.r144>(OnShowTypeChanged));
            placementRow = FNaU.aNa1.VNaB(out placementPicker, out placementInput);
            // The placement row stays hidden until UpdateOptionRows finds that AnimateIn passes
            // Compress.
            placementRow.Visible = false;
            placementPicker.PONF(Quaratia.DocumentModel.Expressions.IxConstants.ValidAnimationEasings());
            placementPicker.nON7(new System.EventHandler<B148.r144>(OnPlacementChanged));
            placementInput.AddTextEdited(new System.EventHandler(OnPlacementValueChanged));
            compressRow = FNaU.aNa1.NNaY(out compressDistancePicker, out customDistanceRow, out customDistanceInput, out customDistanceButton);
            // Both rows start hidden. compressRow follows Compress, and customDistanceRow appears
            // only when OnCompressDistanceChanged sees CompressDistance.Custom.
            compressRow.Visible = false;
            customDistanceRow.Visible = false;
            compressDistancePicker.nON7(new System.EventHandler<B148.r144>(OnCompressDistanceChanged));
            customDistanceInput.FUv8(new System.EventHandler(OnCustomDistanceChanged));
            customDistanceButton.GOLJ(new System.EventHandler<b14t.c14w>(OnEditCustomDistance));
            // The fill panel is horizontal so that the color picker and its label sit side by
            // side. It stays hidden until AnimateIn is Lightbox.
            var fillPanel = new hOM0.wOMe(true, 0d, true, (IEnumerable<XOFN.YOFg>)null);
            fillPanel.Visible = false;
            fillPanel.Vertical = false;
            fillPanel.IOM4(10d);
            fillRow = fillPanel;
            var picker = new UPw.ColorFillSelector((gAlY.qAlB)new global::QuaratiaRP.QMc4(Quaratia.DocumentModel.Interaction.FadeWidgetInfo.s11N), pU1q.HU1M.fill_color_12, Quaratia.Platform.ControlSize.Regular, false);
            picker.W5o(true);
            picker.t5H(Quaratia.Constants.PName.FILL);
            fillColorPicker = picker;
            var fillLabel = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            fillLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(54326));
            fillRow.WOFX(new XOFN.YOFg[] { fillColorPicker.e5y(), fillLabel });
            fillColorPicker.H5K(new System.EventHandler(OnFillColorChanged));
            var bringToFront = new HUwh.IUwm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            bringToFront.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(185952));
            bringToFrontOption = bringToFront;
            bringToFrontOption.uUtw(new System.EventHandler(OnBringToFrontChanged));
            // These five rows go into b.Utw() rather than Content, and b itself is added to
            // Content last.
            b.Utw().WOFX(new XOFN.YOFg[] { showTypeRow, compressRow, placementRow, fillRow, bringToFrontOption });
            double v;
            // v is the measured width of b.Text plus 6, with the width limit set to 10000. For
            // example, text 80 wide gives v = 86, which becomes the x of the first vector passed
            // to QUes, with y = -3.
            var textSize = TextRendering.TextRendererBase.MeasureText(b.Text, B12G.C123.v128().TUYB(), Quaratia.Platform.RichTextServices.LineHeightOptions.Default, 10000d, true);
            v = textSize.Width + 6d;
            new kUe9.QUes(b, kUe9.QUes.CalloutId.PushPull, new global::Quaratia.Geometry.Vector2D(v, -3d), new global::Quaratia.Geometry.Vector2D(-kUe9.QUes.AUev / 2d, 10d), tAU.EA1.HAL());
            Content.vOFS(b, true);
        }
        /// <summary>
        /// Returns at once when Wgce() gives null. Otherwise every control is loaded inside one
        /// hN2q scope, the same scope the Sync methods use.
        /// </summary>
        protected override void tLKO()
        {
            if (Wgce() == null)
            {
                return;
            }
            using (hN2q())
            {
                nO94(true);
                showAnimationPicker.MOrh(Wgce().Easing);
                showDurationInput.Text = Wgce().zDurProperty;
                showEasingPicker.MOrh(Wgce().AnimationEasingShow);
                hideAnimationPicker.MOrh(Wgce().EasingHide);
                hideDurationInput.Text = Wgce().zDurHideProperty;
                hideEasingPicker.MOrh(Wgce().AnimationEasingHide);
                customDistanceContext = Wgce().OptionalPackage_Tag;
                customDistanceInput.Text = Wgce().OptionalPackage_Name;
                bringToFrontOption.Selected = Wgce().BringToFront;
                // A FadeType other than these three cases leaves every button unselected.
                switch (Wgce().FadeType)
                {
                    case Quaratia.DocumentModel.Interaction.FadeActionType.Hide:
                        hideOption.NO1x(true);
                        break;
                    case Quaratia.DocumentModel.Interaction.FadeActionType.Show:
                        showOption.NO1x(true);
                        break;
                    case Quaratia.DocumentModel.Interaction.FadeActionType.Toggle:
                        toggleOption.NO1x(true);
                        break;
                }
                // Placement values are loaded only for show types that pass Compress, the same test
                // UpdateOptionRows uses to show the placement row.
                if (Quaratia.DocumentModel.Interaction.ShowTypeExtensions.Compress(Wgce().AnimateIn))
                {
                    UpdatePlacement();
                }
                // An Easing below 1 means no animation, so the duration input gets nO94(false) and
                // the easing picker is hidden. The hide side below follows the same rule.
                if (Wgce().Easing < 1)
                {
                    showDurationInput.nO94(false);
                    showEasingPicker.Visible = false;
                }
                if (Wgce().EasingHide < 1)
                {
                    hideDurationInput.nO94(false);
                    hideEasingPicker.Visible = false;
                }
            }
        }
        /// <summary>
        /// Fill row visibility depends only on Lightbox, and placement and compress row visibility
        /// depend on Compress. The rows are filled with model values before they are shown.
        /// </summary>
        void UpdateOptionRows()
        {
            if (Wgce().AnimateIn == Quaratia.DocumentModel.Interaction.ShowType.Lightbox)
            {
                UpdateFillColor();
                fillRow.Visible = true;
            }
            else
            {
                fillRow.Visible = false;
            }
            if (Quaratia.DocumentModel.Interaction.ShowTypeExtensions.Compress(Wgce().AnimateIn))
            {
                UpdatePlacement();
                placementRow.Visible = true;
                compressRow.Visible = true;
            }
            else
            {
                placementRow.Visible = false;
                compressRow.Visible = false;
            }
        }
        void UpdateFillColor()
        {
            // The picker is loaded from Widgets.PAB2(), while OnFillColorChanged writes back
            // H5L().Color directly into Widgets.
            fillColorPicker.b5F(Wgce().Widgets.PAB2());
        }
        void UpdatePlacement()
        {
            placementInput.Value = Wgce().AnimateInDuration;
            placementPicker.MOrh(Wgce().AnimateInEasing);
        }
        void OnFillColorChanged(Object a, EventArgs b)
        {
            // Unlike the animation handlers, this write is not wrapped in sgcQ(null).
            Wgce().Widgets = fillColorPicker.H5L().Color;
        }
        public System.IDisposable hN2q()
        {
            // Returns a disposable built by QVS4 from SetSyncing and the current isSyncing. Each
            // use wraps its work in a using block so that the scope is disposed even if that work
            // throws.
            return YVS5.dVSP.QVS4(new bVak.tVal<bool>(SetSyncing), isSyncing);
        }
        /// <summary>
        /// For Show or Hide, and for Toggle when zIsCompatible holds, the new show animation is mirrored to
        /// the hide picker before the model is written.
        /// </summary>
        void OnShowAnimationChanged(Object a, B148.r144 b)
        {
            using (sgcQ(null))
            {
                if (!isSyncing && (Wgce().FadeType != Quaratia.DocumentModel.Interaction.FadeActionType.Toggle || Wgce().zIsCompatible))
                {
                    // The mirror runs before Easing is written. Its hN2q scope and the isSyncing
                    // test in OnHideAnimationChanged keep the hide side from mirroring back.
                    SyncAnimation(true);
                }
                Wgce().Easing = showAnimationPicker.cOrm();
                // Duration only applies to a real animation, value 1 or more. The easing picker is
                // shown only when IsSlideType accepts the chosen animation.
                showDurationInput.nO94(Wgce().Easing >= 1);
                showEasingPicker.Visible = Quaratia.DocumentModel.Expressions.IxConstants.IsSlideType((Quaratia.DocumentModel.Expressions.FadeEasingType)Wgce().Easing);
            }
        }
        void OnShowEasingChanged(Object a, B148.r144 b)
        {
            using (sgcQ(null))
            {
                if (!isSyncing && (Wgce().FadeType != Quaratia.DocumentModel.Interaction.FadeActionType.Toggle || Wgce().zIsCompatible))
                {
                    SyncEasing(true);
                }
                Wgce().AnimationEasingShow = showEasingPicker.cOrm();
            }
        }
        void OnShowDurationChanged(Object a, EventArgs b)
        {
            using (sgcQ(null))
            {
                // For Toggle, duration mirrors only when the two model durations already match.
                // For example, with Duration 500 and DurationHide 500, editing show to 300 also
                // sets hide to 300. If they differ, only the show value changes. The comparison
                // uses the values from before this handler's write.
                if (!isSyncing && (Wgce().FadeType != Quaratia.DocumentModel.Interaction.FadeActionType.Toggle || Wgce().Duration == Wgce().DurationHide))
                {
                    SyncDuration(true);
                }
                Wgce().Duration = showDurationInput.Value;
            }
        }
        void OnHideAnimationChanged(Object a, B148.r144 b)
        {
            using (sgcQ(null))
            {
                // The hide-side handlers never mirror under Toggle. This keeps a Toggle action's
                // hide settings independent of its show settings, while Show and Hide still mirror
                // both ways.
                if (!isSyncing && Wgce().FadeType != Quaratia.DocumentModel.Interaction.FadeActionType.Toggle) SyncAnimation(false);
                Wgce().EasingHide = hideAnimationPicker.cOrm();
                // This applies the same rule as the show side: the duration input is passed true
                // only when EasingHide is 1 or more, and the easing picker is visible only when
                // IsSlideType accepts the value.
                hideDurationInput.nO94((Wgce().EasingHide >= 1));
                hideEasingPicker.Visible = (Quaratia.DocumentModel.Expressions.IxConstants.IsSlideType((Quaratia.DocumentModel.Expressions.FadeEasingType)Wgce().EasingHide));
            }
        }
        void OnHideEasingChanged(Object a, B148.r144 b)
        {
            using (sgcQ(null))
            {
                if (!isSyncing && Wgce().FadeType != Quaratia.DocumentModel.Interaction.FadeActionType.Toggle) SyncEasing(false);
                Wgce().AnimationEasingHide = (hideEasingPicker.cOrm());
            }
        }
        void OnHideDurationChanged(Object a, EventArgs b)
        {
            using (sgcQ(null))
            {
                if (!isSyncing && Wgce().FadeType != Quaratia.DocumentModel.Interaction.FadeActionType.Toggle) SyncDuration(false);
                Wgce().DurationHide = hideDurationInput.Value;
            }
        }
        /// <summary>
        /// a is true when mirroring show to hide and false for hide to show. The animation value
        /// passes through GetEasingReverse before it is applied to the other picker.
        /// </summary>
        void SyncAnimation(bool a = true)
        {
            using (hN2q())
            {
                // Only the animation value goes through GetEasingReverse. SyncEasing and
                // SyncDuration copy their values unchanged.
                int easing = Quaratia.DocumentModel.Interaction.IxFadeWidgetAction.GetEasingReverse(a ? showAnimationPicker.cOrm() : hideAnimationPicker.cOrm());
                if (a) hideAnimationPicker.MOrh(easing);
                else showAnimationPicker.MOrh(easing);
            }
        }
        void SyncEasing(bool a = true)
        {
            using (hN2q())
            {
                if (a) hideEasingPicker.MOrh(showEasingPicker.cOrm());
                else showEasingPicker.MOrh(hideEasingPicker.cOrm());
            }
        }
        void SyncDuration(bool a = true)
        {
            using (hN2q())
            {
                // The copy runs inside hN2q, so the handler of the changed input skips its own
                // mirror branch.
                if (a) hideDurationInput.Value = showDurationInput.Value;
                else showDurationInput.Value = hideDurationInput.Value;
            }
        }
        /// <summary>
        /// The Show type lists five show types, while Hide and Toggle list only None and the two
        /// compress types. Each item carries the current FadeType alongside its show type.
        /// </summary>
        void UpdateShowTypes()
        {
            if (Wgce().FadeType == Quaratia.DocumentModel.Interaction.FadeActionType.Show)
            {
                showTypePicker.Items = new CNaS.FNaZ[]
                {
                    new CNaS.FNaZ(Quaratia.DocumentModel.Interaction.ShowType.None, Quaratia.DocumentModel.Interaction.FadeActionType.Show),
                    new CNaS.FNaZ(Quaratia.DocumentModel.Interaction.ShowType.Lightbox, Quaratia.DocumentModel.Interaction.FadeActionType.Show),
                    new CNaS.FNaZ(Quaratia.DocumentModel.Interaction.ShowType.Flyout, Quaratia.DocumentModel.Interaction.FadeActionType.Show),
                    new CNaS.FNaZ(Quaratia.DocumentModel.Interaction.ShowType.CompressVertical, Quaratia.DocumentModel.Interaction.FadeActionType.Show),
                    new CNaS.FNaZ(Quaratia.DocumentModel.Interaction.ShowType.CompressRight, Quaratia.DocumentModel.Interaction.FadeActionType.Show),
                };
            }
            else
            {
                showTypePicker.Items = new CNaS.FNaZ[]
                {
                    new CNaS.FNaZ(Quaratia.DocumentModel.Interaction.ShowType.None, Wgce().FadeType),
                    new CNaS.FNaZ(Quaratia.DocumentModel.Interaction.ShowType.CompressVertical, Wgce().FadeType),
                    new CNaS.FNaZ(Quaratia.DocumentModel.Interaction.ShowType.CompressRight, Wgce().FadeType),
                };
            }
            // BV7w uses MatchesShowType to find the item whose show type equals AnimateIn. A
            // result of 0 or less selects item 0, which is None, so a Lightbox or Flyout value
            // left over from Show falls back to the first entry.
            int index = eVaz.mVap.BV7w<XOFN.YOFg>(showTypePicker.Items, new pVaY.jVai<XOFN.YOFg>(MatchesShowType));
            showTypePicker.MOrh(index > 0 ? index : 0);
        }
        void UpdateCompressOptions()
        {
            // The list comes from nNa3 and depends on whether AnimateIn is vertical. The selected
            // index is CompressDistance cast to int, and OnCompressDistanceChanged casts the index
            // back, so list positions must match the enum values.
            compressDistancePicker.PONF(FNaU.aNa1.nNa3(false, Quaratia.DocumentModel.Interaction.ShowTypeExtensions.Vertical(Wgce().AnimateIn)));
            compressDistancePicker.MOrh((int)Wgce().CompressDistance);
            customDistanceInput.xUfe((GetCustomDistanceHint(Quaratia.DocumentModel.Interaction.ShowTypeExtensions.Vertical(Wgce().AnimateIn))));
        }
        string GetCustomDistanceHint(bool a)
        {
            // Joins three looked-up strings, with the middle one chosen by a.
            // UpdateCompressOptions passes Vertical(AnimateIn) as a.
            return lLQ0.ELQe.ULf1(185998) + (a ? lLQ0.ELQe.ULf1(79938) : lLQ0.ELQe.ULf1(79924)) + lLQ0.ELQe.ULf1(186042);
        }
        /// <summary>
        /// Exactly one button is expected to be selected. Each branch writes FadeType before
        /// calling UpdateShowTypes, because that method reads FadeType to pick the list.
        /// </summary>
        void OnActionTypeChanged(Object a, EventArgs b)
        {
            using (sgcQ(null))
            {
                if (showOption.dOyz())
                {
                    Wgce().FadeType = Quaratia.DocumentModel.Interaction.FadeActionType.Show;
                    UpdateShowTypes();
                    if (Wgce().AnimateIn == Quaratia.DocumentModel.Interaction.ShowType.Lightbox)
                    {
                        UpdateFillColor();
                        fillRow.Visible = true;
                    }
                    // Show and Hide share one label string for their single visible row, while
                    // Toggle gives each row its own label.
                    showAnimationLabel.Text = (AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(186060)));
                    showAnimationRow.Visible = true;
                    hideAnimationRow.Visible = false;
                    bringToFrontOption.Visible = true;
                }
                else
                {
                    if (hideOption.dOyz())
                    {
                        Wgce().FadeType = Quaratia.DocumentModel.Interaction.FadeActionType.Hide;
                        UpdateShowTypes();
                        hideAnimationLabel.Text = (AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(186060)));
                        hideAnimationRow.Visible = true;
                        showAnimationRow.Visible = false;
                        bringToFrontOption.Visible = false;
                    }
                    else if (toggleOption.dOyz())
                    {
                        Wgce().FadeType = Quaratia.DocumentModel.Interaction.FadeActionType.Toggle;
                        UpdateShowTypes();
                        showAnimationLabel.Text = (AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(186078)));
                        showAnimationRow.Visible = true;
                        hideAnimationLabel.Text = (AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(186106)));
                        hideAnimationRow.Visible = true;
                        bringToFrontOption.Visible = true;
                    }
                    // Lightbox and Flyout are offered only for Show. A show type that fails Compress
                    // is reset to None so it is not left unlisted under Hide or Toggle.
                    fillRow.Visible = false;
                    if (!Quaratia.DocumentModel.Interaction.ShowTypeExtensions.Compress(Wgce().AnimateIn))
                    {
                        Wgce().AnimateIn = (Quaratia.DocumentModel.Interaction.ShowType.None);
                    }
                }
                // This runs after every branch, so the rows reflect AnimateIn after any reset to
                // None above.
                UpdateOptionRows();
            }
        }
        /// <summary>
        /// These four queries expose the current fill-row and placement-row visibility and whether
        /// Show or Toggle is selected, without exposing the controls.
        /// </summary>
        public bool JN2n()
        {
            return fillRow.Visible;
        }
        public bool CN20()
        {
            return placementRow.Visible;
        }
        public bool lN2X()
        {
            return showOption.dOyz();
        }
        public bool cN2S()
        {
            return toggleOption.dOyz();
        }
        void OnShowTypeChanged(Object a, B148.r144 b)
        {
            // The selected item is cast to FNaZ, matching the items built by the constructor and
            // UpdateShowTypes. AnimateIn is written first because both update methods read it.
            Wgce().AnimateIn = ((CNaS.FNaZ)showTypePicker.hOrQ()).INau();
            UpdateOptionRows();
            UpdateCompressOptions();
        }
        void OnPlacementChanged(Object a, B148.r144 b)
        {
            Wgce().AnimateInEasing = placementPicker.cOrm();
            // The placement input follows the same rule as the animation durations: it is passed
            // true only for an easing value above 0.
            placementInput.nO94(Wgce().AnimateInEasing > 0);
        }
        void OnCompressDistanceChanged(Object a, B148.r144 b)
        {
            Wgce().CompressDistance = (Quaratia.DocumentModel.Interaction.CompressDistance)compressDistancePicker.cOrm();
            // The custom distance row appears only for Custom, and every other distance hides it
            // again.
            customDistanceRow.Visible = Wgce().CompressDistance == Quaratia.DocumentModel.Interaction.CompressDistance.Custom;
        }
        void OnCustomDistanceChanged(Object a, EventArgs b)
        {
            var action = Wgce();
            // This handler alone checks for a null action before writing.
            if (action != null)
            {
                action.OptionalPackage_Set(customDistanceInput.Text, customDistanceContext);
            }
        }
        void OnEditCustomDistance(Object a, b14t.c14w b)
        {
            // Qgcv receives the editor context, the current context and the current text. It
            // reports the result through OnCustomDistanceEdited.
            Qgcv(editorContext, customDistanceContext, customDistanceInput.Text, false, new System.Action<lyIT.IyIH, string>(OnCustomDistanceEdited));
        }
        void OnPlacementValueChanged(Object a, EventArgs b)
        {
            Wgce().AnimateInDuration = placementInput.Value;
        }
        void OnBringToFrontChanged(Object a, EventArgs b)
        {
            Wgce().BringToFront = bringToFrontOption.Selected;
        }
        void SetSyncing(bool a)
        {
            isSyncing = a;
        }
        bool MatchesShowType(XOFN.YOFg a)
        {
            // Casts each picker item to FNaZ and compares its show type with AnimateIn. BV7w uses
            // this as the predicate.
            return ((CNaS.FNaZ)a).INau() == Wgce().AnimateIn;
        }
        void OnCustomDistanceEdited(lyIT.IyIH a, string b)
        {
            customDistanceContext = a;
            customDistanceInput.Text = b;
            // The text is read back from the input after it is set, so the model gets exactly what
            // the input holds, together with the new context.
            Wgce().OptionalPackage_Set(customDistanceInput.Text, customDistanceContext);
        }
    }
}
