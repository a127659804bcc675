/*
 * Manages an element's shown flag, a nestable update counter that holds back layout and repaint,
 * its ordered child list in qYKA, and theme-based color, brush and pen lookups. Shown changes flow
 * down: RaiseShownChanged raises the event, calls WYUT, then recurses into children chosen by a
 * predicate. Updates also flow down: EndUpdate calls ApplyUpdate, which returns while this element
 * or any element up the xYQN chain is counting, then applies children first and this element's
 * layout and pending invalidation last.
 */
using System;
using System.Collections.Generic;

namespace Qw3 {
	public partial class kwG : System.IDisposable {

		/// <summary>
		/// Returns false whenever BYfA is clear; otherwise true when xYQN returns null or a shown
		/// element, and consults LYLf only when that element exists but is not shown.
		/// </summary>
		public bool GetShown() {
			if (!BYfA) {
				return false;
			}
			if (xYQN() == null) {
				return true;
			}
			if (xYQN().GetShown()) {
				return true;
			}
			return LYLf();
		}

		/// <summary>
		/// An unchanged value returns early. The change is raised only when there is no xYQN result
		/// or it is shown itself.
		/// </summary>
		public void SetShown(bool value) {
			if (BYfA == value) {
				return;
			}
			BYfA = value;
			if (xYQN() == null || xYQN().GetShown()) {
				RaiseShownChanged();
			}
		}

		private void RaiseShownChanged() {
			FFdF(System.EventArgs.Empty);
			WYUT(false, false);
			List<kwG> controls = qYKA;
			// Children are filtered by bhg.mkc.mkk, so only matching descendants are notified,
			// depth-first.
			kHp.VHP<kwG, bool> predicate = new kHp.VHP<kwG, bool>(bhg.mkc.mkk);
			foreach (kwG child in FHt.jHD.G2Em<kwG>(controls, predicate)) {
				child.RaiseShownChanged();
			}
		}

		/// <summary>
		/// Wraps EndUpdate in a DisposableAction so that a using block, as in AddControlRange,
		/// closes the update it opened.
		/// </summary>
		public System.IDisposable DeferUpdate(bool refresh = true) {
			BeginUpdate(refresh);
			return new Disposal.DisposableAction(new gHU.FHJ(EndUpdate), null);
		}

		private bool GetResizePending() {
			return AYf6;
		}

		private void SetResizePending(bool value) {
			AYf6 = value;
		}

		public bool GetInvalidatePending() {
			return UYfs;
		}

		public void SetInvalidatePending(bool value) {
			UYfs = value;
		}

		public void BeginUpdate(bool refresh = true) {
			rYfx = rYfx + 1;
		}

		/// <summary>
		/// At zero depth this does nothing, so the counter cannot go negative. Example: after two
		/// BeginUpdate calls, the first EndUpdate leaves depth 1 and ApplyUpdate returns early; the
		/// second reaches 0 and applies.
		/// </summary>
		public void EndUpdate() {
			if (rYfx != 0) {
				rYfx = rYfx - 1;
				ApplyUpdate();
			}
		}

		/// <summary>
		/// Skips the counter, but ApplyUpdate still returns early while IsUpdating is true.
		/// </summary>
		public void ForceUpdate() {
			ApplyUpdate();
		}

		/// <summary>
		/// A child counts as updating while any element up its xYQN chain has a nonzero depth.
		/// </summary>
		public bool IsUpdating() {
			if (rYfx > 0) {
				return true;
			}
			if (xYQN() == null) {
				return false;
			}
			return xYQN().IsUpdating();
		}

		private void ApplyUpdate() {
			if (IsUpdating()) {
				return;
			}
			foreach (kwG child in FYQI()) {
				child.ApplyUpdate();
			}
			UpdateLayout();
			if (GetInvalidatePending()) {
				WYUT(false, false);
				SetInvalidatePending(false);
			}
		}

