/*
 * Restoring a visible state sets only the monitored item's lock flag from the value saved in the
 * state.
 */
using Quaratia.DocumentModel.Objects;
using Quaratia.DocumentModel.Properties.Collections;
using MelsaVan.Diagrams.States.WidgetStyle;

namespace Quaratia.Widget.VisualStates.Table {
	public partial class TableState : E1tX.m1tW {
		private partial class VisibleState : State<VisibleStateMonitor> {
			public override void Apply() {
				this.item.IsLocked = this.locked;
			}
		}
	}
}
