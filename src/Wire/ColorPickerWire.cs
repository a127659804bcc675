/*
 * Wraps a swatch button editor in a fill picker. The button shows the current Fill as a drawn
 * swatch, and activating it builds a fresh t78.U7a picker inside a popup tied to the editor. While
 * that popup is open, picker previews and selections are raised again as this class's events, and
 * an editor attached through AttachEditor can push fill, opacity and bounds changes into the
 * picker. Hiding the popup commits its fill into Fill, records it as recent and raises Changed,
 * unless the fill is a uxQY.ExQF, which raises Cancelled instead. The internalMode flag is scoped
 * by a guard around preview events and is read by the handlers that push editor changes into the
 * picker.
 */
using System;
using System.Collections.Generic;

namespace Wire
{
    public class ColorPickerWire : ix7i.yx7y
    {
        /// <summary>
        /// Set only by the public constructor, so wires built through Create keep false. When true,
        /// ShowPopup skips the popup's rsxX call and picker mode changes pass this value to the
        /// popup instead of true.
        /// </summary>
        private readonly bool selectChildMode;
        /// <summary>
        /// Backing stores for the six public events. Each add accessor passes true to Add, and each
        /// remove detaches the same delegate.
        /// </summary>
        private readonly rVz.qVm changed;
        private readonly rVz.qVm popupOpening;
        private readonly rVz.qVm fillPreview;
        private readonly rVz.qVm opacityPreview;
        private readonly rVz.qVm fillSelected;
        private readonly rVz.qVm cancelled;
        private readonly Eff.wfO editor;
        private GxQJ.NxQk fill;
        private bool allowGradients;
        private bool allowOpacity;
        private readonly nfA.afH popup;
        private readonly ox7b.IImage imageSource;
        /// <summary>
        /// Set through a guard while OnPickerFillPreview and OnPickerOpacityPreview raise their
        /// events. The fill and opacity push handlers do nothing while it is true, so editor
        /// updates made by preview listeners are not sent back into the picker.
        /// </summary>
        private bool internalMode;
        /// <summary>
        /// Cache returned by GetHiDpiImage. The drawing path of RefreshSwatch clears it, so the
        /// next request redraws it with the current fill.
        /// </summary>
        private ox7b.IImage swatchImage;
        private Quaratia.Constants.PName fillType;

        /// <summary>
        /// Editor and imageSource must be assigned before Fill, because the Fill setter runs
        /// RefreshSwatch, which reads both. The popup is built afterwards and given a vector of (0,
        /// Editor.Height), so a 24-high editor gives (0, 24).
        /// </summary>
        private ColorPickerWire(Eff.wfO editor, ox7b.IImage imageSource, GxQJ.NxQk fill)
        {
            this.changed = new rVz.qVm();
            this.popupOpening = new rVz.qVm();
            this.fillPreview = new rVz.qVm();
            this.opacityPreview = new rVz.qVm();
            this.fillSelected = new rVz.qVm();
            this.cancelled = new rVz.qVm();
            this.editor = editor;
            this.imageSource = imageSource;
            this.Fill = fill;
            this.popup = new nfA.afH(true);

            this.popup.WsxL(true);
            this.popup.qsxc(this.Editor);
            this.popup.ssxQ(new global::Geometry.Vector2D(0, this.Editor.Height));
            this.popup.dsRp(true);
            this.popup.BsiI = true;
            this.popup.esxF(false);

            this.Editor.JsEa(this.Popup);

            // Opacity starts allowed, and each ShowPopup passes it to the new picker.
            this.AllowOpacity = true;
        }

        /// <summary>
        /// The swatch argument is cast to ox7b.IImage unconditionally, so any other type throws here.
        /// The extra image setup on the editor only happens when it is also a PxAo.FxAY.
        /// </summary>
        public static ColorPickerWire Create(object swatch, nxAg.NxAU color, Quaratia.Constants.PName type, Quaratia.Platform.ControlSize size = Quaratia.Platform.ControlSize.Regular,
            Quaratia.Platform.ControlContext context = Quaratia.Platform.ControlContext.Panel, string tip = "")
        {
            // The editor is built first, so its size and optional image setup are in place when
            // the constructor's Fill assignment draws the first swatch.
            Eff.wfO res = NewEditor(swatch, size);
            res.msQ7(context);
            res.ToolTip = tip;

            // FillType is set by the initializer after the constructor has run, so the swatch is
            // refreshed twice: once with the default type and once with the given type. The
            // converted color must be a GxQJ.NxQk, or the cast throws.
            var cpc = new ColorPickerWire(res, (ox7b.IImage)swatch, (GxQJ.NxQk)color.Cm7N()) { FillType = type };
            // Both creation paths wire editor change and activation in the same way, routing them
            // to NotifyChanged and ShowPopup.
            res.osDP(new System.EventHandler<C20.a2t>(cpc.OnEditorChanged));
            res.qsEc(new System.EventHandler<QvZ.Sv4>(cpc.OnEditorActivated));
            return cpc;
        }