		/// <summary>
		/// A pending resize is cleared before OnResize fires with Size as both values. When not
		/// Visible, pYf9 is set instead of calling OnLayoutUpdated.
		/// </summary>
		public void UpdateLayout() {
			if (CYQ4()) {
				return;
			}
			if (IsUpdating()) {
				return;
			}
			if (GetResizePending()) {
				SetResizePending(false);
				OnResize(new e7a.X7Z(Size, Size));
			}
			if (Visible) {
				OnLayoutUpdated();
			} else {
				pYf9 = true;
			}
		}

		protected virtual void OnLayoutUpdated() {
		}

		public void AddControls(params kwG[] controls) {
			AddControlRange(controls);
		}

		/// <summary>
		/// A null sequence is ignored. All additions share one DeferUpdate scope, so the update
		/// ends once after the loop.
		/// </summary>
		public void AddControlRange(IEnumerable<kwG> controls) {
			if (controls != null) {
				using (DeferUpdate(true)) {
					foreach (kwG control in controls) {
						AddControl(control, true);
					}
				}
			}
		}

		/// <summary>
		/// Rejects adding the element to itself, detaches the child from its current container,
		/// then appends it at the end.
		/// </summary>
		public void AddControl(kwG control, bool refresh = true) {
			if (object.ReferenceEquals(control, this)) {
				throw new System.ArgumentException(fraD.xraI.qESJ(394546));
			}
			kwG parent = control.xYQN();
			if (parent != null) {
				parent.RemoveControl(control);
			}
			InsertControl(qYKA.Count, control, refresh);
		}

		public void InsertControl(int index, kwG control, bool refresh = true) {
			if (object.ReferenceEquals(control, this)) {
				throw new System.ArgumentException(fraD.xraI.qESJ(394546));
			}
			kwG parent = control.xYQN();
			if (parent != null) {
				parent.RemoveControl(control);
			}
			control.oYQ0(this);
			control.Host = uYfu;
			// List.Insert throws ArgumentOutOfRangeException when index is outside 0 to Count.
			qYKA.Insert(index, control);
			if (FYLs()) {
				xrnm.wrnp size = Size;
				DrxM.prxs bounds = control.xYLk();
				irxv.srxh location = bounds.YFWe();
				// Size is assigned only when EcIn yields a different value, which avoids a
				// redundant set.
				xrnm.wrnp newSize = size.EcIn(location.qcjG());
				if (Size != newSize) {
					Size = newSize;
				}
			}
			control.WYUT(false, false);
			if (!Visible && control.SYLQ()) {
				control.RYUS();
			}
			// A hidden container notifies a child whose own flag is set.
			if (!GetShown() && control.BYfA) {
				control.RaiseShownChanged();
			}
			HF75(new B5z.g5l(control));
			if (Host != null & refresh) {
				Host.HYTh();
			}
		}

		public int IndexOfControl(kwG control) {
			return qYKA.IndexOf(control);
		}

		public int GetControlCount() {
			return qYKA.Count;
		}

		public kwG GetControl(int index) {
			return qYKA[index];
		}

		public virtual void RemoveControl(kwG control) {
			// Acts only if the child was present. Bounds are read before unlinking, so BYUZ gets
			// the area the child occupied.
			if (qYKA.Remove(control)) {
				DrxM.prxs bounds = control.xYLk();
				control.OYUP();
				control.jYQP(false);
				control.Host = null;
				control.oYQ0(null);
				wF7Q(new B5z.g5l(control));
				BYUZ(bounds);
			}
		}

		public bool TryRemoveControl(kwG control) {
			kwG.bhh closure = new kwG.bhh();
			closure.control = control;
			if (qYKA.Remove(closure.control)) {
				return true;
			}
			return FHt.jHD.b2eI<kwG>(qYKA, new kHp.VHP<kwG, bool>(closure.mkl));
		}

