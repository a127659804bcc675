namespace pxsa
{
    /// <summary>
    /// The interface the project document qoX.Dop declares; no caller reaches the document through
    /// it (build B's twin, fryx.hryb on eDa, is only held and passed on), so it adds no members.
    /// </summary>
    public interface ixsu
    {
    }
}
