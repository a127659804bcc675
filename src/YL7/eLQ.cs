/*
 * A control that shows one linked document widget, or a default caption when none is linked. Thd4
 * takes a master instance, resolves the widget from it through the project, and moves change
 * subscriptions from the old widget to the new one. Widget events call the link helper's DMZc,
 * which can change Text, and a Text change clears the cached layout. Clicking the unlink button,
 * or a client change from the helper, raises the instance-changed event with this control's index
 * and either null or a newly built instance. OnPaint draws the background, a link box beside the
 * text, and the text.
 */
using System;
using System.Collections.Generic;
namespace YL7 {
	public class eLQ : Eff.wfO {
		/// <summary>
		/// Created hidden; UpdateUnlinkButton shows it only while a widget is linked and both shown
		/// conditions hold.
		/// </summary>
		private readonly Eff.wfO unlinkButton;
		private cLd.TLx linkHelper;
		private CF6.oFZ masterInstance;
		private YJv.oJ2 widget;
		private hdw.Xdn host;
		private zYA.yYH project;
		private bool highlighted;
		private global::Quaratia.RectD padding;
		private double offset;
		/// <summary>
		/// Width of the current Text, measured once in GetLinkBounds and cleared by ResetTextLayout
		/// when Text changes.
		/// </summary>
		private Nullable<double> cachedTextWidth;
		/// <summary>
		/// Created on the first vhdV call; while it is null, ghd2 and RaiseInstanceChanged return
		/// without doing anything.
		/// </summary>
		private global::Events.WeakEvent<DLA.KLH> instanceChangedHandlers;
		/// <summary>
		/// Written by GetLinkBounds and read by OnPaint straight after, so it describes the most
		/// recent layout.
		/// </summary>
		private bool linkClipped;
		/// <summary>
		/// Cleared when the text changes and on resize, because the box depends on text width,
		/// Height and the text bounds.
		/// </summary>
		private Nullable<gxqi.Qxqy> cachedLinkBounds;
		private static eLQ defaultInstance;

		public eLQ(hdw.Xdn host, zYA.yYH project) {
			VxDz.txDm.oWct5B();
			this.host = host;
			this.project = project;
			// No widget is linked yet, so the Text setter always stores the default caption here.
			this.Text = eLQ.DefaultText();
			this.linkHelper = new cLd.TLx(host, this, project);
			this.linkHelper.eMCx(new EventHandler(this.OnClientChanged));
			Eff.wfO button = new Eff.wfO(uvO.Hv0.unlink_widget, (global::Quaratia.SizeD)new ValueTuple<double, double>(5.0, 5.0), false, false, (Func<yxAb.GxAR, yxAb.GxAR>)null);
			button.Visible = false;
			button.YsE2(wxDc.FxDB.bJku(116612));
			button.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(117532));
			this.unlinkButton = button;
			this.unlinkButton.osDP(new EventHandler<C20.a2t>(this.OnUnlinkClick));
			this.AddControl(this.unlinkButton, true);
		}

		public bool KhdE() {
			return this.highlighted;
		}

		public void ThdI(bool value) {
			this.highlighted = value;
			this.Invalidate(false, false);
		}

		private void OnUnlinkClick(object _, C20.a2t __) {
			// A null instance tells subscribers the link was removed.
			this.RaiseInstanceChanged(null);
		}

		public int khdZ() {
			// Needs a Parent; this index identifies the control in every instance-changed event.
			return this.Parent.IndexOfControl(this);
		}

		public global::Quaratia.RectD Padding {
			get {
				return this.padding;
			}
			set {
				this.padding = value;
			}
		}

		public double zhd7() {
			return this.offset;
		}

		public void Jhdo(double value) {
			this.offset = value;
		}

		/// <summary>
		/// linkHelper is nulled before Thd4(null), so Thd4 skips wMZe but still drops the widget
		/// subscriptions; with host null, UpdateEditorSelection returns at once.
		/// </summary>
		public override void Dispose() {
			this.host = null;
			this.linkHelper.Client = null;
			this.project = null;
			this.linkHelper.Shd0(null);
			this.linkHelper = null;
			this.Thd4(null);
			base.Dispose();
		}

