/*
 * Lets the user add a form element, chosen by a stored key string, to a diagram by pressing and
 * dragging with the mouse. ECUp records the start point and builds a preview object. zCUV resizes
 * that preview to the rectangle between the start and the current point. kCUC then inserts a real
 * object into the area and disposes the preview. Snapping, when the area enables it through gMUz,
 * moves both the start point and the dragged corner. The preview is shared in ey4G, and ny4E holds
 * a small square around the start that decides between a default-sized object and a dragged size.
 */
namespace ySu {
	public class zSq : uSF.InteractionState {
		/// <summary>
		/// Start point of the gesture, set in ECUp and possibly snapped; every later rectangle is
		/// spanned from it.
		/// </summary>
		protected global::Geometry.Vector2D sy41;
		/// <summary>
		/// Latest pointer position seen by zCUV, snapped or adjusted before use.
		/// </summary>
		protected global::Geometry.Vector2D Cy4K;
		/// <summary>
		/// Pointer position seen by kCUC, tested against ny4E and then snapped by ty4g.
		/// </summary>
		protected global::Geometry.Vector2D Xy4Q;
		/// <summary>
		/// Preview object built in ECUp; null means no gesture is in progress, and py4P disposes
		/// it.
		/// </summary>
		protected YJv.oJ2 ey4G;
		/// <summary>
		/// Square around the start point; if kCUC's point lies inside it, the object gets its
		/// default size instead of the dragged bounds.
		/// </summary>
		protected gxqi.Qxqy ny4E;
		/// <summary>string (targetObjName) Value</summary>
		private readonly string targetObjName;
		/// <summary>
		/// Set true by ECUp, even when it then rejects the press, and false by kCUC.
		/// </summary>
		protected bool Xy4l;

		#region MyRegion 

		public override bool aCUm() {
			return true;
		}
		/// <summary>targetObjName Value</summary>
		public string iy4k() {
			return this.targetObjName;
		}
		public override bxT8.rxTa jCUE() {
			return OSi.xSy.PyxB();
		}
		#endregion

		/// <summary>Create Factory Creation</summary>
		public static zSq ly4a(object area, object targetName) {
			// A single special key returns the GS7.kSQ state instead; every other key builds this
			// class with that key.
			if ((string)targetName == wxDc.FxDB.bJku(16426)) {
				return new GS7.kSQ((PM6.RMZ)area);
			}
			return new zSq((PM6.RMZ)area, (string)targetName);
		}
		/// <summary>Constructor</summary>
		public zSq(PM6.RMZ area, string targetName) : base(area) {
			// py4P(null) only clears the preview reference here, since no area is passed for it to
			// refresh.
			VxDz.txDm.oWct5B();
			this.targetObjName = targetName;
			this.ny4E = gxqi.Qxqy.BWy2;
			this.py4P(null);
		}

		protected virtual MS3.DrawingHotZone pCU8() {
			return editor.aMpK().By4b;
		}
		public override bool pCUv() {
			return true;
		}
		public override bool wCUA() {
			return true;
		}
		public override bool vCUQ() {
			return true;
		}
		public override bool fCUM() {
			return true;
		}
		public override void vCUk(uSF.InteractionState tool) {
			if (jSk.DiagramModeExtMethods.pygw(tool)) {
				return;
			}
			base.vCUk(tool);
		}
		public override void uCMR(PM6.RMZ area) {
			if (Wgh.zgc.rTqR<Quaratia.DocumentModel.Objects.DynamicPanel>(Selection, out var panel)) {
				area.eM6m(panel.CurrentPanelDiagram, null);
			}
			else {
				area.ClearSelection(false, false);
			}
			base.uCMR(area);
		}
		public override void xCUR(PM6.RMZ area, uSF.InteractionState tool) {
			if (this.pCU8() != null) {
				this.pCU8().Visible = false;
			}
			this.ey4G = null;
		}

