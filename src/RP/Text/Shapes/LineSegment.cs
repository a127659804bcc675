/*
 * Represents a straight path segment to EndPoint. It is converted through XAJd and jA8C into the
 * same curve type the other segments return, and the caller's start point is advanced to EndPoint.
 */
namespace RP.Text.Shapes {
	public class LineSegment : PathSegment
	{
		public global::Quaratia.Geometry.Vector2D EndPoint;

		public LineSegment(global::Quaratia.Geometry.Vector2D endPoint)
		{
			EndPoint = endPoint.Fix();
		}

		public override global::Quaratia.Geometry.Vector2D ReflectedControlPoint()
		{
			return EndPoint;
		}

		public CAed.aAet ToCurve(ref global::Quaratia.Geometry.Vector2D startPoint)
		{
			hAJm.XAJd result = new hAJm.XAJd(startPoint, EndPoint);
			startPoint = EndPoint;
			return result.jA8C();
		}

		public override string Serialize()
		{
			return "line " + EndPoint.FormatInvariant() + ";";
		}
	}
}
