/*
 * Three tag bracket kinds: Open, Close and the combined OpenClose.
 */
namespace Quaratia.DocumentModel.StencilProcessor
{
    public enum TagBracketType
    {
        Open, Close, OpenClose
    }
}
