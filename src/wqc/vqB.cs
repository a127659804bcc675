/*
 * A style editing panel for a repeater. It builds collapsible sections of number boxes, color
 * pickers, check boxes and a line-style dropdown, fills them from the repeater's current values,
 * and writes user changes back as a repeater style. Most controls follow one pattern: gaining
 * focus or opening a picker starts an edit (BeginEdit), each value change is applied live into
 * that open edit (ApplyChange), and losing focus or committing the picker ends it (CommitEdit).
 * Check boxes and the orientation group instead run a whole begin, apply and commit cycle at once
 * through ApplyEdit. Every change is written into the shared styleChain, whose resulting property
 * list is then set on the repeater. The isUpdating flag is raised while changes are applied and
 * while controls are filled, so that these two directions do not feed back into each other.
 */
namespace wqc
{
    using System;
    using System.Collections.Generic;

    public class vqB : VnM.jni
    {
        /// <summary>
        /// Backing field of Repeater. Change it only through the property, so that the
        /// RepeaterStyleChanged subscription moves with it.
        /// </summary>
        private Quaratia.DocumentModel.Objects.Repeater repeater;
        /// <summary>
        /// Supplies the Editor that receives committed edits, the Controller notified after each
        /// commit, and the settings used to show this editor again.
        /// </summary>
        private readonly hdw.Xdn client;
        /// <summary>
        /// Read once by the static constructor from Jqt.Jqv.etk5, and used as the height of the
        /// color row in the style section.
        /// </summary>
        private static readonly double sectionRowHeight;
        /// <summary>
        /// The open edit for the current Repeater, or null when no edit is open. ApplyChange checks
        /// it to decide whether to open and commit an edit on its own, and CommitEdit sets it back
        /// to null.
        /// </summary>
        private GEQ.sEA styleEdit;
        /// <summary>
        /// Working style that the change delegates write into; ApplyChange turns it into the
        /// property list set on the repeater. It is created in the constructor, after the controls.
        /// </summary>
        private Wxxr.ExxI styleChain;
        private Wire.ColorPickerWire borderColorPicker;
        private R0q.G07 borderWidthBox;
        private Qf6.QfZ borderStyleDropdown;
        /// <summary>
        /// Corner radius box. CreateCornerRadiusBox creates it and RefreshFromRepeater fills it
        /// from Repeater.CornerRadius, but it is not among the sections that CreateControls adds to
        /// this panel.
        /// </summary>
        public R0q.G07 HtiE;
        private Wire.ColorPickerWire fillColorPicker;
        private R0q.G07 paddingLeftBox;
        private R0q.G07 paddingTopBox;
        private R0q.G07 paddingRightBox;
        private R0q.G07 paddingBottomBox;
        /// <summary>
        /// This option's reference is compared with the orientation group's selection to tell
        /// vertical from horizontal.
        /// </summary>
        private ctw.ltn verticalOption;
        private ctw.ltn horizontalOption;
        /// <summary>
        /// Its checked state decides whether Wrap holds the count from wrapBox or -1, the value
        /// read as no wrap.
        /// </summary>
        private Htz.utm wrapCheckBox;
        private V0H.TextLabel wrapLabel;
        private R0q.G07 wrapBox;
        private Wire.ColorPickerWire backColorPicker;
        private Htz.utm altColorCheckBox;
        private Wire.ColorPickerWire altColorPicker;
        /// <summary>
        /// Its checked state decides whether the items-per-page value holds the box's count or -1,
        /// the value read as off.
        /// </summary>
        private Htz.utm paginationCheckBox;
        private V0H.TextLabel itemsPerPageLabel;
        private R0q.G07 itemsPerPageBox;
        private V0H.TextLabel startPageLabel;
        private R0q.G07 startPageBox;
        private R0q.G07 verticalSpacingBox;
        private R0q.G07 horizontalSpacingBox;
        /// <summary>
        /// Label-and-box rows for the two spacing values. UpdateSpacingRows decides which of them
        /// are active.
        /// </summary>
        private global::MelsaVan.Models.Grid.GridTrackSizeList verticalSpacingRow;
        private global::MelsaVan.Models.Grid.GridTrackSizeList horizontalSpacingRow;
        /// <summary>
        /// Set while a change is applied or while controls are being filled from the repeater.
        /// ApplyEdit, ApplyChange and RefreshFromRepeater all return at once while it is set, which
        /// breaks the loop between the panel's writes and the repeater's style change event.
        /// </summary>
        private bool isUpdating;

        //
        // 源代码摘要:
        //     Get or sets the repeater to edit.
        public Quaratia.DocumentModel.Objects.Repeater Repeater
        {
            get
            {
                return repeater;
            }
            set
            {
                // The old repeater is unsubscribed before the field changes, so that a panel
                // reused for another repeater is not refreshed by the previous repeater's style
                // changes.
                if (Repeater != null)
                {
                    Repeater.RepeaterStyleChanged -= OnRepeaterStyleChanged;
                }

                repeater = value;
                // Setting null leaves the panel unsubscribed, with the controls still showing the
                // last values. BeginEdit and ApplyChange read Repeater.RepeaterChain, so edits
                // need a non-null repeater.
                if (Repeater != null)
                {
                    Repeater.RepeaterStyleChanged += OnRepeaterStyleChanged;
                    RefreshFromRepeater();
                }
            }
        }

        /// <summary>
        /// If this event is raised by the panel's own SetRepeaterStyle call, RefreshFromRepeater
        /// sees isUpdating and does nothing.
        /// </summary>
        private void OnRepeaterStyleChanged(object sender, EventArgs e)
        {
            RefreshFromRepeater();
        }

        private hdw.Xdn Client
        {
            get
            {
                return client;
            }
        }

        static vqB()
        {
            sectionRowHeight = Jqt.Jqv.etk5;
        }

