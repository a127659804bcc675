/*
 * Attribute that carries one arbitrary object, fixed at construction and exposed read-only through
 * Value.
 */
using System;

namespace SdV
{
    public class ValueAttribute : Attribute
    {
        private readonly object _value;

        public ValueAttribute(object value)
        {
            _value = value;
        }

        public object Value
        {
            get { return _value; }
        }
    }
}
