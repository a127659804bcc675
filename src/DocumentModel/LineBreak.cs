/*
 * Inline marker for a line break that carries no data.
 */
namespace DocumentModel
{
    public class LineBreak : Inline
    {

    }
}
