namespace Quaratia.Platform
{
    /// <summary>
    /// Listed out of order: Fill is 3 while Near, Center and Far are 0 to 2.
    /// </summary>
    public enum LayoutAlignment
    {
        Fill = 3,
        Near = 0,
        Center = 1,
        Far = 2,
        Fit = 4,
        FitCenter = 5
    }
}
