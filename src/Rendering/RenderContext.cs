namespace Rendering
{
    public class RenderContext : rrES.grEn
    {
        public arTW.YrT2 Host { get; set; }
        public RenderContext(orTC.yrTO view) : base(view) { }
        public override void CFX0(FrTc.prTL d)
        {
            var host = Host;
            if (host == null)
                return;
            // The second argument is the drawing's value minus the host's, so equal values give
            // zero.
            host.HYTV(new N7s.v7P(d, d.gF5Z() - Host.yFxh()));
        }
    }
}
