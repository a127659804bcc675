/*
 * Enabled and Verbose read readonly fields that nothing here assigns, so both return false; Print
 * and PrintVerbose have empty bodies and discard their arguments.
 */
namespace DebugOutput
{
    public abstract class DebugLog
    {
        private static readonly bool enabled;

        private static readonly bool verbose;

        public static bool Enabled
        {
            get { return enabled; }
        }

        public static bool Verbose
        {
            get { return verbose; }
        }

        public static void Print(object format, params object[] args)
        {
        }

        public static void PrintVerbose(object format, params object[] args)
        {
        }
    }
}