        /// <summary>
        /// A picker on a new swatch button of the given size. selectChildMode goes to each popup
        /// picker, and in it the popup does not take the picker's yp4() value.
        /// </summary>
        public ColorPickerWire(GxQJ.NxQk fill, ox7b.IImage imageSource, Quaratia.Platform.ControlSize size, bool selectChildMode)
            : this(NewEditor(imageSource, size), imageSource, fill)
        {
            this.selectChildMode = selectChildMode;
            this.editor.osDP(new System.EventHandler<C20.a2t>(this.OnEditorChanged));
            this.editor.qsEc(new System.EventHandler<QvZ.Sv4>(this.OnEditorActivated));
        }

        /// <summary>
        /// The extra KsQe setup runs only for PxAo.FxAY swatches. That is also the case in which
        /// RefreshSwatch hands the fill to the editor instead of drawing an image.
        /// </summary>
        private static Eff.wfO NewEditor(object swatch, Quaratia.Platform.ControlSize size)
        {
            Eff.wfO res = new Eff.wfO();
            res.RsGe(true);
            res.WsGT(size);
            if (swatch is PxAo.FxAY imgSource)
                res.KsQe(imgSource.kmeA());
            return res;
        }

        /// <summary>
        /// Raised by NotifyChanged only while the popup does not report xsxs(). CommitFill raises
        /// it directly after a commit.
        /// </summary>
        public event System.EventHandler Changed
        {
            add => this.changed.Add(value, true);
            remove => this.changed.Remove(value);
        }

        /// <summary>
        /// Raised by ShowPopup after the new picker is configured and attached, but before the host
        /// shows the popup.
        /// </summary>
        public event System.EventHandler PopupOpening
        {
            add => this.popupOpening.Add(value, true);
            remove => this.popupOpening.Remove(value);
        }

        /// <summary>
        /// Raised while the internalMode guard is active, so fill pushes from attached editors are
        /// ignored during the call.
        /// </summary>
        public event System.EventHandler<S2p.ValueEventArgs<GxQJ.NxQk>> FillPreviewChanged
        {
            add => this.fillPreview.Add(value, true);
            remove => this.fillPreview.Remove(value);
        }

        public event System.EventHandler<S2p.ValueEventArgs<int>> OpacityPreviewChanged
        {
            add => this.opacityPreview.Add(value, true);
            remove => this.opacityPreview.Remove(value);
        }

        /// <summary>
        /// Passes the picker's selection straight through. It does not itself change Fill.
        /// </summary>
        public event System.EventHandler<S2p.ValueEventArgs<GxQJ.NxQk>> FillSelected
        {
            add => this.fillSelected.Add(value, true);
            remove => this.fillSelected.Remove(value);
        }

        /// <summary>
        /// Raised by Cancel, and by CommitFill when the popup's fill is a uxQY.ExQF.
        /// </summary>
        public event System.EventHandler Cancelled
        {
            add => this.cancelled.Add(value, true);
            remove => this.cancelled.Remove(value);
        }

        public Eff.wfO Editor => this.editor;

        /// <summary>
        /// Reads and writes go to whatever the popup currently holds, cast to t78.U7a. They need a
        /// picker installed, which ShowPopup does.
        /// </summary>
        public GxQJ.NxQk PopupFill
        {
            get => ((t78.U7a)this.Popup.gsxS()).JpZ();
            private set => ((t78.U7a)this.Popup.gsxS()).FpC(value);
        }

        private int PopupOpacity
        {
            set => ((t78.U7a)this.Popup.gsxS()).tp7(value);
        }

