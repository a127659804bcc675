/*
 * Represents a sitemap whose tree nodes map to page ids, and picks a base label from the design
 * document type.
 */
using System;
using System.Collections.Generic;

namespace yYg {
    public class SiteTreeMap : MF2.NF9 {
        public SiteTreeMap(gzw.qzn q) : base(q) {
        }

        public SiteTreeMap(gzw.qzn q, Guid id) : base(q, id) {
        }

        public override string TypeName {
            get {
                return "Sitemap";
            }
        }

        /// <summary>
        /// Builds a new list on every read by walking the whole subtree. TreeMap nodes are skipped,
        /// and the order follows GetAllNodesInSubTree.
        /// </summary>
        public List<Guid> PageIds {
            get {
                var a = new List<Guid>();

                var trees = Tree.GetAllNodesInSubTree();
                foreach (var node in trees)
                {
                    if (node is LF3.TreeMap)
                        continue;

                    var xid = J01S(node);
                    // Ids of type CF1.MF5 are skipped. Any other non-Guid id would throw at the cast
                    // below.
                    if (xid is CF1.MF5)
                        continue;

                    a.Add((Guid)xid);
                }
                return a;
            }
        }

        protected override string GetBaseHref() {
            // Widget library documents get their own label; every other document type falls back
            // to the flow label.
            if (GetDesignDocumentType() == Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.WidgetLibrary) {
                return hVv.VV2.DT1g("Widget Library Sitemap");
            }
            return hVv.VV2.DT1g("Flow Sitemap");
        }

        protected override string GetKeywordType() {
            return "SiteMap";
        }

    }
}
