/*
 * Decides where a named stroke sits relative to its outline by looking for marker shapes in a
 * flattened shape list. CollectShapes must run first: it walks elements depth-first into groups
 * and stores every shape in Shapes, which all lookups read. A same-named shape with a white solid
 * fill gives Inwards; otherwise, if some white shape's bounds contain the outer frame and a
 * same-named shape has a black solid fill, the result is Outwards; anything else is Centered.
 */
using ModelObject = global::eI6b.FI6j;
namespace Quaratia.Export
{
  public class StrokeAlignmentResolver : ModelObject
  {
    public System.Collections.Generic.List<ShapeElement> Shapes;

    internal void CollectShapes(System.Collections.Generic.IEnumerable<VisualElement> elements)
    {
      // Replaces any earlier list, so each call reflects only the elements passed that time.
      Shapes = new System.Collections.Generic.List<ShapeElement>();
      CollectShapes(elements, Shapes);
    }

    private static void CollectShapes(System.Collections.Generic.IEnumerable<VisualElement> elements, System.Collections.Generic.ICollection<ShapeElement> shapes)
    {
      foreach (VisualElement element in elements)
      {
        var shape = element as ShapeElement;
        if (shape != null)
        {
          shapes.Add(shape);
        }
        var group = element as GroupElement;
        if (group != null)
        {
          // Recursion reaches shapes nested at any depth inside groups.
          CollectShapes(group.Children, shapes);
        }
      }
    }

    public Quaratia.Platform.StrokeAlignment GetStrokeAlignment(string name, Frame outerFrame)
    {
      // Checked first, so a name with both a white and a black marker resolves to Inwards.
      if (HasInnerMarker(name))
      {
        return Quaratia.Platform.StrokeAlignment.Inwards;
      }
      if (HasOuterMarker(name, outerFrame))
      {
        return Quaratia.Platform.StrokeAlignment.Outwards;
      }
      return Quaratia.Platform.StrokeAlignment.Centered;
    }

    private bool HasInnerMarker(string name)
    {
      return System.Linq.Enumerable.Any(Shapes, shape => NameMatches(name, shape) && HasSolidFill(shape, PixelColor.White));
    }

    private bool HasOuterMarker(string name, Frame outerFrame)
    {
      // The white container need not share the stroke's name.
      if (System.Linq.Enumerable.Any(Shapes, shape => shape.Bounds.Contains(outerFrame) && HasSolidFill(shape, PixelColor.White)))
      {
        return System.Linq.Enumerable.Any(Shapes, shape => NameMatches(name, shape) && HasSolidFill(shape, PixelColor.Black));
      }
      return false;
    }

    private static bool NameMatches(string name, ModelObject element)
    {
      // Ordinal, case-sensitive comparison; a null name throws here.
      return name.Equals(element.Name);
    }

    private static bool HasSolidFill(ShapeElement shape, PixelColor color)
    {
      var fill = (shape == null ? null : shape.Fill) as SolidFill;
      return fill != null && fill.Color == color;
    }
  }
}
