/*
 * A tool that, when activated, passes its KOSn object to GOFw().lOqS and then calls TOFa().mO5m().
 * When deactivated, it clears that value unless the next tool passes U0i.vOF3. Mouse presses go to
 * the shared aOSy tool, and after a handled press, jF8M or PF8C it calls yGpn on the model.
 */
using P09;

namespace N0D
{
    public class Q0I : T0R
    {
        public FRF.sR1 KOSn;

        internal Q0I(sQP.HQ4 model) : base(model)
        {
            Lraj.eraw.uYtZJ6();
        }

        public override void iFvk(sQP.HQ4 model)
        {
            // The base call runs first so that GOFw and TOFa read from the model just passed in.
            base.iFvk(model);
            GOFw().lOqS(KOSn);
            TOFa().mO5m();
        }

        public override void pFjZ(sQP.HQ4 model, T0R nextTool)
        {
            if (!q0Y.U0i.vOF3(nextTool))
            {
                GOFw().lOqS(null);
            }
            base.pFjZ(model, nextTool);
        }

        public override bool AF8g(Quaratia.Platform.AxMouseButtons buttons, bool skip = false, bool extra = false, bool forwarded = false)
        {
            // Passes forwarded as true; if aOSy does not handle the press, yGpn is skipped and
            // false is returned.
            if (!dOFT().aOSy.AF8g(buttons, skip, extra, true))
            {
                return false;
            }
            LOSG.yGpn();
            return true;
        }

        public override bool jF8M()
        {
            LOSG.yGpn();
            return true;
        }

        public override bool PF8C(sQP.HQ4 model)
        {
            LOSG.yGpn();
            return true;
        }
    }
}
