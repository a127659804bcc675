using dxd7;
using yxda;

namespace Jxxn
{
    /// <summary>
    /// Checks on style property values (build C); the twin of build A's <c>XA19.eA1s</c> and of
    /// <c>vrr2.wrrC</c>. A missing (null) property never counts as overridden.
    /// </summary>
    public static class nxxf
    {
        public static bool Overridden(this object prop)
        {
            return (PropertyValue)prop != null && ((PropertyValue)prop).Overridden;
        }

        /// <summary>
        /// Overridden with a single determinate value; a mixed (indeterminate) value counts as not
        /// set.
        /// </summary>
        public static bool Fm3h(this object prop)
        {
            return (PropertyValue)prop != null && ((PropertyValue)prop).Overridden && !((PropertyValue)prop).Indeterminate;
        }

        /// <summary>
        /// The same strict check as <see cref="Fm3h"/>: overridden and determinate.
        /// </summary>
        public static bool Om3t(this object prop)
        {
            return (PropertyValue)prop != null && ((PropertyValue)prop).Overridden && !((PropertyValue)prop).Indeterminate;
        }

        /// <summary>
        /// A missing property is ignored; otherwise it is ignored when its BoolOverride value says so.
        /// </summary>
        public static bool Ignore(this object prop)
        {
            if ((PropertyValue)prop == null)
            {
                return true;
            }
            return ((Cxdq<Quaratia.Constants.BoolOverride>)prop).Value == Quaratia.Constants.BoolOverride.IGNORE;
        }

        /// <summary>
        /// A toggle that is set to a single value and not ignored.
        /// </summary>
        public static bool Xm3y(this object prop)
        {
            return Om3t(prop) && !Ignore(prop);
        }

        /// <summary>
        /// True when the property is overridden with the given value; an indeterminate property
        /// matches only a null value.
        /// </summary>
        public static bool cm3v<T>(this Cxdq<T> prop, T value)
        {
            if (!Overridden(prop))
            {
                return false;
            }
            if (prop.Indeterminate)
            {
                return value == null;
            }
            return prop.IsValue((object)value);
        }

        /// <summary>
        /// Recomputes Overridden of prop against other (the inherited value); force checks even a
        /// property that is not overridden yet.
        /// </summary>
        public static void Dm3s(this object prop, object other, bool force = false)
        {
            if ((PropertyValue)prop == null)
            {
                return;
            }
            if (!force && !((PropertyValue)prop).Overridden)
            {
                return;
            }
            bool overridden;
            // When the inherited value is mixed, prop stays overridden only if it has a single value.
            if (((PropertyValue)other).Indeterminate)
            {
                overridden = !((PropertyValue)prop).Indeterminate;
            }
            else
            {
                overridden = ((PropertyValue)prop).Indeterminate || !((PropertyValue)prop).SameValue((PropertyValue)other);
            }
            ((PropertyValue)prop).Overridden = overridden;
        }

        /// <summary>
        /// The style a style-states setting holds for the state; null when there is no setting or
        /// no style for the state.
        /// </summary>
        public static HxxX.lxxp Am3m(this object prop, Quaratia.Platform.ObjectPersistanceContext.IxStyleState state)
        {
            QxdS.ExdM styles = (QxdS.ExdM)prop;
            return styles == null || styles.Value == null ? null : styles.Value[state];
        }
    }
}
