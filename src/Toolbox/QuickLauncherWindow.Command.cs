/*
 * Event data pairing a target object with a ToolBoxLayoutState, both set in the constructor and
 * read through GetTarget and the State property.
 */
namespace Toolbox {
	public class ToolBoxLayoutEventArgs : System.EventArgs {
        private readonly AXq.IX7 target;
		private readonly Quaratia.Platform.ToolBoxLayoutState state;

		public ToolBoxLayoutEventArgs(AXq.IX7 target, Quaratia.Platform.ToolBoxLayoutState state) {
            this.target = target;
			this.state = state;
        }

        public AXq.IX7 GetTarget() {
            return this.target;
        }

		public Quaratia.Platform.ToolBoxLayoutState State {
			get {
				return this.state;
			}
		}
	}
}
