/*
 * Attribute carrying one object, set by its constructor and exposed read-only through Value.
 */
using System;

namespace Quaratia.Utils
{
    public class ValueAttribute : Attribute
    {
        private readonly object m_value;

        public ValueAttribute(object value)
        {
            m_value = value;
        }

        public object Value
        {
            get
            {
                return m_value;
            }
        }
    }
}
