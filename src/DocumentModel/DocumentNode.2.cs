/*
 * Base class for tree nodes: each keeps a Parent link and its own StyleSet, and GetEffectiveStyle
 * folds the styles found along the Parent chain into one set, with nearer nodes overriding their
 * ancestors.
 */
using System.Collections.Generic;
using Quaratia.Generators.FormattedDocument;

namespace DocumentModel
{
    public class DocumentNode
    {
        private DocumentNode parent;
        
        private StyleSet style;
        
        public DocumentNode Parent
        {
            get
            {
                return parent;
            }
            
            set
            {
                parent = value;
            }
        }
        
        public StyleSet Style
        {
            get
            {
                return style;
            }
            
            set
            {
                style = value;
            }
        }
        
        /// <summary>
        /// Gathers non-null styles from this node up to the root, nearest first, then replays them
        /// root-first so that later writes win; for example, root Bold=true and this node
        /// Bold=false give Bold=false. The result is a new StyleSet, so editing it leaves the
        /// nodes' own styles untouched.
        /// </summary>
        public StyleSet GetEffectiveStyle()
        {
            var styles = new List<StyleSet>();
            for (var node = this; node != null; node = node.Parent)
            {
                if (node.Style != null)
                {
                    styles.Add(node.Style);
                }
            }
            
            var merged = new Dictionary<StyleProperty, object>();
            for (int index = styles.Count - 1; index >= 0; index--)
            {
                foreach (var entry in styles[index].Entries)
                {
                    merged[entry.Key] = entry.Value;
                }
            }
            
            var result = new StyleSet();
            foreach (var entry in merged)
            {
                result.Set(entry.Key, entry.Value);
            }
            
            return result;
        }
        
        public DocumentNode()
        {
            // The set starts empty, but the Style setter still allows null, and GetEffectiveStyle
            // skips a null style.
            style = new StyleSet();
        }
    }
}
