namespace sHK
{
    /// <summary>
    /// The part of ReferencePlus that names the toolbar and builds its context menu: toolbar
    /// visibility, the labels option shared by every window, the property toolbar, a separator
    /// and toolbar customizing (build B's twin iNB.iN0). Build C gives the name, the menu title
    /// and each item's text as hidden strings that no code in the tree names, so the texts below
    /// are not yet build C's and this half stays out until they are found.
    /// </summary>
    public partial class ReferencePlus
    {
        partial void CreateContextMenu()
        {
            shape.ApplyStyle("ShapeDefaultStyle");
            contextMenu = new yxTX.GxTp(Client.Strings.Resources.ShapeText);
            contextMenu.aWoN(new mxTP.VxTl[]
            {
                new mxTP.VxTl(Client.DCA6().oWFm(), Client.Strings.Resources.ShapeEditMenu, null),
                new mxTP.VxTl(uxCs.jxTz.CWFx(), Client.Strings.Resources.ShapeReferenceSiteEditorMenu, null),
                new mxTP.VxTl(Client.DCA6().pWFJ(), Client.Strings.Resources.ShapeStyleMenu, null),
                mxTP.VxTl.PW8R,
                new mxTP.VxTl(Client.DCA6().FWF4(), Client.Strings.Resources.ShapeOrganizeMenu, null)
            });
        }
    }
}
