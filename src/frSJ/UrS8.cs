/*
 * Wraps a linked kOSb.MasterBlobLink and reports its master mode as text. DLuH and XLuT act as a
 * get/set pair: each time XLuT replaces the link, the MasterModeChanged handler moves from the old
 * link to the new one. A mode change then reaches OnMasterChanged, which passes this object to
 * VSV. dLZ3 and xLZE read the mode from whatever link is current.
 */
using System;

namespace frSJ
{
    public class UrS8 : YruF.rruL
    {
        [System.Runtime.CompilerServices.SpecialName]
        public override uOlo.mOlh DLuH()
        {
            return base.DLuH();
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override void XLuT(uOlo.mOlh a)
        {
            // Detach from the current link before base.XLuT replaces it, so the old link stops
            // calling OnMasterChanged; a value that is not a MasterBlobLink throws
            // InvalidCastException here.
            if (this.DLuH() != null)
            {
                ((kOSb.MasterBlobLink)this.DLuH()).MasterModeChanged -= new EventHandler(this.OnMasterChanged);
            }
            base.XLuT(a);
            // Attach to the new link; setting null leaves no subscription.
            if (this.DLuH() != null)
            {
                ((kOSb.MasterBlobLink)this.DLuH()).MasterModeChanged += new EventHandler(this.OnMasterChanged);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override KABK.fABu SLZ0()
        {
            return gUig.yUir.zUBD().tUcj();
        }

        private void OnMasterChanged(object a, EventArgs b)
        {
            // Passes this object with -1 to VSV whenever the linked master mode changes.
            this.nCS().VSV(this, -1);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override string dLZ3()
        {
            return ((kOSb.MasterBlobLink)this.DLuH()).MasterModeValueToString();
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override void WLZG(string a)
        {
            base.WLZG(a);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override string xLZE()
        {
            // Assumes a link is set: with DLuH() null, the cast passes but GetMasterMode throws
            // NullReferenceException.
            Quaratia.Platform.ObjectPersistanceContext.MasterMode operativeMode = ((kOSb.MasterBlobLink)this.DLuH()).GetMasterMode();
            switch (operativeMode)
            {
            case Quaratia.Platform.ObjectPersistanceContext.MasterMode.Normal:
                return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(63544));
            case Quaratia.Platform.ObjectPersistanceContext.MasterMode.Background:
                return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(63576));
            case Quaratia.Platform.ObjectPersistanceContext.MasterMode.CustomWidget:
                return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(63652));
            // Any mode other than Normal, Background or CustomWidget yields null.
            default:
                return null;
            }
        }

        public UrS8()
        {
            // Runs MTTr before any other work of a new instance.
            dLvA.DLvO.MTTr();
        }
    }
}
