namespace sHK
{
    /// <summary>
    /// The part of ReferencePlus that names the toolbar and builds its context menu: toolbar
    /// visibility, the labels option shared by every window, the property toolbar, a separator
    /// and toolbar customizing (build B's twin iNB.iN0). Build B and build C number their hidden
    /// strings alike (the toolbar MHD.NHe and its twin lNa.sNZ use the same ids, and P7k.o7N names
    /// its bar with 30776 as iN0 does), so the ids below are iN0's.
    /// </summary>
    public partial class ReferencePlus
    {
        partial void CreateContextMenu()
        {
            shape.tCsB(wxDc.FxDB.bJku(30776));
            contextMenu = new yxTX.GxTp(hVv.VV2.DT1g(wxDc.FxDB.bJku(30824)));
            contextMenu.aWoN(new mxTP.VxTl[]
            {
                new mxTP.VxTl(Client.DCA6().oWFm(), hVv.VV2.DT1g(wxDc.FxDB.bJku(30852)), null),
                new mxTP.VxTl(uxCs.jxTz.CWFx(), hVv.VV2.DT1g(wxDc.FxDB.bJku(30890)), null),
                new mxTP.VxTl(Client.DCA6().pWFJ(), hVv.VV2.DT1g(wxDc.FxDB.bJku(30942)), null),
                mxTP.VxTl.PW8R,
                new mxTP.VxTl(Client.DCA6().FWF4(), hVv.VV2.DT1g(wxDc.FxDB.bJku(30996)), null)
            });
        }
    }
}
