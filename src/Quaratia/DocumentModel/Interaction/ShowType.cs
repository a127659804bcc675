namespace Quaratia.DocumentModel.Interaction
{
    /// <summary>
    /// How a widget is shown: plainly, pushing the widgets below or to the right away
    /// (compress), as a lightbox over the page, or as a flyout.
    /// </summary>
    public enum ShowType
    {
        None,
        CompressVertical,
        CompressRight,
        Lightbox,
        Flyout
    }
}
