/*
 * Marks controls with a boolean flag stored under a property key and reads it back; the setter
 * also calls UO9S(false) and returns the same control for chaining.
 */
namespace kUey
{
    using Prototype.Library.Core;
    using MUnC;
    using XOFN;
    using Prototype.Library;
    public static class oUeI
    {
        // Fields
        public static readonly PropertyKey<bool> VUeq;

        // Methods
        public static bool OUe1(this object master)
        {
            // Any gUnD counts as flagged without reading the stored value.
            if (master is gUnD)
            {
                return true;
            }
            return ControlExtensions.GetValue<bool>(master, VUeq);
        }

        public static TControl AUeO<TControl>(this TControl control) where TControl : YOFg
        {
            ControlExtensions.SetValue<bool>(control, VUeq, true);
            control.UO9S(false);
            return control;
        }

        // Constructors
        static oUeI()
        {
            // Default false, so objects never marked read false.
            VUeq = new PropertyKey<bool>("MUnC.IUeM", false);
        }
    }
}
