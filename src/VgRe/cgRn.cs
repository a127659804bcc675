/*
 * Keeps an ayMD value with a client and hands that value to XNRu on each CLlL call, before the
 * base CLlL runs.
 */
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using qsM;
using uyMC;
using wgRC;
using wNRh;

namespace VgRe
{
    public class cgRn : VNRm
    {
        ayMD rte;

        public cgRn(MsA a, lgRD b, ayMD c)
            : base(b, true)
        {
            Client = a;
            SetRTE(c);
        }

        public ayMD GetRTE() => rte;
        public void SetRTE(ayMD a)
        {
            rte = a;
        }

        public override void CLlL()
        {
            // The three setup calls run only while uNa6() returns null; otherwise CLlL goes
            // straight to XNRu.
            if (uNa6() == null)
            {
                SNRo();
                YNRQ();
                UNRZ(0, 0, (Quaratia.Platform.Containers)30, obj => RepeaterFunctions.jyPf(obj));
            }
            XNRu(null, GetRTE());
            base.CLlL();
        }
    }
}
