namespace Quaratia.DocumentModel
{
    /// <summary>
    /// How a page is scaled to its view: by a given scale, at full size, to fit the width or to
    /// fit the whole page.
    /// </summary>
    public enum ScaleType
    {
        Scale,
        Full,
        FitWidth,
        FitPage
    }
}
