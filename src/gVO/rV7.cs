/*
 * Runs a fill-swatch button that opens a fill picker in a popup and reports the user's choice
 * through weak events. xpk builds the button and its popup. Pressing the button raises committed
 * unless the popup reports tYlv(). A button state change for which yYLP() is true runs Uph, which
 * builds a fresh rbg.abS picker from recent, suggested and favourite fills, puts it in the popup
 * and subscribes to it. Hiding the popup commits the picker's fill, or raises cancelled for an
 * indeterminate fill, and every change to the stored fill or property name redraws the button
 * image through epB.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Quaratia.Constants;
using Quaratia.Platform;

namespace gVO
{
	public class rV7: RrbM.drbs, IEquatable<rV7>
	{
		private readonly bool isReadOnly;
		private readonly EventHelpers.WeakEvent committed = new EventHelpers.WeakEvent();
		private readonly EventHelpers.WeakEvent shown = new EventHelpers.WeakEvent();
		private readonly EventHelpers.WeakEvent fillChanging = new EventHelpers.WeakEvent();
		private readonly EventHelpers.WeakEvent valueChanging = new EventHelpers.WeakEvent();
		private readonly EventHelpers.WeakEvent fillPicked = new EventHelpers.WeakEvent();
		private readonly EventHelpers.WeakEvent cancelled = new EventHelpers.WeakEvent();
		private readonly sWC.MWO button;
		/// <summary>
		/// Stored fill drawn on the button, separate from the picker's live fill that Uvr reads; it
		/// is written only through Rvg, so each store redraws the button.
		/// </summary>
		private GrVi.drVX fill;
		private bool allowGradients;
		private bool showOpacity;
		private readonly nWe.TWr popup;
		private readonly BrbP.Jrb4 image;
		/// <summary>
		/// While true, ipx, Wp9, spm and jpU leave the picker untouched; it changes only inside the
		/// DisposableAction scopes around the fillChanging and valueChanging raises.
		/// </summary>
		private bool suppressUpdates;
		/// <summary>
		/// Cached result of RenderHiDpiImage; epB clears it on the non-sized-image path so
		/// GetHiDpiImage rebuilds it on its next call.
		/// </summary>
		private BrbP.Jrb4 hiDpiImage;
		private PName propertyName;

		/// <summary>
		/// button and image must be assigned before Rvg, because Rvg calls epB, which reads both to
		/// draw the first swatch; the popup is not needed for that.
		/// </summary>
		private rV7(sWC.MWO button, BrbP.Jrb4 image, GrVi.drVX fill) {
			this.button = button;
			this.image = image;
			this.Rvg(fill);

			var popupMap = new nWe.TWr(true);
			popupMap.WYRZ(true);
			popupMap.cYRs(this.ept());
			// The popup is tied to the button and given the point (0, button height), so a 24-high
			// button yields (0, 24).
			popupMap.RYRn(new irxv.srxh(0d, this.ept().Height));
			popupMap.MYlo(true);
			popupMap.MY3E = true;
			popupMap.eYRJ(false);
			this.popup = popupMap;

			this.ept().sYk8(this.zvR());
			this.Fvu(true);
		}

		#region Static Methods
		/// <summary>
		/// Only an orK9.drKR image feeds its lnMe() size to the button, yet every image is cast to
		/// BrbP.Jrb4, so a value of another type throws InvalidCastException; the unQY() result of
		/// color is cast to GrVi.drVX the same way.
		/// </summary>
		public static rV7 xpk(object image, 
		                      XrKJ.WrKo color, 
		                      PName propertyName, 
		                      ControlSize size = ControlSize.Regular, 
		                      ControlContext context = ControlContext.Panel, 
		                      string toolTip = "") {
			var button = new sWC.MWO();
			button.QYk4(true);
			button.fYdw(size);
			button.vYdR(context);
			button.ToolTip = toolTip;

			var sizedImage = image as orK9.drKR;

			if (sizedImage != null) {
				button.UYdA(sizedImage.lnMe());
			}

			var picker = new rV7(button, (BrbP.Jrb4)image, (GrVi.drVX)color.unQY());
			// Svn calls epB again; on the non-sized path this clears hiDpiImage, so the swatch
			// rectangle later chosen by RenderHiDpiImage follows this property name.
			picker.Svn(propertyName);

			button.eYmH(new EventHandler<P57.H55>(picker.OnButtonPressed));
			button.UYAu(new EventHandler<K7T.C7v>(picker.OnButtonStateChanged));

			return picker;
		}
		#endregion

		#region Events
		/// <summary>
		/// committed is raised by Xp6 on a button press and by CommitPickerFill after a fill is
		/// stored; cancelled is raised by apv and by CommitPickerFill for an indeterminate fill.
		/// </summary>
		public void Uvk(EventHandler handler) {
			this.committed.Add(handler, true);
		}

		public void JvA(EventHandler handler) {
			this.committed.Remove(handler);
		}

		public void wvs(EventHandler handler) {
			this.shown.Add(handler, true);
		}

		public void hvx(EventHandler handler) {
			this.shown.Remove(handler);
		}

		public void Xvm(EventHandler<C5a.j5B<GrVi.drVX>> handler) {
			this.fillChanging.Add(handler, true);
		}

		public void bvU(EventHandler<C5a.j5B<GrVi.drVX>> handler) {
			this.fillChanging.Remove(handler);
		}

		public void CvL(EventHandler<C5a.j5B<int>> handler) {
			this.valueChanging.Add(handler, true);
		}

		public void nvh(EventHandler<C5a.j5B<int>> handler) {
			this.valueChanging.Remove(handler);
		}

		public void SvK(EventHandler<C5a.j5B<GrVi.drVX>> handler) {
			this.fillPicked.Add(handler, true);
		}

		public void Fvf(EventHandler<C5a.j5B<GrVi.drVX>> handler) {
			this.fillPicked.Remove(handler);
		}

		public void BvZ(EventHandler handler) {
			this.cancelled.Add(handler, true);
		}

		public void jvP(EventHandler handler) {
			this.cancelled.Remove(handler);
		}
		#endregion

		public sWC.MWO ept() {
			return this.button;
		}

		/// <summary>
		/// Reads the live fill from the popup's picker, not the stored fill from rv2; the popup
		/// content must already be an rbg.abS, as Uph installs.
		/// </summary>
		public GrVi.drVX Uvr() {
			return ((rbg.abS)this.zvR().cYR9()).BN3();
		}

		private void SetPickerFill(GrVi.drVX value) {
			((rbg.abS)this.zvR().cYR9()).lNF(value);
		}

		private void SetPickerValue(int value) {
			((rbg.abS)this.zvR().cYR9()).BNy(value);
		}

		public GrVi.drVX rv2() {
			return this.fill;
		}

		public void Rvg(GrVi.drVX value) {
			this.fill = value;
			this.epB();
		}

		public PName svY() {
			return this.propertyName;
		}

		public void Svn(PName value) {
			this.propertyName = value;
			this.epB();
		}

		public bool jvI() {
			return this.allowGradients;
		}

		public void fvE(bool value) {
			this.allowGradients = value;
		}

		public bool Tv1() {
			return this.showOpacity;
		}

		public void Fvu(bool value) {
			this.showOpacity = value;
		}

		public nWe.TWr zvR() {
			return this.popup;
		}

		private BrbP.Jrb4 GetSourceImage() {
			return this.image;
		}

		private void OnButtonPressed(object sender, P57.H55 e) {
			this.Xp6();
		}

		/// <summary>
		/// No fill is read or stored here; committed simply fires with whatever rv2 currently
		/// holds.
		/// </summary>
		public void Xp6() {
			if (this.zvR().tYlv()) {
				return;
			}

			this.committed.Raise(this, EventArgs.Empty);
		}

		private void OnButtonStateChanged(object sender, K7T.C7v e) {
			if (this.ept().yYLP()) {
				this.Uph();
			}
		}

		/// <summary>
		/// Pushes an outside WrVD value into the picker, only when a picker is installed, the popup
		/// is visible and suppressUpdates is false.
		/// </summary>
		public void ipx(object sender, C5a.j5B<GrVt.WrVD> e) {
			if (this.zvR().cYR9() != null && !this.suppressUpdates && this.zvR().Visible) {
				this.SetPickerFill(e.Value);
			}
		}

		/// <summary>
		/// Same guard as ipx, but the picker is taken with an as cast, so content of another type
		/// is skipped rather than throwing.
		/// </summary>
		public void Wp9(object sender, C5a.j5B<GrVt.WrVD> e) {
			var picker = this.zvR().cYR9() as rbg.abS;

			if (picker != null && !this.suppressUpdates && this.zvR().Visible) {
				picker.SbN(e.Value);
			}
		}

		public void spm(object sender, C5a.j5B<GrVt.WrVD> e) {
			var picker = this.zvR().cYR9() as rbg.abS;

			if (picker != null && !this.suppressUpdates && this.zvR().Visible) {
				picker.yb0(e.Value);
			}
		}

		public void jpU(object sender, C5a.j5B<int> e) {
			if (this.zvR().cYR9() != null && !this.suppressUpdates && this.zvR().Visible) {
				this.SetPickerValue(e.Value);
			}
		}

		/// <summary>
		/// Unlike the other inbound handlers this ignores visibility and suppressUpdates; the
		/// direct cast throws for content of another type, and only null content returns early.
		/// </summary>
		public void BpQ(object sender, C5a.j5B<zrxP.Erx4> e) {
			var picker = (rbg.abS)this.zvR().cYR9();
			
			if (picker == null) {
				return;
			}

			picker.fbm(e.Value);
		}

		/// <summary>
		/// Requires an rbg.abS in the popup. An indeterminate value is wrapped in
		/// IndeterminateFill, handed to the picker through DNg and stored, which redraws the
		/// button.
		/// </summary>
		public void XpL(Trex.GreV<GrVi.drVX> value) {
			GrVi.drVX fillValue;

			if (value.Indeterminate) {
				fillValue = new jrVR.IndeterminateFill(value.Value);
			} else {
				fillValue = value.Value;
			}

			((rbg.abS)this.zvR().cYR9()).DNg(fillValue);
			this.Rvg(fillValue);

			// A transparent fill is shown in the picker as an indeterminate fill of its color at
			// alpha 255. Because CommitPickerFill treats IndeterminateFill as a cancel, closing
			// without a new pick commits nothing.
			if (fillValue.IsTransparent) {
				var c = fillValue.Color;
				
				c = c.WithAlpha(255);
				fillValue = new jrVR.IndeterminateFill(c.unQY());
			}
			
			this.SetPickerFill(fillValue);
		}

		/// <summary>
		/// Builds a new picker on every call and does nothing when the popup reports jYlD() false.
		/// </summary>
		public void Uph() {
			if (!this.zvR().jYlD()) {
				return;
			}

			// The focused element, or its TngZ() result when it is not itself an E92.f9C, gets
			// UgiR() before the picker opens; a non-null result of another type throws on the
			// cast.
			var focused = iej.eew.diK().sFYo();

			if (focused != null) {
				var editor = focused as E92.f9C;

				if (editor == null) {
					editor = (E92.f9C)focused.TngZ();
				}

				editor.UgiR();
			}

			// Recent fills of type GrVt.WrVD pass the filter only when jvI() is true; the filtered
			// sequence then goes through Y2eX with a count of 3 before being collected into a
			// list.
			var recents = FHt.jHD.c2ed<GrVi.drVX>(
				FHt.jHD.Y2eX<GrVi.drVX>(
					FHt.jHD.G2Em<GrVi.drVX>(this.RecentFills, 
					                        new kHp.VHP<GrVi.drVX, bool>(item => this.jvI() || !(item is GrVt.WrVD))), 
					3L));

			// Suggested fills are appended only if not already present, so a fill that is both
			// recent and suggested appears once.
			recents.AddRange(FHt.jHD.G2Em<GrVi.drVX>(this.GetSuggestedFills(), 
			                                         new kHp.VHP<GrVi.drVX, bool>(item => !recents.Contains(item))));

			// When jvI() is false, WrVD items are removed again, including any that came from the
			// suggested fills.
			if (!this.jvI()) {
				recents.RemoveAll(item => item is GrVt.WrVD);
			}

			var picker = new rbg.abS(recents,
			                         this.FavoriteSolidFills,
			                         this.FavoriteLinearFills,
			                         this.FavoriteRadialFills,
			                         (sQP.HQ4)iej.eew.diK().DiagramEditor,
			                         this.isReadOnly);
			picker.vNI(this.Tv1());
			picker.WNR(this.jvI());
			picker.xFEv(fraD.xraI.qESJ(31478));

			// The picker must be the popup content before DYRK, lNF and AttachPicker, because each
			// of those reaches it through the popup.
			this.zvR().LYRm(picker);

			if (!this.isReadOnly) {
				this.zvR().DYRK(picker.YN7());
			}

			this.zvR().uYl8(true);
			// Seeds the picker with the stored fill, so Uvr returns it until the user picks
			// something else.
			picker.lNF(this.rv2());
			// Handlers are attached before shown is raised and before the host shows the popup, so
			// listeners and the first edits reach this instance.
			this.AttachPicker(this.zvR());
			this.shown.Raise(this, EventArgs.Empty);
			this.ept().Host.vYTY(this.zvR());
		}

		private void AttachPicker(nWe.TWr imageMap) {
			var picker = (rbg.abS)imageMap.cYR9();

			picker.kYKG(new EventHandler<P7V.y7K>(this.OnPickerKeyDown));
			picker.xNK(new EventHandler(this.OnPickerStateChanged));
			picker.NNw(new EventHandler<C5a.j5B<GrVi.drVX>>(this.OnPickerFillChanging));
			picker.SNH(new EventHandler<C5a.j5B<int>>(this.OnPickerValueChanging));
			picker.vNp(new EventHandler<C5a.j5B<GrVi.drVX>>(this.OnPickerFillPicked));
			picker.KNZ(new EventHandler<P57.H55>(this.OnPickerClosing));

			imageMap.bYi1(new EventHandler(this.OnPopupVisibilityChanged));
		}

		/// <summary>
		/// Each removal mirrors one registration in AttachPicker; a handler added there but not
		/// removed here would stay on the discarded picker.
		/// </summary>
		private void DetachPicker(nWe.TWr imageMap) {
			var picker = (rbg.abS)imageMap.cYR9();

			picker.WYKO(new EventHandler<P7V.y7K>(this.OnPickerKeyDown));
			picker.hNf(new EventHandler(this.OnPickerStateChanged));
			picker.RNM(new EventHandler<C5a.j5B<GrVi.drVX>>(this.OnPickerFillChanging));
			picker.iNV(new EventHandler<C5a.j5B<int>>(this.OnPickerValueChanging));
			picker.MNv(new EventHandler<C5a.j5B<GrVi.drVX>>(this.OnPickerFillPicked));
			picker.pNP(new EventHandler<P57.H55>(this.OnPickerClosing));

			imageMap.XYiu(new EventHandler(this.OnPopupVisibilityChanged));
		}

		public void Hpf(eQJ.CQo source) {
			source.yOOi(new EventHandler<C5a.j5B<GrVt.WrVD>>(this.ipx));
			source.COOS(new EventHandler<C5a.j5B<GrVt.WrVD>>(this.Wp9));
			source.ROOJ(new EventHandler<C5a.j5B<GrVt.WrVD>>(this.spm));
			source.ROOk(new EventHandler<C5a.j5B<int>>(this.jpU));
			source.kOOs(new EventHandler<C5a.j5B<zrxP.Erx4>>(this.BpQ));
			source.YOOm(new EventHandler<P7V.y7K>(this.HpV));
		}

		/// <summary>
		/// Must remove exactly the handlers Hpf adds, from the same source.
		/// </summary>
		public void ApT(eQJ.CQo source) {
			source.rOO3(new EventHandler<C5a.j5B<GrVt.WrVD>>(this.ipx));
			source.bOO5(new EventHandler<C5a.j5B<GrVt.WrVD>>(this.Wp9));
			source.eOO4(new EventHandler<C5a.j5B<GrVt.WrVD>>(this.spm));
			source.rOOA(new EventHandler<C5a.j5B<int>>(this.jpU));
			source.JOOx(new EventHandler<C5a.j5B<zrxP.Erx4>>(this.BpQ));
			source.QOOU(new EventHandler<P7V.y7K>(this.HpV));
		}

		/// <summary>
		/// Picker edits are re-raised inside this scope, which binds suppressUpdates to the raise,
		/// so inbound handlers consult the flag while listeners react.
		/// </summary>
		private void OnPickerFillChanging(object sender, C5a.j5B<GrVi.drVX> e) {
			using (Disposal.DisposableAction.Set(new sHu.JHH<bool>(value => this.suppressUpdates = value), this.suppressUpdates)) {
				this.fillChanging.Raise(this, e);
			}
		}

		private void OnPickerValueChanging(object sender, C5a.j5B<int> e) {
			using (Disposal.DisposableAction.Set(new sHu.JHH<bool>(value => this.suppressUpdates = value), this.suppressUpdates)) {
				this.valueChanging.Raise(this, e);
			}
		}
		
		private void OnPickerFillPicked(object sender, C5a.j5B<GrVi.drVX> e) {
			this.fillPicked.Raise(this, e);
		}

		/// <summary>
		/// When the picker reports fNL() true, both popup settings take isReadOnly, e.g. false for
		/// an editable picker; otherwise both are set to true.
		/// </summary>
		private void OnPickerStateChanged(object sender, EventArgs e) {
			bool flag;

			if (((rbg.abS)sender).fNL()) {
				flag = this.isReadOnly;
			} else {
				flag = true;
			}

			this.zvR().jYRw(flag);
			this.zvR().uYl8(flag);
		}

		/// <summary>
		/// Hiding the popup fires OnPopupVisibilityChanged, which commits the picker's fill.
		/// </summary>
		private void OnPickerClosing(object sender, P57.H55 e) {
			this.zvR().Visible = false;
		}
		
		/// <summary>
		/// Acts only on the hide transition: the picker is detached unless the popup reports
		/// jYlP(), then its fill is committed.
		/// </summary>
		private void OnPopupVisibilityChanged(object sender, EventArgs e) {
			var imageMap = (nWe.TWr)sender;
			
			if (imageMap.Visible) {
				return;
			}

			if (!imageMap.jYlP()) {
				this.DetachPicker(imageMap);
			}

			this.CommitPickerFill();
		}

		/// <summary>
		/// Back and Delete call Dbz() on the picker without marking the key handled; Enter commits
		/// by closing, Escape restores and cancels, and both are marked handled.
		/// </summary>
		private void OnPickerKeyDown(object sender, P7V.y7K e) {
			switch (e.sqFb()) {
				case AxKeys.Back:
				case AxKeys.Delete:
					((rbg.abS)this.zvR().cYR9()).Dbz();
					break;
				case AxKeys.Enter:
					this.ClosePopup();
					e.CqFz(true);
					break;
				case AxKeys.Escape:
					this.CancelPopup();
					e.CqFz(true);
					break;
			}
		}

		/// <summary>
		/// Outside key route for Enter and Escape, active only while a picker is installed and the
		/// popup is visible.
		/// </summary>
		public void HpV(object sender, P7V.y7K e) {
			if (this.zvR().cYR9() == null || !this.zvR().Visible) {
				return;
			}

			var key = e.bqSG();

			if (key == AxKeys.Enter) {
				this.ClosePopup();
				e.CqFz(true);
			} else if (key == AxKeys.Escape) {
				this.CancelPopup();
				e.CqFz(true);
			}
		}

		private void ClosePopup() {
			this.zvR().Visible = false;
		}

		private void CancelPopup() {
			this.apv();
		}

		/// <summary>
		/// The picker is reset to the stored fill before the popup hides, because hiding runs
		/// CommitPickerFill, which commits whatever the picker holds; cancelled is raised only
		/// after that.
		/// </summary>
		public void apv() {
			if (!this.zvR().Visible) {
				return;
			}

			this.SetPickerFill(this.rv2());
			this.zvR().Visible = false;
			this.cancelled.Raise(this, EventArgs.Empty);
		}

		/// <summary>
		/// An IndeterminateFill means no definite choice, so only cancelled is raised and the
		/// stored fill, recent list and button stay unchanged.
		/// </summary>
		private void CommitPickerFill() {
			var pickedFill = this.Uvr();

			if (pickedFill is jrVR.IndeterminateFill) {
				this.cancelled.Raise(this, EventArgs.Empty);
				return;
			}

			this.Rvg(pickedFill);
			var recents = this.RecentFills;

			// Fills for which XFQy() is true are not recorded, and a null recent list is skipped.
			if (recents != null && !pickedFill.XFQy()) {
				recents.Add(pickedFill);
			}

			this.committed.Raise(this, EventArgs.Empty);
		}

		/// <summary>
		/// These lists are static members of GrVi.drVX, so all rV7 instances read and append to the
		/// same recent and favourite fills.
		/// </summary>
		private Common.Collections.RecentList<GrVi.drVX> RecentFills {
			get {
				return GrVi.drVX.xnNi;
			}
		}

		private IEnumerable<GrVi.drVX> GetSuggestedFills() {
			return GrVi.drVX.DnN3;
		}

		private Quaratia.Collections.RecentItemsList<Mrn8.Xrna> FavoriteSolidFills {
			get {
				return GrVi.drVX.unNF;
			}
		}

		private Quaratia.Collections.RecentItemsList<UrbB.lrb0> FavoriteLinearFills {
			get {
				return GrVi.drVX.RnNS;
			}
		}

		private Quaratia.Collections.RecentItemsList<Irba.RadialGradient> FavoriteRadialFills {
			get {
				return GrVi.drVX.VnN5;
			}
		}

		/// <summary>
		/// A sized orK9.drKR image hands the fill to the button directly and keeps hiDpiImage;
		/// other images get a freshly drawn swatch bitmap the size of the button.
		/// </summary>
		public void epB() {
			if (this.GetSourceImage() is orK9.drKR) {
				this.ept().AYA2(this.rv2());
				this.ept().WYUT(false, false);
				return;
			}

			this.hiDpiImage = null;
			bool flag = this.ept().eYdW() == ControlSize.RegularWide;
			lrbk.FrbA graphicsContext;
			var bitmap = B7o.O78.oqyr().dFWL(this.ept().Size, Quaratia.Platform.RichTextServices.LineHeightOptions.Default, out graphicsContext, false, true);
			
			using (bitmap) {
				var rectangle = new DrxM.prxs(0d, 0d, this.ept().Size.Width, this.ept().Size.Height);
				// Corner radius is 2 for a RegularWide button and 4 for every other size.
				var clip = ShapeGeometry.ShapePath.Rectangle(rectangle, flag ? 2 : 4, null, BoxModel.BorderBox, Position.All);
				
				using (lrVk.hrVA.vnvb(graphicsContext, default(irxv.srxh), double.NaN, double.NaN)) {
					graphicsContext.gFQB(clip, Quaratia.Platform.Drawing.CombineMode.Replace);

					// A transparent fill draws a background pattern plus a warning-colored line
					// between two points of rectangle2; any other fill paints its own pattern over
					// the clipped rectangle.
					if (this.rv2().IsTransparent) {
						var rectangle2 = rectangle - new DrxM.prxs(-2d, -2d, 4d, 4d);
						graphicsContext.kFQ9(XrKJ.WrKo.WnfR().mnQn(), clip);
						graphicsContext.dF52(hOX.TOf.Uqam().WarningColor.cnQc(1d), rectangle2.GFWh(), rectangle2.lFWF());
					} else {
						var pattern = this.rv2().CFQa((zrxP.Erx4)rectangle, true);
						graphicsContext.kFQ9(pattern, clip);
					}
				}

				// The context is disposed before the bitmap is turned into the button image, and
				// the old image is disposed before being replaced.
				graphicsContext.Dispose();
				var image = this.ept().Image;

				if (image != null) {
					image.Dispose();
				}

				this.ept().Image = null;
				this.ept().Image = U75.t7F.Hq9J(bitmap);
				this.ept().WYUT(false, false);
			}
		}

		/// <summary>
		/// Draws the source's scale-2 image, then a swatch over it: a pattern underlay first, then
		/// the stored fill on top, so transparent fills show the underlay.
		/// </summary>
		private void RenderHiDpiImage() {
			var previous = this.hiDpiImage;

			if (previous != null) {
				previous.Dispose();
			}

			var source = this.GetSourceImage().Source.GetHiDpiImage(this.GetSourceImage().Name, 2);
			lrbk.FrbA graphicsContext;
			var bitmap = B7o.O78.oqyr().dFWL(source.Size, Quaratia.Platform.RichTextServices.LineHeightOptions.Default, out graphicsContext, false, true);
			
			using (bitmap) {
				graphicsContext.YFQM(source, new irxv.srxh(0d, 0d));
				DrxM.prxs swatch;

				// FORE_GROUND_FILL draws a 24-wide, 6-high strip at y 18; every other name draws a
				// 20-by-20 square inset 2 from the top-left.
				if (this.svY() == PName.FORE_GROUND_FILL) {
					swatch = new DrxM.prxs(0d, 18d, 24d, 6d);
				} else {
					swatch = new DrxM.prxs(2d, 2d, 20d, 20d);
				}

				var pattern = XrKJ.WrKo.fnfz().mnQn();
				graphicsContext.FFQD(pattern, swatch);
				var fillPattern = this.rv2().CFQa((zrxP.Erx4)swatch, true);
				graphicsContext.FFQD(fillPattern, swatch);
				graphicsContext.Dispose();
				this.hiDpiImage = U75.t7F.Hq9J(bitmap);
			}
		}

		BrbP.Jrb4 RrbM.drbs.this[string name] {
			get {
				throw new NotSupportedException();
			}
		}

		/// <summary>
		/// name and scale are not consulted: the cached scale-2 rendering is returned, rebuilt only
		/// after epB clears it.
		/// </summary>
		public BrbP.Jrb4 GetHiDpiImage(string name, int scale = 2) {
			if (this.hiDpiImage == null) {
				this.RenderHiDpiImage();
			}

			return this.hiDpiImage;
		}
		
		public Stream GetStream(string name) {
			throw new NotSupportedException();
		}

		public bool Equals(rV7 other) {
			throw new NotSupportedException();
		}

		public Stream wpN(int scale) {
			throw new NotSupportedException();
		}
	}
}
