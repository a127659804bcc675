/*
 * Builds and drives the popup menu of team actions for an eeH row. CreateMenu registers five
 * commands, each tied to a handler that passes the matching action to the owner's PerformAction,
 * and then wraps each command in a menu item. Show sets each item from the item's current team
 * status before the popup appears. The popup's visibility changes are passed on to subscribers,
 * which the row uses to redraw its button.
 */
using System;

namespace CeA {
	public partial class eeH {
		private class TeamMenu : Layout.ClientBoundBase, IDisposable {
			private yxTX.GxTp menu;
			private readonly rVz.qVm visibleChangedHandlers;

			private mxTP.VxTl GetChangesItem { get; set; }

			private mxTP.VxTl CheckOutItem { get; set; }

			private mxTP.VxTl CheckInItem { get; set; }

			private mxTP.VxTl SendChangesItem { get; set; }

			private mxTP.VxTl UndoCheckOutItem { get; set; }

			private eeH Owner { get; set; }

			public void AddVisibleChangedHandler(EventHandler a) {
				this.visibleChangedHandlers.Add(a, true);
			}

			public void RemoveVisibleChangedHandler(EventHandler a) {
				this.visibleChangedHandlers.Remove(a);
			}

			private void RaiseVisibleChanged(EventArgs a) {
				this.visibleChangedHandlers.Raise(this, a);
			}

			/// <summary>
			/// False while no menu exists.
			/// </summary>
			public bool Visible {
				get {
					if (this.menu != null) {
						return this.menu.Visible;
					}
					return false;
				}
			}

			public TeamMenu(eeH owner) {
				VxDz.txDm.oWct5B();
				this.visibleChangedHandlers = new rVz.qVm();
				this.Owner = owner;
				this.CreateMenu();
			}

			/// <summary>
			/// Drops the back reference to the row; the row calls this from its own Dispose.
			/// </summary>
			public void Dispose() {
				this.Owner = null;
				UVw.iVn.lTKe(this);
			}

			private void CreateMenu() {
				// keys, handlers and commands are parallel: entry i of each belongs to one action,
				// in the order get changes, check out, undo check out, send changes, check in. The
				// same keys are used below to fetch each item's command, so any change must be
				// matched across all three arrays and the lookups.
				string[] keys = new string[]
				{
					wxDc.FxDB.bJku(102502),
					wxDc.FxDB.bJku(209196),
					wxDc.FxDB.bJku(209216),
					wxDc.FxDB.bJku(209244),
					wxDc.FxDB.bJku(209278)
				};
				EventHandler[] handlers = new EventHandler[]
				{
					new EventHandler(this.OnGetChanges),
					new EventHandler(this.OnCheckOut),
					new EventHandler(this.OnUndoCheckOut),
					new EventHandler(this.OnSendChanges),
					new EventHandler(this.OnCheckIn)
				};
				MelsaVan.Commands.Command[] commands = new MelsaVan.Commands.Command[]
				{
					new uxTo.NxTY(null, null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()),
					new uxTo.NxTY(null, null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()),
					new uxTo.NxTY(null, null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()),
					new uxTo.NxTY(null, null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()),
					new uxTo.NxTY(null, null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>())
				};
				// Attaches handler i to command i, relying on the shared order.
				for (int i = 0; i < handlers.Length; i++) {
					commands[i].uW9Q(handlers[i]);
				}
				// Registers the key and command pairs before the YW7K lookups below, which fetch
				// commands by those keys.
				this.JCQv().yW71(jxTc.fxTB.RWdv(keys, commands));

				mxTP.VxTl getChangesItem = new mxTP.VxTl(this.JCQv().YW7K(wxDc.FxDB.bJku(102502)), hVv.VV2.DT1g(wxDc.FxDB.bJku(66248)), null);
				getChangesItem.Icon = uvO.Hv0.team_get_changes_directory;
				this.GetChangesItem = getChangesItem;

				mxTP.VxTl checkOutItem = new mxTP.VxTl(this.JCQv().YW7K(wxDc.FxDB.bJku(209196)), hVv.VV2.DT1g(wxDc.FxDB.bJku(66276)), null);
				checkOutItem.Icon = uvO.Hv0.team_check_out;
				this.CheckOutItem = checkOutItem;

				// The undo check-out item is the only one given no icon.
				this.UndoCheckOutItem = new mxTP.VxTl(this.JCQv().YW7K(wxDc.FxDB.bJku(209216)), hVv.VV2.DT1g(wxDc.FxDB.bJku(66300)), null);

				mxTP.VxTl sendChangesItem = new mxTP.VxTl(this.JCQv().YW7K(wxDc.FxDB.bJku(209244)), hVv.VV2.DT1g(wxDc.FxDB.bJku(66334)), null);
				sendChangesItem.Icon = uvO.Hv0.team_send_changes_directory;
				this.SendChangesItem = sendChangesItem;

				mxTP.VxTl checkInItem = new mxTP.VxTl(this.JCQv().YW7K(wxDc.FxDB.bJku(209278)), hVv.VV2.DT1g(wxDc.FxDB.bJku(66364)), null);
				checkInItem.Icon = uvO.Hv0.team_check_in;
				this.CheckInItem = checkInItem;

				yxTX.GxTp contextMenu = new yxTX.GxTp(hVv.VV2.DT1g(wxDc.FxDB.bJku(209318)));
				// Display order differs from the array order: get changes, send changes, check
				// out, check in, undo check out.
				contextMenu.aWoN(new mxTP.VxTl[]
				{
					this.GetChangesItem,
					this.SendChangesItem,
					this.CheckOutItem,
					this.CheckInItem,
					this.UndoCheckOutItem
				});
				this.menu = contextMenu;
				// Subscribes so that the popup's visibility changes reach RaiseVisibleChanged and
				// from there the owner.
				this.menu.UW80(new EventHandler(this.OnMenuVisibleChanged));
				this.JCQv().AW7I(this.menu);
			}

