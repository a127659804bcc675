/*
 * Shows the team status of one item as a row: a status icon and text, and a split button. The
 * button's main part runs the suggested check-in or check-out, and its right end opens a menu of
 * five team actions. gyIM binds the row to an item id and rebuilds its controls. It runs again
 * when the item, the document or the team login changes. The Client setter must be given a client
 * before gyIM does anything, and it moves the menu and the subscriptions from the old client to
 * the new one. PerformAction, reached from the button, the menu and FyIs, raises ActionRequested
 * and then runs the matching team operation.
 */
using System;
using System.Collections.Generic;

namespace CeA {
	public partial class eeH : global::MelsaVan.Models.Grid.GridTrackSizeList {
		/// <summary>
		/// Popup with all five actions, built once for the life of the row and held in the client's
		/// components while a client is set.
		/// </summary>
		private readonly eeH.TeamMenu menu;
		/// <summary>
		/// Id of the item the row shows; Guid.Empty means none, and then OnDocumentChanged and
		/// DetachItemHandler do nothing.
		/// </summary>
		private Guid itemId;
		private readonly eeH.ActionButton actionButton;
		/// <summary>
		/// Null until gyIM first finds an item; OnResize checks for null before sizing it.
		/// </summary>
		private V0H.TextLabel changedByLabel;
		private Ppf.opO client;
		/// <summary>
		/// Set only in the constructor, to false; FyIu returns it, and OnPaint draws its bottom
		/// line only when it is true.
		/// </summary>
		private readonly bool showBorder;
		private readonly global::Events.WeakEvent<h2J.VariableEventArgs> actionRequestedHandlers;
		private readonly rVz.qVm releasedHandlers;
		private readonly rVz.qVm checkedOutHandlers;
		private readonly rVz.qVm changesReceivedHandlers;

		public bool FyIu() {
			return this.showBorder;
		}

