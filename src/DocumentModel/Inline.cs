/*
 * Base type for nodes that flow inside paragraphs and headings.
 */
namespace DocumentModel
{
    public class Inline : DocumentNode
    {
    }
}
