/*
 * Set of style properties keyed by StyleProperty, each with one value; a SortedDictionary keeps
 * Entries in key order, so merged results always enumerate in the same order.
 */
using System.Collections.Generic;
using Quaratia.Generators.FormattedDocument;

namespace DocumentModel
{
    public class StyleSet
    {
        private readonly SortedDictionary<StyleProperty, object> properties;
        
        public IEnumerable<KeyValuePair<StyleProperty, object>> Entries
        {
            get
            {
                return properties;
            }
        }
        
        public int Count
        {
            get
            {
                return properties.Count;
            }
        }
        
        /// <summary>
        /// Adds or overwrites, so each property holds at most one value.
        /// </summary>
        public void Set(StyleProperty property, object value)
        {
            properties[property] = value;
        }
        
        /// <summary>
        /// Removing a property that is not present does nothing.
        /// </summary>
        public void Remove(StyleProperty property)
        {
            if (properties.ContainsKey(property))
            {
                properties.Remove(property);
            }
        }
        
        public StyleSet()
        {
            properties = new SortedDictionary<StyleProperty, object>();
        }
    }
}
