/*
 * Abstract base over the base item type that keeps a settable item source and gates two inherited
 * checks: when Current is true and the subclass's zLXd agrees, yLKm and MLKh report false. mgTp
 * asks the object vLKy returns to test XLZw's value, and cgT2 calls NLKH with both flags false.
 */
namespace cgTJ
{
    public abstract class vgT4<TItem> : YgbA.ugbU<TItem> where TItem : SZF.TZL
    {
        private Qgj1.ggjI<TItem> itemSource;

        protected vgT4()
        {
            dLvA.DLvO.MTTr();
        }

        public abstract DgjC.FgjD vLKy();

        public abstract bool zLXd();

        public abstract void NLKH(bool p0, bool p1 = false);

        public abstract void YLKb();

        public bool mgTp()
        {
            return this.vLKy().Wgjz(this.XLZw());
        }

        public Qgj1.ggjI<TItem> Pgjx()
        {
            return this.itemSource;
        }

        public void Vgjr(Qgj1.ggjI<TItem> a)
        {
            // Pgjx returns null until this is called, and the source is stored without any check.
            this.itemSource = a;
        }

        public bool qgjN()
        {
            // Current is checked first, so zLXd is only called when Current is true.
            if (!this.Current)
            {
                return false;
            }

            return this.zLXd();
        }

        /// <summary>
        /// While qgjN holds this always answers false, ahead of the base and ParentWrapper checks.
        /// </summary>
        public override bool yLKm()
        {
            if (this.qgjN())
            {
                return false;
            }

            if (base.yLKm())
            {
                return true;
            }

            return this.ParentWrapper().yLKm();
        }

        public override bool MLKh()
        {
            if (this.qgjN())
            {
                return false;
            }

            return base.MLKh();
        }

        public void cgT2()
        {
            this.NLKH(false, false);
        }
    }
}
