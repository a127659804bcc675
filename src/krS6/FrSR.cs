/*
 * A node bound to a NyIZ.tyIX source whose Name becomes its Text. Expanding and collapsing are
 * toggled through nCS according to bLX2. The constructor sets qC6 and YCO before binding the
 * source, and Dispose unbinds it after the base disposal.
 */
using fD0;

namespace krS6
{
    public class FrSR : DrZd.ErZt
    {
        private NyIZ.tyIX source;

        [System.Runtime.CompilerServices.SpecialName]
        public void rrSP(NyIZ.tyIX a)
        {
            this.source = a;
            // A null source leaves Text unchanged, so clearing the source in Dispose does not
            // blank the label.
            if (this.source != null)
            {
                base.Text = this.source.Name;
            }
        }

        public FrSR(NyIZ.tyIX a)
        {
            dLvA.DLvO.MTTr();
            this.qC6(0);
            this.YCO(true);
            this.rrSP(a);
        }

        public override void Dispose()
        {
            base.Dispose();
            this.rrSP(null);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override string dLZ3()
        {
            if (this.bLX2())
            {
                return lLQ0.ELQe.ULf1(63520);
            }
            return lLQ0.ELQe.ULf1(63492);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override void WLZG(string a)
        {
            base.WLZG(a);
        }

        public override void ELZm()
        {
            // bLX2 decides the direction: when true the node collapses, otherwise it expands, and
            // dLZ3 picks its string from the same flag.
            if (this.bLX2())
            {
                this.nCS().Collapse((rDe)this, true, true);
            }
            else
            {
                this.nCS().Expand(this, true, true, true);
            }
        }

        public override void CLZn(string a)
        {
            this.gLZf(false);
            this.nCS().tLXh(this, a);
        }
    }
}
