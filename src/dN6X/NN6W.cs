/*
 * Action row for an expand/collapse tree action, whose editor is an FN6Z bound to the object
 * returned by fNDg().Sus().
 */
namespace dN6X
{
    public class NN6W : qgcH.dgcs<fgYA.IxExpandCollapseTreeAction>
    {
        public NN6W(SIDp.xID2 target, Quaratia.DocumentModel.Interaction.IxAction action, qsM.MsA client) : base(target, action, client)
        {
            dLvA.DLvO.MTTr();

            QNDV(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(184588)));
        }

        protected override kgcm.lgct<fgYA.IxExpandCollapseTreeAction> BLK1(qsM.MsA client)
        {
            EN6S.FN6Z editor = new EN6S.FN6Z();
            // The cast goes through object, so a wrong runtime type fails here with
            // InvalidCastException.
            editor.Rgc0((fgYA.IxExpandCollapseTreeAction)(object)fNDg().Sus());

            return editor;
        }
    }
}
