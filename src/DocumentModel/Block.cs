/*
 * Base type for block-level nodes that sit in sections, lists and containers.
 */
namespace DocumentModel
{
    public class Block : DocumentNode
    {
    }
}
