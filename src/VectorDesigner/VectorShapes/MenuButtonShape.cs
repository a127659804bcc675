/*
 * Declares an abstract VectorShape subclass that adds no members of its own.
 */
namespace VectorDesigner.VectorShapes
{
    public abstract class MenuButtonShape : VectorShape
    {
    }
}
