namespace YJv
{
    /// <summary>
    /// The member of oJ2 that makes an object's own style; the style sheet's AddStyle registers it
    /// (callers wrote jm1y; A calls it KAUP, B Hny4, with no body in the tree).
    /// </summary>
    public abstract partial class oJ2 : pxsC.gxsT, uJ0.ILifeCycleItem, SJf.NJO, Gxd9.MxdE
    {
        protected void d0M4(string baseStyleName = null)
        {
            if (IsContained)
            {
                return;
            }
            HxxX.lxxp myStyle = new HxxX.lxxp(Vmsi(), "", false)
            {
                Capabilities = Capabilities
            };
            // One shared base style (B's bg7G, id 17900 as at hx4L.Dx4j's and VrEh.HrEk's twin sites)
            // also registers the new style with the style sheet.
            if (global::MelsaVan.StringExtensions.IsNotEmpty(baseStyleName))
            {
                myStyle.BaseStyle = StyleSheet.mm1i(baseStyleName, true);
                if (baseStyleName == wxDc.FxDB.bJku(17900))
                {
                    StyleSheet.AddStyle(myStyle);
                }
            }
            MyStyle = myStyle;
        }
    }
}