		public eeH() {
			VxDz.txDm.oWct5B();
			this.actionRequestedHandlers = new global::Events.WeakEvent<h2J.VariableEventArgs>();
			this.releasedHandlers = new rVz.qVm();
			this.checkedOutHandlers = new rVz.qVm();
			this.changesReceivedHandlers = new rVz.qVm();
			this.showBorder = false;
			eeH.ActionButton button = new eeH.ActionButton();
			button.Width = 100.0;
			button.Margin = new global::Quaratia.RectD(0.0, 7.0, 10.0, 7.0);
			button.Action = Quaratia.Client.Common.Team.CheckInAction.CheckIn;
			// The owner lets the button call PerformAction and open this row's menu.
			button.Owner = this;
			this.actionButton = button;
			this.menu = new eeH.TeamMenu(this);
			// Each change in the popup's visibility is copied to the button's MenuOpen, so the
			// button is drawn in step with the menu.
			this.menu.AddVisibleChangedHandler(new EventHandler(this.OnMenuVisibleChanged));
			this.tCsB(wxDc.FxDB.bJku(31478));
			this.Margin = new global::Quaratia.RectD(0.0, 0.0, 0.0, 5.0);
			this.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fixed(34.0, double.MinValue) });
			this.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fixed(this.actionButton.Width, double.MinValue) });
		}

		private void OnMenuVisibleChanged(object sender, EventArgs e) {
			if (this.actionButton != null) {
				this.actionButton.MenuOpen = this.menu.Visible;
			}
		}

		public Ppf.opO Client {
			get {
				return this.client;
			}
			// The old client's subscriptions are removed before the field is replaced, because
			// afterwards nothing would reach them; setting null, as Dispose does, only detaches.
			set {
				if (this.client != null) {
					this.client.Components.Remove(this.menu);
					this.client.PCAU().V092(new EventHandler<S2p.ValueEventArgs<Quaratia.DocumentModel.Saving.DocumentChangeAction>>(this.OnDocumentChanged));
					this.client.PCAU().Team.TvBu(new EventHandler<Quaratia.Team.TeamPackageActionsEventArgs>(this.OnLoginChanged));
				}
				this.client = value;
				if (this.client != null) {
					this.client.Components.Add(this.menu);
					this.client.PCAU().X09V(new EventHandler<S2p.ValueEventArgs<Quaratia.DocumentModel.Saving.DocumentChangeAction>>(this.OnDocumentChanged));
					this.client.PCAU().Team.GvBJ(new EventHandler<Quaratia.Team.TeamPackageActionsEventArgs>(this.OnLoginChanged));
				}
			}
		}

		private void OnLoginChanged(object sender, Quaratia.Team.TeamPackageActionsEventArgs e) {
			// Refreshes only when Team.FvBh() is true and e.Y08e accepts the shown id; Client is
			// read without a null check because this handler is attached only while a client is
			// set.
			if (this.Client.PCAU().Team.FvBh() && e.Y08e(this.itemId)) {
				this.gyIM(this.itemId);
			}
		}

		public override void Dispose() {
			base.Dispose();
			// Runs before Client is cleared, since DetachItemHandler looks the item up through
			// Client.
			this.DetachItemHandler();
			this.menu.Dispose();
			this.Client = null;
			UVw.iVn.lTKe(this);
		}

		private void OnDocumentChanged(object sender, S2p.ValueEventArgs<Quaratia.DocumentModel.Saving.DocumentChangeAction> e) {
			if (this.Client.PCAU().Team.FvBh() && this.itemId != Guid.Empty) {
				this.gyIM(this.itemId);
			}
		}

		/// <summary>
		/// Binds the row to id and rebuilds it. Nothing happens without a client or with
		/// Guid.Empty. Otherwise itemId is updated even if the lookup then finds no item, and in
		/// that case the old controls stay as they were.
		/// </summary>
		public void gyIM(Guid id) {
			if (this.Client == null) {
				return;
			}
			if (id == Guid.Empty) {
				return;
			}
			// Must run before itemId is overwritten, since DetachItemHandler finds the old item
			// through itemId; this leaves one OnItemChanged subscription, even though
			// OnItemChanged calls back into gyIM.
			this.DetachItemHandler();
			this.itemId = id;
			vzf.wzO item = this.Client.rCA5().Wm04(id);
			if (item == null) {
				return;
			}
			this.ClearControls();
			item.AmhL(new EventHandler(this.OnItemChanged));
			Quaratia.Platform.TeamStatus.TeamItemStatus status = this.Client.PCAU().Team.mvmM(id);
			// The main button offers check-in when the status allows it and check-out in every
			// other case.
			this.actionButton.Action = status.CanCheckIn
				? Quaratia.Client.Common.Team.CheckInAction.CheckIn
				: Quaratia.Client.Common.Team.CheckInAction.CheckOut;

			string changedBy = hmT.NmG.XsAJ(item.gmh8());
			int parenIndex = changedBy.IndexOf('(');
			if (parenIndex != -1) {
				changedBy = changedBy.Substring(0, parenIndex);
			}

			V0H.TextLabel spacerLabel = new V0H.TextLabel(hVv.VV2.DT1g(""), AppRuntime.AppHost.Assets.BvNx().Pm5K(), Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
			spacerLabel.Margin = new global::Quaratia.RectD(10.0, 0.0, 7.0, 0.0);

			y0m.v0w generationIcon = new y0m.v0w();
			generationIcon.Csmq(new global::Quaratia.SizeD(10.0, 13.0));
			generationIcon.csmg(hKg.eKU.IyKk(uvO.Hv0.generation, "", 0, true));
			generationIcon.zssn(false);
			generationIcon.Wsmt(false);

			string changedByShortname = item.rmhH();
			this.changedByLabel = new V0H.TextLabel(changedByShortname, AppRuntime.AppHost.Assets.BvNx(), Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true)
			{
				Trimming = Quaratia.Platform.AxStringTrimming.EllipsisCharacter
			};
			new VnM.jni(false, 5.0, false, new GnV.JnP[] { generationIcon, this.changedByLabel });

			V0H.TextLabel titleLabel = new V0H.TextLabel(hVv.VV2.DT1g(wxDc.FxDB.bJku(199804)), AppRuntime.AppHost.Assets.BvNx().Pm5K(), Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
			titleLabel.Margin = new global::Quaratia.RectD(0.0, 0.0, 4.0, 0.0);

			y0m.v0w statusIcon = new y0m.v0w();
			statusIcon.zssn(false);
			statusIcon.Wsmt(false);
			statusIcon.csmg(hKg.eKU.IyKk(norratra.HtN.Current.Ovc8(status.GetIconModifier()), "", 0, true));

			// The first matching case wins: new, checked out here or checked out by another all
			// get the same fixed text. Conflicted, then unsafe-or-conflicted, then can-check-out
			// are formatted with the short name. Otherwise the text stays empty.
			string statusText = "";
			if (status.IsNew || status.IsCheckedOut || status.IsCheckedOutByOther) {
				statusText = hVv.VV2.DT1g(wxDc.FxDB.bJku(199822));
			} else if (status.IsConflicted) {
				statusText = hVv.VV2.IT1i(wxDc.FxDB.bJku(199848), new object[] { changedByShortname });
			} else if (status.IsUnsafeOrConflicted) {
				statusText = hVv.VV2.IT1i(wxDc.FxDB.bJku(199872), new object[] { changedByShortname });
			} else if (status.CanCheckOut) {
				statusText = hVv.VV2.IT1i(wxDc.FxDB.bJku(199908), new object[] { changedByShortname });
			}

			V0H.TextLabel statusLabel = new V0H.TextLabel(statusText, AppRuntime.AppHost.Assets.BvNx(), Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
			VnM.jni statusPanel = new VnM.jni(false, 3.0, false, new GnV.JnP[] { statusIcon, statusLabel });
			statusPanel.Margin = new global::Quaratia.RectD(0.0, 0.0, 15.0, 0.0);
			// Only the status panel and the action button are added as children, in that order.
			this.AddControls(new GnV.JnP[] { statusPanel, this.actionButton });
		}

		/// <summary>
		/// Removes OnItemChanged from the item under the current itemId; it does nothing when the
		/// id is empty or the item is no longer found.
		/// </summary>
		private void DetachItemHandler() {
			if (this.itemId == Guid.Empty) {
				return;
			}
			vzf.wzO item = this.Client.rCA5().Wm04(this.itemId);
			if (item != null) {
				item.Jmhz(new EventHandler(this.OnItemChanged));
			}
		}

		private void OnItemChanged(object sender, EventArgs e) {
			this.gyIM(this.itemId);
		}

		/// <summary>
		/// Shows a single text label in place of the status; clearing itemId first keeps
		/// OnDocumentChanged from rebuilding the row.
		/// </summary>
		public void fyI0() {
			this.itemId = Guid.Empty;
			this.ClearControls();
			this.AddControl(new V0H.TextLabel(hVv.VV2.DT1g(wxDc.FxDB.bJku(199932)), AppRuntime.AppHost.Assets.OvNJ(), Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true), true);
		}

		public override void OnPaint(rvy.pvb a) {
			base.OnPaint(a);
			Ix7j.jx7C graphics = a.uvkq();
			if (!this.FyIu()) {
				return;
			}
			// Draws a one-unit line along the bottom edge, from x 0 to Width - 1 at y Height - 1,
			// the last row inside the bounds.
			graphics.oCyy(new global::Strokes.StrokePen(norratra.HtN.avcn().PrimaryBorderColor), 0.0, this.Height - 1.0, this.Width - 1.0, this.Height - 1.0);
		}

		protected override void OnResize(Uvp.DvW a) {
			base.OnResize(a);
			// Skips sizing unless the check on Columns passes.
			if (!Wgh.zgc.PTqx<e0V.k0l<GnV.JnP>.zxCr>(this.Columns)) {
				return;
			}
			if (this.changedByLabel == null) {
				return;
			}
			e0V.k0l<GnV.JnP>.zxCr column = this.Columns[1];
			this.changedByLabel.Width = column.Size - 20.0;
		}

		/// <summary>
		/// Returns if the item can't be found. ActionRequested is raised with Value false; if Value
		/// is true afterwards, the action is dropped. Success events follow only a true result:
		/// CheckIn and UndoCheckOut raise Released, CheckOut raises CheckedOut, GetChanges raises
		/// ChangesReceived, and SendChanges raises none.
		/// </summary>
		private void PerformAction(Quaratia.Client.Common.Team.CheckInAction action) {
			if (this.Client.rCA5().Wm04(this.itemId) == null) {
				return;
			}
			List<Guid> ids = new List<Guid>();
			ids.Add(this.itemId);
			h2J.VariableEventArgs args = new h2J.VariableEventArgs(false);
			this.RaiseActionRequested(args);
			if (args.Value) {
				return;
			}
			switch (action) {
			case Quaratia.Client.Common.Team.CheckInAction.CheckIn:
				if (le7.feQ.vyIe(this.Client, ids, true)) {
					this.RaiseReleased(EventArgs.Empty);
				}
				break;
			case Quaratia.Client.Common.Team.CheckInAction.CheckOut:
				if (le7.feQ.yyIU(this.Client, ids)) {
					this.RaiseCheckedOut(EventArgs.Empty);
				}
				break;
			case Quaratia.Client.Common.Team.CheckInAction.UndoCheckOut:
				if (le7.feQ.gyIp(this.Client, ids)) {
					this.RaiseReleased(EventArgs.Empty);
				}
				break;
			case Quaratia.Client.Common.Team.CheckInAction.SendChanges:
				// Same call as CheckIn but with false as the last argument, and its result is not
				// checked.
				le7.feQ.vyIe(this.Client, ids, false);
				break;
			case Quaratia.Client.Common.Team.CheckInAction.GetChanges:
				if (le7.feQ.WyIA(this.Client, ids)) {
					this.RaiseChangesReceived(EventArgs.Empty);
				}
				break;
			}
		}

		/// <summary>
		/// Runs check-in for the shown item, whatever action the button currently offers.
		/// </summary>
		public void FyIs() {
			this.PerformAction(Quaratia.Client.Common.Team.CheckInAction.CheckIn);
		}
	}
}
