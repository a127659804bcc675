/*
 * Builds a control whose constructor passes its text, size and four flags to the base class, runs
 * two setup calls and ResetState, and reports its type to the platform as RadioButton.
 */
using Quaratia.Platform;

namespace AUwd {
    public class kUwt : HUwh.IUwm {
        public kUwt(string text = "", ControlSize size = ControlSize.Regular, bool flag1 = true, bool flag2 = false, bool flag3 = false, bool flag4 = true) : base(text, size, flag1, flag2, flag3, flag4) {
            JUtx(false);
            RUtL(gUig.yUir.sUGP);
            ResetState();
        }
        /// <inheritdoc/>
        protected override ControlType sLpu() {
            return Quaratia.Platform.ControlType.RadioButton;
        }
    }
}
