/*
 * Draws the row's split button. Its text comes from the current action, and its look reflects
 * focus, capture, hover, disabled state and whether the team menu is open. A click left of a point
 * near the right edge runs the action through the owner, and a click right of it opens the owner's
 * menu.
 */
using System;

namespace CeA {
	public partial class eeH {
		private class ActionButton : Gnl.Unr {
			private eeH owner;
			private Quaratia.Client.Common.Team.CheckInAction action;
			private bool menuOpen;

			public eeH Owner {
				private get {
					return this.owner;
				}
				set {
					this.owner = value;
				}
			}

			public Quaratia.Client.Common.Team.CheckInAction Action {
				private get {
					return this.action;
				}
				set {
					// Repaints so that Text, which is derived from the action, shows the new
					// label.
					this.action = value;
					this.Invalidate(false, false);
				}
			}

			public override string Text {
				get {
					return Bed.CheckInActionMethods.ToText(this.Action);
				}
			}

			public bool MenuOpen {
				private get {
					return this.menuOpen;
				}
				set {
					this.menuOpen = value;
					this.Invalidate(false, false);
				}
			}

			protected override void mC2Q(EventArgs a) {
				this.Invalidate(false, false);
				base.mC2Q(a);
			}

			/// <summary>
			/// The split point is Width - 20 + Margin.Width; with Width 100 that is 80 +
			/// Margin.Width. Clicks within one unit on either side do nothing, so a click on the
			/// seam neither runs the action nor opens the menu.
			/// </summary>
			protected override void UCMD(C20.a2t a) {
				base.UCMD(a);
				global::Geometry.Vector2D location = a.yvgG();
				if (location.X < this.Width - 20.0 + this.Margin.Width - 1.0) {
					this.Owner.PerformAction(this.Action);
					return;
				}
				if (location.X > this.Width - 20.0 + this.Margin.Width + 1.0) {
					this.Owner.menu.Show(this);
				}
			}

			public override void OnPaint(rvy.pvb a) {
				base.OnPaint(a);
				Ix7j.jx7C graphics = a.uvkq();
				Quaratia.Platform.ButtonRenderState state = Quaratia.Platform.ButtonRenderState.Normal;
				norratra.HtN theme = norratra.HtN.Current;
				// Flags are combined with OR, starting from Normal, so several states can apply at
				// once.
				if (this.gs8e()) {
					state = state | Quaratia.Platform.ButtonRenderState.Focused;
				}
				if (this.csoO()) {
					state = state | Quaratia.Platform.ButtonRenderState.Capture;
				}
				if (this.RsoB()) {
					state = state | Quaratia.Platform.ButtonRenderState.MouseOver;
				}
				if (!this.IsEffectivelyActive()) {
					state = state | Quaratia.Platform.ButtonRenderState.Disabled;
				}
				theme.MveC(graphics, state, true, null, global::Geometry.Vector2D.Zero, this.ClientRectangle, Quaratia.Platform.ControlSize.Regular, Quaratia.Platform.ControlContext.Panel, theme.tvSP(), this.MenuOpen, false);
				// The text box is inset 3 from the left and 2 from the top and leaves 18 units
				// free at the right; with Width 100 it spans x 3 to 85.
				gxqi.Qxqy textBounds = new gxqi.Qxqy(3.0, 2.0, this.Width - 14.0 - 4.0, this.Height - 4.0);
				pxAF.gxAJ font = AppRuntime.AppHost.Assets.yvN3();
				bxAi.MxAy textBrush;
				// Inactive buttons draw their text in the medium color instead of the primary one.
				if (this.IsEffectivelyActive()) {
					textBrush = new bxAi.MxAy(norratra.HtN.avcn().PrimaryTextColor);
				} else {
					textBrush = new bxAi.MxAy(norratra.HtN.avcn().MediumTextColor);
				}
				graphics.fCxL(this.Text, font, (yxAb.GxAR)textBrush, textBounds, bxAt.VxAv.DmSg());
			}

			public ActionButton() {
				VxDz.txDm.oWct5B();
			}
		}
	}
}
