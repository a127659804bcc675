/*
 * Event arguments carrying one read-only GAS.FAn item, plus a static shared instance that callers
 * can test and fetch.
 */
namespace wb2 {
    public class ItemEventArgs : System.EventArgs {
        private readonly GAS.FAn item;
        internal static ItemEventArgs sharedInstance;
        public GAS.FAn Item {
            get {
                return item;
            }
        }
        public ItemEventArgs(GAS.FAn item) {
            Lraj.eraw.uYtZJ6();
            this.item = item;
        }
        internal static bool IsSharedInstanceMissing() {
            // Casting to object makes this a plain reference check, ignoring any overloaded
            // equality operator.
            return (object)sharedInstance == null;
        }
        internal static ItemEventArgs GetSharedInstance() {
            return sharedInstance;
        }
    }
}