		/// <summary>
		/// Example: if oldControl sits at index 2 and newControl is absent, newControl is inserted
		/// at 2. If oldControl is absent, newControl is appended unless already present.
		/// </summary>
		public void ReplaceControl(kwG oldControl, kwG newControl) {
			int oldIndex = qYKA.IndexOf(oldControl);
			int newIndex = qYKA.IndexOf(newControl);
			if (oldIndex > -1) {
				RemoveControl(oldControl);
				if (newIndex == -1) {
					InsertControl(oldIndex, newControl, true);
				}
			} else if (newIndex == -1) {
				AddControl(newControl, true);
			}
		}

		public virtual void ClearControls() {
			// Unlike RemoveControl, this does not call OYUP, jYQP or BYUZ per child. One WYUT call
			// follows the loop.
			foreach (kwG child in FHt.jHD.c2ed<kwG>(qYKA)) {
				child.Host = null;
				child.oYQ0(null);
				qYKA.Remove(child);
				wF7Q(new B5z.g5l(child));
			}
			WYUT(false, false);
		}

		public void PaintTo(lrbk.FrbA graphics) {
			DoPaint(new N7s.v7P(graphics, new DrxM.prxs(irxv.srxh.BcjK, 32767d, 32767d)));
		}

		internal void DoPaint(N7s.v7P args) {
			// OnPaint runs inside the scope from LnvC, which is disposed when painting returns or
			// throws.
			using (lrVk.hrVA.LnvC(args.OqSN(), this)) {
				OnPaint(args);
			}
		}

		public double CornerRadius {
			get {
				return WYfm;
			}
			set {
				// WYUT runs on every set, even when the value is unchanged.
				WYfm = value;
				WYUT(false, false);
			}
		}

		public virtual orKY.DrKi Font {
			get {
				return yYfU;
			}
			set {
				yYfU = value;
			}
		}

		public virtual string GetStateName() {
			return nYfQ;
		}

		/// <summary>
		/// The new name is also pushed to each child from FYQI through FF7y.
		/// </summary>
		public virtual void SetStateName(string stateName) {
			nYfQ = stateName;
			foreach (kwG child in FYQI()) {
				child.FF7y(stateName);
			}
		}

		public XrKJ.WrKo GetStateColor() {
			return hOX.TOf.Uqam().GetThemeColor(GetStateName());
		}

		public GrVi.drVX GetStateFill() {
			return GetStateColor().unQY();
		}

		public virtual string GetBackgroundColorName() {
			return uYfL;
		}

		public virtual void SetBackgroundColorName(string value) {
			uYfL = value;
		}

		public XrKJ.WrKo BackgroundColor {
			get {
				return hOX.TOf.Uqam().GetThemeColor(kFr0());
			}
		}

		public GrVi.drVX GetBackgroundFill() {
			return BackgroundColor.unQY();
		}

		public PrKP.xrK4 GetBackgroundBrush() {
			// Returns null when the fill is transparent. Otherwise it builds the brush with CYQ8
			// cast to zrxP.Erx4.
			if (GetBackgroundFill().IsTransparent) {
				return null;
			}
			return GetBackgroundFill().CFQa((zrxP.Erx4)CYQ8(), false);
		}

		public virtual string GetBorderColorName() {
			return VYfh;
		}

		public virtual void SetBorderColorName(string value) {
			VYfh = value;
		}

		public XrKJ.WrKo GetBorderColor() {
			return hOX.TOf.Uqam().GetThemeColor(GetBorderColorName());
		}

		public GrVi.drVX BorderFill {
			get {
				return GetBorderColor().unQY();
			}
		}

		public Rendering.Stroke GetBorderPen() {
			return GetBorderColor().cnQc(1d);
		}

		public virtual bool IsSelectable() {
			return true;
		}

		public bool GetMarked() {
			return GYfo;
		}

		public void SetMarkedState(bool value) {
			GYfo = value;
		}
	}
}
