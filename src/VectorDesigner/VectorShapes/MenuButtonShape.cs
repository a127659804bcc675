/*
 * Abstract vector shape that only forwards its widget and controller to the base constructor.
 */
namespace VectorDesigner.VectorShapes
{
    public abstract class MenuButtonShape : VectorShape
    {
        protected MenuButtonShape(eI6b.FI6j a, mcdv.hcdf b) : base(a, b)
        {
        }
    }
}
