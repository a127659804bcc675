namespace DocumentModel
{
    /// <summary>
    /// Inline node with no data, told apart from other nodes by its type alone.
    /// </summary>
    public class LineBreak : InlineElement
    {
        public LineBreak()
        {
        }
    }
}