        /// <summary>
        /// styleChain is created after the controls. The handlers wired in CreateControls reach
        /// styleChain only when the user acts on a control.
        /// </summary>
        public vqB(hdw.Xdn client) : base(true, 0.0, true, (IEnumerable<GnV.JnP>)null)
        {
            this.client = client;
            CreateControls();
            styleChain = new Wxxr.ExxI(null, wxDc.FxDB.bJku(54996), true);
        }

        private void CreateControls()
        {
            // The six sections are added from top to bottom in this order. The corner radius box
            // is built afterwards and is not part of this list.
            AddControls(new GnV.JnP[]
            {
                CreateFillSection(),
                CreateBorderRow(),
                CreatePaddingRow(),
                CreateLayoutSection(),
                CreateStyleSection(),
                CreatePaginationSection()
            });
            CreateCornerRadiusBox();
        }

        /// <summary>
        /// Replaces any open styleEdit with a fresh one for the current Repeater, then passes the
        /// repeater's RepeaterChain to styleChain through TmWA, so that the next ApplyChange works
        /// on both. It is called on focus gain, on the dropdown's edit start, on picker opening,
        /// and by ApplyEdit.
        /// </summary>
        private void BeginEdit()
        {
            styleEdit = new GEQ.sEA(Repeater);
            styleChain.TmWA<Wxxr.ExxI>(Repeater.RepeaterChain, true);
        }

        private void OnEditStarting(object sender, EventArgs e)
        {
            BeginEdit();
        }

        /// <summary>
        /// Hands the open edit to Client.Editor.mMUh. When that call returns true, OnEditRestored
        /// is attached to the edit's Changed event. styleEdit is cleared either way, so the next
        /// change opens a new edit, and the controller is then told through wWDP.
        /// </summary>
        private void CommitEdit()
        {
            if (Client.Editor.mMUh(styleEdit, false))
            {
                styleEdit.Changed += OnEditRestored;
            }

            styleEdit = null;
            Client?.Controller.wWDP();
        }

        /// <summary>
        /// Runs when an edit committed by this panel later raises Changed. It passes a fixed string
        /// through fxV().oCvv and switches ShowRepeaterStyleEditor on, so the repeater style editor
        /// is shown again.
        /// </summary>
        private void OnEditRestored(object sender, EventArgs e)
        {
            Client.fxV().oCvv(wxDc.FxDB.bJku(7994));
            Client.DCA6().ShowRepeaterStyleEditor.Info.Value = true;
        }

        private void OnEditFinished(object sender, EventArgs e)
        {
            CommitEdit();
        }

        /// <summary>
        /// Performs a one-shot edit: begin, apply and commit in a single call, so each toggle
        /// becomes its own committed edit. It does nothing while isUpdating is set, for example
        /// when a toggle handler fires because RefreshFromRepeater changed a control's state.
        /// </summary>
        private void ApplyEdit(Lg5.Ogg change, bool clearCache = false, bool refreshEditor = false)
        {
            if (isUpdating)
            {
                return;
            }

            BeginEdit();
            ApplyChange(change, clearCache, refreshEditor);
            CommitEdit();
        }

        /// <summary>
        /// Applies one change delegate to the open edit and pushes the resulting style to the
        /// repeater. Number boxes call it on every value change between focus gain and focus loss,
        /// and pickers call it on every preview.
        /// </summary>
        private void ApplyChange(Lg5.Ogg change, bool clearCache = false, bool refreshEditor = false)
        {
            if (isUpdating)
            {
                return;
            }

            // If no edit is open, for example when a value changes without a prior focus or popup
            // event, the change goes through ApplyEdit. ApplyEdit opens an edit, re-enters here
            // with styleEdit set, and commits at once. The re-entry cannot loop, because styleEdit
            // is non-null by then.
            if (styleEdit == null)
            {
                ApplyEdit(change, clearCache, refreshEditor);
                return;
            }

            // These two calls run on every applied change, not once per edit, so each preview
            // inside one open edit repeats them.
            styleEdit.Jvyz();
            Repeater.InvalidateArea();
            // isUpdating is set for this scope through SetUpdatingWhileApplying. This stops the
            // delegate's own control writes (such as wrapBox.Value in OnWrapToggled) from
            // re-entering ApplyChange through the box's change handler. It also stops a style
            // change raised by SetRepeaterStyle from refreshing the controls in the middle of the
            // edit.
            using (Disposables.DisposableAction scope = Disposables.DisposableAction.Guard(SetUpdatingWhileApplying, isUpdating))
            {
                change();
                // The whole style list is rebuilt from styleChain against the repeater's chain and
                // set in one call, not just the single property the delegate touched.
                List<dxd7.PropertyValue> style = styleChain.GetEdit<Wxxr.ExxI>((nxxY.StyleStack<Wxxr.ExxI>)Repeater.RepeaterChain);
                Repeater.SetRepeaterStyle(style);
            }

            // Padding, spacing, orientation, wrap and pagination changes pass true here. Color,
            // border and corner radius changes leave the evaluation cache as it is.
            if (clearCache)
            {
                Repeater.ClearEvalCacheAllKeys();
            }

            // Only fill and back color previews request this refresh, and it runs only when
            // Client.cCAx() is a zYA.yYH.
            if (refreshEditor && Client.cCAx() is zYA.yYH)
            {
                Client.Editor.UMUt(false);
            }
            // Called after every applied change, with an empty Qxqy array.
            Repeater.D0ht(Array.Empty<gxqi.Qxqy>());
        }

