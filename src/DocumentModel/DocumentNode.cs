using System.Collections.Generic;

namespace DocumentModel
{
    /// <summary>
    /// Every node starts with an empty style, so GetStyle is non-null unless SetStyle(null) was
    /// called.
    /// </summary>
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
        private StyleSet style;
        public StyleSet GetStyle()
        {
            return style;
        }
        public void SetStyle(StyleSet value)
        {
            style = value;
        }
        /// <summary>
        /// Walks up to the root, then applies styles root-first so nearer nodes override; e.g.
        /// section bold and run not bold gives not bold.
        /// </summary>
        public StyleSet GetEffectiveStyle()
        {
            DocumentNode node = this;
            List<StyleSet> rs = new List<StyleSet>();
            while(node != null)
            {
                // Skips a null style, which only SetStyle(null) can produce.
                if(node.GetStyle() != null)
                {
                    rs.Add(node.GetStyle());
                }
                node = node.GetParent();
            }
            Dictionary<Quaratia.Generators.FormattedDocument.StyleProperty, object> kvs = new Dictionary<Quaratia.Generators.FormattedDocument.StyleProperty, object>();
            for(int i = rs.Count - 1; i >= 0; i--)
            {
                foreach(var o in rs[i].Entries)
                {
                    kvs[o.Key] = o.Value;
                }
            }
            // Returns a new object; changing it does not change any node's own style.
            StyleSet rv = new StyleSet();
            foreach(var o in kvs)
            {
                rv.Set(o.Key, o.Value);
            }
            return rv ;
        }

        public DocumentNode()
        {
            style = new StyleSet();
        }
    }
}
