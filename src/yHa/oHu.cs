/*
 * A collapsible header panel set to zero indent and zero right accessory padding, with static
 * accessors that check for and return a shared instance.
 */
namespace yHa {
    public class oHu : global::Quaratia.Platform.CollapsibleHeaderPanel {
        private static oHu instance;
        /// <summary>
        /// Only c goes to PEF; a, b and d reach the base along with the fixed values false, 20 and
        /// false.
        /// </summary>
        public oHu(string a, string b = null, bool c = true, bool d = false) : base(a, b, d, false, 20d, false) {
            VxDz.txDm.oWct5B();
            PEF(c);
            Indent = 0d;
            aEr(0d);
        }
        protected override double AccessoryRightPadding {
            get { return 0d; }
        }
        /// <summary>
        /// Returns true while no shared instance is stored.
        /// </summary>
        internal static bool r7p() {
            return instance == null;
        }
        internal static oHu u7P() {
            return instance;
        }
    }
}
