namespace Quaratia.DocumentModel
{
    /// <summary>
    /// How a page is scaled for printing or export: by a given percent scale, at full size, or to
    /// fit the width or the whole page. The print dialogs set only these four; the printers test
    /// the same choices under other names (Custom, ActualSize and SetPercentScale print at the
    /// percent scale, AutoScaleFill fits the width, Fit, FitToPage and AutoScaleFit the page).
    /// </summary>
    public enum ScaleType
    {
        Scale,
        Full,
        FitWidth,
        FitPage,
        Fit = FitPage,
        FitToPage = FitPage,
        Custom = Scale,
        ActualSize = Scale,
        AutoScaleFit = FitPage,
        AutoScaleFill = FitWidth,
        SetPercentScale = Scale
    }
}