		/// <summary>Create Object</summary>
		protected virtual YJv.oJ2 jCUh() {
			// Returns null when the key matches none of the branches; ListBox, ComboBox, Checkbox
			// and RadioButton also get a fresh Guid.
			YJv.oJ2 obj = null;
			string name = iy4k();
			if (name == wxDc.FxDB.bJku(16166)) {
				obj = new Quaratia.DocumentModel.Objects.TextBox(editor.Diagram.Vmsi());
			}
			else if (name == wxDc.FxDB.bJku(16798)) {
				obj = new Quaratia.DocumentModel.Objects.TextArea(editor.Diagram.Vmsi());
			}
			else if (name == wxDc.FxDB.bJku(16554)) {
				obj = new Quaratia.DocumentModel.Objects.ListBox(editor.Diagram.Vmsi(), System.Guid.NewGuid());
			}
			else if (name == wxDc.FxDB.bJku(16486)) {
				obj = new Quaratia.DocumentModel.Objects.DynamicPanel(editor.Diagram.Vmsi());
			}
			else if (name == wxDc.FxDB.bJku(16224)) {
				obj = new Quaratia.DocumentModel.Objects.Screenshot(editor.Diagram.Vmsi());
			}
			else if (name == wxDc.FxDB.bJku(16612)) {
				obj = new Quaratia.DocumentModel.Objects.ComboBox(editor.Diagram.Vmsi(), System.Guid.NewGuid());
			}
			else if (name == wxDc.FxDB.bJku(16288)) {
				obj = new Quaratia.DocumentModel.Objects.ImageMapRegion(editor.Diagram.Vmsi());
			}
			else if (name == wxDc.FxDB.bJku(16360)) {
				obj = new Quaratia.DocumentModel.Objects.InlineFrame(editor.Diagram.Vmsi());
			}
			else if (name == wxDc.FxDB.bJku(16738)) {
				obj = new Quaratia.DocumentModel.Objects.Checkbox(editor.Diagram.Vmsi(), System.Guid.NewGuid());
			}
			else if (name == wxDc.FxDB.bJku(16672)) {
				obj = new Quaratia.DocumentModel.Objects.RadioButton(editor.Diagram.Vmsi(), System.Guid.NewGuid());
			}
			return obj;
		}

		/// <summary>Click events</summary>
		/// <param name="area">PM6.RMZ Class</param>
		public override bool ECUp(PM6.RMZ area, QvZ.Sv4 mouse, Ix7j.jx7C graphics) {
			// The left button is required; a press that does not pass these checks starts no
			// preview.
			this.Xy4l = true;
			if (!area.IsEditable()) {
				return false;
			}
			if (mouse.HvP5() != Quaratia.Platform.AxMouseButtons.Left) {
				return false;
			}
			this.sy41 = exQj.dxQC.ymrJ(mouse.Location, graphics);
			// With snapping on, the start point is shifted to the snap target before the preview
			// and tolerance square are made.
			if (area.gMUz()) {
				zSq.by4i(area, graphics, ref sy41);
			}
			if (this.ey4G == null) {
				ey4G = this.jCUh();
				// The square spans num on each side of the start, scaled by area.BMAA(); if BMAA()
				// returns 2, num is 2.5 and the square is 5 by 5, starting 2.5 up and left of
				// sy41.
				double num = 5.0 / area.BMAA();
				this.ny4E = new gxqi.Qxqy(sy41 - num, new global::Quaratia.SizeD(num * 2.0, num * 2.0));
				this.wCUz();
			}
			return true;
		}

		protected virtual void wCUz() {
		}

		/// <summary>Adjustment of the creation start coordinates</summary>
		protected static void by4i(object area, object graphics, ref global::Geometry.Vector2D point) {
			// Calls tMYK first when iMju() is null, then snaps a zero-size rectangle at the point
			// with no anchor Position and adds the returned offset.
			if (((PM6.RMZ)area).iMju() == null) {
				((PM6.RMZ)area).tMYK(false);
			}
			gxqi.Qxqy bounds = new gxqi.Qxqy(point, global::Quaratia.SizeD.Zero);
			point = point + ((PM6.RMZ)area).AMY0(bounds, Quaratia.Platform.Position.None, (Ix7j.jx7C)graphics, true, true);
		}

