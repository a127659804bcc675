/*
 * Shows which document object a selection is linked to, with that object's type icon, its text,
 * and a hover-only unlink button, and reports link changes to listeners. p7of resolves a selection
 * against the document into a target and moves the event subscriptions from the old target to the
 * new one. A widget picked in the picker is turned into a new selection, and the unlink button
 * reports a null one. Neither of these changes the shown link directly: both only raise the weak
 * selection-changed event. Icon placement and text width are cached and cleared when the text
 * changes or on resize.
 */
#pragma warning disable

namespace ETb {
    public class pTV : sWC.MWO {

        // Fields
        private readonly sWC.MWO unlinkButton;

        /// <summary>
        /// Created in the constructor and set to null in Dispose, so code running after disposal
        /// must not assume it exists.
        /// </summary>
        private TTe.hTr picker  = null;

        /// <summary>
        /// The selection as passed to p7of; kept even when it no longer resolves to a target, so
        /// s7oX can retry the lookup.
        /// </summary>
        private J9E.k9T selection  = null;

        /// <summary>
        /// The object the selection resolves to in the document; whether it is null decides b7KO(),
        /// the shown text, the icon and the unlink button.
        /// </summary>
        private FRF.sR1 target  = null;

        private iej.eew host  = null;

        private XIe.CIr document  = null;

        private bool pressed;

        private NrVy.prKz padding;

        private double offset;

        /// <summary>
        /// Cached measured width of Text; null means it must be measured again on the next icon
        /// layout.
        /// </summary>
        private double? textWidth = null;

        /// <summary>
        /// Created on the first j7KY call, so it stays null and raising is skipped until a handler
        /// is added.
        /// </summary>
        private WeakEvents.WeakEvent<uTK.aTN> selectionChangedHandlers  = null;

        /// <summary>
        /// Set by GetIconBounds when the centred icon would start left of the text area and was
        /// moved to its left edge; OnPaint then left-aligns the text after the icon.
        /// </summary>
        private bool iconShifted;

        /// <summary>
        /// Cached icon rectangle, cleared on resize and text change.
        /// </summary>
        private DrxM.prxs? iconBounds = null;

        // Constructors
        public pTV(iej.eew host, XIe.CIr document) {
            Lraj.eraw.uYtZJ6();
            this.host = host;
            this.document = document;
            // The target is still null here, so the Text setter yields the default text whatever
            // is passed.
            this.Text = ETb.pTV.GetDefaultText();
            this.picker = new TTe.hTr(host, this, document);
            this.picker.yG9w(new System.EventHandler(this.OnWidgetPicked));
            sWC.MWO button = new sWC.MWO(this.GetUnlinkImage(), (xrnm.wrnp) new System.ValueTuple<double, double>(5d, 5d), false, false, (System.Func<PrKP.xrK4, PrKP.xrK4>) null);

            button.Visible = false;
            button.jYAI(fraD.xraI.qESJ(116262));
            button.ToolTip = DfF.nf1.i2JE(fraD.xraI.qESJ(117182));
            this.unlinkButton = button;
            this.unlinkButton.eYmH(new System.EventHandler<P57.H55>(this.OnUnlinkClicked));
            this.lYUx(this.unlinkButton, true);
            // Subscribes to preset changes so the unlink image can switch with the dark or light
            // preset; Dispose removes this handler.
            hOX.TOf.Current.WqDA(new System.EventHandler(this.OnPresetsChanged));
        }

        // Properties and events
        public bool h7oB() {
            return this.pressed;
        }

        public void i7ob(bool value) {
            this.pressed = value;
            this.WYUT(false, false);
        }

        // Methods
        private BrbP.Jrb4 GetUnlinkImage() {
            return hOX.TOf.Current.zqaQ() ? t7O.c77.unlink_widget_dark : t7O.c77.unlink_widget_light;
        }

        private void OnPresetsChanged(object sender, System.EventArgs e) {
            this.unlinkButton.Image = this.GetUnlinkImage();
        }

        private void OnUnlinkClicked(object sender, P57.H55 e) {
            this.RaiseSelectionChanged(null);
        }

