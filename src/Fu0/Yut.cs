namespace Fu0
{
    /// <summary>
    /// Row of a sitemap or masters tree (dax.tas) that stands for a folder rather than a page
    /// (build A: krS6.FrSR, readable twin: SitemapFolderNode). Page pickers skip such rows when
    /// they check the parent of a checked page, since a folder is not itself a page.
    /// </summary>
    public class Yut : xuz.Rum
    {
    }
}
