namespace fryx
{
    /// <summary>
    /// The interface the project document gD8.eDa declares; no caller reaches the document through
    /// it (it is only held and passed on), so it adds no members (build C holds it as pxsa.ixsu).
    /// </summary>
    public interface hryb
    {
    }
}