        public int L7o8() {
            return this.xYQN().RYUm(this);
        }

        public NrVy.prKz Padding {
            get {
                return this.padding;
            }

            set {
                this.padding = value;
            }
        }

        public double I7Kj() {
            return this.offset;
        }

        public void d7K7(double value) {
            this.offset = value;
        }

        /// <summary>
        /// The host is cleared before p7of(null), so UpdateEditorSelection returns early instead of
        /// touching the editor. The picker is cleared as well, and the null-conditional call in
        /// p7of skips it.
        /// </summary>
        public override void Dispose() {
            hOX.TOf.Current.qqD6(new System.EventHandler(this.OnPresetsChanged));
            this.host = null;
            this.picker.Client = null;
            this.document = null;
            this.picker.n7os(null);
            this.picker = null;
            this.p7of(null);
            base.Dispose();
        }

        /// <summary>
        /// Unsubscribes from the old target before resolving the new one, so one control never
        /// holds handlers on two objects. A null selection clears the target and the editor link.
        /// The selection field is stored even when it does not resolve.
        /// </summary>
        public void p7of(J9E.k9T selection) {
            if (this.target != null) {
                this.target.RemoveNameChanged(new System.EventHandler(this.OnTargetChanged));
                if (this.target is Quaratia.DocumentModel.Objects.VectorShape oldShape) {
                    oldShape.ShapeChanged -= new System.EventHandler(this.OnShapeChanged);
                    oldShape.Resized -= new System.EventHandler(this.OnShapeResized);
                }
                if (this.target is Quaratia.DocumentModel.Objects.TextRectObject oldText) {
                    oldText.DataChanged -= new System.EventHandler<C5a.j5B<object>>(this.OnTextChanged);
                }
            }

            this.target = selection != null ? selection.vgct(this.document) : null;

            if (this.target != null) {
                this.target.AddNameChanged(new System.EventHandler(this.OnTargetChanged));
                if (this.target is Quaratia.DocumentModel.Objects.VectorShape newShape) {
                    newShape.ShapeChanged += new System.EventHandler(this.OnShapeChanged);
                    newShape.Resized += new System.EventHandler(this.OnShapeResized);
                }
                if (this.target is Quaratia.DocumentModel.Objects.TextRectObject newText) {
                    newText.DataChanged += new System.EventHandler<C5a.j5B<object>>(this.OnTextChanged);
                }
            }

            this.selection = selection;
            this.picker?.BG9E(selection);
            this.UpdateUnlinkVisibility();
            if (this.FYQh()) {
                this.UpdateEditorSelection();
            }
        }

        /// <summary>
        /// The picker may rewrite Text, which invalidates the layout only when the text differs;
        /// when it stays the same, WYUT is called here so a shape change is still reflected.
        /// </summary>
        private void OnShapeChanged(object sender, System.EventArgs e) {
            string previousText = this.Text;

            this.picker.gG9e();
            if (previousText.Equals(this.Text)) {
                this.WYUT(false, false);
            }
        }

        public override string Text {
            get {
                return base.Text;
            }

            set {
                string previousText = this.Text;

                // Without a target, or with a null or empty value, the default text is stored
                // instead, so Text is never empty.
                base.Text = this.b7KO() && !string.IsNullOrEmpty(value) ? value : ETb.pTV.GetDefaultText();
                // Clears the cached text width and icon bounds only on a real change, so the
                // measurement is not repeated needlessly.
                if (this.Text != previousText) {
                    this.InvalidateTextLayout();
                }
            }
        }

        private void OnShapeResized(object sender, System.EventArgs e) {
            this.WYUT(false, false);
        }

        private void OnTextChanged(object sender, C5a.j5B<object> e) {
            if (hUM.aUs.D2qK(this.target.Name) && e == null) {
                this.picker.gG9e();
            }
        }

        public void j7KY(System.EventHandler<uTK.aTN> handler) {
            (this.selectionChangedHandlers ?? (this.selectionChangedHandlers = new WeakEvents.WeakEvent<uTK.aTN>())).Add(handler, true);
        }

