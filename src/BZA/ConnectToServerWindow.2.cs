using Quaratia.Platform;

namespace BZA
{
    // The closing half: it needs Submit, the send of the report to the feedback server, which no
    // build's twin holds (BNME.ErrorReportDialog and O4K.f4N call it too); it stays out of the
    // build until Submit exists.
    public partial class ConnectToServerWindow
    {
        /// <summary>
        /// On OK the dialog submits first; if Submit turns the result into Cancel, closing is
        /// cancelled before the base handlers run.
        /// </summary>
        public override void nCsg(h2J.VariableEventArgs args)
        {
            if (DialogResult == AxDialogResult.OK)
            {
                Submit();
                if (DialogResult == AxDialogResult.Cancel)
                {
                    args.Value = true;
                }
            }
            // Runs on every path, so the closing handlers are never skipped.
            base.nCsg(args);
        }
    }
}
