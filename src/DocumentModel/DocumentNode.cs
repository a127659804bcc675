/*
 * Base for every tree node: it stores a parent link and a NIYw style, and computes an effective
 * style by merging the styles along the parent chain.
 */
using System.Collections.Generic;

namespace DocumentModel
{
    public class DocumentNode
    {
        private DocumentNode parent;
        public DocumentNode GetParent()
        {
            return parent;
        }
        public void SetParent(DocumentNode value)
        {
            parent = value;
        }
        private DIYt.NIYw style;
        public DIYt.NIYw GetStyle()
        {
            return style;
        }
        public void SetStyle(DIYt.NIYw value)
        {
            style = value;
        }
        /// <summary>
        /// Collects non-null styles from this node up to the root, then applies them root first so
        /// nearer nodes override; e.g. document A=1 and paragraph A=2 gives A=2. Returns a new NIYw
        /// on each call.
        /// </summary>
        public DIYt.NIYw GetEffectiveStyle()
        {
            DocumentNode node = this;
            List<DIYt.NIYw> rs = new List<DIYt.NIYw>();
            while(node != null)
            {
                if(node.GetStyle() != null)
                {
                    rs.Add(node.GetStyle());
                }
                node = node.GetParent();
            }
            Dictionary<Quaratia.Generators.FormattedDocument.StyleProperty, object> kvs = new Dictionary<Quaratia.Generators.FormattedDocument.StyleProperty, object>();
            for(int i = rs.Count - 1; i >= 0; i--)
            {
                foreach(var o in rs[i].XIYh())
                {
                    kvs[o.Key] = o.Value;
                }
            }
            DIYt.NIYw rv = new DIYt.NIYw();
            foreach(var o in kvs)
            {
                rv.KIYd(o.Key, o.Value);
            }
            return rv ;
        }

        public DocumentNode()
        {
            // Each node starts with its own fresh NIYw, so GetStyle is non-null unless
            // SetStyle(null) is called.
            style = new DIYt.NIYw();
        }
    }
}
