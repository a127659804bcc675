namespace sHK
{
    /// <summary>
    /// The part of ReferencePlus that names the toolbar and builds its context menu: toolbar
    /// visibility, the labels option shared by every window, the property toolbar, a separator
    /// and toolbar customizing (build B's twin iNB.iN0). The bar's name 30776 is pinned (P7k.o7N
    /// names its bar with it, as iN0 does). The menu's name and item texts (B's 30824 ... 30996)
    /// are hidden strings whose build C ids are not known, so they are left empty.
    /// </summary>
    public partial class ReferencePlus
    {
        partial void CreateContextMenu()
        {
            shape.tCsB(wxDc.FxDB.bJku(30776));
            contextMenu = new yxTX.GxTp(string.Empty);
            contextMenu.aWoN(new mxTP.VxTl[]
            {
                new mxTP.VxTl(Client.DCA6().oWFm(), string.Empty, null),
                new mxTP.VxTl(uxCs.jxTz.CWFx(), string.Empty, null),
                new mxTP.VxTl(Client.DCA6().pWFJ(), string.Empty, null),
                mxTP.VxTl.PW8R,
                new mxTP.VxTl(Client.DCA6().FWF4(), string.Empty, null)
            });
        }
    }
}
