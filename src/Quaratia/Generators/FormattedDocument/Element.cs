/*
 * Base for every node in the formatted document tree, with a parent link and its own style;
 * GetComputedStyle climbs the parent links to merge inherited styles.
 */
using System.Collections.Generic;

namespace Quaratia.Generators.FormattedDocument
{
    public class Element
    {
        private Element parent;
        private Style style;

        public Element Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        public Style Style
        {
            get { return style; }
            set { style = value; }
        }

        public Element()
        {
            style = new Style();
        }

        /// <summary>
        /// Combines the styles of this element and its ancestors; closer styles override outer ones.
        /// </summary>
        public Style GetComputedStyle()
        {
            var styles = new List<Style>();
            // Collects styles from this element up to the root, innermost first, skipping elements
            // whose Style was set to null.
            for (Element element = this; element != null; element = element.Parent)
            {
                if (element.Style != null)
                {
                    styles.Add(element.Style);
                }
            }

            var merged = new Dictionary<StyleProperty, object>();
            // Applies styles outermost first so inner values overwrite: if the document sets
            // property P to A and a paragraph sets P to B and Q to 10, the result is P=B, Q=10.
            for (int i = styles.Count - 1; i >= 0; i--)
            {
                foreach (KeyValuePair<StyleProperty, object> pair in styles[i].Properties)
                {
                    merged[pair.Key] = pair.Value;
                }
            }

            // Returns a new Style, so changing it leaves the elements' own styles untouched.
            var result = new Style();
            foreach (KeyValuePair<StyleProperty, object> pair in merged)
            {
                result.Set(pair.Key, pair.Value);
            }
            return result;
        }
    }
}
