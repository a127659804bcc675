/*
 * Exposes the private static s_instance of GPi through a null check and a plain getter.
 */
using Quaratia.Platform;

namespace SPY
{
    public class GPi : mEc.hEL {
        private static GPi s_instance;

        internal static bool HasNoInstance() {
           return s_instance == null;
        }

        internal static GPi GetInstance() {
            return s_instance;
        }
    }
}