        private global::Quaratia.Platform.CollapsibleHeaderPanel CreateFillSection()
        {
            // The fill picker's PopupOpening, FillPreviewChanged and Changed events are the begin,
            // apply and commit steps of one fill edit.
            fillColorPicker = new Wire.ColorPickerWire((GxQJ.NxQk)hxuX.Dxup.VWuF(), uvO.Hv0.fill_color_12, Quaratia.Platform.ControlSize.RegularWide, false);
            fillColorPicker.AllowOpacity = true;
            fillColorPicker.FillType = Quaratia.Constants.PName.FILL;

            fillColorPicker.PopupOpening += OnFillColorOpening;
            fillColorPicker.FillPreviewChanged += OnFillColorChanged;
            fillColorPicker.Changed += OnEditFinished;

            return wuW.NuD.ptIB(wxDc.FxDB.bJku(55038), wxDc.FxDB.bJku(55050), fillColorPicker.Editor, null, null);
        }

        private void OnFillColorOpening(object sender, EventArgs e)
        {
            // Loads the chain's current fill into the picker first, then opens the edit that the
            // preview changes will go into.
            fillColorPicker.ApplyValue(Repeater.RepeaterChain.FillProperty());
            BeginEdit();
        }

        private void OnFillColorChanged(object sender, S2p.ValueEventArgs<GxQJ.NxQk> e)
        {
            // Each preview is applied live with refreshEditor set, so the client editor refresh in
            // ApplyChange may run.
            ApplyChange(delegate
            {
                styleChain.UmOc(e.Value);
            }, false, true);
        }

        private GnV.JnP CreateBorderRow()
        {
            // The border width box accepts 0 to 10000. It shares one row with the border color
            // picker and the line style dropdown.
            borderWidthBox = Ata8(0L, 10000L, 30.0, null);
            borderWidthBox.GotFocus += OnEditStarting;
            borderWidthBox.pvXv(OnBorderWidthChanged);
            borderWidthBox.LostFocus += OnEditFinished;

            borderColorPicker = new Wire.ColorPickerWire((GxQJ.NxQk)hxuX.Dxup.VWuF(), uvO.Hv0.pencil_with_knockout, Quaratia.Platform.ControlSize.RegularWide, false);
            borderColorPicker.AllowOpacity = true;
            borderColorPicker.FillType = Quaratia.Constants.PName.BORDER_FILL;

            borderColorPicker.PopupOpening += OnBorderColorOpening;
            borderColorPicker.FillPreviewChanged += OnBorderColorChanged;
            borderColorPicker.Changed += OnEditFinished;

            borderStyleDropdown = PropertyPanels.PropertiesEditor.CreateLineStyleCombo(true, true);
            // The dropdown has three hooks: edit start (ws17), live selection change (Ds1Q) and
            // commit (Os1F).
            borderStyleDropdown.ws17(OnEditStarting);
            borderStyleDropdown.Ds1Q(OnBorderStyleChanged);
            borderStyleDropdown.Os1F(OnBorderStyleCommitted);

            return wuW.NuD.TtIa(borderColorPicker.Editor, borderWidthBox, borderStyleDropdown, null, null);
        }

        private void OnBorderWidthChanged(object sender, EventArgs e)
        {
            ApplyChange(ApplyBorderWidth);
        }

        private void OnBorderColorOpening(object sender, EventArgs e)
        {
            // The picker is loaded inside an isUpdating scope. Any preview event that ApplyValue
            // raises therefore hits ApplyChange's early return, instead of opening and committing
            // an edit of its own. BeginEdit runs only after the scope has ended.
            using (Disposables.DisposableAction scope = Disposables.DisposableAction.Guard(SetUpdatingWhileBorderRefresh, isUpdating))
            {
                borderColorPicker.ApplyValue(Repeater.RepeaterChain.BorderFillProperty());
            }
            BeginEdit();
        }

        private void OnBorderColorChanged(object sender, S2p.ValueEventArgs<GxQJ.NxQk> e)
        {
            // Border color previews use the default flags: no cache clear and no editor refresh.
            ApplyChange(delegate
            {
                styleChain.emO8(e.Value);
            });
        }

        /// <summary>
        /// Live preview of the dropdown's current entry, read through dski, applied into the edit
        /// opened by ws17.
        /// </summary>
        private void OnBorderStyleChanged(object sender, EventArgs e)
        {
            ApplyChange(ApplyBorderStyle);
        }

        /// <summary>
        /// Applies the committed entry, read through sskJ, and then closes the edit, so the final
        /// choice is the value that gets committed.
        /// </summary>
        private void OnBorderStyleCommitted(object sender, EventArgs e)
        {
            ApplyChange(ApplyCommittedBorderStyle);
            CommitEdit();
        }

        private void CreateCornerRadiusBox()
        {
            // Follows the same focus-driven begin, apply and commit pattern as the other boxes,
            // with a range of 0 to 10000 and a width of 32.
            HtiE = Ata8(0L, 10000L, 32.0, null);
            HtiE.GotFocus += OnEditStarting;
            HtiE.pvXv(OnCornerRadiusChanged);
            HtiE.LostFocus += OnEditFinished;
        }

        private void OnCornerRadiusChanged(object sender, EventArgs e)
        {
            ApplyChange(ApplyCornerRadius);
        }

        private global::Quaratia.Platform.CollapsibleHeaderPanel CreatePaddingRow()
        {
            // Four boxes in left, top, right, bottom order. Each accepts 0 to 10000, is 29 wide,
            // and has its own begin, apply and commit handlers.
            paddingLeftBox = Ata8(0L, 10000L, 29.0, null);
            paddingLeftBox.GotFocus += OnEditStarting;
            paddingLeftBox.pvXv(OnPaddingLeftChanged);
            paddingLeftBox.LostFocus += OnEditFinished;

            paddingTopBox = Ata8(0L, 10000L, 29.0, null);
            paddingTopBox.GotFocus += OnEditStarting;
            paddingTopBox.pvXv(OnPaddingTopChanged);
            paddingTopBox.LostFocus += OnEditFinished;

            paddingRightBox = Ata8(0L, 10000L, 29.0, null);
            paddingRightBox.GotFocus += OnEditStarting;
            paddingRightBox.pvXv(OnPaddingRightChanged);
            paddingRightBox.LostFocus += OnEditFinished;

            paddingBottomBox = Ata8(0L, 10000L, 29.0, null);
            paddingBottomBox.GotFocus += OnEditStarting;
            paddingBottomBox.pvXv(OnPaddingBottomChanged);
            paddingBottomBox.LostFocus += OnEditFinished;

            return wuW.NuD.TtIv(paddingLeftBox, paddingTopBox, paddingRightBox, paddingBottomBox);
        }

