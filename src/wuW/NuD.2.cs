using System;
using System.Collections.Generic;

namespace wuW {
    public partial class NuD : Jqt.Jqv {
        /// <summary>
        /// Handler for a check box: it sends the box's Selected state through ApplyToObjects to
        /// every InlineFrame that otI6 returns, and the setter stores the inverse of that state in
        /// ShowBorder.
        /// </summary>
        private void OnScrollBarsToggled(object sender, EventArgs e) {
            // While isUpdating is set, change events are ignored so that filling controls from the model
            // does not write values back to the objects.
            if (isUpdating) {
                return;
            }

            // The cast throws an InvalidCastException if the handler is attached to anything other
            // than an Htz.utm.
            var checkBox = (Htz.utm)sender;
            // The getter lets the editor operation read each object's current value beside the new
            // one. The check box reads the other way round from ShowBorder: checked means no border.
            this.ApplyToObjects(this.otI6(), checkBox.Selected, frame => !frame.ShowBorder, (frame, value) => {
                frame.ShowBorder = !value;
            });
        }
        /// <summary>
        /// Sends the combo box choice, as a FrameScrollBars value, to gM2.bM9.UyWy under the same
        /// key expression that the two preview handlers use.
        /// </summary>
        private void OnScrollBarsModeChanged(object sender, EventArgs e) {
            if (isUpdating) {
                return;
            }

            var comboBox = (Qf6.QfZ)sender;
            // The selected index is shifted up by one before the cast, so index 0 becomes
            // FrameScrollBars value 1. For example, index 2 is passed as (FrameScrollBars)3, so
            // the combo box items must stay in step with the enum order.
            gM2.bM9.UyWy(Wgh.zgc.WTqS<string>(wxDc.FxDB.bJku(16360)), (Quaratia.DocumentModel.Objects.FrameScrollBars)(comboBox.sskJ() + 1));
        }
        /// <summary>
        /// Builds a vertical stack that holds the preview type combo box and the custom preview
        /// row. Both controls are kept in the fields Mtl2 and wtlf because the change handlers
        /// below read them later.
        /// </summary>
        private GnV.JnP CreatePreviewSection() {
            var previewCombo = new Qf6.QfZ();
            previewCombo.ksk8(Quaratia.Platform.ControlSize.Small);
            previewCombo.zskA(false);
            previewCombo.ys3i(true);
            previewCombo.Cs1s(true);
            // The items come from InlineFrame.AllFramePreviewStrings, and OnPreviewTypeChanged
            // maps the selected index back through InlineFrame.GetFramePreview, so both must list
            // the preview types in the same order.
            previewCombo.Ms3A(Quaratia.DocumentModel.Objects.InlineFrame.AllFramePreviewStrings());
            previewCombo.Width = 230;
            Mtl2 = previewCombo;
            Mtl2.Ns1g(new EventHandler(OnPreviewTypeChanged));

            var stack = new VnM.jni(true, 0, true);
            stack.zsCZ(13);

            // The custom preview row is created with a 32 by 32 size and zero margin, and it
            // notifies through its Changed event rather than through the platform handler hook.
            var customPreview = new NuD.ColorEditorRow(this, new global::Quaratia.SizeD(32, 32));
            customPreview.Margin = new global::Quaratia.RectD(0, 0, 0, 0);
            wtlf = customPreview;
            wtlf.Changed += new EventHandler<EventArgs>(OnCustomPreviewChanged);

            stack.AddControls(new GnV.JnP[] { Mtl2, wtlf });
            return stack;
        }
        private void OnCustomPreviewChanged(object sender, EventArgs e) {
            if (isUpdating) {
                return;
            }

            // Reads the image asset from the custom row's target and passes it to gM2.bM9.eyWv
            // through ApplySetting, under the same key expression as the other preview settings.
            BmV.ImageAsset preview = wtlf.Target.tsmi();
            this.ApplySetting<BmV.ImageAsset>(gM2.bM9.eyWv, Wgh.zgc.WTqS<string>(wxDc.FxDB.bJku(16360)), preview);
        }
        private void OnPreviewTypeChanged(object sender, EventArgs e) {
            if (isUpdating) {
                return;
            }

            Quaratia.DocumentModel.Objects.FramePreview previewType = Quaratia.DocumentModel.Objects.InlineFrame.GetFramePreview(Mtl2.sskJ());
            // The custom row is shown only for the Custom preview type. This line comes after the
            // isUpdating check, so filling controls from the model does not change the row's
            // visibility here.
            wtlf.Visible = previewType == Quaratia.DocumentModel.Objects.FramePreview.Custom;
            this.ApplySetting<Quaratia.DocumentModel.Objects.FramePreview>(gM2.bM9.VyW0, Wgh.zgc.WTqS<string>(wxDc.FxDB.bJku(16360)), previewType);
        }
        /// <summary>
        /// Filters DiagramObjects with a type test for InlineFrame and passes the result to dTqw to
        /// get a typed sequence. A selection with no inline frames gives an empty sequence.
        /// </summary>
        public IEnumerable<Quaratia.DocumentModel.Objects.InlineFrame> otI6() {
            return Wgh.zgc.dTqw<Quaratia.DocumentModel.Objects.InlineFrame>(Wgh.zgc.bTuF(DiagramObjects, (YJv.oJ2 diagramObject) => diagramObject is Quaratia.DocumentModel.Objects.InlineFrame));
        }
        /// <summary>
        /// Uses the same filter pattern as otI6, but for Screenshot. The query is rebuilt on every
        /// get, so each caller sees the current DiagramObjects.
        /// </summary>
        protected IEnumerable<Quaratia.DocumentModel.Objects.Screenshot> Screenshots { get => Wgh.zgc.dTqw<Quaratia.DocumentModel.Objects.Screenshot>(Wgh.zgc.bTuF(DiagramObjects, (YJv.oJ2 diagramObject) => diagramObject is Quaratia.DocumentModel.Objects.Screenshot)); }
        /// <summary>
        /// Stacks the screenshot actions, the screenshot handler, the padding editor and the
        /// interaction section. The stack is then wrapped in a far-aligned container and placed in
        /// a collapsible header panel, which is kept in jtle.
        /// </summary>
        private GnV.JnP CreateScreenshotSection() {
            var stack = new VnM.jni(true, 0, true);
            stack.zsCZ(10);
            screenshotHandler = new NuD.aeh(this);
            stack.AddControls(new GnV.JnP[] { CreateScreenshotActions(), screenshotHandler, CreatePaddingEditor(), CreateInteractionSection() });

            var container = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Far, Quaratia.Platform.LayoutAlignment.Stretch, default(global::Quaratia.RectD));
            container.Margin = new global::Quaratia.RectD(0, 0, 15, 15);
            container.Content = stack;

