/*
 * Adds two optional buttons on the right edge of an nCs.HCP text control: each resize places the
 * clear button first and the leading button to its left, and HF72 updates both from whether Text
 * is empty.
 */
using System;

namespace RC4 {
    public class UCE : nCs.HCP {
        private readonly sWC.MWO leadingButton;
        private readonly sWC.MWO clearButton;
        private readonly double sizeAdjustment;

        public override double KFwI() {
            return base.KFwI() + sizeAdjustment;
        }

        public override void TFSD(double a) {
            base.TFSD(a);
        }

        protected override void OnResize(e7a.X7Z a) {
            base.OnResize(a);

            double marginRight = 0d;
            if (clearButton != null) {
                clearButton.Location = new irxv.srxh(Width - clearButton.Width - 4d, (Height / 2d) - (clearButton.Height / 2d) + 1d);
                // This margin is measured from where the clear button was just placed, e.g. Width
                // 200 and button width 16 give X 180 and a margin of 20, so the leading button
                // lands 4 units to its left.
                marginRight = Width - clearButton.X;
            }

            if (leadingButton != null) {
                leadingButton.Location = new irxv.srxh(Width - marginRight - leadingButton.Width - 4d, Height / 2d - leadingButton.Height / 2d);
            }
        }

        protected override void HF72(System.EventArgs a) {
            base.HF72(a);

            if (leadingButton != null) {
                leadingButton.Visible = (Text != "");
            }

            if (clearButton != null) {
                clearButton.lYka(Text != "");
            }
        }

        private static void SetItemFlag(object a, object b) {
            ((K7T.C7v)b).fqSw(true);
        }

        private void OnClearClicked(object a, P57.H55 b) {
            Clear();
        }
    }
}