        /// <summary>
        /// Builds a number box with the given bounds, width and tooltip; minimum goes to jvpI and
        /// maximum to gvpC. Only the border width, corner radius and padding boxes use it. The
        /// spacing, wrap and pagination boxes are built by hand and set only a minimum.
        /// </summary>
        protected static R0q.G07 Ata8(long minimum, long maximum, double width, string toolTip = null)
        {
            R0q.G07 obj = new R0q.G07(true);
            obj.nvLH(Quaratia.Platform.ControlSize.Regular);
            obj.jvpI(minimum);
            obj.gvpC(maximum);
            obj.Width = width;
            obj.cvjU(false);
            obj.Jvje(false);
            obj.ToolTip = toolTip;

            return obj;
        }

        private void OnPaddingLeftChanged(object sender, EventArgs e)
        {
            // Every applied padding value also clears the repeater's evaluation cache.
            ApplyChange(ApplyPaddingLeft, true);
        }
        private void OnPaddingTopChanged(object sender, EventArgs e)
        {
            ApplyChange(ApplyPaddingTop, true);
        }
        private void OnPaddingRightChanged(object sender, EventArgs e)
        {
            ApplyChange(ApplyPaddingRight, true);
        }
        private void OnPaddingBottomChanged(object sender, EventArgs e)
        {
            ApplyChange(ApplyPaddingBottom, true);
        }