            var section = new global::Quaratia.Platform.CollapsibleHeaderPanel(hVv.VV2.DT1g(wxDc.FxDB.bJku(63588)), null, false, false);
            section.PEC(container);
            jtle = section;
            return jtle;
        }
        /// <summary>
        /// Creates two command buttons: OtlS, configured here, and htlN, built by OtES. Both start
        /// hidden and share one click handler, so the caller has to make them visible.
        /// </summary>
        private GnV.JnP CreateScreenshotActions() {
            var stack = new VnM.jni(false, 0, true);

            var commandButton = new Eff.wfO(hVv.VV2.DT1g(wxDc.FxDB.bJku(63608)), Quaratia.Platform.ControlSize.Regular, false, true, Quaratia.Platform.ControlContext.Panel);
            commandButton.Image = uvO.Hv0.@add;
            commandButton.esGr(false);
            commandButton.UsGZ(8);
            commandButton.Qs8T(false);
            commandButton.esQd(new global::Geometry.Vector2D(5, 0));
            commandButton.dsGB(new global::Quaratia.SizeD(5, 0));
            commandButton.Visible = false;
            OtlS = commandButton;
            OtlS.osDP(new EventHandler<C20.a2t>(OnScreenshotCommandClicked));

            htlN = OtES();
            htlN.Visible = false;
            htlN.osDP(new EventHandler<C20.a2t>(OnScreenshotCommandClicked));

            stack.AddControls(new GnV.JnP[] { OtlS, htlN });
            return stack;
        }
        /// <summary>
        /// Both screenshot command buttons end up here. The handler hands the diagram editor and
        /// the current screenshot selection to hGr.jGI.ytX9.
        /// </summary>
        private void OnScreenshotCommandClicked(object sender, EventArgs e) {
            var screenshots = Screenshots;
            hGr.jGI.ytX9(DiagramEditor, screenshots);
        }
        /// <summary>
        /// Builds a titled horizontal row of four 29-wide spinners for left, right, top and bottom
        /// padding. Each spinner reports both on focus loss and on its zvz4 value event, and both
        /// routes lead to OnPaddingChanged.
        /// </summary>
        private GnV.JnP CreatePaddingEditor() {
            var section = new VnM.jni(true, 13, true);
            section.Margin = new global::Quaratia.RectD(0, 10, 0, 0);

            var row = new VnM.jni(true, 0, true);
            row.Vertical = false;
            row.zsCZ(22);

            var leftSpinner = new R0q.G07(true);
            leftSpinner.Width = 29;
            Ptln = leftSpinner;
            Ptln.LostFocus += new EventHandler(OnPaddingChanged);
            Ptln.zvz4(new EventHandler<h2J.VariableEventArgs>(OnPaddingChanged));

            var rightSpinner = new R0q.G07(true);
            rightSpinner.Width = 29;
            WtlU = rightSpinner;
            WtlU.LostFocus += new EventHandler(OnPaddingChanged);
            WtlU.zvz4(new EventHandler<h2J.VariableEventArgs>(OnPaddingChanged));

            var topSpinner = new R0q.G07(true);
            topSpinner.Width = 29;
            jtlY = topSpinner;
            jtlY.LostFocus += new EventHandler(OnPaddingChanged);
            jtlY.zvz4(new EventHandler<h2J.VariableEventArgs>(OnPaddingChanged));

            var bottomSpinner = new R0q.G07(true);
            bottomSpinner.Width = 29;
            Xtl6 = bottomSpinner;
            Xtl6.LostFocus += new EventHandler(OnPaddingChanged);
            Xtl6.zvz4(new EventHandler<h2J.VariableEventArgs>(OnPaddingChanged));

            var leftField = Jqt.Jqv.otka(hVv.VV2.DT1g(wxDc.FxDB.bJku(63648)), Ptln, 2, Quaratia.Platform.ControlSize.Micro);
            leftField.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(63084));

