/*
 * Base type for nodes held in paragraph and list-item content.
 */
namespace DocumentModel
{
    public class InlineElement : DocumentNode
    {
        public InlineElement()
        {
        }
    }
}
