/*
 * Evaluates by handing Host a value built from the context and from context.Now minus Host.GCG9(),
 * and does nothing when no host is set.
 */
namespace Quaratia.PrototypeUI;

using hx4G;
using mxL9;
using rxLf;

#nullable disable
public class HistoryStepMarker : Group
{
    public cxLw.cxLn Host { get; set; }

    public HistoryStepMarker(PagePort pagePort) : base(pagePort)
    {
    }

    public override void Evaluate(IExpressionContext context)
    {
        cxLw.cxLn host = Host;
        if (host == null)
        {
            return;
        }

        host.csVk(new rvy.pvb(context, context.Now - Host.GCG9()));
    }
}