		/// <summary>
		/// Old subscriptions are removed before the widget is re-resolved, so resolving the same
		/// widget again still leaves exactly one subscription per event.
		/// </summary>
		public void Thd4(CF6.oFZ instance) {
			if (this.widget != null) {
				this.widget.y0vY(new EventHandler(this.OnWidgetChanged));
				Quaratia.DocumentModel.Objects.VectorShape oldShape = (object)this.widget as Quaratia.DocumentModel.Objects.VectorShape;
				if (oldShape != null) {
					oldShape.ShapeChanged -= new EventHandler(this.OnShapeChanged);
					oldShape.Resized -= new EventHandler(this.OnShapeResized);
				}
				Quaratia.DocumentModel.Objects.TextRectObject oldTextObject = (object)this.widget as Quaratia.DocumentModel.Objects.TextRectObject;
				if (oldTextObject != null) {
					oldTextObject.DataChanged -= new EventHandler<S2p.ValueEventArgs<object>>(this.OnWidgetTextChanged);
				}
			}

			// j0JW can return null for a non-null instance, so masterInstance may be set while
			// Thdd is false.
			this.widget = (instance == null) ? null : instance.j0JW(this.project);

			if (this.widget != null) {
				this.widget.Q0vU(new EventHandler(this.OnWidgetChanged));
				Quaratia.DocumentModel.Objects.VectorShape newShape = (object)this.widget as Quaratia.DocumentModel.Objects.VectorShape;
				if (newShape != null) {
					newShape.ShapeChanged += new EventHandler(this.OnShapeChanged);
					newShape.Resized += new EventHandler(this.OnShapeResized);
				}
				Quaratia.DocumentModel.Objects.TextRectObject newTextObject = (object)this.widget as Quaratia.DocumentModel.Objects.TextRectObject;
				if (newTextObject != null) {
					newTextObject.DataChanged += new EventHandler<S2p.ValueEventArgs<object>>(this.OnWidgetTextChanged);
				}
			}

			this.masterInstance = instance;
			if (this.linkHelper != null) {
				this.linkHelper.wMZe(instance);
			}
			this.UpdateUnlinkButton();
			if (this.RsoB()) {
				this.UpdateEditorSelection();
			}
		}

		private void OnShapeChanged(object _, EventArgs __) {
			// The text is captured before DMZc so a change can be detected; a changed text goes
			// through the setter and its cache reset, and only an unchanged one is repainted here.
			string text = this.Text;
			this.linkHelper.DMZc();
			if (text.Equals(this.Text)) {
				this.Invalidate(false, false);
			}
		}

		public override string Text {
			get {
				return base.Text;
			}
			set {
				string text = this.Text;
				// A non-empty value is kept only while a widget is linked; otherwise, or for null
				// or "", the default caption is stored.
				if (this.Thdd() && !string.IsNullOrEmpty(value)) {
					base.Text = value;
				} else {
					base.Text = eLQ.DefaultText();
				}

				// Caches are cleared only on a real change, so re-setting the same text keeps the
				// measured width.
				if (this.Text != text) {
					this.ResetTextLayout();
				}
			}
		}

		private void OnShapeResized(object _, EventArgs __) {
			this.Invalidate(false, false);
		}

		private void OnWidgetTextChanged(object _, S2p.ValueEventArgs<object> args) {
			// Refreshes only when the widget name is empty and no event data came with the change.
			if (!global::MelsaVan.StringExtensions.IsEmpty(this.widget.Name) || args != null) {
				return;
			}
			this.linkHelper.DMZc();
		}

		public void vhdV(EventHandler<DLA.KLH> handler) {
			global::Events.WeakEvent<DLA.KLH> handlers = this.instanceChangedHandlers;
			if (handlers == null) {
				handlers = new global::Events.WeakEvent<DLA.KLH>();
				this.instanceChangedHandlers = handlers;
			}
			handlers.Add(handler, true);
		}

