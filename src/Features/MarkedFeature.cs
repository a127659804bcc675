/*
 * Feature that derives from dXz.jXl and is tagged with Marker. Construction calls
 * Lraj.eraw.uYtZJ6(), and IsInstanceMissing and GetInstance expose the private static instance
 * field.
 */
using Attributes;
using Components;
using Handlers;
using Descriptions;

namespace Features
{
    [Marker]
    public class MarkedFeature : dXz.jXl
    {
        private static MarkedFeature instance;

        public MarkedFeature()
        {
            Lraj.eraw.uYtZJ6();
        }

        internal static bool IsInstanceMissing()
        {
            return instance == null;
        }
        internal static MarkedFeature GetInstance()
        {
            return instance;
        }
    }
}
