using System;
using System.Threading;
using B12G;

namespace srJp
{
    /// <summary>
    /// A job whose Start (WLuC) runs the work on a pool thread and returns at once; progress and
    /// status events are handed to the main thread (build C's twin is H85.BackgroundOperation).
    /// </summary>
    public abstract class VrJ2 : hr2a.Ar2l
    {
        public override void WLuC()
        {
            Xr2C(true);
            // Any exception the work throws on the pool thread is not caught here.
            ThreadPool.QueueUserWorkItem(RunWork);
        }

        protected override void CLuR(EventArgs e)
        {
            C123.O127().gLpN(() => InvokeBaseCLuR(e), true);
        }

        protected override void uLu6(EventArgs e)
        {
            C123.O127().gLpN(() => InvokeBaseULu6(e), true);
        }

        private void RunWork(object state)
        {
            WLuP();
        }

        private void InvokeBaseCLuR(EventArgs e)
        {
            base.CLuR(e);
        }

        private void InvokeBaseULu6(EventArgs e)
        {
            base.uLu6(e);
        }
    }
}