		public void ghd2(EventHandler<DLA.KLH> handler) {
			global::Events.WeakEvent<DLA.KLH> handlers = this.instanceChangedHandlers;
			if (handlers == null) {
				return;
			}
			handlers.Remove(handler);
		}

		private void OnClientChanged(object _, EventArgs __) {
			CF6.oFZ client = this.linkHelper.tMCW();
			// The list starts with the id from the project's PCYZ().EmsJ(), followed by the
			// client's F0Ja ids.
			List<Guid> pageIds = new List<Guid> {
				this.project.PCYZ().EmsJ()
			};
			pageIds.AddRange(client.F0Ja());
			this.RaiseInstanceChanged(new CF6.oFZ(this.project.Vmsi(), client.F0Ja(), pageIds, client.d0J3()));
		}

		private void RaiseInstanceChanged(CF6.oFZ instance) {
			global::Events.WeakEvent<DLA.KLH> handlers = this.instanceChangedHandlers;
			if (handlers != null) {
				// The instance passed here is null on unlink and a newly built instance on a
				// client change.
				handlers.Raise(this, new DLA.KLH(this.khdZ(), instance));
			}
		}

		private void OnWidgetChanged(object _, EventArgs __) {
			this.linkHelper.DMZc();
		}

		protected override void mC2Q(EventArgs args) {
			this.UpdateUnlinkButton();
			base.mC2Q(args);
			// The button is updated before the base call; editor selection is refreshed
			// afterwards, and only while linked.
			if (this.Thdd()) {
				this.UpdateEditorSelection();
			}
		}

		private void UpdateEditorSelection() {
			if (this.host == null) {
				return;
			}
			// When the RsoB check fails, the editor is given null instead of the widget.
			if (!this.RsoB()) {
				this.host.Editor.QMro(null);
				return;
			}
			PM6.RMZ editor = this.host.Editor;
			CF6.oFZ instance = this.masterInstance;
			editor.rywO = (instance == null) ? null : instance.F0Ja();
			this.host.Editor.QMro(this.widget);
		}

		private void UpdateUnlinkButton() {
			this.unlinkButton.Visible = this.IsEffectivelyActive() && this.Thdd() && this.RsoB();
		}

		private void PositionUnlinkButton() {
			if (this.unlinkButton == null) {
				return;
			}
			gxqi.Qxqy bounds = this.ClientRectangle;
			global::Geometry.Vector2D corner = bounds.yChj();
			// Puts the button's right edge 5 units left of the corner point and centres it
			// vertically on that point; a 16x10 button is offset by (-21, -5).
			this.unlinkButton.Location = corner.Offset(-(this.unlinkButton.Width + 5.0), -this.unlinkButton.Height / 2.0);
		}

		private void ResetTextLayout() {
			this.cachedTextWidth = null;
			this.ResetLinkBounds();
		}

		private void ResetLinkBounds() {
			this.cachedLinkBounds = null;
		}

		/// <summary>
		/// Example: text width 100, text centre (200, 50), Height 20 gives a box at (127, 40) that
		/// is 18x20, so it ends 5 units before the centred text starts at 150. If textBounds.X is
		/// 130, the box is clipped and moved to X = 130.
		/// </summary>
		private gxqi.Qxqy GetLinkBounds(Ix7j.jx7C graphics, gxqi.Qxqy textBounds) {
			if (this.cachedLinkBounds.HasValue) {
				return this.cachedLinkBounds.Value;
			}
			double textWidth;
			if (this.cachedTextWidth.HasValue) {
				textWidth = this.cachedTextWidth.Value;
			} else {
				// Measured once and reused until Text changes.
				global::Quaratia.SizeD textSize = graphics.XCxp(this.Text, this.Font, 65000.0, true);
				textWidth = textSize.Width;
				this.cachedTextWidth = textWidth;
			}
			global::Geometry.Vector2D center = textBounds.Center;
			gxqi.Qxqy bounds = new gxqi.Qxqy(center.Offset(-(23.0 + textWidth / 2.0), -(this.Height / 2.0)), (global::Quaratia.SizeD)new ValueTuple<double, double>(18.0, this.Height));
			this.linkClipped = bounds.X < textBounds.X;
			if (this.linkClipped) {
				bounds.X = textBounds.X;
			}
			this.cachedLinkBounds = bounds;
			return bounds;
		}

