using System;

namespace t5F
{
    /// <summary>
    /// The arguments of the desktop client's notification (build B): how the receivers handle it.
    /// The twin of build C's L2v.n22.
    /// </summary>
    public class d51 : EventArgs
    {
        public enum HandlingType
        {
            None,
            SkipAnnTreeView,
            SkipControlledEditor,
            SkipWidgetIxTreeView,
            SkipIxStyleTreeView
        }

        private readonly HandlingType handling;

        public d51(HandlingType handling)
        {
            Lraj.eraw.uYtZJ6();
            this.handling = handling;
        }

        /// <summary>
        /// True unless the notification asks to skip the annotations tree view: the press came
        /// from that view, so it keeps its current element.
        /// </summary>
        public bool nq38()
        {
            return handling != HandlingType.SkipAnnTreeView;
        }

        /// <summary>True unless the notification came from the widget interactions tree (build C's n22.Rvga).</summary>
        public bool oq3z()
        {
            return handling != HandlingType.SkipWidgetIxTreeView;
        }

        /// <summary>True unless the notification came from the interaction style tree (build C's n22.gvgk).</summary>
        public bool QqFG()
        {
            return handling != HandlingType.SkipIxStyleTreeView;
        }

        /// <summary>True unless the notification asks to skip the controlled editor (build C's n22.Jvg4).</summary>
        public bool uq30()
        {
            return handling != HandlingType.SkipControlledEditor;
        }
    }
}
