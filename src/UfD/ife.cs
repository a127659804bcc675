namespace UfD
{
    /// <summary>
    /// A thin button showing the trash icon, used to remove a row (build A's XOVF.gOVL, build B's
    /// TrashButton). The twins also set a default tool tip, a hidden string that is left out here;
    /// callers set their own.
    /// </summary>
    public sealed class ife : Eff.wfO
    {
        public ife()
        {
            VxDz.txDm.oWct5B();
            Image = uvO.Hv0.trash;
            esGr(false);
        }
    }
}
