using System;

namespace L2v
{
    /// <summary>
    /// The arguments of the desktop client's window notification (build C): how the receivers handle
    /// it.
    /// </summary>
    public class n22 : EventArgs
    {
        public enum HandlingType
        {
            None,
            SkipControlledEditor,
            SkipWidgetIxTreeView,
            SkipIxStyleTreeView,
            SkipPageIxTreeView,
            SkipAnnTreeView
        }

        private readonly HandlingType handling;

        public n22(HandlingType handling)
        {
            this.handling = handling;
        }

        /// <summary>
        /// True unless the notification asks to skip the controlled editor: the change came from
        /// that editor, so the editor keeps its state.
        /// </summary>
        public bool Jvg4()
        {
            return handling != HandlingType.SkipControlledEditor;
        }

        /// <summary>
        /// True unless the notification came from the page interactions tree, which then keeps its
        /// selected node.
        /// </summary>
        public bool yvgg()
        {
            return handling != HandlingType.SkipPageIxTreeView;
        }

        /// <summary>
        /// True unless the notification came from the widget interactions tree, which then keeps
        /// its selected node (build A's g14q.P14b).
        /// </summary>
        public bool Rvga()
        {
            return handling != HandlingType.SkipWidgetIxTreeView;
        }

        /// <summary>
        /// True unless the notification came from the interaction style tree, whose current editor
        /// then keeps its state (build A's g14q.i143).
        /// </summary>
        public bool gvgk()
        {
            return handling != HandlingType.SkipIxStyleTreeView;
        }

        /// <summary>
        /// True unless the notification came from the annotations tree view, which then keeps its
        /// current element (build B's d51.nq38).
        /// </summary>
        public bool IvgR()
        {
            return handling != HandlingType.SkipAnnTreeView;
        }
    }
}
