/*
 * Stores style values per StyleProperty in a sorted dictionary, so Properties lists them in key
 * order. Add overwrites any earlier value for the same property, and Remove does nothing when the
 * property is missing.
 */
using Quaratia.Generators.FormattedDocument;
using System.Collections.Generic;

namespace Quaratia.Generators.FormattedDocument.Styles
{
    public class ConditionalStyle
    {
        private readonly SortedDictionary<StyleProperty, object> _propertyValues;

        public IEnumerable<KeyValuePair<StyleProperty, object>> Properties => _propertyValues;

        public int Count => _propertyValues.Count;

        public ConditionalStyle() => _propertyValues = new SortedDictionary<StyleProperty, object>();
        public void Add(StyleProperty property, object value) => this._propertyValues[property] = value;

        public void Remove(StyleProperty property)
        {
            if (this._propertyValues.ContainsKey(property))
                this._propertyValues.Remove(property);
        }
    }
}