		/// <summary>
		/// Sizes the new object by key at the start location, for example 300 by 25 for the key
		/// that builds a TextBox and 170 by 300 for Screenshot; Checkbox and RadioButton keys are
		/// only placed with q0h3 and set to fit their width automatically.
		/// </summary>
		protected virtual YJv.oJ2 wCUH(PM6.RMZ area, global::Geometry.Vector2D location) {
			YJv.oJ2 obj = jCUh();
			string name = iy4k();
			if (name == wxDc.FxDB.bJku(16166)) {
				obj.j0hZ(new gxqi.Qxqy(location, new global::Quaratia.SizeD(300.0, 25.0)), true);
			}
			else if (name == wxDc.FxDB.bJku(16798)) {
				obj.j0hZ(new gxqi.Qxqy(location, new global::Quaratia.SizeD(300.0, 170.0)), true);
			}
			else if (name == wxDc.FxDB.bJku(16554)) {
				obj.j0hZ(new gxqi.Qxqy(location, new global::Quaratia.SizeD(300.0, 170.0)), true);
			}
			else if (name == wxDc.FxDB.bJku(16486)) {
				obj.j0hZ(new gxqi.Qxqy(location, new global::Quaratia.SizeD(300.0, 170.0)), true);
			}
			else if (name == wxDc.FxDB.bJku(16224)) {
				obj.j0hZ(new gxqi.Qxqy(location, new global::Quaratia.SizeD(170.0, 300.0)), true);
			}
			else if (name == wxDc.FxDB.bJku(16612)) {
				obj.j0hZ(new gxqi.Qxqy(location, new global::Quaratia.SizeD(300.0, 22.0)), true);
			}
			else if (name == wxDc.FxDB.bJku(16288)) {
				obj.j0hZ(new gxqi.Qxqy(location, new global::Quaratia.SizeD(100.0, 100.0)), true);
			}
			else if (name == wxDc.FxDB.bJku(16360)) {
				obj.j0hZ(new gxqi.Qxqy(location, new global::Quaratia.SizeD(300.0, 170.0)), true);
			}
			else if (name == wxDc.FxDB.bJku(16738) || name == wxDc.FxDB.bJku(16672)) {
				obj.q0h3(location, true, true);
				((Quaratia.DocumentModel.Objects.SelectionButton)(object)obj).AutoFitWidth = true;
			}
			obj.GetAndClearInvalidArea();
			return obj;
		}

		/// <summary>Mouse move event</summary>
		/// <param name="area">PM6.RMZ Class</param>
		public override bool kCUC(PM6.RMZ area, QvZ.Sv4 mouse, Ix7j.jx7C graphics) {
			// Inserts the finished object only if ECUp made a preview; afterwards py4P disposes
			// the preview and refreshes the area.
			this.Xy4l = false;
			this.Xy4Q = exQj.dxQC.ymrJ(mouse.Location, graphics);
			if (this.ey4G != null) {
				this.pCU8().Visible = false;
				gxqi.Qxqy bounds = this.ty4g(area, graphics, ref this.Xy4Q);
				// A pointer still inside the tolerance square counts as a click, so a
				// default-sized object is placed at the start point; otherwise hCUd sizes it to
				// the dragged rectangle.
				if (this.ny4E.Contains(this.Xy4Q)) {
					if (wCUH(area, sy41) != null) {
						area.qMYv(this.wCUH(area, this.sy41));
						if (this.dCSJ()) {
							area.pMYU(true, false);
						}
					}
				}
				else {
					area.qMYv(this.hCUd(area, bounds));
				}
				this.py4P(area);
			}
			return base.kCUC(area, mouse, graphics);
		}

