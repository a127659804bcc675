using System.Collections.Generic;

namespace CxQ7
{
    /// <summary>
    /// One piece of a loop found by rx7U.Jx7X.FmLB: the segments walked from one crossing node to
    /// the next (or round a whole loop without crossings, when both nodes are the same).
    /// </summary>
    public class WxQQ
    {
        /// <summary>The segments of the piece, in walking order.</summary>
        public List<Oxq5.Axqg> mmYY;

        /// <summary>Set once the piece is found to touch the source outline.</summary>
        public bool mmY6;

        /// <summary>Set once the piece is used: a flagged piece applied, a piece on the route back
        /// from it (dxQu.PxQq.lm6t), or a piece taken into an outline (dxQu.PxQq.am6h).</summary>
        public bool jmYr;

        /// <summary>The node the piece starts at.</summary>
        public rx7U.Jx7X zmYp;

        /// <summary>The node the piece ends at.</summary>
        public rx7U.Jx7X hmYX;

        /// <summary>The graph node of hmYX (set by dxQu.PxQq.sm6w).</summary>
        public dxQu.PxQq ymYj;

        /// <summary>The graph node of zmYp (set by dxQu.PxQq.sm6w).</summary>
        public dxQu.PxQq NmYA;
    }
}
