/*
 * Runs the operation's work (fC6F) on a thread-pool thread and sends the two event hooks, the
 * provider check, error handling and the completion notice through
 * AppRuntime.AppHost.Services.AClZ with a true flag. JC6U calls htS9(true) and then queues fC6F.
 * Once the base work finishes, fC6F calls OtSV(true) and htS9(false) and then posts UC6i with
 * empty args. Each override calls the matching base member inside the AClZ callback.
 */
using System;
using System.Threading;

namespace m8C
{
    public class B8T : N8U.TeamOperation
    {
        public override void JC6U()
        {
            htS9(true);
            // JC6U returns right after queuing, and htS9(true) is already set before fC6F can
            // start on the pool thread.
            ThreadPool.QueueUserWorkItem(RunOnWorkerThread);
        }

        private void RunOnWorkerThread(object state)
        {
            fC6F();
        }

        protected override void VC6S(EventArgs e)
        {
            AppRuntime.AppHost.Services.AClZ(() => { BaseHandleFirstEvent(e); }, true);
        }

        protected override void rC65(EventArgs e)
        {
            AppRuntime.AppHost.Services.AClZ(() => { BaseHandleSecondEvent(e); }, true);
        }

        private void BaseHandleFirstEvent(EventArgs e)
        {
            base.VC6S(e);
        }

        private void BaseHandleSecondEvent(EventArgs e)
        {
            base.rC65(e);
        }

        protected override void fC6F()
        {
            base.fC6F();
            OtSV(true);
            htS9(false);
            // UC6i is posted through AClZ only after OtSV(true) and htS9(false) have run.
            AppRuntime.AppHost.Services.AClZ(NotifyCompletion, true);
        }

        private void NotifyCompletion()
        {
            UC6i(EventArgs.Empty);
        }

        public override void CheckProvider(Ppf.opO client, out bool hasConnection, out bool canUseVersions, bool gettingAllChanges)
        {
            var result = CheckConnectionOnUiThread(client, gettingAllChanges);
            hasConnection = result.Item1;
            canUseVersions = result.Item2;
        }

        /// <summary>
        /// A lambda cannot use out parameters, so the base check writes into captured locals, which
        /// are returned as a tuple after AClZ returns.
        /// </summary>
        private (bool, bool) CheckConnectionOnUiThread(Ppf.opO client, bool gettingAllChanges)
        {
            bool hasCon = false, canUseVers = false;

            AppRuntime.AppHost.Services.AClZ(() =>
            {
                BaseCheckConnection(client, out hasCon, out canUseVers, gettingAllChanges);
            }, true);

            return (hasCon, canUseVers);
        }

        private void BaseCheckConnection(Ppf.opO client, out bool hasConnection, out bool canUseVersions, bool gettingAllChanges)
        {
            base.CheckProvider(client, out hasConnection, out canUseVersions, gettingAllChanges);
        }

        protected override bool HandleError(Exception e, string address)
        {
            bool handled = false;
            // The caller gets false unless the AClZ callback has stored the base result by the
            // time AClZ returns.
            AppRuntime.AppHost.Services.AClZ(() =>
            {
                handled = BaseHandleError(e, address);
            }, true);
            return handled;
        }

        private bool BaseHandleError(Exception e, string address)
        {
            return base.HandleError(e, address);
        }

        /// <summary>
        /// Any DoEvents call on this instance does nothing.
        /// </summary>
        protected override void DoEvents()
        {
        }
    }
}
