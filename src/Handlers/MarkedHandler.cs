/*
 * Handler that derives from dXz.jXl and is tagged with Marker. Its constructor calls
 * Lraj.eraw.uYtZJ6(). The static instance field is internal, so other code in the assembly can set
 * it directly.
 */
using Attributes;
using Components;
using Features;
using Descriptions;

namespace Handlers
{
    [Marker]
    public class MarkedHandler : dXz.jXl
    {
        internal static MarkedHandler instance;

        public MarkedHandler()
        {
            Lraj.eraw.uYtZJ6();
        }

        internal static bool IsInstanceMissing()
        {
            return instance == null;
        }
        internal static MarkedHandler GetInstance()
        {
            return instance;
        }
    }
}