        private global::Quaratia.Platform.CollapsibleHeaderPanel CreateLayoutSection()
        {
            // Builds three stacked rows: the orientation options, the spacing row, and the wrap
            // check box with its count.
            global::Quaratia.Platform.CollapsibleHeaderPanel section = new global::Quaratia.Platform.CollapsibleHeaderPanel(hVv.VV2.DT1g(wxDc.FxDB.bJku(55084)), wxDc.FxDB.bJku(55100), false, false, -1.0, false);

            VnM.jni orientationRow = new VnM.jni(true, 0.0, true, (IEnumerable<GnV.JnP>)null);
            orientationRow.Vertical = false;

            verticalOption = new ctw.ltn("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            verticalOption.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(55116));
            verticalOption.Uv6v(Quaratia.Platform.ControlSize.Small);

            horizontalOption = new ctw.ltn("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            horizontalOption.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(55136));
            horizontalOption.Uv6v(Quaratia.Platform.ControlSize.Small);

            // Vertical is selected before OnOrientationChanged is attached to the group, so this
            // default does not start an edit.
            verticalOption.Selected = true;

            VnM.jni orientationOptions = new VnM.jni(true, 0.0, true, (IEnumerable<GnV.JnP>)null);
            orientationOptions.Vertical = false;
            orientationOptions.zsCZ(34.0);
            orientationOptions.AddControls(new GnV.JnP[] { verticalOption, horizontalOption });

            x0G.g08 orientationGroup = new x0G.g08();
            orientationGroup.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fill;
            orientationGroup.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Center;
            orientationGroup.AddControl(orientationOptions, true);
            // Orientation changes are reported by the group, not by each option.
            orientationGroup.cvXz(OnOrientationChanged);

            orientationRow.AddControl(orientationGroup, true);

            GnV.JnP spacingRow = CreateSpacingRow();

            wrapCheckBox = new Htz.utm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            wrapCheckBox.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(55160));
            wrapCheckBox.Uv6v(Quaratia.Platform.ControlSize.Small);
            wrapCheckBox.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(55186));
            wrapCheckBox.Av6m(OnWrapToggled);

            wrapLabel = new V0H.TextLabel(hVv.VV2.DT1g(wxDc.FxDB.bJku(55248)), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Micro, true);
            wrapLabel.Margin = new global::Quaratia.RectD(0.0, 0.0, 2.0, 0.0);

            // The wrap count box gets a minimum of 1 and no maximum. Like its label, it starts
            // inactive to match the unchecked wrap box.
            wrapBox = new R0q.G07(true);
            wrapBox.Width = 29.0;
            wrapBox.hvp5(true);
            wrapBox.jvpI(1.0);
            wrapBox.nvLH(Quaratia.Platform.ControlSize.Regular);

            wrapLabel.SetActive(false);
            wrapBox.SetActive(false);

            wrapBox.GotFocus += OnEditStarting;
            wrapBox.pvXv(OnWrapCountChanged);
            wrapBox.LostFocus += OnEditFinished;

            VnM.jni wrapCountRow = new VnM.jni(false, 0.0, true, (IEnumerable<GnV.JnP>)null);
            wrapCountRow.AddControls(new GnV.JnP[] { wrapLabel, wrapBox });

            VnM.jni wrapRow = new VnM.jni(false, 30.0, true, (IEnumerable<GnV.JnP>)null);
            wrapRow.Margin = new global::Quaratia.RectD(0.0, 0.0, 0.0, 15.0);
            wrapRow.AddControls(new GnV.JnP[] { wrapCheckBox, wrapCountRow });

            VnM.jni layoutPanel = new VnM.jni(true, 0.0, true, (IEnumerable<GnV.JnP>)null);
            layoutPanel.zsCZ(7.0);
            layoutPanel.Width = 230.0;
            layoutPanel.Margin = new global::Quaratia.RectD(15.0, 0.0, 15.0, 0.0);
            layoutPanel.AddControls(new GnV.JnP[]
            {
                new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Start, Quaratia.Platform.LayoutAlignment.Center, default(global::Quaratia.RectD)) { Content = orientationRow },
                new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Start, Quaratia.Platform.LayoutAlignment.Center, default(global::Quaratia.RectD)) { Content = spacingRow },
                new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Start, Quaratia.Platform.LayoutAlignment.Center, default(global::Quaratia.RectD)) { Content = wrapRow }
            });

            section.PEC(new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Fill, Quaratia.Platform.LayoutAlignment.Center, default(global::Quaratia.RectD)) { Content = layoutPanel });

            return section;
        }

        private void OnOrientationChanged(object sender, EventArgs e)
        {
            // Compares the group's selected option with verticalOption by reference; any other
            // selection counts as horizontal. The wrap label switches its text for the new
            // orientation, and the spacing rows are updated before the one-shot edit sets Vertical
            // with a cache clear.
            bool vertical = (object)((x0G.g08)sender).xvXp() == verticalOption;
            wrapLabel.Text = vertical
                ? hVv.VV2.DT1g(wxDc.FxDB.bJku(55248))
                : hVv.VV2.DT1g(wxDc.FxDB.bJku(55278));
            UpdateSpacingRows();
            ApplyEdit(delegate
            {
                styleChain.Vertical = vertical;
            }, true);
        }

        private void OnWrapToggled(object sender, EventArgs e)
        {
            // Visibility changes before the edit. Turning wrap on always writes 5 to both
            // styleChain.Wrap and the box, replacing any earlier count. Turning it off stores -1
            // and empties the box. Both box writes run inside ApplyChange's isUpdating scope, so
            // OnWrapCountChanged returns without applying them a second time.
            bool visible = wrapCheckBox.Selected;
            wrapLabel.SetActive(visible);
            wrapBox.SetActive(visible);
            UpdateSpacingRows();
            ApplyEdit(delegate
            {
                if (!visible)
                {
                    styleChain.Wrap = -1;
                    wrapBox.Text = "";
                }
                else
                {
                    styleChain.Wrap = 5;
                    wrapBox.Value = 5;
                }
            }, true);
        }

        /// <summary>
        /// With wrap on, both spacing rows are active. Without wrap, only the row for the current
        /// orientation is active. Example: horizontal with wrap unchecked leaves
        /// horizontalSpacingRow active and verticalSpacingRow inactive.
        /// </summary>
        private void UpdateSpacingRows()
        {
            bool vertical = verticalOption.Selected;
            if (wrapCheckBox.Selected)
            {
                verticalSpacingRow.SetActive(true);
                horizontalSpacingRow.SetActive(true);
            }
            else
            {
                horizontalSpacingRow.SetActive(!vertical);
                verticalSpacingRow.SetActive(vertical);
            }
        }

        private void OnWrapCountChanged(object sender, EventArgs e)
        {
            // Count edits reach the style only while wrap is checked, so a cleared or hidden box
            // cannot overwrite the -1 that turns wrap off.
            if (wrapCheckBox.Selected)
            {
                ApplyChange(ApplyWrap, true);
            }
        }

        private global::Quaratia.Platform.CollapsibleHeaderPanel CreateStyleSection()
        {
            // The back color and alternate color pickers share one row of height sectionRowHeight.
            // The alternate color check box sits in a row below them.
            global::Quaratia.Platform.CollapsibleHeaderPanel section = new global::Quaratia.Platform.CollapsibleHeaderPanel(hVv.VV2.DT1g(wxDc.FxDB.bJku(55308)).ToUpper(), wxDc.FxDB.bJku(55344), false, false, -1.0, false);

            VnM.jni colorRow = new VnM.jni(true, 0.0, true, (IEnumerable<GnV.JnP>)null);
            colorRow.Vertical = false;
            colorRow.Height = sectionRowHeight;
            colorRow.zsCZ(86.0);
            colorRow.Width = 230.0;
            colorRow.Margin = new global::Quaratia.RectD(15.0, 0.0, 15.0, 0.0);

            backColorPicker = new Wire.ColorPickerWire((GxQJ.NxQk)hxuX.Dxup.VWuF(), uvO.Hv0.fill_color_12, Quaratia.Platform.ControlSize.RegularWide, false);
            backColorPicker.AllowOpacity = true;
            backColorPicker.FillType = Quaratia.Constants.PName.FILL;
            backColorPicker.PopupOpening += OnBackColorOpening;
            backColorPicker.FillPreviewChanged += OnBackColorChanged;
            backColorPicker.Changed += OnEditFinished;

            altColorPicker = new Wire.ColorPickerWire((GxQJ.NxQk)hxuX.Dxup.VWuF(), uvO.Hv0.fill_color_12, Quaratia.Platform.ControlSize.RegularWide, false);
            // The alternate picker starts inactive and becomes active only when its check box is
            // selected.
            altColorPicker.Editor.SetActive(false);
            altColorPicker.AllowOpacity = true;
            altColorPicker.FillType = Quaratia.Constants.PName.FILL;
            altColorPicker.PopupOpening += OnAltColorOpening;
            altColorPicker.FillPreviewChanged += OnAltColorChanged;
            altColorPicker.Changed += OnEditFinished;

            altColorCheckBox = new Htz.utm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            altColorCheckBox.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(55376));
            altColorCheckBox.Uv6v(Quaratia.Platform.ControlSize.Small);
            altColorCheckBox.Qs8T(true);
            altColorCheckBox.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(55398));
            altColorCheckBox.Av6m(OnAltColorToggled);

            VnM.jni toggleRow = new VnM.jni(true, 0.0, true, (IEnumerable<GnV.JnP>)null);
            toggleRow.Vertical = false;
            toggleRow.Width = 230.0;
            toggleRow.Margin = new global::Quaratia.RectD(140.0, 0.0, 15.0, 12.0);
            toggleRow.AddControl(altColorCheckBox, true);

            colorRow.AddControls(new GnV.JnP[] { backColorPicker.Editor, altColorPicker.Editor });

            VnM.jni stylePanel = new VnM.jni(true, 0.0, true, (IEnumerable<GnV.JnP>)null);
            stylePanel.zsCZ(10.0);
            stylePanel.Width = 260.0;
            stylePanel.AddControls(new GnV.JnP[]
            {
                new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Start, Quaratia.Platform.LayoutAlignment.Center, default(global::Quaratia.RectD)) { Content = colorRow },
                new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Start, Quaratia.Platform.LayoutAlignment.Center, default(global::Quaratia.RectD)) { Content = toggleRow }
            });

            section.PEC(new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Fill, Quaratia.Platform.LayoutAlignment.Center, default(global::Quaratia.RectD)) { Content = stylePanel });

            return section;
        }

        private void OnBackColorOpening(object sender, EventArgs e)
        {
            // The picker is loaded under isUpdating for the same reason as the border color
            // picker; the edit opens afterwards.
            using (Disposables.DisposableAction scope = Disposables.DisposableAction.Guard(SetUpdatingWhileBackColorRefresh, isUpdating))
            {
                backColorPicker.ApplyValue(Repeater.RepeaterChain.ItemBackColorProperty());
            }
            BeginEdit();
        }

        private void OnBackColorChanged(object sender, S2p.ValueEventArgs<GxQJ.NxQk> e)
        {
            // Like fill previews, back color previews ask ApplyChange for an editor refresh.
            ApplyChange(delegate
            {
                styleChain.HmRv(e.Value);
            }, false, true);
        }

        private void OnAltColorToggled(object sender, EventArgs e)
        {
            // Shows or hides the alternate picker, then records the flag through SmRW as a
            // separate committed edit. The stored alternate color itself is left unchanged.
            bool enabled = altColorCheckBox.Selected;
            altColorPicker.Editor.SetActive(enabled);
            ApplyEdit(delegate
            {
                styleChain.SmRW(enabled);
            });
        }

        private void OnAltColorOpening(object sender, EventArgs e)
        {
            using (Disposables.DisposableAction scope = Disposables.DisposableAction.Guard(SetUpdatingWhileAltColorRefresh, isUpdating))
            {
                altColorPicker.ApplyValue(Repeater.RepeaterChain.ItemAltColorProperty());
            }
            BeginEdit();
        }

        private void OnAltColorChanged(object sender, S2p.ValueEventArgs<GxQJ.NxQk> e)
        {
            ApplyChange(delegate
            {
                styleChain.ImRu(e.Value);
            });
        }

        private global::Quaratia.Platform.CollapsibleHeaderPanel CreatePaginationSection()
        {
            // Builds a check box row above a grid holding the items-per-page and start-page label
            // and box pairs.
            global::Quaratia.Platform.CollapsibleHeaderPanel section = new global::Quaratia.Platform.CollapsibleHeaderPanel(hVv.VV2.DT1g(wxDc.FxDB.bJku(55460)), wxDc.FxDB.bJku(55484), false, false, -1.0, false);

            VnM.jni toggleRow = new VnM.jni(true, 0.0, true, (IEnumerable<GnV.JnP>)null);
            toggleRow.Vertical = false;
            toggleRow.Width = 230.0;
            toggleRow.Margin = new global::Quaratia.RectD(0.0, 0.0, 0.0, 0.0);

            paginationCheckBox = new Htz.utm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            paginationCheckBox.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(55508));
            paginationCheckBox.Uv6v(Quaratia.Platform.ControlSize.Small);
            paginationCheckBox.Av6m(OnPaginationToggled);

            toggleRow.AddControl(paginationCheckBox, true);

            global::MelsaVan.Models.Grid.GridTrackSizeList pageGrid = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            pageGrid.Width = 230.0;
            pageGrid.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            // The grid gets one Fit track and five tracks of Fit, Fit, OneProportion, Fit, Fit.
            // The empty GnV.JnP added in third place takes the proportional middle slot between
            // the two pairs.
            pageGrid.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            pageGrid.Margin = new global::Quaratia.RectD(0.0, 0.0, 0.0, 12.0);

            string itemsPerPageTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(55540));

            itemsPerPageLabel = new V0H.TextLabel(hVv.VV2.DT1g(wxDc.FxDB.bJku(55620)), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Micro, true);
            itemsPerPageLabel.Margin = new global::Quaratia.RectD(0.0, 0.0, 4.0, 0.0);
            itemsPerPageLabel.ToolTip = itemsPerPageTip;

            // Both page boxes get a minimum of 1 and start inactive, like their labels, to match
            // the unchecked pagination box.
            itemsPerPageBox = new R0q.G07(true);
            itemsPerPageBox.MinimumWidth = 30.0;
            itemsPerPageBox.hvp5(true);
            itemsPerPageBox.jvpI(1.0);
            itemsPerPageBox.nvLH(Quaratia.Platform.ControlSize.Regular);
            itemsPerPageBox.ToolTip = itemsPerPageTip;

            itemsPerPageLabel.SetActive(false);
            itemsPerPageBox.SetActive(false);

            itemsPerPageBox.GotFocus += OnEditStarting;
            itemsPerPageBox.pvXv(OnItemsPerPageChanged);
            itemsPerPageBox.LostFocus += OnEditFinished;

            string startPageTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(55652));

            startPageLabel = new V0H.TextLabel(hVv.VV2.DT1g(wxDc.FxDB.bJku(55710)), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Micro, true);
            startPageLabel.Margin = new global::Quaratia.RectD(0.0, 0.0, 4.0, 0.0);
            startPageLabel.ToolTip = startPageTip;

            startPageBox = new R0q.G07(true);
            startPageBox.MinimumWidth = 30.0;
            startPageBox.hvp5(true);
            startPageBox.jvpI(1.0);
            startPageBox.nvLH(Quaratia.Platform.ControlSize.Regular);
            startPageBox.ToolTip = startPageTip;

            startPageLabel.SetActive(false);
            startPageBox.SetActive(false);

            startPageBox.GotFocus += OnEditStarting;
            startPageBox.pvXv(OnStartPageChanged);
            startPageBox.LostFocus += OnEditFinished;

            pageGrid.AddControls(new GnV.JnP[] { itemsPerPageLabel, itemsPerPageBox, new GnV.JnP(), startPageLabel, startPageBox });

            VnM.jni paginationPanel = new VnM.jni(true, 0.0, true, (IEnumerable<GnV.JnP>)null);
            paginationPanel.zsCZ(10.0);
            paginationPanel.Width = 230.0;
            paginationPanel.Margin = new global::Quaratia.RectD(15.0, 0.0, 15.0, 0.0);
            paginationPanel.AddControls(new GnV.JnP[]
            {
                new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Start, Quaratia.Platform.LayoutAlignment.Center, default(global::Quaratia.RectD)) { Content = toggleRow },
                pageGrid
            });

            section.PEC(new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Fill, Quaratia.Platform.LayoutAlignment.Center, default(global::Quaratia.RectD)) { Content = paginationPanel });

            return section;
        }

        private void OnPaginationToggled(object sender, EventArgs e)
        {
            // Turning pagination off passes -1 to HmRO, resets StartPage to 1 and empties both
            // boxes. Turning it on passes 50 to HmRO and shows 50 and 1 in the boxes. The box
            // writes run under isUpdating, so their change handlers do not apply them again.
            bool visible = paginationCheckBox.Selected;
            itemsPerPageLabel.SetActive(visible);
            itemsPerPageBox.SetActive(visible);
            startPageLabel.SetActive(visible);
            startPageBox.SetActive(visible);
            ApplyEdit(delegate
            {
                if (!visible)
                {
                    styleChain.HmRO(-1);
                    styleChain.StartPage = 1;
                    itemsPerPageBox.Text = "";
                    startPageBox.Text = "";
                }
                else
                {
                    styleChain.HmRO(50);
                    itemsPerPageBox.Value = 50;
                    startPageBox.Value = 1.0;
                }
            }, true);
        }

        private void OnItemsPerPageChanged(object sender, EventArgs e)
        {
            // Same rule as the wrap count: the value is ignored while pagination is unchecked.
            if (paginationCheckBox.Selected)
            {
                ApplyChange(ApplyItemsPerPage, true);
            }
        }

        private void OnStartPageChanged(object sender, EventArgs e)
        {
            if (paginationCheckBox.Selected)
            {
                ApplyChange(ApplyStartPage, true);
            }
        }

        private GnV.JnP CreateSpacingRow()
        {
            // Builds the spacing row. Both spacing boxes have a minimum of 0, and each is paired
            // with its label by Jqt.Jqv.otka into a grid row.
            VnM.jni spacingRow = new VnM.jni(true, 0.0, true, (IEnumerable<GnV.JnP>)null);
            spacingRow.Vertical = false;
            spacingRow.zsCZ(22.0);

            verticalSpacingBox = new R0q.G07(true);
            verticalSpacingBox.Width = 29.0;
            verticalSpacingBox.hvp5(true);
            verticalSpacingBox.jvpI(0.0);
            verticalSpacingBox.nvLH(Quaratia.Platform.ControlSize.Regular);

            verticalSpacingBox.GotFocus += OnEditStarting;
            verticalSpacingBox.pvXv(OnVerticalSpacingChanged);
            verticalSpacingBox.LostFocus += OnEditFinished;

            horizontalSpacingBox = new R0q.G07(true);
            horizontalSpacingBox.Width = 29.0;
            horizontalSpacingBox.hvp5(true);
            horizontalSpacingBox.jvpI(0.0);
            horizontalSpacingBox.nvLH(Quaratia.Platform.ControlSize.Regular);

            horizontalSpacingBox.GotFocus += OnEditStarting;
            horizontalSpacingBox.pvXv(OnHorizontalSpacingChanged);
            horizontalSpacingBox.LostFocus += OnEditFinished;

            horizontalSpacingRow = Jqt.Jqv.otka(hVv.VV2.DT1g(wxDc.FxDB.bJku(55740)), horizontalSpacingBox, 2, Quaratia.Platform.ControlSize.Micro);
            // The horizontal row starts inactive and the vertical row active. This matches what
            // UpdateSpacingRows produces for the default of vertical orientation without wrap.
            horizontalSpacingRow.SetActive(false);

            verticalSpacingRow = Jqt.Jqv.otka(hVv.VV2.DT1g(wxDc.FxDB.bJku(55772)), verticalSpacingBox, 2, Quaratia.Platform.ControlSize.Micro);
            verticalSpacingRow.SetActive(true);

            spacingRow.AddControls(new GnV.JnP[] { verticalSpacingRow, horizontalSpacingRow });

            return spacingRow;
        }

        private void OnVerticalSpacingChanged(object sender, EventArgs e)
        {
            ApplyChange(ApplyVerticalSpacing, true);
        }
        private void OnHorizontalSpacingChanged(object sender, EventArgs e)
        {
            ApplyChange(ApplyHorizontalSpacing, true);
        }

        /// <summary>
        /// Copies every repeater style value into its control inside an isUpdating scope. It
        /// returns at once while a change is being applied, so the repeater's style change event
        /// cannot overwrite the controls during an edit. Handlers that fire from these writes still
        /// update visibility, because they do so before calling ApplyEdit, and ApplyEdit then
        /// returns without editing.
        /// </summary>
        private void RefreshFromRepeater()
        {
            if (isUpdating)
            {
                return;
            }

            using (Disposables.DisposableAction scope = Disposables.DisposableAction.Guard(SetUpdatingWhileRefreshing, isUpdating))
            {
                borderColorPicker.Fill = Repeater.BorderColor;
                borderWidthBox.Value = Repeater.BorderWidth;
                // The repeater's BorderStyle is mapped through LimitedLineStyles by GT4Z before
                // the dropdown receives it. When a border style is applied, the dropdown's value
                // is mapped back with uT4I.
                borderStyleDropdown.Fsku(Wgh.zgc.GT4Z<Quaratia.Platform.LineStyle>(PropertyPanels.PropertiesEditor.LimitedLineStyles, Repeater.BorderStyle));
                HtiE.Value = Repeater.CornerRadius;
                // The fill picker shows RepeaterBackColor, while the style section's back picker
                // shows BackColor.
                fillColorPicker.Fill = Repeater.RepeaterBackColor;
                paddingLeftBox.Value = Repeater.PaddingLeft;
                paddingTopBox.Value = Repeater.PaddingTop;
                paddingRightBox.Value = Repeater.PaddingRight;
                paddingBottomBox.Value = Repeater.PaddingBottom;

                if (Repeater.Vertical)
                {
                    verticalOption.Selected = true;
                }
                else
                {
                    horizontalOption.Selected = true;
                }

                // -1 means no wrap. Any other value checks the box and shows the count; for
                // example, Wrap 3 gives a checked box showing 3. With -1 the box keeps whatever
                // value it had before.
                if (Repeater.Wrap != -1)
                {
                    wrapCheckBox.Selected = true;
                    wrapBox.Value = Repeater.Wrap;
                }
                else
                {
                    wrapCheckBox.Selected = false;
                }

                // ItemsPerPage follows the same rule: -1 means off, and any other value checks the
                // box and fills both page boxes from the repeater.
                if (Repeater.ItemsPerPage != -1)
                {
                    paginationCheckBox.Selected = true;
                    itemsPerPageBox.Value = Repeater.ItemsPerPage;
                    startPageBox.Value = Repeater.StartPage;
                }
                else
                {
                    paginationCheckBox.Selected = false;
                }

                backColorPicker.Fill = Repeater.BackColor;
                altColorCheckBox.Selected = Repeater.HasAltColor;
                altColorPicker.Fill = Repeater.AltColor;
                verticalSpacingBox.Value = Repeater.VerticalSpacing;
                horizontalSpacingBox.Value = Repeater.HorizontalSpacing;
            }
        }

        /// <summary>
        /// Setter used by ApplyChange's scope. This and the other SetUpdatingWhile methods each
        /// only assign isUpdating, one per place a scope is opened.
        /// </summary>
        private void SetUpdatingWhileApplying(bool value)
        {
            isUpdating = value;
        }

        /// <summary>
        /// Each Apply delegate reads its control's value at the moment ApplyChange runs it.
        /// </summary>
        private void ApplyBorderWidth()
        {
            styleChain.BorderWidth = borderWidthBox.Value;
        }

        private void SetUpdatingWhileBorderRefresh(bool value)
        {
            isUpdating = value;
        }

        private void ApplyBorderStyle()
        {
            // Reads the dropdown's live entry through dski, unlike the committed variant below,
            // which reads sskJ.
            styleChain.nmOV(Wgh.zgc.uT4I<Quaratia.Platform.LineStyle>(PropertyPanels.PropertiesEditor.LimitedLineStyles, borderStyleDropdown.dski()));
        }

        private void ApplyCommittedBorderStyle()
        {
            styleChain.nmOV(Wgh.zgc.uT4I<Quaratia.Platform.LineStyle>(PropertyPanels.PropertiesEditor.LimitedLineStyles, borderStyleDropdown.sskJ()));
        }

        private void ApplyCornerRadius()
        {
            styleChain.CornerRadius = HtiE.Value;
        }

        private void ApplyPaddingLeft()
        {
            styleChain.PaddingLeft = paddingLeftBox.Value;
        }

        private void ApplyPaddingTop()
        {
            styleChain.PaddingTop = paddingTopBox.Value;
        }

        private void ApplyPaddingRight()
        {
            styleChain.PaddingRight = paddingRightBox.Value;
        }

        private void ApplyPaddingBottom()
        {
            styleChain.PaddingBottom = paddingBottomBox.Value;
        }

        private void ApplyWrap()
        {
            // The cast to int drops any fraction; for example, 2.7 becomes 2.
            styleChain.Wrap = (int)wrapBox.Value;
        }

        private void SetUpdatingWhileBackColorRefresh(bool value)
        {
            isUpdating = value;
        }

        private void SetUpdatingWhileAltColorRefresh(bool value)
        {
            isUpdating = value;
        }

        private void ApplyItemsPerPage()
        {
            // HmRO receives the items-per-page count, truncated to an int in the same way as the
            // wrap count.
            styleChain.HmRO((int)itemsPerPageBox.Value);
        }

        private void ApplyStartPage()
        {
            // The start page is also truncated to an int before it is stored.
            styleChain.StartPage = (int)startPageBox.Value;
        }

        private void ApplyVerticalSpacing()
        {
            // Vertical spacing goes through jmRy as the box's double value, with no cast.
            styleChain.jmRy(verticalSpacingBox.Value);
        }

        private void ApplyHorizontalSpacing()
        {
            // Horizontal spacing goes through SmRt as the box's double value, with no cast.
            styleChain.SmRt(horizontalSpacingBox.Value);
        }

        private void SetUpdatingWhileRefreshing(bool value)
        {
            isUpdating = value;
        }
    }
}
