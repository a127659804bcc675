namespace Quaratia.Document
{
    /// <summary>
    /// Text alignment as the document API shows it. It is cast straight from
    /// Quaratia.Platform.AxStringAlignment, so the values match that enum.
    /// </summary>
    public enum RPStringAlignment
    {
        Near,
        Center,
        Far,
        Justify,
        None = -1
    }
}
