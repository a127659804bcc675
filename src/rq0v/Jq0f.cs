namespace rq0v
{
    /// <summary>
    /// The preview page generator that the preview server's middleware receives: it brings the
    /// editor to the front when the start page is requested (jFIQ) and hands out the project data
    /// injected into served pages (PFIf). Bq0e.Gq0n implements it.
    /// </summary>
    public interface Jq0f
    {
        void jFIQ();

        string PFIf();
    }
}
