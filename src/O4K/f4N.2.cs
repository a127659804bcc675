using f5i;

namespace O4K;

// The closing half: it needs Submit, the send of the report to the feedback server, which no
// build's twin holds (BNME.ErrorReportDialog and BZA.ConnectToServerWindow call it too); it stays
// out of the build until Submit exists.
public partial class f4N
{
    /// <summary>
    /// On OK the report is submitted; if submitting turns the result into Cancel, nq3w(true) is
    /// passed to the args before the base handler runs.
    /// </summary>
    public override void vFEI(F5X args)
    {
        if (m7CM() == Quaratia.Platform.AxDialogResult.OK)
        {
            Submit();

            // Submit may change the dialog result, so it is read again here.
            if (m7CM() == Quaratia.Platform.AxDialogResult.Cancel)
            {
                args.nq3w(true);
            }
        }

        base.vFEI(args);
    }
}
