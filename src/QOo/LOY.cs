namespace QOo
{
    public class LOY : MelsaVan.DotNet.Forms.Controls.LinesPanel<GnV.JnP>
    {
    }
}
