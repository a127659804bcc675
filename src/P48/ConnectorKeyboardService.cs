/*
 * Exposes a static _instance through HasNoInstance, which is true while the field is null, and
 * GetInstance, which returns it.
 */
using wTZ;

namespace P48
{
    internal class ConnectorKeyboardService : nTB
    {
        private static ConnectorKeyboardService _instance;

        internal static bool HasNoInstance()
        {
            return ConnectorKeyboardService._instance == null;
        }

        internal static ConnectorKeyboardService GetInstance()
        {
            return ConnectorKeyboardService._instance;
        }
    }
}
