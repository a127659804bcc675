/*
 * Extension helpers that read and set a property's Overridden and Indeterminate flags by casting
 * any object to lA1f. A null property counts as not overridden and is left untouched; a non-null
 * object of another type makes the cast throw.
 */
namespace XA19
{
    using System;
    using Quaratia.DataModel.Properties;
    using nI9b;
    using tA1v;

    public static class eA1s
    {
        public static bool Overridden(this object prop) => prop != null && ((lA1f)prop).Overridden;

        public static void Override(this object prop)
        {
            if (prop == null)
            {
                return;
            }
            ((lA1f)prop).Overridden = true;
        }

        public static bool lA1H(this object prop)
        {
            // lA1H needs overridden or determinate; eA1T needs both, and it gates YA1b, xA1i and
            // nA1Y.
            return prop != null && (((lA1f)prop).Overridden || !((lA1f)prop).Indeterminate);
        }

        public static bool eA1T(this object prop)
        {
            return prop != null && ((lA1f)prop).Overridden && !((lA1f)prop).Indeterminate;
        }

        public static bool hA1j(this object prop, bool checkDetermined)
        {
            return prop != null && (!((lA1f)prop).Overridden || (checkDetermined && !((lA1f)prop).Indeterminate));
        }

        public static bool Ignore(this object prop)
        {
            // True for null, otherwise the negation of oI9j.Ignore on the BoolOverride value; so
            // YA1b holds only for an overridden, determinate entry where oI9j.Ignore returns true.
            return prop == null || !oI9j.Ignore(((Quaratia.DataModel.Properties.DataProperty<Quaratia.Constants.BoolOverride>)prop).Value);
        }

        public static bool YA1b(this object prop)
        {
            return eA1T(prop) && !Ignore(prop);
        }

        public static object xA1i(this object prop)
        {
            return eA1T(prop) ? ((lA1f)prop).QFgN() : null;
        }

        public static T nA1Y<T>(this DataProperty<T> prop, T defaultValue = default(T))
        {
            return !eA1T(prop) ? defaultValue : prop.Value;
        }

        public static bool MA1w<T>(this DataProperty<T> prop, T value)
        {
            if (!Overridden(prop))
            {
                return false;
            }
            // An indeterminate property matches only null, so a boxed non-nullable value type
            // never matches it.
            return prop.Indeterminate ? object.Equals((object)value, (object)null) : prop.dA1X(value);
        }

        public static void tA1m(this object prop, object other, bool force = false)
        {
            if (prop == null)
            {
                return;
            }
            // Without force, a property that is not overridden stays as is. Otherwise its flag
            // becomes true when other is indeterminate, false when prop is indeterminate, else the
            // negation of WA1W(other).
            if (!force && !((lA1f)prop).Overridden)
            {
                return;
            }
            ((lA1f)prop).Overridden = ((lA1f)other).Indeterminate ? true
                                 : ((lA1f)prop).Indeterminate ? false
                                 : !((lA1f)prop).WA1W((lA1f)other);
        }
    }
}
