/*
 * Property bag mapping StyleProperty keys to values of any type, kept in a sorted dictionary so
 * Properties enumerates in key order.
 */
using System.Collections.Generic;

namespace Quaratia.Generators.FormattedDocument
{
    public class Style
    {
        private readonly SortedDictionary<StyleProperty, object> properties;

        public IEnumerable<KeyValuePair<StyleProperty, object>> Properties
        {
            get { return properties; }
        }

        public int Count
        {
            get { return properties.Count; }
        }

        public Style()
        {
            properties = new SortedDictionary<StyleProperty, object>();
        }

        public void Set(StyleProperty property, object value)
        {
            // Overwrites any existing value for the property.
            properties[property] = value;
        }

        public void Remove(StyleProperty property)
        {
            // Removing an absent property does nothing.
            if (properties.ContainsKey(property))
            {
                properties.Remove(property);
            }
        }
    }
}
