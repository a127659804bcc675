/*
 * Action row whose editor is an rNPf built from the client and SNaf() after pNav is called, then
 * bound to fNDg().Sus() cast to mgif.
 */
using Quaratia.DocumentModel.Interaction;
using dNPv;
using Egiv;

namespace xNPQ
{
    class hNPo : qgcH.dgcs<Egiv.mgif>
    {
        public hNPo(SIDp.xID2 target, IxAction action, qsM.MsA client = null) : base(target, action, client)
        {
            dLvA.DLvO.MTTr();

            QNDV(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(184734)));
        }

        protected override kgcm.lgct<mgif> BLK1(qsM.MsA client)
        {
            pNav(FNaU.aNa1.rNaG());
            rNPf editor = new rNPf(client, SNaf());
            editor.Rgc0((mgif)(object)fNDg().Sus());

            return editor;
        }
    }
}