		protected virtual bool dCSJ() {
			return false;
		}
		protected virtual YJv.oJ2 hCUd(PM6.RMZ area, gxqi.Qxqy bounds) {
			YJv.oJ2 obj = jCUh();
			obj.j0hZ(bounds, true);
			obj.GetAndClearInvalidArea();
			return obj;
		}
		protected virtual void OCUb(ref global::Geometry.Vector2D point, bool positiveX, double deltaX, bool positiveY, double deltaY) {
		}
		/// <summary>
		/// The anchor is the side opposite the drag: from start (100,100) to point (150,80), deltaX
		/// 50 gives Left and deltaY -20 gives Bottom. OCUb lets subclasses change the point before
		/// snapping. Without snapping, the point is used as is.
		/// </summary>
		protected gxqi.Qxqy ty4g(PM6.RMZ area, Ix7j.jx7C graphics, ref global::Geometry.Vector2D point) {
			if (area.gMUz()) {
				double deltaX = point.X - sy41.X;
				double deltaY = point.Y - sy41.Y;
				bool positiveX = deltaX > 0.0;
				bool positiveY = deltaY > 0.0;
				Quaratia.Platform.Position position = (positiveX ? Quaratia.Platform.Position.Left : Quaratia.Platform.Position.Right) | (positiveY ? Quaratia.Platform.Position.Top : Quaratia.Platform.Position.Bottom);
				OCUb(ref point, positiveX, deltaX, positiveY, deltaY);
				// The snap test uses the spanned rectangle passed through xWM9 with SizeD.One, but
				// the rectangle returned is rebuilt from the shifted point.
				gxqi.Qxqy bounds = point.RectTo(sy41).xWM9(global::Quaratia.SizeD.One);
				point = point + area.AMY0(bounds, position, graphics, true, true);
			}
			return point.RectTo(sy41);
		}
		/// <summary>
		/// Without a preview only the point is snapped; LMSM is called on the area either way.
		/// </summary>
		public override bool zCUV(PM6.RMZ area, QvZ.Sv4 mouse, Ix7j.jx7C graphics) {
			if (!area.IsEditable()) {
				return false;
			}
			Cy4K = exQj.dxQC.ymrJ(mouse.Location, graphics);
			if (this.ey4G != null) {
				NCU3(area, graphics);
			}
			else {
				zSq.by4i(area, graphics, ref Cy4K);
			}
			area.LMSM();
			return base.zCUV(area, mouse, graphics);
		}
		/// <summary>
		/// Also updates the hot zone's rectangle through editor.aMpK().By4b and shows the zone
		/// returned by pCU8 if it is hidden.
		/// </summary>
		protected virtual void NCU3(PM6.RMZ area, Ix7j.jx7C graphics) {
			gxqi.Qxqy bounds = ty4g(area, graphics, ref Cy4K);
			this.ey4G.j0hZ(bounds, true);
			editor.aMpK().By4b.Qyj8(bounds);
			if (!this.pCU8().Visible) {
				this.pCU8().Visible = true;
			}
		}

		/// <summary>
		/// Disposes the preview before dropping it; with a non-null area it also calls LMSM and
		/// uMjq(null) on it.
		/// </summary>
		protected void py4P(PM6.RMZ area) {
			YJv.oJ2 current = this.ey4G;
			if (current != null) {
				current.Dispose();
			}
			this.ey4G = null;
			if (area != null) {
				area.LMSM();
				area.uMjq(null);
			}
		}

		protected virtual void xCUO(Ix7j.jx7C graphics) {
		}

		public override void sCSN(PM6.RMZ area, Ix7j.jx7C graphics) {
			// Snap lines are always drawn dashed in the snap color, whether or not a preview
			// exists.
			global::Strokes.StrokePen pen = new global::Strokes.StrokePen(pdN.Yd3.ObjectSnapLineColor, 1.0);
			pen.jmNj(Quaratia.Platform.AxDashStyle.Dash);
			foreach (NxqP.txql item in area.GetSnapLines(null)) {
				graphics.oCyy(pen, item.kWTe, item.VWT5);
			}
			if (ey4G != null) {
				xCUO(graphics);
				ey4G.Render(new global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext(graphics, false, false, null));
				// Only the DynamicPanel and ImageMapRegion keys also get a one-unit outline around
				// the preview's bounds.
				if (iy4k() == wxDc.FxDB.bJku(16486) || iy4k() == wxDc.FxDB.bJku(16288)) {
					graphics.JCyH(nxAg.NxAU.zmHW().lm7n(1.0), ey4G.BoundingRectInEditorDiagram());
				}
			}
		}

		public override bool kCSZ(PM6.RMZ area) {
			iygm();
			return true;
		}

	}
}