        public void a7Kn(System.EventHandler<uTK.aTN> handler) {
            this.selectionChangedHandlers?.Remove(handler);
        }

        /// <summary>
        /// Builds the guid path with the document's own guid first, followed by the picked guids.
        /// For example, two picked guids give a path of three.
        /// </summary>
        private void OnWidgetPicked(object sender, System.EventArgs e) {
            J9E.k9T picked = this.picker.GG9h();
            System.Collections.Generic.List<System.Guid> path = new System.Collections.Generic.List<System.Guid>();

            path.Add(this.document.EFsg().vngU());
            path.AddRange(picked.BgIq());
            this.RaiseSelectionChanged(new J9E.k9T(this.document.TngZ(), picked.BgIq(), path, picked.NgIE()));
        }

        /// <summary>
        /// Each event carries this control's index from L7o8 together with the selection, which is
        /// null when unlinking.
        /// </summary>
        private void RaiseSelectionChanged(J9E.k9T selection) {
            WeakEvents.WeakEvent<uTK.aTN> handlers = this.selectionChangedHandlers;

            if (handlers != null) {
                handlers.Raise(this, new uTK.aTN(this.L7o8(), selection));
            }
        }

        private void OnTargetChanged(object sender, System.EventArgs e) {
            this.picker.gG9e();
        }

        /// <summary>
        /// Visibility is updated before the base handler runs, and the editor selection is pushed
        /// only while a target exists.
        /// </summary>
        protected override void NFd4(System.EventArgs a) {
            this.UpdateUnlinkVisibility();
            base.NFd4(a);
            if (this.b7KO()) {
                this.UpdateEditorSelection();
            }
        }

        private void UpdateEditorSelection() {
            if (this.host == null) {
                return;
            }

            // When FYQh() is false the editor link is cleared rather than left on the old target.
            if (!this.FYQh()) {
                this.host.Editor.eGb7(null);
                return;
            }

            sQP.HQ4 editor = this.host.Editor;

            editor.LGzm = this.selection != null ? this.selection.BgIq() : null;
            this.host.Editor.eGb7(this.target);
        }

        private void UpdateUnlinkVisibility() {
            sWC.MWO button;
            bool visible;

            button = this.unlinkButton;
            // The button is shown only when yYLP(), a target and FYQh() all hold, which matches
            // the hover state OnPaint uses.
            if (this.yYLP() && this.b7KO()) {
                visible = this.FYQh();
            } else {
                visible = false;
            }
            button.Visible = visible;
        }

        private void LayoutUnlinkButton() {
            if (this.unlinkButton == null) {
                return;
            }

            DrxM.prxs bounds = this.CYQ8();
            irxv.srxh anchor = bounds.mFWP();

            // Places the button so its right edge is 5 units left of the anchor and it is
            // vertically centred on that anchor.
            this.unlinkButton.Location = anchor.ocrV(-(this.unlinkButton.Width + 5d), -this.unlinkButton.Height / 2d);
        }

        private void InvalidateTextLayout() {
            this.textWidth = null;
            this.InvalidateIconBounds();
        }

        private void InvalidateIconBounds() {
            this.iconBounds = null;
        }

        /// <summary>
        /// The icon is 18 wide, and its left edge sits 23 plus half the text width left of the text
        /// area's centre. For example, centre x 100 and text width 40 give x 57. If that falls left
        /// of the text area, it is clamped to the area's left edge.
        /// </summary>
        private DrxM.prxs GetIconBounds(lrbk.FrbA graphics, DrxM.prxs textBounds) {
            if (this.iconBounds.HasValue) {
                return this.iconBounds.Value;
            }

            double width;

            if (this.textWidth.HasValue) {
                width = this.textWidth.Value;
            } else {
                // Measured once and cached until InvalidateTextLayout; the 65000 limit keeps the
                // measured line from being wrapped narrower.
                width = graphics.YFQT(this.Text, this.Font, 65000d, true).Width;
                this.textWidth = width;
            }

            irxv.srxh center = textBounds.Center;
            DrxM.prxs bounds = new DrxM.prxs(center.ocrV(-(23d + width / 2d), -(this.Height / 2d)), (xrnm.wrnp) new System.ValueTuple<double, double>(18d, this.Height));

            this.iconShifted = bounds.X < textBounds.X;
            if (this.iconShifted) {
                bounds.X = textBounds.X;
            }
            this.iconBounds = bounds;

            return bounds;
        }

