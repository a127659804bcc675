using System;

namespace I14L
{
    /// <summary>
    /// The arguments of the client's notification (build A): how the receivers handle it. Build B
    /// holds the same class as t5F.d51, build C as L2v.n22.
    /// </summary>
    public class g14q : EventArgs
    {
        public enum HandlingType
        {
            None,
            SkipWidgetIxTreeView,
            SkipIxStyleTreeView,
            SkipPageIxTreeView
        }

        private readonly HandlingType handling;

        public g14q(HandlingType handling)
        {
            this.handling = handling;
        }

        /// <summary>
        /// True unless the notification came from the widget interactions tree, which then keeps
        /// its selected node.
        /// </summary>
        public bool P14b()
        {
            return handling != HandlingType.SkipWidgetIxTreeView;
        }

        /// <summary>
        /// True unless the notification came from the interaction style tree, whose current editor
        /// then keeps its state.
        /// </summary>
        public bool i143()
        {
            return handling != HandlingType.SkipIxStyleTreeView;
        }
    }
}
