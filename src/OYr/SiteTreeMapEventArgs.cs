using System;

namespace OYr {
    /// <summary>
    /// These event arguments carry one sitemap node, which is fixed at construction.
    /// </summary>
    public class SiteTreeMapEventArgs : EventArgs {
        private readonly iFk.KFN _node;

        public SiteTreeMapEventArgs(iFk.KFN n) {
            _node = n;
        }

        public iFk.KFN Node
        {
            get {
                return _node;
            }
        }
    }
}
