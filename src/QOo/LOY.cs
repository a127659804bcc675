namespace QOo
{
    /// <summary>
    /// Build C's list of controls in a scrolling host: <see cref="MelsaVan.DotNet.Forms.Controls.LinesPanel{TLine}"/>
    /// for any control. Callers use the panel's own members.
    /// </summary>
    public class LOY : MelsaVan.DotNet.Forms.Controls.LinesPanel<GnV.JnP>
    {
        public LOY()
        {
            VxDz.txDm.oWct5B();
        }
    }
}
