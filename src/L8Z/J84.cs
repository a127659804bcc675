/*
 * Runs a fixed 100-step loop: fC6F raises the Start handlers, then for each step passes a "Step n"
 * label to ftS8 and the index to WtSo, flushes the app host and sleeps stepDelay, and at the end
 * raises Stop.
 */
using System.Threading;

namespace L8Z
{
    public class J84 : o8I.SynchronousOperation
    {
        private int stepDelay;
        private readonly rVz.qVm startHandlers;
        public event System.EventHandler Start { add { startHandlers.Add(value, true); } remove { startHandlers.Remove(value); } }
        private readonly rVz.qVm stopHandlers;
        public event System.EventHandler Stop { add { stopHandlers.Add(value, true); } remove { stopHandlers.Remove(value); } }

        public J84()
        {
            startHandlers = new rVz.qVm();
            stopHandlers = new rVz.qVm();
            // At this default of 100 ms per step, the loop sleeps about ten seconds in all.
            stepDelay = 100;
        }

        public J84(int delay)
        {
            startHandlers = new rVz.qVm();
            stopHandlers = new rVz.qVm();
            // Thread.Sleep throws on a negative delay other than -1, and -1 blocks forever.
            stepDelay = delay;
        }

        protected override void fC6F()
        {
            startHandlers.Raise(this, System.EventArgs.Empty);
            for (int step = 0; step < 100; step++)
            {
                ftS8("Step " + step);
                WtSo(step);
                AppRuntime.AppHost.Flush();
                Thread.Sleep(stepDelay);
            }
            stopHandlers.Raise(this, System.EventArgs.Empty);
        }
    }
}
