namespace DocumentModel
{
    /// <summary>
    /// Inline marker with no data of its own.
    /// </summary>
    public class TabStop : InlineElement
    {
        public TabStop()
        {
        }
    }
}
