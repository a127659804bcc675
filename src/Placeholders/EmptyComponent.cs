/*
 * Untagged dXz.jXl subclass with the same shape as the Marked classes: its constructor calls
 * Lraj.eraw.uYtZJ6(), and it has accessors over an internal static field.
 */
using Components;
using Features;
using Handlers;
using Attributes;

namespace Placeholders
{
    public class EmptyComponent : dXz.jXl
    {
        internal static EmptyComponent instance;

        public EmptyComponent()
        {
            Lraj.eraw.uYtZJ6();
        }

        internal static bool IsInstanceMissing()
        {
            return instance == null;
        }

        internal static EmptyComponent GetInstance()
        {
            return instance;
        }
    }
}
