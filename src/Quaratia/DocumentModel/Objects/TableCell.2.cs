namespace Quaratia.DocumentModel.Objects
{
    /// <summary>
    /// The member of TableCell that waits on a lost piece: build C's style sheet (nxde.UxdK) has no
    /// twin of build A's vAUD.LAU7.OAOV, which gives a style the button alignment that A's load
    /// upgrade saves from files older than its LIsH version; UxdK has no such upgrade yet.
    /// </summary>
    public partial class TableCell
    {
        protected override void OnLoadComplete()
        {
            // For objects stored before version 8, the style gets the style sheet's saved legacy
            // button alignment (where it does not override it) before the base load continues.
            if (this.LmsG() < new fXY.SXF(8))
            {
                this.StyleSheet.OAOV(this.MyStyle);
            }
            base.OnLoadComplete();
        }
    }
}
