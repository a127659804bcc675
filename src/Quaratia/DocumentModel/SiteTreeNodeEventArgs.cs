/*
 * Event arguments carrying one site tree node, exposed read-only through Node.
 */
using System;

namespace Quaratia.DocumentModel
{
    public class SiteTreeNodeEventArgs : EventArgs
    {
        private readonly SiteTreeNode node;

        public SiteTreeNode Node
        {
            get { return node; }
        }
    }
}