		protected override void OnResize(Uvp.DvW args) {
			base.OnResize(args);
			// The link box depends on Height, so it has to be rebuilt after a resize.
			this.ResetLinkBounds();
			this.PositionUnlinkButton();
		}

		public override void OnPaint(rvy.pvb args) {
			Ix7j.jx7C graphics = args.uvkq();
			Quaratia.Platform.ControlState state = Quaratia.Platform.ControlState.Normal;
			if (this.RsoB() && this.fsG9()) {
				state |= Quaratia.Platform.ControlState.MouseOver;
			}
			if (!this.IsEffectivelyActive()) {
				state |= Quaratia.Platform.ControlState.Disabled;
			}
			gxqi.Qxqy bounds = this.ClientRectangle;

			WvJ.yvk style = new WvJ.yvk();
			style.KvZt(bounds.MWMV(0));
			style.State = state;
			yxAb.GxAR background;
			// A highlight takes priority over a non-default BackgroundColor; otherwise no
			// background is drawn.
			if (this.KhdE()) {
				background = norratra.HtN.avcn().DataGridFullHighlightColor.Pm7S();
			} else if (this.BackgroundColor != nxAg.NxAU.Lmoe()) {
				background = this.xs8o();
			} else {
				background = null;
			}
			style.vvZy(background);
			norratra.HtN.Yvcx(graphics, style);

			bxAt.VxAv format = new bxAt.VxAv(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None);
			format.HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Center;
			format.VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center;
			format.Trimming = Quaratia.Platform.AxStringTrimming.EllipsisCharacter;

			gxqi.Qxqy textBounds = bounds - this.Padding;
			bool mouseOver = G2e.a2K.GviO(state);
			if (this.Thdd()) {
				vaq.wa7.Ot8X(this.widget, graphics, this.GetLinkBounds(graphics, textBounds), this.widget.TypeName);
				// When the link box was pushed to the left edge, the text is left-aligned and
				// starts 23 units in, past the 18-unit box and a 5-unit gap. With the mouse over,
				// it also narrows by the button width plus 5 so it stays clear of the unlink
				// button.
				if (this.linkClipped) {
					format.HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Near;
					textBounds.X = textBounds.X + 23.0;
					textBounds.Width = textBounds.Width - 23.0;
					if (mouseOver) {
						textBounds.Width = textBounds.Width - (this.unlinkButton.Width + 5.0);
					}
				}
			}

			// Padding, the link box and the button can leave no room; in that case no text is
			// drawn.
			if (textBounds.Width > 0.0) {
				// A linked control uses Font and an unlinked one uses its vm5G variant; the colour
				// changes on mouse over.
				pxAF.gxAJ font = this.Thdd() ? this.Font : this.Font.vm5G();
				nxAg.NxAU color = mouseOver ? norratra.HtN.avcn().LinkMouseoverColor : norratra.HtN.avcn().HCeM();
				graphics.fCxL(this.Text, font, color.Pm7S(), textBounds, format);
			}

			fnN.xn3.OsFb(this.rs7e(), args.uvkq(), args.HvkO());
		}

		public bool Thdd() {
			return this.widget != null;
		}

		private static string DefaultText() {
			return hVv.VV2.DT1g(wxDc.FxDB.bJku(117582));
		}

		internal void LhdG() {
			if (this.masterInstance == null) {
				return;
			}
			// Re-links only when no widget is linked or the master instance no longer resolves to
			// one; with no master instance nothing happens.
			if (this.Thdd() && this.masterInstance.j0JW(this.project) != null) {
				return;
			}
			this.Thd4(this.masterInstance);
		}

		internal static bool zKm() {
			return eLQ.defaultInstance == null;
		}

		internal static eLQ qK4() {
			return eLQ.defaultInstance;
		}
	}
}
