using System;
using qreK;

namespace Trex
{
    /// <summary>
    /// Sits between the untyped base and GreV. The base declares an abstract object Value, and C#
    /// does not let one class both override that property and declare its own typed Value, so
    /// this class seals the object Value and hands its get and set to two methods. GreV overrides
    /// those methods and hides Value with its typed one.
    /// </summary>
    public abstract class TypedPropertyValue : PropertyValue
    {
        public sealed override Object Value
        {
            get { return GetBoxedValue(); }
            protected set { SetBoxedValue(value); }
        }

        /// <summary>
        /// The current value, boxed.
        /// </summary>
        protected abstract Object GetBoxedValue();

        /// <summary>
        /// Stores a value through the typed setter; a value of the wrong type throws
        /// InvalidCastException.
        /// </summary>
        protected abstract void SetBoxedValue(Object value);

        protected TypedPropertyValue()
        {
        }
    }
}
