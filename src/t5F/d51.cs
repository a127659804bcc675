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
            SkipAnnTreeView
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

        /// <summary>Whether the receiving panel clears its items (see <see cref="nq38"/>).</summary>
        public bool oq3z()
        {
            return nq38();
        }

        /// <summary>Whether every item is cleared, the selected one included (see <see cref="nq38"/>).</summary>
        public bool QqFG()
        {
            return nq38();
        }

        /// <summary>Whether the editor is refreshed on activation (see <see cref="nq38"/>).</summary>
        public bool uq30()
        {
            return nq38();
        }
    }
}
