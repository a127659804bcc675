namespace Quaratia.DocumentModel
{
    /// <summary>
    /// How a page is scaled for printing or export: by a given or custom scale (SetPercentScale), at
    /// full or actual size, or to fit the width or the whole page (also automatically, filling or
    /// fitting).
    /// </summary>
    public enum ScaleType
    {
        Scale,
        Full,
        FitWidth,
        FitPage,
        Fit,
        FitToPage,
        Custom,
        ActualSize,
        AutoScaleFit,
        AutoScaleFill,
        SetPercentScale
    }
}
