/*
 * Internal inline that holds no data of its own.
 */
namespace DocumentModel
{
    internal class EmptyInline : Inline
    {
    }
}
