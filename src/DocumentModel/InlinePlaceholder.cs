namespace DocumentModel
{
    /// <summary>
    /// Internal inline node type with no members of its own, usable only within this assembly.
    /// </summary>
    internal class InlinePlaceholder : InlineElement
    {
        public InlinePlaceholder()
        {
        }
    }
}
