using System;

namespace CeA {
	partial class eeH {

		// Notify before an action is performed; a handler may cancel it
		public void EyIR(EventHandler<h2J.VariableEventArgs> a) {
			// Adding a handler lets it flag the request as cancelled before anything is sent to
			// the team service.
			this.actionRequestedHandlers.Add(a, true);
		}

		public void YyIx(EventHandler<h2J.VariableEventArgs> a) {
			this.actionRequestedHandlers.Remove(a);
		}

		// Notify after the item was checked in or its check-out was undone
		public void dyIi(EventHandler a) {
			this.releasedHandlers.Add(a, true);
		}

		public void DyIg(EventHandler a) {
			this.releasedHandlers.Remove(a);
		}

		// Notify after the item was checked out
		public void qyIk(EventHandler a) {
			this.checkedOutHandlers.Add(a, true);
		}

		public void nyI3(EventHandler a) {
			this.checkedOutHandlers.Remove(a);
		}

		// Notify after changes were received
		public void ByIK(EventHandler a) {
			this.changesReceivedHandlers.Add(a, true);
		}

		public void AyIQ(EventHandler a) {
			this.changesReceivedHandlers.Remove(a);
		}

		private void RaiseActionRequested(h2J.VariableEventArgs e) {
			// Raised before any team call so that every listener gets a chance to cancel the
			// action.
			this.actionRequestedHandlers.Raise(this, e);
		}

		private void RaiseChangesReceived(EventArgs e) {
			this.changesReceivedHandlers.Raise(this, e);
		}

		private void RaiseReleased(EventArgs e) {
			this.releasedHandlers.Raise(this, e);
		}

		private void RaiseCheckedOut(EventArgs e) {
			this.checkedOutHandlers.Raise(this, e);
		}
	}
}
