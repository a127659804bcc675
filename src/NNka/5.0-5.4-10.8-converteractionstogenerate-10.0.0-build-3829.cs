/*
 * Subclasses a generic base: the constructor forwards its three arguments and runs setup, BLK1
 * supplies an lNdF, and static members expose one shared instance slot.
 */
namespace NNka
{
    public class SNkl : qgcH.dgcs<rgHl.ngHK>
    {
        internal static SNkl _instance;
        public SNkl(SIDp.xID2 a, Quaratia.DocumentModel.Interaction.IxAction b, qsM.MsA c) : base(a, b, c)
        {
            dLvA.DLvO.MTTr();
            // The base constructor runs before this body.
            QNDV(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(182926)));
        }

        protected override kgcm.lgct<rgHl.ngHK> BLK1(qsM.MsA a)
        {
            // The argument a is not used here.
            var x = new ENds.lNdF();
            x.Rgc0(fNDg().Sus());
            return x;
        }

        internal static bool HasNoInstance()
        {
            // This is true until some other code assigns _instance.
            return _instance == null;
        }

        internal static SNkl GetInstance()
        {
            return _instance;
        }
    }
}
