using DfF;
using fraD;
using tkT;

namespace oml
{
    /// <summary>
    /// Editor for an action, tied to the page data sets of the host it is given.
    /// </summary>
    public class Vmj : GA0.zAm<Wkv>
    {
        private static Vmj instance;
        public Vmj(mRL.NRt owner, Quaratia.DocumentModel.Interaction.IxAction action, iej.eew host)
            : base(owner, action, host)
        {
            Lraj.eraw.uYtZJ6();
            this.TG68(nf1.i2JE(xraI.qESJ(185090)));
        }

        /// <summary>
        /// The seed value is cast through object, so a result that is not a Wkv fails only at run
        /// time with InvalidCastException.
        /// </summary>
        protected override xAo.HAa<Wkv> HFwl(iej.eew host)
        {
            gm8.gma gma = new(host, CGsg.DataSet);
            gma.YjNI((Wkv)(object)(gG6N()
                .fZq()));
            return gma;
        }

        internal static bool HasNoInstance()
        {
            return instance == null;
        }

        internal static Vmj GetInstance()
        {
            return instance;
        }
    }
}