			private void OnMenuVisibleChanged(object sender, EventArgs e) {
				this.RaiseVisibleChanged(e);
			}

			/// <summary>
			/// Does nothing if the owner's item is no longer found. Status comes from the item's
			/// PackageId through BvsA, not from the item id as in gyIM. Each item's flag is set
			/// from one status property: get changes from IsCheckedIn, check out from CanGetLatest,
			/// undo from CanUndoCheckOut, check in from CanCheckIn, send from IsCheckedOut.
			/// </summary>
			public void Show(GnV.JnP target) {
				vzf.wzO item = this.Client.rCA5().Wm04(this.Owner.itemId);
				if (item == null) {
					return;
				}
				Quaratia.Platform.TeamStatus.TeamItemStatus status = this.Client.PCAU().Team.BvsA(item.PackageId);
				this.GetChangesItem.SWoF().eWdI(status.IsCheckedIn);
				this.CheckOutItem.SWoF().eWdI(status.CanGetLatest);
				this.UndoCheckOutItem.SWoF().eWdI(status.CanUndoCheckOut);
				this.CheckInItem.SWoF().eWdI(status.CanCheckIn);
				this.SendChangesItem.SWoF().eWdI(status.IsCheckedOut);
				target.ShowPopup(this.menu);
			}

			/// <summary>
			/// Each of the five handlers only forwards its action to the owner's PerformAction,
			/// which does the item lookup and the veto.
			/// </summary>
			private void OnGetChanges(object sender, EventArgs e) {
				this.Owner.PerformAction(Quaratia.Client.Common.Team.CheckInAction.GetChanges);
			}

			private void OnCheckOut(object sender, EventArgs e) {
				this.Owner.PerformAction(Quaratia.Client.Common.Team.CheckInAction.CheckOut);
			}

			private void OnUndoCheckOut(object sender, EventArgs e) {
				this.Owner.PerformAction(Quaratia.Client.Common.Team.CheckInAction.UndoCheckOut);
			}

			private void OnCheckIn(object sender, EventArgs e) {
				this.Owner.PerformAction(Quaratia.Client.Common.Team.CheckInAction.CheckIn);
			}

			private void OnSendChanges(object sender, EventArgs e) {
				this.Owner.PerformAction(Quaratia.Client.Common.Team.CheckInAction.SendChanges);
			}
		}
	}
}
