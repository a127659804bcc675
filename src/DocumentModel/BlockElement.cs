/*
 * Base type for nodes held in section and table-cell content.
 */
namespace DocumentModel
{
    public class BlockElement : DocumentNode
    {
        public BlockElement()
        {
        }
    }
}
