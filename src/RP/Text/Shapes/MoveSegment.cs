/*
 * Represents a path segment that holds only an end point. It has no ToCurve, and its reflected
 * control point is the end point itself.
 */
namespace RP.Text.Shapes {
	public class MoveSegment : PathSegment
	{
		public global::Quaratia.Geometry.Vector2D EndPoint;

		public MoveSegment(global::Quaratia.Geometry.Vector2D endPoint)
		{
			EndPoint = endPoint.Fix();
		}

		public override global::Quaratia.Geometry.Vector2D ReflectedControlPoint() { return EndPoint; }

		public override string Serialize()
		{
			return "ellipse " + EndPoint.FormatInvariant() + ";";
		}
	}
}
