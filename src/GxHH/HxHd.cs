namespace GxHH
{
    /// <summary>
    /// A dynamic panel as build C's outline and state code sees it: the document model's
    /// DynamicPanel and the web publisher's PanelRecord. Callers only hold and compare it.
    /// </summary>
    public interface HxHd
    {
    }
}
