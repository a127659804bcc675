/*
 * Passes a looked-up string to TG68 in its constructor, and in HFwl builds a vmZ.VmB, gives it the
 * gkj.Ukw cast from gG6N().fZq(), and returns it.
 */
namespace hmM
{
    public class AddCasesDialog : GA0.zAm<gkj.Ukw>
    {
        public AddCasesDialog(mRL.NRt styleKeyResolver, Quaratia.DocumentModel.Interaction.IxAction action, iej.eew curPageModelHandler) : base(styleKeyResolver, action, curPageModelHandler)
        {
            TG68(DfF.nf1.i2JE(fraD.xraI.qESJ(183554)));
        }

        protected override xAo.HAa<gkj.Ukw> HFwl(iej.eew curPageModelHandler)
        {
            var dlg = new vmZ.VmB();
            dlg.YjNI((gkj.Ukw)gG6N().fZq());
            return dlg;
        }
    }
}
