/*
 * Component that derives from dXz.jXl and is tagged with Marker. Its constructor calls
 * Lraj.eraw.uYtZJ6(), and the static accessors report on and return the instance field.
 */
using Attributes;
using System.Windows.Forms;

namespace Components
{
    [Marker]
    public class MarkedComponent : dXz.jXl
    {
        private static MarkedComponent instance;

        public MarkedComponent()
        {
            Lraj.eraw.uYtZJ6();
        }

        internal static bool IsInstanceMissing()
        {
            return instance == null;
        }
        internal static MarkedComponent GetInstance()
        {
            return instance;
        }
    }
}