            var rightField = Jqt.Jqv.otka(hVv.VV2.DT1g(wxDc.FxDB.bJku(63656)), WtlU, 2, Quaratia.Platform.ControlSize.Micro);
            rightField.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(63054));

            var topField = Jqt.Jqv.otka(hVv.VV2.DT1g(wxDc.FxDB.bJku(63664)), jtlY, 2, Quaratia.Platform.ControlSize.Micro);
            topField.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(63672));

            var bottomField = Jqt.Jqv.otka(hVv.VV2.DT1g(wxDc.FxDB.bJku(63682)), Xtl6, 2, Quaratia.Platform.ControlSize.Micro);
            bottomField.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(63690));

            row.AddControls(new GnV.JnP[] { leftField, rightField, topField, bottomField });

            // The label text is upper-cased before display and then set to Micro size.
            var title = new V0H.TextLabel(hVv.VV2.DT1g(wxDc.FxDB.bJku(63706)).ToUpper(), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            title.JvrU(Quaratia.Platform.ControlSize.Micro);

            section.AddControls(new GnV.JnP[] { title, row });
            return section;
        }
        /// <summary>
        /// Puts the edit button above btlr, the stack that ShowInteractionLabels fills with one
        /// label per interaction.
        /// </summary>
        private GnV.JnP CreateInteractionSection() {
            var section = new VnM.jni(true, 0, true);
            section.zsCZ(5);
            section.Margin = new global::Quaratia.RectD(0, 20, 0, 0);

            btlr = new VnM.jni(true, 5, true);

            var editButton = new yfM.tfi(hVv.VV2.DT1g(wxDc.FxDB.bJku(63724)));
            editButton.CornerRadius = 2;
            otlp = editButton;
            otlp.osDP(new EventHandler<C20.a2t>(OnEditInteractionsClicked));

            var buttonHost = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Near, Quaratia.Platform.LayoutAlignment.Stretch, default(global::Quaratia.RectD));
            buttonHost.AddControl(otlp, true);

            section.AddControls(new GnV.JnP[] { buttonHost, btlr });
            return section;
        }
        /// <summary>
        /// RTqu picks a single screenshot from the selection, and the dialog edits its PreviewMap.
        /// An hck edit is built from the old and new maps only when the dialog returns OK;
        /// otherwise action stays null.
        /// </summary>
        private void OnEditInteractionsClicked(object sender, C20.a2t e) {
            var screenshot = Wgh.zgc.RTqu<Quaratia.DocumentModel.Objects.Screenshot>(Screenshots);
            var dialog = new WbE.Ubh(Client, screenshot);
            global::MelsaVanLib.Edits.CommandEditBase action = null;
            // The scope returned by wh07 is disposed before the action is submitted, so OCQ5 runs
            // outside it.
            using (dialog.MMlb.wh07()) {
                if (dialog.Khp2() == Quaratia.Platform.AxDialogResult.OK) {
                    action = new tcJ.hck(screenshot, screenshot.PreviewMap, dialog.kMlD.PreviewMap, dialog.aMl7, Client.PCAU().DocumentSettings, true, default(Guid), true);
                }
            }

            Client.nCA0().OCQ5(action, false);
        }
        /// <summary>
        /// Does nothing when the screenshot has no PreviewMap. Otherwise it adds one styled label
        /// per entry from o0qc to btlr, inside a scope opened on the screenshot's diagram.
        /// </summary>
        private void ShowInteractionLabels(Quaratia.DocumentModel.Objects.Screenshot screenshot) {
            if (screenshot.PreviewMap == null) {
                return;
            }

            using (CF6.oFZ.f0J0(screenshot.Diagram)) {
                foreach (var interaction in screenshot.PreviewMap.o0qc()) {
                    var label = new V0H.TextLabel(interaction.Description, norratra.HtN.Current.yvN3(), Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
                    label.SetStyleName(wxDc.FxDB.bJku(63758));
                    btlr.AddControl(label, true);
                }
            }
        }
        /// <summary>
        /// Forwards an edit raised by another control to the same Client.nCA0().OCQ5 path that
        /// OnEditInteractionsClicked uses.
        /// </summary>
        private void OnActionCreated(object sender, S2p.ValueEventArgs<global::MelsaVanLib.Edits.CommandEditBase> e) {
            Client.nCA0().OCQ5(e.Value, false);
        }
        /// <summary>
        /// Reads all four spinners into one RectD, whichever spinner raised the event, so the
        /// padding is always set as a whole.
        /// </summary>
        private void OnPaddingChanged(object sender, EventArgs e) {
            NuD.jo closure = new NuD.jo();
            _ = ((GnV.JnP)sender).Parent;

            var padding = default(global::Quaratia.RectD);
            padding.Left = Ptln.Value;
            padding.Top = jtlY.Value;
            padding.Right = WtlU.Value;
            padding.Bottom = Xtl6.Value;
            // The new padding is stored on the closure object before the All check, because that
            // object's drg method is the predicate passed to it.
            closure.newPadding = padding;

            var screenshots = Screenshots;
            // When Wgh.zgc.All returns true, the method returns before any edit is created and
            // before UtXF runs.
            if (Wgh.zgc.All<Quaratia.DocumentModel.Objects.Screenshot>(screenshots, new YgM.igb<Quaratia.DocumentModel.Objects.Screenshot, bool>(closure.drg))) {
                return;
            }

            this.ApplyToObjects(screenshots, closure.newPadding, screenshot => screenshot.Padding, (screenshot, value) => {
                screenshot.Padding = value;
            });
            // Reached only after the edit is applied. The sender must be an R0q.G07 spinner, or
            // the cast throws.
            hGr.jGI.UtXF(e, (R0q.G07)sender);
        }
        /// <summary>
        /// Passes the keys and the value straight to the given delegate, so the caller chooses
        /// which setting is written.
        /// </summary>
        protected void ApplySetting<TValue>(Hg3.agl<ICollection<string>, TValue> apply, ICollection<string> keys, TValue value) {
            apply.Invoke(keys, value);
        }
        /// <summary>
        /// Wraps the objects, the new value, the getter that reads each object's current value, and
        /// the setter into one cEZ.TEj operation, then passes it to DiagramEditor.mMUh. Every
        /// caller in this file leaves record at its default of true.
        /// </summary>
        protected void ApplyToObjects<TValue, TObject>(IEnumerable<TObject> objects, TValue value, YgM.igb<TObject, TValue> getter, Hg3.agl<TObject, TValue> setter, bool record = true) where TObject : YJv.oJ2 {
            DiagramEditor.mMUh(new cEZ.TEj<TValue, TObject>(objects, value, getter, setter), record);
        }
    }
}