        protected override void OnResize(e7a.X7Z a) {
            base.OnResize(a);
            this.InvalidateIconBounds();
            this.LayoutUnlinkButton();
        }

        public override void OnPaint(N7s.v7P a) {
            lrbk.FrbA graphics;
            Quaratia.Platform.ControlState state;
            DrxM.prxs bounds;
            g7i.Q7X background;
            TextFormatting.TextFormat format;
            DrxM.prxs textBounds;
            bool highlighted;

            graphics = a.OqSN();
            state = Quaratia.Platform.ControlState.Normal;
            if (this.FYQh() && this.LYki()) {
                state = state | Quaratia.Platform.ControlState.MouseOver;
            }
            if (!this.yYLP()) {
                state = state | Quaratia.Platform.ControlState.Disabled;
            }
            bounds = this.CYQ8();

            background = new g7i.Q7X();
            background.Iqsw(bounds.Vcjt(0));
            background.State = state;
            PrKP.xrK4 fill;

            // A pressed control takes the full highlight colour. Otherwise a background colour
            // different from XrKJ.WrKo.znLg() is used, and if neither applies no fill is passed.
            if (this.h7oB()) {
                fill = hOX.TOf.Uqam().DataGridFullHighlightColor.mnQn();
            } else if (this.BackgroundColor != XrKJ.WrKo.znLg()) {
                fill = this.NYhj();
            } else {
                fill = null;
            }
            background.hqsH(fill);
            hOX.TOf.rqaj(graphics, background);

            format = new TextFormatting.TextFormat(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None);
            format.HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Center;
            format.VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center;
            format.Trimming = Quaratia.Platform.AxStringTrimming.EllipsisCharacter;

            // The text is centred with ellipsis trimming inside the bounds minus the padding,
            // unless the icon was shifted.
            textBounds = bounds - this.Padding;
            highlighted = l50.i5Q.VqiC(state);
            if (this.b7KO()) {
                ySx.KSb.rjoL(this.target, graphics, this.GetIconBounds(graphics, textBounds), this.target.TypeName);
                // With a shifted icon the text starts 23 units right of it, after the 18-wide icon
                // and a 5-unit gap. While highlighted the text also loses room for the unlink
                // button plus 5.
                if (this.iconShifted) {
                    format.HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Near;
                    textBounds.X = textBounds.X + 23d;
                    textBounds.Width = textBounds.Width - 23d;
                    if (highlighted) {
                        textBounds.Width = textBounds.Width - (this.unlinkButton.Width + 5d);
                    }
                }
            }

            // Skips drawing when the padding, icon and button leave no width.
            if (textBounds.Width > 0d) {
                orKY.DrKi font = this.b7KO() ? this.Font : this.Font.gnWw();
                XrKJ.WrKo color = !highlighted ? hOX.TOf.Uqam().DataGridTextColor : hOX.TOf.Uqam().LinkMouseoverColor;

                graphics.FFQe(this.Text, font, color.mnQn(), textBounds, format);
            }

            // Children, including the unlink button, are painted last so they sit above the text.
            Quaratia.Platform.Controls.ControlExtensions.PaintChildren(this.FYQI(), a.OqSN(), a.SqSC());
        }

        public bool b7KO() {
            return this.target != null;
        }

        private static string GetDefaultText() {
            return DfF.nf1.i2JE(fraD.xraI.qESJ(117232));
        }

        /// <summary>
        /// Re-runs p7of with the stored selection when no target is set or the selection no longer
        /// resolves. Re-resolving rebinds the events and editor link to whatever the document now
        /// holds.
        /// </summary>
        internal void s7oX() {
            if (this.selection == null) {
                return;
            }

            if (!this.b7KO() || this.selection.vgct(this.document) == null) {
                this.p7of(this.selection);
            }
        }
    }
}
