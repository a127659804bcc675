/*
 * Event data carrying one tree map node, fixed at construction and exposed read-only through Node.
 */
using System;

namespace OYr {
    public class SiteTreeMapEventArgs : EventArgs {
        private readonly iFk.TreeMapNode _node;

        public SiteTreeMapEventArgs(iFk.TreeMapNode n) {
            _node = n;
        }

        public iFk.TreeMapNode Node
        {
            get {
                return _node;
            }
        }
    }
}