        /// <summary>
        /// Every assignment redraws the swatch, even when the value is unchanged. No change event
        /// is raised here.
        /// </summary>
        public GxQJ.NxQk Fill
        {
            get => this.fill;
            set
            {
                this.fill = value;
                this.RefreshSwatch();
            }
        }

        public Quaratia.Constants.PName FillType
        {
            get => this.fillType;
            set
            {
                this.fillType = value;
                this.RefreshSwatch();
            }
        }

        /// <summary>
        /// Read only when ShowPopup builds a picker and when it filters the list of recents. A
        /// change therefore affects the next popup, not one already open.
        /// </summary>
        public bool AllowGradients
        {
            get => this.allowGradients;
            set => this.allowGradients = value;
        }

        /// <summary>
        /// Like AllowGradients, this is only passed to a picker when ShowPopup builds it.
        /// </summary>
        public bool AllowOpacity
        {
            get => this.allowOpacity;
            set => this.allowOpacity = value;
        }

        public nfA.afH Popup => this.popup;

        private ox7b.IImage ImageSource => this.imageSource;

        private void OnEditorChanged(object sender, C20.a2t e)
        {
            this.NotifyChanged();
        }

        public void NotifyChanged()
        {
            if (!this.Popup.xsxs())
                this.changed.Raise(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// Activation events open the popup only when the editor is effectively active. Other
        /// activation events do nothing.
        /// </summary>
        private void OnEditorActivated(object sender, QvZ.Sv4 e)
        {
            if (this.Editor.IsEffectivelyActive())
                this.ShowPopup();
        }

        /// <summary>
        /// Pushes an attached editor's fill into the open picker only when a picker exists, the
        /// change does not come from inside a preview (internalMode), and the popup is visible.
        /// </summary>
        public void OnEditorFillChanged(object sender, S2p.ValueEventArgs<LxQh.JxQc> e)
        {
            if (this.Popup.gsxS() != null && (!this.internalMode && this.Popup.Visible))
                this.PopupFill = e.Value;
        }

        /// <summary>
        /// The start and end variants forward to Ppv and ips under the same three conditions. The
        /// type pattern also covers the null check.
        /// </summary>
        public void OnEditorStartFillChanged(object sender, S2p.ValueEventArgs<LxQh.JxQc> e)
        {
            if (this.Popup.gsxS() is t78.U7a gsxS && !this.internalMode && this.Popup.Visible)
                gsxS.Ppv(e.Value);
        }

        public void OnEditorEndFillChanged(object sender, S2p.ValueEventArgs<LxQh.JxQc> e)
        {
            if (this.Popup.gsxS() is t78.U7a gsxS && !this.internalMode && this.Popup.Visible)
                gsxS.ips(e.Value);
        }

        public void OnEditorOpacityChanged(object sender, S2p.ValueEventArgs<int> e)
        {
            if (this.Popup.gsxS() != null && (!this.internalMode && this.Popup.Visible))
                this.PopupOpacity = e.Value;
        }

        /// <summary>
        /// Bounds reach the picker even when the popup is hidden or internalMode is set, unlike the
        /// fill and opacity handlers.
        /// </summary>
        public void OnEditorBoundsChanged(object sender, S2p.ValueEventArgs<nxqb.IPointQuad> e)
        {
            t78.U7a gsxS = (t78.U7a)this.Popup.gsxS();
            if (gsxS == null)
                return;
            gsxS.qr5(e.Value);
        }

        /// <summary>
        /// An indeterminate value is wrapped in uxQY.ExQF, which CommitFill later treats as a
        /// cancel. The picker (through tpa) and Fill get the same fill. A transparent fill is then
        /// replaced by an ExQF of its color at alpha 255 before PopupFill is set. For example, a
        /// color with alpha 0 leaves Fill transparent while the picker shows the opaque color, and
        /// closing without a change raises Cancelled. A picker must already be in the popup.
        /// </summary>
        public void ApplyValue(yxda.Cxdq<GxQJ.NxQk> value)
        {
            GxQJ.NxQk innerFill = value.Indeterminate
                ? (GxQJ.NxQk)new uxQY.ExQF(value.Value)
                : value.Value;

            var popup = (t78.U7a)this.Popup.gsxS();
            popup.tpa(innerFill);
            this.Fill = innerFill;

            if (innerFill.IsTransparent)
                innerFill = new uxQY.ExQF(innerFill.Color.WithAlpha(255).Cm7N());

            this.PopupFill = innerFill;
        }

        public void ShowPopup()
        {
            // Nothing is built when Isx0() reports false.
            if (!this.Popup.Isx0())
                return;

            // Before building, a0aE is called on the current item when it is a yFn.SFf, and
            // otherwise on the yFn.SFf that its Vmsi returns.
            pxsC.gxsT current = hdw.Xdn.kxd().cCAx();
            if (current != null)
            {
                if ((object)current is yFn.SFf icon)
                    icon.a0aE();
                else
                    ((yFn.SFf)current.Vmsi()).a0aE();
            }

            // Takes the first 3 recent fills, keeping JxQc (gradient) fills only when gradients
            // are allowed. The recent swatches not already listed are then appended. For
            // example, recents A,B,C,D and swatches C,E give A,B,C,E.
            List<GxQJ.NxQk> recents = Wgh.zgc.ITqD<GxQJ.NxQk>(Wgh.zgc.YT4w<GxQJ.NxQk>(Wgh.zgc.bTuF<GxQJ.NxQk>(this.RecentFills,
                new YgM.igb<GxQJ.NxQk, bool>(fill => this.AllowGradients || !(fill is LxQh.JxQc))), 3L));
            recents.AddRange(Wgh.zgc.bTuF<GxQJ.NxQk>(this.RecentSwatches,
                new YgM.igb<GxQJ.NxQk, bool>(fill => !recents.Contains(fill))));

            // The appended recent swatches were not filtered by type, so any gradient swatches
            // among them are removed here.
            if (!this.AllowGradients)
                recents.RemoveAll(fill => fill is LxQh.JxQc);

            // The diagram editor is cast to PM6.RMZ, and a different type throws before the popup
            // is changed.
            var wire = new t78.U7a(recents,
                FavoriteSolidFills, FavoriteLinearFills, FavoriteRadialFills,
                (PM6.RMZ)hdw.Xdn.kxd().DiagramEditor, this.selectChildMode);

            wire.Ep3(this.AllowOpacity);
            wire.xpI(this.AllowGradients);
            wire.tCsB(wxDc.FxDB.bJku(31478));

            // The picker is installed before yp4() is read and before its fill is set. Handlers
            // are attached before PopupOpening is raised and before the host shows the popup, so
            // events fired while showing already reach this wire.
            this.Popup.fsxn(wire);
            if (!this.selectChildMode)
                this.Popup.rsxX(wire.yp4());
            this.Popup.zsx4(true);
            // The picker starts from the committed Fill, not from an earlier preview.
            wire.FpC(this.Fill);

            this.AttachPicker(this.Popup);

            this.popupOpening.Raise(this, System.EventArgs.Empty);
            this.Editor.Host.vsF2(this.Popup);
        }

        /// <summary>
        /// Every picker built by ShowPopup is attached here. DetachPicker removes the same seven
        /// subscriptions with matching delegates when the popup hides, unless DsRz() reports true.
        /// </summary>
        private void AttachPicker(nfA.afH popup)
        {
            t78.U7a gsxS = (t78.U7a)popup.gsxS();
            gsxS.KeyStroke += new System.EventHandler<Cvq.gv7>(this.OnPickerKeyDown);
            gsxS.hpU(new System.EventHandler(this.OnPickerModeChanged));
            gsxS.spA(new System.EventHandler<S2p.ValueEventArgs<GxQJ.NxQk>>(this.OnPickerFillPreview));
            gsxS.Dpz(new System.EventHandler<S2p.ValueEventArgs<int>>(this.OnPickerOpacityPreview));
            gsxS.RXh(new System.EventHandler<S2p.ValueEventArgs<GxQJ.NxQk>>(this.OnPickerFillSelected));
            gsxS.Cpr(new System.EventHandler<C20.a2t>(this.OnPickerClosed));
            popup.QsaZ(new System.EventHandler(this.OnPopupVisibleChanged));
        }

        private void DetachPicker(nfA.afH popup)
        {
            t78.U7a gsxS = (t78.U7a)popup.gsxS();
            gsxS.KeyStroke -= new System.EventHandler<Cvq.gv7>(this.OnPickerKeyDown);
            gsxS.FpY(new System.EventHandler(this.OnPickerModeChanged));
            gsxS.apj(new System.EventHandler<S2p.ValueEventArgs<GxQJ.NxQk>>(this.OnPickerFillPreview));
            gsxS.GXw(new System.EventHandler<S2p.ValueEventArgs<int>>(this.OnPickerOpacityPreview));
            gsxS.OXM(new System.EventHandler<S2p.ValueEventArgs<GxQJ.NxQk>>(this.OnPickerFillSelected));
            gsxS.Lpp(new System.EventHandler<C20.a2t>(this.OnPickerClosed));
            popup.SsaC(new System.EventHandler(this.OnPopupVisibleChanged));
        }

        public void AttachEditor(gMX.BMp editor)
        {
            editor.MyTh(new System.EventHandler<S2p.ValueEventArgs<LxQh.JxQc>>(this.OnEditorFillChanged));
            editor.XyTT(new System.EventHandler<S2p.ValueEventArgs<LxQh.JxQc>>(this.OnEditorStartFillChanged));
            editor.JyTs(new System.EventHandler<S2p.ValueEventArgs<LxQh.JxQc>>(this.OnEditorEndFillChanged));
            editor.tyTB(new System.EventHandler<S2p.ValueEventArgs<int>>(this.OnEditorOpacityChanged));
            editor.pyTq(new System.EventHandler<S2p.ValueEventArgs<nxqb.IPointQuad>>(this.OnEditorBoundsChanged));
            editor.uyTR(new System.EventHandler<Cvq.gv7>(this.OnEditorKeyDown));
        }

        public void DetachEditor(gMX.BMp editor)
        {
            editor.ByTM(new System.EventHandler<S2p.ValueEventArgs<LxQh.JxQc>>(this.OnEditorFillChanged));
            editor.QyT0(new System.EventHandler<S2p.ValueEventArgs<LxQh.JxQc>>(this.OnEditorStartFillChanged));
            editor.uyTm(new System.EventHandler<S2p.ValueEventArgs<LxQh.JxQc>>(this.OnEditorEndFillChanged));
            editor.iyTJ(new System.EventHandler<S2p.ValueEventArgs<int>>(this.OnEditorOpacityChanged));
            editor.NyT4(new System.EventHandler<S2p.ValueEventArgs<nxqb.IPointQuad>>(this.OnEditorBoundsChanged));
            editor.PyTx(new System.EventHandler<Cvq.gv7>(this.OnEditorKeyDown));
        }

        /// <summary>
        /// The guard receives a setter for internalMode and its current value, and it is disposed
        /// right after the event is raised.
        /// </summary>
        private void OnPickerFillPreview(object sender, S2p.ValueEventArgs<GxQJ.NxQk> e)
        {
            using (Disposables.DisposableAction.Guard((ugr.Callback<bool>)(value => this.internalMode = value), this.internalMode))
                this.fillPreview.Raise((object)this, e);
        }

        private void OnPickerOpacityPreview(object sender, S2p.ValueEventArgs<int> e)
        {
            using (Disposables.DisposableAction.Guard((ugr.Callback<bool>)(value => this.internalMode = value), this.internalMode))
                this.opacityPreview.Raise((object)this, e);
        }

        private void OnPickerFillSelected(object sender, S2p.ValueEventArgs<GxQJ.NxQk> e) => this.fillSelected.Raise((object)this, e);

        /// <summary>
        /// When the picker's vpN() is true, the popup's Asat and zsx4 get selectChildMode.
        /// Otherwise they get true. With selectChildMode false, both cases give true.
        /// </summary>
        private void OnPickerModeChanged(object sender, System.EventArgs e)
        {
            bool flag = ((t78.U7a)sender).vpN() ? this.selectChildMode : true;
            this.Popup.Asat(flag);
            this.Popup.zsx4(flag);
        }

        /// <summary>
        /// Closing only hides the popup. The commit follows in OnPopupVisibleChanged.
        /// </summary>
        private void OnPickerClosed(object sender, C20.a2t e)
        {
            this.Popup.Visible = false;
        }

        /// <summary>
        /// Runs on every visibility change but acts only when the popup hides: it detaches the
        /// picker unless DsRz() is true, then commits.
        /// </summary>
        private void OnPopupVisibleChanged(object sender, System.EventArgs e)
        {
            nfA.afH popup = (nfA.afH)sender;
            if (popup.Visible)
                return;
            if (!popup.DsRz())
                this.DetachPicker(popup);
            this.CommitFill();
        }

        /// <summary>
        /// The key is read through ivPu here, whereas OnEditorKeyDown reads evPk. Back and Delete
        /// call DpJ without marking the key handled. Enter hides the popup and Escape cancels, and
        /// both mark the key handled with RvPa(true).
        /// </summary>
        private void OnPickerKeyDown(object sender, Cvq.gv7 e)
        {
            switch (e.ivPu())
            {
                case Quaratia.Constants.AxKeys.Back:
                case Quaratia.Constants.AxKeys.Delete:
                    ((t78.U7a)this.Popup.gsxS()).DpJ();
                    break;
                case Quaratia.Constants.AxKeys.Enter:
                    this.HidePopup();
                    e.RvPa(true);
                    break;
                case Quaratia.Constants.AxKeys.Escape:
                    this.CancelFromKeyboard();
                    e.RvPa(true);
                    break;
            }
        }

        /// <summary>
        /// Handles only Enter and Escape, and only while a picker exists and the popup is visible.
        /// Keys in the attached editor do nothing when the popup is closed.
        /// </summary>
        public void OnEditorKeyDown(object sender, Cvq.gv7 e)
        {
            if (this.Popup.gsxS() == null || !this.Popup.Visible)
                return;

            Quaratia.Constants.AxKeys axKeys = e.evPk();
            if (axKeys == Quaratia.Constants.AxKeys.Enter)
            {
                this.HidePopup();
                e.RvPa(true);
            }
            else if (axKeys == Quaratia.Constants.AxKeys.Escape)
            {
                this.CancelFromKeyboard();
                e.RvPa(true);
            }
        }

        private void HidePopup() => this.Popup.Visible = false;

        private void CancelFromKeyboard() => this.Cancel();

        /// <summary>
        /// Does nothing when the popup is hidden. PopupFill is reset to Fill before hiding, so a
        /// commit reached from that hide writes back the previous fill instead of the last preview.
        /// </summary>
        public void Cancel()
        {
            if (!this.Popup.Visible)
                return;
            this.PopupFill = this.Fill;
            this.Popup.Visible = false;
            this.cancelled.Raise((object)this, System.EventArgs.Empty);
        }

        /// <summary>
        /// An ExQF fill, as produced by ApplyValue for indeterminate or transparent values, counts
        /// as no choice: Cancelled is raised and Fill is left alone. Otherwise Fill is set, the
        /// fill is added to the recent list when that list exists and uCxl() is false, and Changed
        /// is raised without NotifyChanged's popup check.
        /// </summary>
        private void CommitFill()
        {
            GxQJ.NxQk nxQk = this.PopupFill;
            if (nxQk is uxQY.ExQF)
            {
                this.cancelled.Raise((object)this, System.EventArgs.Empty);
                return;
            }

            this.Fill = nxQk;

            Common.Collections.RecentList<GxQJ.NxQk> sequence = this.RecentFills;
            if (sequence != null && !nxQk.uCxl())
                sequence.Add(nxQk);

            this.changed.Raise((object)this, System.EventArgs.Empty);
        }

        /// <summary>
        /// The recent and favorite lists are read from GxQJ.NxQk by type name, so every wire
        /// instance shares them.
        /// </summary>
        private Common.Collections.RecentList<GxQJ.NxQk> RecentFills => GxQJ.NxQk.JmAt;

        private IEnumerable<GxQJ.NxQk> RecentSwatches => GxQJ.NxQk.rmAh;

        private Collections.UniqueList<hxuX.Dxup> FavoriteSolidFills => GxQJ.NxQk.zmAM;

        private Collections.UniqueList<Gx7D.LinearGradient> FavoriteLinearFills => GxQJ.NxQk.OmAy;

        private Collections.UniqueList<Jx7p.ThreePointGradient> FavoriteRadialFills => GxQJ.NxQk.KmAT;

        /// <summary>
        /// For a PxAo.FxAY image source, the editor is given the fill and redrawn. Otherwise the
        /// cached swatchImage is cleared and a rounded image the editor's size is drawn, with a
        /// corner radius of 2 for RegularWide and 4 for any other size. A transparent fill paints a
        /// backdrop into the shape plus a warning-colored line between two points of an inner
        /// rectangle derived from the bounds. Any other fill paints the shape with a brush built
        /// over the full bounds.
        /// </summary>
        public void RefreshSwatch()
        {
            if (this.ImageSource is PxAo.FxAY)
            {
                this.Editor.usEQ(this.Fill);
                this.Editor.Invalidate(false, false);
                return;
            }

            this.swatchImage = null;
            this.Editor.CornerRadius = this.Editor.gsGy() == Quaratia.Platform.ControlSize.RegularWide ? 2 : 4;
            global::Quaratia.SizeD size = this.Editor.nsQ1();
            ox7b.IImage a;
            Ix7j.jx7C jx7C;
            using (a = AppRuntime.AppHost.DebugConsole.iCx8(size, Quaratia.Platform.RichTextServices.LineHeightOptions.Default, out jx7C, false, true))
            {
                gxqi.Qxqy bounds = new gxqi.Qxqy(0.0, 0.0, size.Width, size.Height);
                rxAc.PathData shape = rxAc.PathData.FromRoundedCorners(bounds, this.Editor.CornerRadius, default(global::Quaratia.RectD?), Quaratia.Platform.BoxModel.BorderBox, Quaratia.Platform.Position.All);
                using (exQj.dxQC.km68(jx7C, default(global::Geometry.Vector2D), double.NaN, double.NaN))
                {
                    jx7C.UCx7(shape, Quaratia.Platform.Drawing.CombineMode.Replace);
                    if (this.Fill.IsTransparent)
                    {
                        gxqi.Qxqy inner = bounds - new gxqi.Qxqy(-2.0, -2.0, 4.0, 4.0);
                        jx7C.gCy3(nxAg.NxAU.gmHA().Pm7S(), shape);
                        jx7C.oCyy(norratra.HtN.avcn().WarningColor.lm7n(1.0), inner.LChf(), inner.dCh9());
                    }
                    else
                    {
                        jx7C.gCy3(this.Fill.MCx1((nxqb.IPointQuad)bounds, true), shape);
                    }
                }
                jx7C.Dispose();
                // The previous editor image is disposed and the property cleared before the new
                // image is assigned.
                this.Editor.Image?.Dispose();
                this.Editor.Image = null;
                this.Editor.Image = lvt.gvv.tvCF(a);
                this.Editor.Invalidate(false, false);
            }
        }

        /// <summary>
        /// Draws the image source's 2x image, then two fills over one rectangle. For
        /// FORE_GROUND_FILL that is a 24-by-6 strip covering y 18 to 24; for any other type it is a
        /// 20-by-20 square at (2, 2). The mmF9 fill goes down first, and the current fill is
        /// painted over it.
        /// </summary>
        private void RenderSwatchImage()
        {
            ox7b.IImage value1 = this.swatchImage;
            if (value1 != null)
                value1.Dispose();
            ox7b.IImage hiDpiImage = this.ImageSource.Source.GetHiDpiImage(this.ImageSource.Name, 2);
            ox7b.IImage a;
            Ix7j.jx7C jx7C;
            using (a = AppRuntime.AppHost.DebugConsole.iCx8(hiDpiImage.Size, Quaratia.Platform.RichTextServices.LineHeightOptions.Default, out jx7C, false, true))
            {
                jx7C.yCxI(hiDpiImage, new global::Geometry.Vector2D(0.0, 0.0));
                gxqi.Qxqy qxqy = this.FillType != Quaratia.Constants.PName.FORE_GROUND_FILL ? new gxqi.Qxqy(2.0, 2.0, 20.0, 20.0) : new gxqi.Qxqy(0.0, 18.0, 24.0, 6.0);
                yxAb.GxAR gxAr = nxAg.NxAU.mmF9().Pm7S();
                jx7C.tCym(gxAr, qxqy);
                yxAb.GxAR gxAr2 = this.Fill.MCx1((nxqb.IPointQuad)qxqy, true);
                jx7C.tCym(gxAr2, qxqy);
                jx7C.Dispose();
                this.swatchImage = lvt.gvv.tvCF(a);
            }
        }

        /// <summary>
        /// The string indexer is not supported; images are served only through GetHiDpiImage.
        /// </summary>
        ox7b.IImage ix7i.yx7y.this[string s] => throw new System.NotSupportedException();

        /// <summary>
        /// Ignores name and hdpi and returns the swatch, drawing it on first request or after
        /// RefreshSwatch has cleared it.
        /// </summary>
        public ox7b.IImage GetHiDpiImage(string name, int hdpi = 2)
        {
            if (this.swatchImage == null)
                this.RenderSwatchImage();
            return this.swatchImage;
        }
    }
}
