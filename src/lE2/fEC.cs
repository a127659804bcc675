/*
 * An abstract base that stores a dialog result. uFEw and KFEE are defaults that subclasses can
 * override. mFEN passes this object to xeq.peu.gYn().GFEU, then returns whatever result is stored
 * once that call returns.
 */
namespace lE2
{
    public abstract class fEC
    {
        private Quaratia.Platform.AxDialogResult dialogResult;

        public Quaratia.Platform.AxDialogResult m7CM()
        {
            return this.dialogResult;
        }

        public void T7Ca(Quaratia.Platform.AxDialogResult value)
        {
            this.dialogResult = value;
        }

        public virtual DrxM.prxs uFEw()
        {
            return DrxM.prxs.Pc7C;
        }

        public virtual void KFEE(DrxM.prxs value)
        {
        }

        /// <summary>
        /// The result is read after GFEU, so any value set through T7Ca during that call is the one
        /// returned.
        /// </summary>
        public virtual Quaratia.Platform.AxDialogResult mFEN()
        {
            xeq.peu.gYn().GFEU(this);
            return this.m7CM();
        }

        protected fEC()
        {
        }
    }
}
